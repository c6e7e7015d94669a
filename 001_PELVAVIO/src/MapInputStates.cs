/// <summary>
/// Tracks map input: none, touching, dragging, pinching, or UI.
/// </summary>
public enum MapInputStates
{
    None,
    Touching,
    Dragging,
    Pinching,
    UI
}
