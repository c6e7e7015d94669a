/*
 * Holds one instantiated row per display name under m_Content.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComboBoxList : MonoBehaviour {

    [SerializeField] private ComboBoxListItem m_ComboBoxListItemPrefab;
    [SerializeField] private Transform m_Content;
    private Dictionary<string,ComboBoxListItem> m_comboBoxItems = new Dictionary<string, ComboBoxListItem>();

    /// <summary>
    /// Returns false and creates nothing when the name already exists, so the first action given
    /// for a name is kept.
    /// </summary>
    public bool AddItem(string name, ComboBoxItemAction onItemPressed)
    {
        if (m_comboBoxItems.ContainsKey(name))
        {
            return false;
        }
        var item = Instantiate(m_ComboBoxListItemPrefab);
        item.transform.SetParent(m_Content,false);
        item.SetItemValues(name, onItemPressed);
        m_comboBoxItems.Add(name, item);
        return true;
    }

    //append a ComboBoxItemAction after all
    public void AddActionToAllItems(ComboBoxItemAction onItemPressed)
    {
        foreach (var item in m_comboBoxItems)
        {
            item.Value.AddOnItemPressed(onItemPressed);
        }
    }

    //call when the complete comboBox Should close
    public void CloseComboBox()
    {
        // Lets each row run CloseItem before its object is destroyed.
        foreach (var item in m_comboBoxItems)
        {
            item.Value.CloseItem();
            Destroy(item.Value.gameObject);
        }
    }
}
