/// <summary>
/// Names the pointer and drag events a trigger can react to, from enter to end drag.
/// </summary>
public enum PointerEventTriggerType
{
    PointerEnter, 
    PointerExit, 
    PointerDown, 
    PointerUp, 
    PointerClick,
    BeginDrag, 
    Drag, 
    EndDrag
}
