/// <summary>
/// Chooses whether a force controller pushes along a direction or toward a position.
/// </summary>
public enum ForceControllerTargetType
{
    Direction,
    Position
}
