/*
 * Moments an effect zone reacts to, from entering to leaving.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    public enum EffectZoneTriggers
    {
        Enter, 
        Leave,
        StayOnPigUpdate,
        WhileInside,
    }
}
