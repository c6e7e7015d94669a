/*
 * GraphicRaycaster whose sortOrderPriority is a serialized Inspector value, 0 by default, instead
 * of the base value.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrioritizedGraphicsRaycaster : GraphicRaycaster
{
    [SerializeField]
    private int sortOrder = 0;

    public override int sortOrderPriority 
    { 
        get 
        {
            return sortOrder;
        } 
    }
}
