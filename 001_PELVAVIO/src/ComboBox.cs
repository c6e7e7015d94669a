/*
 * A dropdown toggled by OnClick. The first click instantiates the list prefab under m_Content and
 * fills it from a ComboBoxAction's name-to-action pairs. The next click, or disabling this object,
 * destroys the list again. m_ComboBoxListInstance must exist before AddItem is called, which only
 * OnClick ensures.
 */
using UnityEngine;

public class ComboBox : MonoBehaviour
{
    [SerializeField] private Transform m_Content;
    [SerializeField] private ComboBoxList m_comboBoxListPrefab;
    [SerializeField] private ComboBoxAction m_comboBoxAction;   //optional

    private ComboBoxList m_ComboBoxListInstance;
    [SerializeField] private bool m_CloseBomboBoxOnClick = true;
    [SerializeField] private float m_XOffset = 400 ;

    /// <summary>
    /// When no action component is assigned, it falls back to one on the same object. If none is
    /// found, it logs and the list stays empty.
    /// </summary>
    void AddAllItems()
    {
        if (m_comboBoxAction == null)
        {
            m_comboBoxAction = GetComponent<ComboBoxAction>();
        }

        if (m_comboBoxAction == null)
        {
            DebugLog.Error(gameObject.name + " missing comboxAction on Object");
            return;
        }

        //find all item Actions
        foreach(var pair in m_comboBoxAction.GetComboBoxItemActions())
        {
            AddItem(pair.Key,pair.Value);
        }

        // The close action is appended after each item's own action, so a press runs the item's
        // action first and then closes the list.
        if (m_CloseBomboBoxOnClick)
        {
            m_ComboBoxListInstance.AddActionToAllItems(CloseComboBoxList);   
        }
    }

    public void OnDisable()
    {
        CloseComboBoxList();
    }

    public void OnClick()
    {
        // Unity equality treats a destroyed list as null, so after CloseComboBoxList the next
        // click builds a new list.
        if (m_ComboBoxListInstance == null)
        {
            m_ComboBoxListInstance = Object.Instantiate(m_comboBoxListPrefab);
            m_ComboBoxListInstance.transform.SetParent(m_Content, false);
            RectTransform childRect = m_ComboBoxListInstance.GetComponent<RectTransform>();
            // Sets anchored x to this object's world x plus m_XOffset, and keeps the prefab's y.
            // For example, x 100 with offset 400 gives 500.
            childRect.anchoredPosition = new Vector2(transform.position.x + m_XOffset, childRect.anchoredPosition.y);
            AddAllItems();
        }
        else
        {
            CloseComboBoxList();
        }
    }

    public void AddItem(string text, ComboBoxItemAction onItemPressed)
    {
        m_ComboBoxListInstance.AddItem(text, onItemPressed);
    }

    public void CloseComboBoxList()
    {
        if (m_ComboBoxListInstance != null)
        {
            Destroy(m_ComboBoxListInstance.gameObject);
        }
    }
}
