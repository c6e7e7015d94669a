/// <summary>
/// Chooses a timer format: Detailed, ShortWithoutSeconds, or ShortWithoutSecondsAbrevation.
/// </summary>
public enum TimerDisplayMode
{
    Detailed,
    ShortWithoutSeconds,
    ShortWithoutSecondsAbrevation,
}
