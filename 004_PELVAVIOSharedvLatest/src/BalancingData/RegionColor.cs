/*
 * Region colors; None is 0, and the five colors are 1–5.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum RegionColor
	{
		None,
		Yellow,
		Blue,
		Black,
		White,
		Red
	}
}
