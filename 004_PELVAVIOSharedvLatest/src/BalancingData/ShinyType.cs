/*
 * Shiny filter values; Any is 0 and the default, and None is 1.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum ShinyType
	{
		Any,
		None,
		Gold,
		Xp
	}
}
