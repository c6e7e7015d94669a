/// <summary>
/// Marks the component that controls the props of a scene; a hit on an object carrying it counts
/// as a hit on scenery, not on the character below it.
/// </summary>
public interface IPropController
{
}
