/// <summary>
/// Chooses whether a rigidbody force follows a direction or aims at a position.
/// </summary>
public enum ApplyForceToRigidbodyTargetType
{
    Direction,
    Position
}
