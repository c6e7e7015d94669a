/// <summary>
/// GlobalDirection is 0 and therefore the default orientation type.
/// </summary>
public enum GravityControllerOrientationType
{
    GlobalDirection, //The gravity has the transform's parent's orientation.
    ObjectDirection, //The gravity has the transform's orientation.
    Position,
    ObjectParent
}
