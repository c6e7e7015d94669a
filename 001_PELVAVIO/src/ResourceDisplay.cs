/*
 * Shows an inventory item's icon and amount, filled either from an IInventoryItemSharedGameData
 * model or from a sprite name and amount. When the image has an IconPlacementHandler, the icon
 * name is passed through it first. Amounts use GetResourceAmountFormat, with an optional "+"
 * prefix. The parameterless UpdateValue re-reads the stored model.
 */
using TMPro;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Visualization of one Inventory Item for the client: its icon and its amount.
/// </summary>
public class ResourceDisplay : MonoBehaviour
{
    [SerializeField]
    Image m_image;
    [SerializeField]
    TextMeshProUGUI m_value;
    [SerializeField]
    TextMeshProUGUI m_change;
    [SerializeField]
    bool m_showPlus;

    Animator m_animator;
    /// <summary>
    /// Set only by SetModel(IInventoryItemSharedGameData). SetModel(string, int) leaves it
    /// unchanged, so a later UpdateValue() shows the older model's value again.
    /// </summary>
    IInventoryItemSharedGameData m_model;

    void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    public void SetModel(IInventoryItemSharedGameData item)
    {
        // The item is dereferenced below, so a null item throws.
        m_model = item;
        if (m_value != null)
        {
            // This path never adds "+", even when m_showPlus is set.
            m_value.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(m_model.ItemValue);
        }
        SetSprite(m_model.ItemAssetName);
    }

    public void SetModel(string spriteName, int amount)
    {
        SetSprite(spriteName);
        UpdateValue(amount);
    }

    public void SetSprite(string spriteName)
    {
        if (m_image)
        {
            var placementHandler = m_image.GetComponent<IconPlacementHandler>();
            if (placementHandler != null)
            {
                m_image.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(placementHandler.GetIconNameAdjustments(spriteName)) as Sprite;
            }
            else
            {
                m_image.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(spriteName) as Sprite;
            }
        }
    }

    public void UpdateValue(int newValue)
    {
        if (m_value != null)
        {
            // With m_showPlus set and 5, the text is "+" followed by the formatted 5.
            m_value.text = m_showPlus ? "+" + DIContainer.NumberFormatProvider.GetResourceAmountFormat(newValue) : DIContainer.NumberFormatProvider.GetResourceAmountFormat(newValue);
        }
    }

    public void UpdateValue()
    {
        // Without a model the text is left as it is.
        if (m_model != null)
        {
            UpdateValue(m_model.ItemValue);
        }
    }
}
