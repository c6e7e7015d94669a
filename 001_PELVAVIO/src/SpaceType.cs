/// <summary>
/// Marks a space as either empty or occupied.
/// </summary>
public enum SpaceType
{
    Empty,
    Occupied
}
