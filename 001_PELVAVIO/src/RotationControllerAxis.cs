/// <summary>
/// Custom is 3; X, Y and Z keep the values 0 to 2.
/// </summary>
public enum RotationControllerAxis
{
    X,
    Y,
    Z,
    Custom //set it you want to specify your axis via the inspector or script
}
