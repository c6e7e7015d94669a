namespace PELVAVIO.Shared.vLatest.BalancingData
{
    /// <summary>
    /// Explicit numbers tie each type to stored and serialized data, so they must not be
    /// renumbered.
    /// </summary>
    public enum TimerType
    {
        Cooldown = 0,
        DailyUTC = 1,
        DailyLocal = 2,
        CooldownExternal = 3, //for community goals, the time of start is decided on the client but the duration is determined on the server
        CooldownInternal = 4, //both duration and finish time are determined on the client
        Forever = 5, //cannot finish twice, will remain forever once it ends
        Calendar,
    }
}
