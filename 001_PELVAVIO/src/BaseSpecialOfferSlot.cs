/*
 * Shows one inventory item inside a special offer: its localized name, its amount and its icon.
 * SetData stores the item as Model, then fills name, value and icon in that order. Each step skips
 * its part when its label or icon handler is not assigned.
 */
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using System.Linq;
using PELVAVIO.Shared.vLatest.Generic;
using TMPro;
using UnityEngine;

public class BaseSpecialOfferSlot : MonoBehaviour {
    
    [SerializeField]
    private TextMeshProUGUI m_nameLabel;
    [SerializeField]
    private TextMeshProUGUI m_valueLabel;
    [SerializeField]
    private IconPlacementHandler m_iconImage;
    [SerializeField]
    private TextMeshProUGUI m_additionLabel;

    private IInventoryItemSharedGameData m_model;

    public IInventoryItemSharedGameData Model
    {
        get { return m_model; }
        private set { m_model = value; }
    }
    
    /// <summary>
    /// Model must be set before the three steps, since each of them reads it.
    /// </summary>
    public virtual void SetData(IInventoryItemSharedGameData item)
    {
        Model = item;

        SetOfferName();
        SetOfferValue();
        SetOfferIcon();
    }

    private void SetOfferName()
    {
        // An empty localized name leaves whatever text the label already has.
        if (m_nameLabel == null || string.IsNullOrEmpty(Model.ItemLocalizedName)) return;

        m_nameLabel.text = Model.ItemLocalizedName;
    }

    private void SetOfferValue()
    {
        if (m_valueLabel == null) return;

        // The addition label is hidden first and shown again only for a container that has
        // content.
        if (m_additionLabel != null)
        {
            m_additionLabel.gameObject.SetActive(false);
        }

        // For a container, the value comes from its first content item. The addition label then
        // shows the text for the item's LocaBaseId plus "_multiple". A container with no content
        // leaves the value label unchanged.
        if (Model.ItemBalancing.ItemType == InventoryItemType.Container)
        {
            var container = Model as ContainerItemSharedGameData;
            if (container != null)
            {
                var item = container.Content.FirstOrDefault();
                if (item != null)
                {
                    m_valueLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(item.ItemValue);
                    if (m_additionLabel != null)
                    {
                        m_additionLabel.gameObject.SetActive(true);
                        m_additionLabel.text = DIContainer.GetLocaService().Tr(Model.ItemBalancing.LocaBaseId + "_multiple");
                    }
                }
            }
        }
        else
            m_valueLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(Model.ItemValue);
    }

    /// <summary>
    /// The asset name is passed through the icon handler's name adjustment before the sprite is
    /// loaded.
    /// </summary>
    private void SetOfferIcon()
    {
        if (m_iconImage == null || string.IsNullOrEmpty(Model.ItemAssetName)) return;

        var icon = m_iconImage.GetIconNameAdjustments(Model.ItemAssetName);
        m_iconImage.SetIcon(DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(icon) as Sprite);
    }
}
