/*
 * Kinds of action a reaction strategy can take; None is 0, so an unset field reads as None.
 */
namespace PELVAVIO.Shared.vLatest.Generic
{
    public enum ReactionStrategyType
    {
        None,
        IncreaseDamage,
        SetActiveSkill,
        SetPassiveSkill,
        AdjustTurnCounter,
        ExecuteBehaviour
    }
}
