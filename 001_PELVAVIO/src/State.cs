/// <summary>
/// Chooses how a 3D UI layout aligns: top aligned or centered.
/// </summary>
public enum Ui3DLayoutType
{
    TopAligned,
    Centered
}
