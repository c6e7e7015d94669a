/// <summary>
/// Chooses a visual effect's scale: original, target, or custom.
/// </summary>
public enum VisualEffectScale
{
    Original,
    Target,
    Custom
}
