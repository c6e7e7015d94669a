/*
 * Fills one shop offer tile from offer balancing data and starts its purchase when tapped.
 * SetModel stores the shop and offer, may swap in the first offer of a fixed shop, looks up the
 * optional original offer and any third-party store data, then calls the overridable FillData.
 * FillData sets the name, icon, amount, current and old price, and attention marker through
 * virtual Set* steps that subclasses can replace. m_shop, Model and m_thirdParty are set in
 * SetModel and read later by those steps and by BuyOffer. BuyOffer sends a tap either to the store
 * payment service or, through ExecuteOffer, to the shop's own buy path.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using TMPro;
using UnityEngine;

public class BaseShopOfferBlind : MonoBehaviour
{
    [Header("General Info")]
    [SerializeField] protected TextMeshProUGUI m_offerNameLabel;
    [SerializeField] protected IconPlacementHandler m_offerIconHandler;
    [SerializeField] protected TextMeshProUGUI m_offerAmountLabel;
    /// <summary>
    /// When true and m_fixedShop is set, SetModel ignores the offer it is given and shows the first
    /// offer of that shop instead.
    /// </summary>
    [SerializeField] protected bool m_fixedContent = false;
    [SerializeField, ShowIfEnabled("m_fixedContent")] protected string m_fixedShop = string.Empty;
    [Header("Bonus Info")]
    [SerializeField] protected GameObject m_offerChangeRoot;
    [SerializeField] protected TextMeshProUGUI m_offerChangeLabel;
    [SerializeField] protected GameObject m_offerUnitRoot;
    [SerializeField] protected GameObject m_offerPeriodRoot;
    [Header("Current Price")]
    [SerializeField] protected IconPlacementHandler m_priceIcon;
    [SerializeField] protected TextMeshProUGUI m_priceAmountLabel;
    [Header("Old Price")]
    [SerializeField] protected GameObject m_oldPriceRoot;
    [SerializeField] protected IconPlacementHandler m_oldPriceIcon;
    [SerializeField] protected TextMeshProUGUI m_oldPriceAmountLabel;

    [Header("Buy Feedback")]
    [SerializeField] protected GameObject m_buyFeedbackPrefab;
    [SerializeField] protected GameObject m_buyFeedbackRoot;

    [Header("Special Additions")]
    [SerializeField] protected Transform m_attentionMarkerRoot;

    /// <summary>
    /// Set by SetModel. While it is null, ExecuteOffer does nothing and BuyOffer cannot start a
    /// store purchase.
    /// </summary>
    protected ShopUI m_shop;
    /// <summary>
    /// Store product data for the current offer, or null. A non-null value makes BuyOffer use the
    /// payment service and makes SetOfferPrice show the store price.
    /// </summary>
    protected ThirdPartyBalancingData m_thirdParty;
    /// <summary>
    /// The last feedback object made by GenerateBuyFeedback, also handed to the ShopUI.
    /// </summary>
    private GameObject m_buyFeedback;

    public OfferBalancingData Model { get; private set; }
    public bool HasFixedContent { get { return m_fixedContent; } }

    /// <summary>
    /// Call this before any other member, because every later step reads Model. The tile is shown
    /// only when an offer with at least one content entry is found; otherwise it returns early
    /// without calling SetActive(true).
    /// </summary>
    public virtual void SetModel(ShopUI shop, OfferBalancingData model)
    {
        m_shop = shop;
        Model = model;

        // The third argument to GetShopOffers is passed as true. Only the first offer of the fixed
        // shop is used, and the given model is kept if the list is null or empty.
        if (HasFixedContent && !string.IsNullOrEmpty(m_fixedShop))
        {
            var offerList = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, m_fixedShop, true);
            if (offerList != null && offerList.Count > 0)
            {
                Model = offerList[0];
            }
        }

        if (Model == null)
        {
            DIContainer.Logger.Log(GetType(), "Blind '" + name + "' has no offer to display.");
            return;
        }

        // The original offer is the non-discounted version. When it exists, its price appears
        // struck through and its amount is used to show a bonus.
        OfferBalancingData original = null;
        if (!string.IsNullOrEmpty(Model.OriginalOffer))
        {
            original = DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData(Model.OriginalOffer);
        }
        // This lookup uses the offer's NameId; a null result means the offer is not bought through
        // the store.
        m_thirdParty = DIContainerBalancing.ThirdPartyBalancingDataProvider.GetBalancingData(Model.NameId);

        // Later steps index OfferContents[0], so an empty list has to stop here before FillData
        // runs.
        if (Model.OfferContents.Count <= 0)
        {
            DIContainer.Logger.Warn(GetType(), "Shop offer \"" + Model.NameId + "\" has no contents and will not be displayed!");
            return;
        }

        FillData(original);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Order matters: the current price label must be filled before the old price so the two texts
    /// can be compared.
    /// </summary>
    protected virtual void FillData(OfferBalancingData original)
    {
        if (m_offerNameLabel != null)
        {
            m_offerNameLabel.text = DIContainer.GetLocaService().Tr(Model.LocaId);
        }
        SetOfferIcon();
        SetOfferAmount(original);

        SetOfferPrice(Model, m_priceAmountLabel, m_priceIcon, m_thirdParty);
        // Without an original offer there is nothing to strike through.
        if (original == null)
        {
            m_oldPriceRoot.SetActive(false);
        }
        else
        {
            // The original offer gets its own store lookup, so a store-priced discount shows the
            // store price of the original product.
            ThirdPartyBalancingData tparty = DIContainerBalancing.ThirdPartyBalancingDataProvider.GetBalancingData(original.NameId);
            SetOfferPrice(original, m_oldPriceAmountLabel, m_oldPriceIcon, tparty);

            // Compares the formatted texts, so equal prices hide the old price. For example, two
            // store products that both read the same price string show only one price.
            if (m_priceAmountLabel.text == m_oldPriceAmountLabel.text)
            {
                m_oldPriceRoot.SetActive(false);
            }
            else
            {
                m_oldPriceRoot.SetActive(true);
            }
        }

        SetDiscountIndicator();
    }

    /// <summary>
    /// Uses the offer's own AssetId if set. Otherwise it falls back to the first content item's
    /// asset name, adjusted by the icon handler. It leaves the icon unchanged when neither name
    /// exists.
    /// </summary>
    protected virtual void SetOfferIcon()
    {
        if (m_offerIconHandler == null) return;

        string icon = Model.AssetId;
        if (string.IsNullOrEmpty(icon))
        {
            var content = DIContainerLogic.ShopService.GetShopOfferContent(DIContainer.Player, Model);
            if (string.IsNullOrEmpty(content[0].ItemAssetName)) return;
            icon = m_offerIconHandler.GetIconNameAdjustments(content[0].ItemAssetName);
        }

        m_offerIconHandler.SetIcon(DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(icon) as Sprite);
    }

    /// <summary>
    /// Shows the amount of the first content entry. When an original offer with contents exists,
    /// the label shows the original amount and the change root shows the difference. For example,
    /// original 100 and offer 120 give a label of 100 and a change of 20.
    /// </summary>
    protected virtual void SetOfferAmount(OfferBalancingData original)
    {
        if (m_offerAmountLabel == null) return;

        var amount = 0f;

        if (original == null || original.OfferContents.Count <= 0)
        {
            if (m_offerChangeRoot != null)
                m_offerChangeRoot.SetActive(false);

            amount = Model.OfferContents[0].Amount;
        }
        else if (m_offerChangeRoot != null)
        {
            // This branch runs only when the change root exists. Without it, the offer's own
            // amount is shown, as on the next branch.
            amount = original.OfferContents[0].Amount;
            var diff = Model.OfferContents[0].Amount - amount;
            if (diff != 0f)
            {
                m_offerChangeRoot.SetActive(true);
                if (m_offerChangeLabel != null)
                {
                    // diff is rounded to the nearest whole number before formatting, so a
                    // fractional bonus such as 0.4 is shown as 0.
                    m_offerChangeLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(Mathf.RoundToInt(diff));
                }
            }
            else
            {
                m_offerChangeRoot.SetActive(false);
            }
        }
        else
        {
            amount = Model.OfferContents[0].Amount;
        }
        m_offerAmountLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(Mathf.RoundToInt(amount));

        // The unit marker is shown only when the offer holds more than one content entry.
        if (m_offerUnitRoot != null)
        {
            if (Model.OfferContents.Count > 1)
            {
                m_offerUnitRoot.SetActive(true);
            }
            else
            {
                m_offerUnitRoot.SetActive(false);
            }
        }
        // A positive PerPeriodAmount replaces the amount text set above with the per-period value.
        // This happens only when the period root is assigned.
        if (m_offerPeriodRoot != null)
        {
            m_offerPeriodRoot.SetActive(Model.PerPeriodAmount > 0);

            if (Model.PerPeriodAmount > 0)
            {
                m_offerAmountLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(Model.PerPeriodAmount);
            }

        }
    }

    /// <summary>
    /// Writes the price of data into label and icon. A third-party entry shows the store's price
    /// string with no sprite. Otherwise the first buy requirement gives a rounded amount, and the
    /// sprite comes from that item's AssetBaseId.
    /// </summary>
    protected virtual void SetOfferPrice(OfferBalancingData data, TextMeshProUGUI label, IconPlacementHandler icon, ThirdPartyBalancingData thirdPartyBalancing)
    {
        if (data == null) return;

        var amount = 0f;
        Sprite sprite = null;
        // Shows the icon's parent when m_thirdParty is set or data has buy requirements, and hides
        // it otherwise.
        icon.transform.parent.gameObject.SetActive(m_thirdParty != null || data.BuyRequirements != null);

        if (thirdPartyBalancing != null)
        {
            Rcs.Payment.Product StoreProduct = DIContainerHatch.PaymentService.GetProduct(thirdPartyBalancing.PaymentProductId);
            if (label == null) Debug.LogError("label is null");
            // Returns before the icon step when the store does not know the product, so the icon
            // keeps its previous state.
            if (StoreProduct == null)
            {
                Debug.LogError("product is null for " + thirdPartyBalancing.PaymentProductId);
                return;
            }



            label.text = StoreProduct.GetPrice();
        }
        else if (data.BuyRequirements != null && data.BuyRequirements.Count > 0)
        {
            amount = data.BuyRequirements[0].Value;

            var balancing = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(data.BuyRequirements[0].NameId);
            if (balancing != null && icon != null)
            {
                sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(icon.GetIconNameAdjustments(balancing.AssetBaseId)) as Sprite;
            }

            if (label != null)
            {
                label.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(Mathf.RoundToInt(amount));
            }
        }

        // The icon object is shown only when a sprite was found, so store prices never show an
        // item icon.
        if (icon != null)
        {
            icon.gameObject.SetActive(sprite != null);
            icon.SetIcon(sprite);
        }
    }

    /// <summary>
    /// Press and release only drive the Animator's Highlight and Press flags; the purchase itself
    /// starts in BuyOffer.
    /// </summary>
    public void OnMouseDown()
    {
        GetComponent<Animator>().SetBool("Highlight", true);
        GetComponent<Animator>().SetBool("Press", true);
    }
    public void OnMouseUp()
    {
        var animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetBool("Highlight", false);
            animator.SetBool("Press", false);
        }
    }

    /// <summary>
    /// Keeps only child markers whose name contains the offer's AttentionMarker. If none matches,
    /// it loads that marker from the map asset provider and attaches it with a reset local
    /// transform. An empty AttentionMarker removes every child marker.
    /// </summary>
    protected virtual void SetDiscountIndicator()
    {
        if (m_attentionMarkerRoot == null) return;

        var good = false;

        // Remove all the old markers, without destroying the marker that is correct
        for (int i = m_attentionMarkerRoot.childCount - 1; i >= 0; i--)
        {
            // The loop runs backwards so destroying a child does not shift the indices still to be
            // visited.
            if (!string.IsNullOrEmpty(Model.AttentionMarker) && m_attentionMarkerRoot.GetChild(i).name.Contains(Model.AttentionMarker))
            {
                good = true;
            }
            else
            {
                Destroy(m_attentionMarkerRoot.GetChild(i).gameObject);
            }
        }

        if (good)
            return;

        if (string.IsNullOrEmpty(Model.AttentionMarker))
            return;

        var marker = DIContainer.GetAssetProvider("AssetProviderMap").GetObject(Model.AttentionMarker) as GameObject;
        if (marker == null) return;

        // Parenting after Instantiate keeps world values, so position, rotation and scale are
        // reset to sit exactly on the root.
        marker = Instantiate(marker);
        marker.transform.SetParent(m_attentionMarkerRoot);
        marker.transform.localPosition = Vector3.zero;
        marker.transform.localEulerAngles = Vector3.zero;
        marker.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Hands the offer to the shop's own purchase logic; the offer argument is passed through
    /// unchanged.
    /// </summary>
    public void ExecuteOffer(string offer)
    {
        if (m_shop == null) return;

        m_shop.TryToBuyOffer(Model, offer);
    }

    /// <summary>
    /// Resets the press animation first, then does nothing while a server or payment request is
    /// running. Otherwise it shows buy feedback and turns off shop auto-refresh before buying.
    /// </summary>
    public void BuyOffer()
    {
        OnMouseUp();

        // while the service request is running it is not possible purchase another article
        if (DIContainerWeb.IsRequestRunningOnServer || DIContainerHatch.PaymentService.IsRequestRunning())
        {
            return;
        }


        if (!DIContainerWeb.IsRequestRunningOnServer && !DIContainerHatch.PaymentService.IsRequestRunning()) GenerateBuyFeedback();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>().EnableAutoRefresh(false);

        // Store offers go to the payment service, with m_shop.FinishPurchase as the completion
        // callback. They are bought only when the tile belongs to a shop. Other offers use
        // ExecuteOffer with an empty argument.
        if (m_thirdParty != null)
        {
            if (m_shop != null)
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>().ActivateBuyFeedbackPending();

                DIContainerHatch.PaymentService.PurchaseProduct(m_shop != null ? m_shop.ShopID : string.Empty, Model, m_shop.FinishPurchase, m_thirdParty, MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>());
            }
        }
        else
        {
            ExecuteOffer(string.Empty);
        }
    }

    /// <summary>
    /// Places a fresh copy of the feedback prefab under m_buyFeedbackRoot with local placement
    /// kept, then registers it with the ShopUI.
    /// </summary>
    public void GenerateBuyFeedback()
    {
        m_buyFeedback = Instantiate(m_buyFeedbackPrefab);
        m_buyFeedback.transform.SetParent(m_buyFeedbackRoot.transform, false);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>().SetBuyFeedback(m_buyFeedback);
    }
}
