/*
 * What a scout target spawns: Hotspot (0) or Collectable (1).
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum ScoutTargetSpawnContentType
	{
		Hotspot,
		Collectable,
	}
}
