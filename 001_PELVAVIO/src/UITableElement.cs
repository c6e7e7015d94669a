using UnityEngine;

// Container that, when attached to an object, can be grouped, sorted, hidden, or controlled under the GUITable system.
[RequireComponent(typeof(RectTransform))]
public class UITableElement : MonoBehaviour
{
    /// <summary>
    /// Cached after the first successful lookup on the parent, so a later re-parenting is not
    /// followed.
    /// </summary>
    private UITable _uiTable;

    [SerializeField]
    private int x = 1;                  // initial x location
    [SerializeField]
    private int y = 1;                  // initial y location

    // Connect to the parent GUITable if one not yet set
    private UITable uiTable
    {
        get
        {
            if (_uiTable == null)
            {
                _uiTable = transform.parent.GetComponent<UITable>();
            }

            return _uiTable;
        }
    }

    // Set the position based on the position settings of the GUITable
    public void ForceUpdate()
    {
        if (uiTable == null)
        {
            Debug.LogError("Error: Cannot set UITableElement because parent does not have a UITable");
            return;
        }

        ((RectTransform)transform).anchoredPosition = uiTable.GetElementPosition(x - 1, y - 1, UITable.UITableAlignment.Middle, UITable.UITableAlignment.Middle);
    }

    // Get the coordinate of the GUITable
    public Vector2 GetPosition()
    {
        // Returns the 1-based coordinates as set, not the zero-based cell index.
        return new Vector2(x,y);
    }

    /// <summary>
    /// Repositions on every enable, not only the first.
    /// </summary>
    void OnEnable()
    {
        ForceUpdate();
    }

    void OnDisable()
    {
    }
}
