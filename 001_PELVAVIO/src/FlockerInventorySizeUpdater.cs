/*
 * Shows the player's current inventory limit in a label and refreshes it each time the object is
 * enabled or SetLimitLabel is called.
 */
using TMPro;
using UnityEngine;

public class FlockerInventorySizeUpdater : MonoBehaviour {

    [SerializeField]
    private TextMeshProUGUI m_inventoryLimitLabel;

    public void OnEnable()
    {
        SetLimitLabel();
    }

    public void SetLimitLabel()
    {
        if (m_inventoryLimitLabel == null || DIContainer.Player == null) return;

        m_inventoryLimitLabel.text = DIContainer.Player.Inventory.GetCurrentInventoryLimit().ToString();
    }
}
