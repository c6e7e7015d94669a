/// <summary>
/// Picks the camera target for a visual effect: Origin, Target or MovementTarget.
/// </summary>
public enum VisualEffectCameraTarget
{
    Origin,
    Target,
    MovementTarget
}
