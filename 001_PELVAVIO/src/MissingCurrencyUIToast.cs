/*
 * Toast view for a missing currency: it looks up the item named by the "NameId" parameter in the
 * balancing data, fills header and description from localized texts with the item's localized name
 * as {value}, and sets a matching icon. Without parameters, without "NameId" or with an unknown
 * item it changes nothing.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;

public class MissingCurrencyUIToast : BaseUIToast
{
    [SerializeField]
    private Image m_currencyImage;
    [SerializeField]
    private TextMeshProUGUI m_headerText;
    [SerializeField]
    private TextMeshProUGUI m_text;

    private void Awake()
    {
       
    }

    protected override void SetToastContentForThisState(Dictionary<string, string> parameters)
    {
        if (parameters == null || parameters.Count == 0)
        {
            return;
        }

        string nameID = string.Empty; ;
        if (!parameters.TryGetValue("NameId", out nameID))
        {
            return;
        }

        IInventoryItemBalancingData item;
        if (!DIContainerBalancing.InventoryItemBalancingDataProvider.TryGetBalancingData(nameID, out item))
        {
            return;
        }

        // The image is optional, unlike the two text fields, which are used without a null check.
        if (m_currencyImage != null)
        {
            m_currencyImage.gameObject.SetActive(true);
        }
        m_text.gameObject.SetActive(true);
		m_headerText.gameObject.SetActive(true);

		var locaParameters = new Dictionary<string, string>();
		locaParameters.Add("{value}", DIContainer.GetLocaService().GetItemName(item.LocaBaseId));

		m_headerText.text = DIContainer.GetLocaService().Tr("common_toast_missingcurrency_header", locaParameters);
        m_text.text = DIContainer.GetLocaService().Tr("common_toast_missingcurrency_desc", locaParameters);

        if (m_currencyImage != null)
        {
            // Items whose NameId contains "_evolution_" use "Icon_" plus the asset base id; all
            // others get "Icon_Currency_" plus it, e.g. AssetBaseId "gold" gives
            // "Icon_Currency_gold".
            string iconName = "Icon_" + (!item.NameId.Contains("_evolution_") ? "Currency_" : string.Empty);
            m_currencyImage.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(iconName + item.AssetBaseId) as Sprite;
        }
    }
}
