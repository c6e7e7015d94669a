/*
 * Shop tile with a larger layout. The amount is a localized sentence, it can show how much of the
 * price item the player already owns, and the old price becomes a percentage discount. It reuses
 * the base SetModel flow, which sets Model, m_thirdParty and calls this FillData.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using TMPro;
using UnityEngine;

public class LargeShopOfferBlind : BaseShopOfferBlind
{
    [SerializeField] protected GameObject m_possessionLabel;
    [SerializeField] protected TextMeshProUGUI m_possessionAmountLabel;
    
    /// <summary>
    /// Unlike the base class, this FillData requires m_offerNameLabel to be assigned and never
    /// shows the old price block.
    /// </summary>
    protected override void FillData(OfferBalancingData original)
    {
        m_offerNameLabel.text = DIContainer.GetLocaService().Tr(Model.LocaId);
        SetOfferIcon();
        SetOfferAmount(original);
        SetPossessionAmount();

        SetOfferPrice(Model, m_priceAmountLabel, m_priceIcon, m_thirdParty);

        SetOfferDiscount(original);
        SetDiscountIndicator();
    }
  
    /// <summary>
    /// Puts the first content amount, formatted, into the {amount} placeholder of the text for
    /// ButtonLocaId.
    /// </summary>
    protected override void SetOfferAmount(OfferBalancingData original)
    {
        if (m_offerAmountLabel == null) return;
        var wordParameters = new Dictionary<string, string>();
        wordParameters.Add("{amount}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(Model.OfferContents[0].Amount));
        m_offerAmountLabel.text = DIContainer.GetLocaService().Tr(Model.ButtonLocaId, wordParameters);
    }

    /// <summary>
    /// The owned amount is read from the inventory item named by the first buy requirement. That
    /// requirement must exist whenever ShowPossession is true.
    /// </summary>
    protected void SetPossessionAmount()
    {
        if (m_possessionAmountLabel == null) return;

        if (m_possessionLabel != null)
        {
            m_possessionLabel.gameObject.SetActive(Model.ShowPossession);
        }

        m_possessionAmountLabel.gameObject.SetActive(Model.ShowPossession);

        if (!Model.ShowPossession) return;

        var amount = 0;
        amount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, Model.BuyRequirements[0].NameId, string.Empty);

        m_possessionAmountLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(amount);
    }

    /// <summary>
    /// Shows the discount as a whole-number percent. It uses store reference prices when the offer
    /// has store data, and otherwise the first buy requirement values. It is hidden when there is
    /// no original offer, when the original has neither requirements nor store data, or when the
    /// original has no store entry.
    /// </summary>
    protected void SetOfferDiscount(OfferBalancingData original)
    {
        if (m_offerChangeRoot == null || m_offerChangeLabel == null) return;

        if (original == null || (original.BuyRequirements.Count <= 0 && m_thirdParty == null))
        {
            m_offerChangeRoot.SetActive(false);
            return;
        }

        float offerPrice = 0;
        float originalPrice = 0;

        if (m_thirdParty != null)
        {
            Rcs.Payment.Product StoreProduct = DIContainerHatch.PaymentService.GetProduct(m_thirdParty.PaymentProductId);
            offerPrice = StoreProduct.GetReferencePrice();
            ThirdPartyBalancingData tparty = DIContainerBalancing.ThirdPartyBalancingDataProvider.GetBalancingData(original.NameId);
            if (tparty == null) {
                m_offerChangeRoot.SetActive(false);
                return; 
            }
            Rcs.Payment.Product OriginalStoreProduct = DIContainerHatch.PaymentService.GetProduct(tparty.PaymentProductId);
            originalPrice = OriginalStoreProduct.GetReferencePrice();
        }
        else
        {
            // An offer without buy requirements keeps a price of 0, which reads as a 100 percent
            // discount.
            if (Model.BuyRequirements.Count > 0)
            {
                offerPrice = Model.BuyRequirements[0].Value;
            }
            originalPrice = original.BuyRequirements[0].Value;
        }
        
        // For example, an offer price of 80 and an original price of 100 give (1 - 0.8) * 100 =
        // 20.
        float offerChange = (1 - (offerPrice / originalPrice)) * 100;

        m_offerChangeLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(Mathf.RoundToInt(offerChange));
        m_offerChangeRoot.SetActive(true);
    }
}
