/*
 * Flocker speed tiers: Slow, Normal and Fast are 0–2, and Special is pinned at 99.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    public enum FlockerSpeedEnum
    {
        Slow,
        Normal,
        Fast,
        Special = 99,
    }
}
