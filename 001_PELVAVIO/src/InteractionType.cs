/// <summary>
/// Names the input an element expects: horizontal drag, vertical drag, press, or none.
/// </summary>
public enum InteractionType
{
    None,
    DragLeftOrRight,
    DragUpOrDown,
    Press
}
