/*
 * Conditions that can trigger a reaction strategy; Never is 0, the default value.
 */
namespace PELVAVIO.Shared.vLatest.Generic
{
    public enum ReactionStrategyTrigger
    {
        Never,
        Enraged,
        NotEnraged,
        HealthBelow,
        HealthAbove
    }
}
