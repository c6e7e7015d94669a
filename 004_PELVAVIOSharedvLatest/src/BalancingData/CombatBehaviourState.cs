/*
 * Steps of a combat behaviour, from None through movement, Impact, Finish and CT.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    public enum CombatBehaviourState
    {
        None,
        Start,
        MovementStarted,
        MovementFinished,
        Impact,
        Finish,
        CT,
    }
}
