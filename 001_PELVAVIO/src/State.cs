/// <summary>
/// Hidden is 0, so a default state reads as hidden.
/// </summary>
public enum UI3DState{
	Hidden,
	Visible
}

public enum Ui3DLayoutType
{
    TopAligned,
    Centered
}
