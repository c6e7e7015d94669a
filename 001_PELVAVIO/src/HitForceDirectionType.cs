/// <summary>
/// Horizontal direction is left or right in 2d.
/// Vertical direction is up or down.
/// </summary>
public enum HitForceDirectionType
{
    /// <summary>
    /// Horizontal is 0 and therefore the default direction.
    /// </summary>
    Horizontal,
    Vertical
}
