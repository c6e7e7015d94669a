/// <summary>
/// Chooses whether rigidbody gravity pulls toward a position or follows an orientation.
/// </summary>
public enum ApplyGravityToRigidbodyTargetType
{
    Position,
    Orientation
}
