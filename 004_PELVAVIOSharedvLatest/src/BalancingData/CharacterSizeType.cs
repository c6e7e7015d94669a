/*
 * Character sizes: Small to Tall are 0–4, the pigs 100–103, Custom 104 and Undefined 105.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum CharacterSizeType
	{
		Small,
		Regular,
		Strong,
		Fat,
		Tall,
		SmallPig = 100,
		MediumPig = 101,
		LargePig = 102,
		HugePig = 103,
		Custom = 104,
		Undefined,
	}
}
