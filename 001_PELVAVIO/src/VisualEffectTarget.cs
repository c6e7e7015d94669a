/// <summary>
/// Chooses whether a visual effect uses the origin or the target.
/// </summary>
public enum VisualEffectTarget
{
    Origin,
    Target
}
