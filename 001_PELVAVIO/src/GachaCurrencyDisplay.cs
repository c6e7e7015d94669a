/*
 * Shows how much of the item named by m_displayItem the player holds, refreshed only when
 * UpdateCurrency is called.
 */
using UnityEngine;
using PELVAVIO.Shared;
using TMPro;

public class GachaCurrencyDisplay : MonoBehaviour
{

    [SerializeField]
    private TextMeshProUGUI m_amountLabel;

    [SerializeField]
    private string m_displayItem;

    public void UpdateCurrency()
    {
        int itemAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, m_displayItem, string.Empty);
        m_amountLabel.text = itemAmount.ToString();
    }
}
