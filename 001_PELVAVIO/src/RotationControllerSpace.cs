/// <summary>
/// Chooses whether a rotation controller rotates in local or global space.
/// </summary>
public enum RotationControllerSpace
{
    Local,
    Global
}
