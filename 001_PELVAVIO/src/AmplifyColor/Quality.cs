/*
 * Chooses between a mobile and a standard quality level for color grading.
 */
namespace AmplifyColor
{
	public enum Quality
	{
		Mobile,
		Standard
	}
}
