using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One dropdown row. It shows a name and invokes a multicast action when clicked.
/// </summary>
public class ComboBoxListItem : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI m_TextMesh;
    public ComboBoxItemAction m_onItemPressed = null;
    private string m_name;

    public void SetItemValues(string name, ComboBoxItemAction onItemPressed)
    {
        AddOnItemPressed(onItemPressed);
        SetName(name);
    }

    /// <summary>
    /// Removing before adding keeps a single copy of the same delegate and moves it to the end of
    /// the invocation order.
    /// </summary>
    public void AddOnItemPressed(ComboBoxItemAction onItemPressed)
    {
        m_onItemPressed -= onItemPressed;
        m_onItemPressed += onItemPressed;
    }

    public void SetName(string name)
    {
        m_name = name;
        // The text field is optional. The name is stored even when there is nothing to display it
        // in.
        if (m_TextMesh != null)
        {
            m_TextMesh.text = name;
        }
    }

    public void OnClick()
    {
        // Each registered action runs in the order it was added. A row with no actions does
        // nothing.
        if (m_onItemPressed != null)
        {
            m_onItemPressed();    //invoke
        }
    }

    // Use this for initialization
    void Start ()
    {
        Button.ButtonClickedEvent clicked = new Button.ButtonClickedEvent();
        clicked.AddListener(OnClick);
    }

    //called when the item is destroyed by is comboBox
    public void CloseItem()
    {
    }
}
