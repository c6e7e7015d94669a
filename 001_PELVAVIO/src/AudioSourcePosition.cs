/// <summary>
/// Chooses where an audio source sits: globally, at the origin, or at the target.
/// </summary>
public enum AudioSourcePosition
{
    Global,
    Origin,
    Target
}
