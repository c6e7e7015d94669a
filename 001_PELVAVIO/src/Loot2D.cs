/*
 * A UI entry showing a loot icon, looked up by item asset name in the sprite provider, plus an
 * optional count text.
 */
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Loot2D : MonoBehaviour
{
    [SerializeField]
    private Image m_lootIcon = null;
    [SerializeField]
    private TextMeshProUGUI m_text = null;

    private IInventoryItemSharedGameData m_item;

    public void SetData(IInventoryItemSharedGameData item)
    {
        m_item = item;
     
        Sprite sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_Loot_" + m_item.ItemAssetName) as Sprite;
        m_lootIcon.sprite = sprite;

        if (m_text != null)
        {
            // SetData clears the count, so SetDataWithAmount must set the amount after calling it.
            m_text.text = "";
        }
    }

    public void SetAmount(int amount)
    {
        if (m_text != null)
        {
            m_text.text = amount.ToString();
        }
    }

    public void SetDataWithAmount(IInventoryItemSharedGameData item, int amount)
    {
        SetData(item);
        SetAmount(amount);
    }
}
