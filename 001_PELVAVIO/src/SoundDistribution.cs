/// <summary>
/// Oneshot is 0 and therefore the default distribution.
/// </summary>
public enum SoundDistribution 
{
    /// <summary>
    /// Sound is a one shot sound.
    /// </summary>
    Oneshot, 
    /// <summary>
    /// Sound is a loop sound.
    /// </summary>
    Loop,
    /// <summary>
    /// Sound is a music. Music is always a a loop sound.
    /// </summary>
    Music
}
