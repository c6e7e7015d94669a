/*
 * Ways timing can be set up: none, a unique offer, a fixed start with a duration, or a regular
 * cooldown with a duration.
 */
namespace PELVAVIO.Shared.vLatest.Generic
{
    public enum TimingType
    {
        None,
        UniqueOffer,
        FixedStartTimeStampWithDuration,
        RegularCooldownWithDuration
    }
}
