/// <summary>
/// Chooses a visual effect's rotation: original, target, or custom.
/// </summary>
public enum VisualEffectRotation
{
    Original,
    Target,
    Custom
}
