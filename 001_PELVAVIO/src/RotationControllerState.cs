/// <summary>
/// Names the rotation phases: static, accelerating, looping, and decelerating.
/// </summary>
public enum RotationControllerState
{
    Static,
    Accelerating,
    Looping,
    Decelerating
}
