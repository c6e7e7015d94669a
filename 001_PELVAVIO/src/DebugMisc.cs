/*
 * A debug panel of assorted one-shot actions. They cover the on-screen log overlay, switching to
 * the CharacterViewer scene, rolling session slots and forcing a crash. Others show ads, restart
 * the game, show special offers and buy an offer on the server. The rest consume vouchers, toggle
 * the audio dual track and remove the Facebook network. Most are thin wrappers that fetch a
 * service or component from the registries and call it. EvaluateBuyOfferOnServer follows the same
 * pattern as the loot coroutine: it holds DIContainerWeb.IsRequestRunningOnServer while waiting
 * for the purchase and applies the result only on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using Rcs;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DebugMisc : MonoBehaviour
{
    public GameObject m_ServerVersionLabel;
    public RectTransform m_CategoryRoot;
    private float m_defaultHeight;
    public TextMeshProUGUI m_adsPlacement;
    public TextMeshProUGUI m_adsInvokation;
    [SerializeField] 
    private TextMeshProUGUI m_dualTrackLabel;
    
    private int rollAmount;
    private int regionIndex;

    public float m_HeightExpansion = 20f;
    
    private bool m_audioMuteState = true;

    #region Unity Functions

    private void Awake()
    {
        // The starting y is the reference ToggleServerVersionDisplay uses to tell the shifted
        // layout from the default one.
        m_defaultHeight = m_CategoryRoot.anchoredPosition.y;
    }

    #endregion

    #region Common Functions

    public void ToggleDebugOverlay()
    {
        // Expects a registered ContentLoader carrying an OnScreenDebugLog component, and flips its
        // enabled state.
        var overlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().gameObject.GetComponent<OnScreenDebugLog>();
        overlay.enabled = !overlay.enabled;
    }

    public void LoadCharacterViewer()
    {
        // Destroys the objects named Root and UIRoot, then loads CharacterViewer in place of the
        // current scene.
        Destroy(GameObject.Find("Root"));
        Destroy(GameObject.Find("UIRoot"));
        SceneManager.LoadScene("CharacterViewer");
    }


    public void NewSliderValueRollAmount(float sliderValue)
    {
        rollAmount = (int) sliderValue;
    }


    public void NewSliderRegionIndex(float sliderValue)
    {
        regionIndex = (int) sliderValue;
    }

    public void AddHardCurrency()
    {
        // Asks the logic layer to roll session slots for the current player, using the two slider
        // values as roll count and region index.
        DIContainerWeb.LogicLayer.RollSessionSlotsForCurrentPlayer(rollAmount, regionIndex);
    }

    public void ClanLevelUp()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.AddUiState("ClanLevelUp");
    }

    public void CrashClient()
    {
        // Both callbacks throw, so the crash happens whether the token refresh succeeds or fails.
        DIContainerHatch.ServiceSession.UpdateAccessToken(OnSuccess, OnError);
    }

    private void OnError(Rcs.Session.ErrorCode errorCode)
    {
        throw new NullReferenceException("force crash with cheat");
    }

    private void OnSuccess(AccessToken accessToken)
    {
        throw new NullReferenceException("force crash with cheat");
    }
    
    public void ChangeNameCallback(SetPlayerNameSharedDataObject nameChange)
    {
        nameChange.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }

    public void ToggleServerVersionDisplay()
    {
        if (m_ServerVersionLabel == null)
        {
            return;
        }

        // Copied to Vector3 for editing; assigning it back keeps only x and y.
        var newRootPosition = (Vector3) m_CategoryRoot.anchoredPosition;

        // Compares against the default height to toggle. With default 0 and expansion 20, y 0 >
        // -20 moves to -20 and shows the label; the next call sees -20 and moves back to 0, hiding
        // it.
        if (m_CategoryRoot.anchoredPosition.y > m_defaultHeight - m_HeightExpansion)
        {
            newRootPosition.y -= m_HeightExpansion;
            m_ServerVersionLabel.SetActive(true);
        }
        else
        {
            newRootPosition.y += m_HeightExpansion;
            m_ServerVersionLabel.SetActive(false);
        }

        m_CategoryRoot.anchoredPosition = newRootPosition;
        
    }
    #endregion

    #region Analytics Functions

    public void ShowPauseMenuAd()
    {
        // The ad placement name is whatever text the placement label holds.
        DIContainerHatch.HatchAdsManager.ShowAd(m_adsPlacement.text);
    }

    public void ShowNewsSummary()
    {
        DIContainerHatch.HatchAdsManager.ShowToons();
    }
    #endregion

    #region Hatch Functions

    public void RestartGame()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().Restart(HatchLoginMethod.ConnectAfterLogout);
    }

    #endregion

    #region Shop Functions

    public void ShowSpecialOffer()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // Each missing piece logs an error and stops before any UI state changes.
        var specialOfferUIChild = uiRoot.GetUiChildForState("SpecialOffer");
        if (specialOfferUIChild == null)
        {
            DIContainer.Logger.Error( "Unable to locate UIChild \"SpecialOffer\"." );
            return;
        }
        var specialOfferUI = specialOfferUIChild.GetComponent<SpecialOfferUI>();
        if (specialOfferUI == null)
        {
            DIContainer.Logger.Error( "Unable to locate SpecialOfferUI component on UIChild \"SpecialOffer\"." );
            return;
        }

        const string shopNameId = "shop_specialoffers";
        var offers = DIContainerLogic.ShopService.GetShopOffers( DIContainer.Player, shopNameId, true );
        if ( offers == null || offers.Count < 1 )
        {
            DIContainer.Logger.Error( "There are no offers in the shop \"" + shopNameId + "\" to populate the UI with." );
            // With no offers, the player also sees a notification popup.
            UIRoot.ShowNotificationPopup( "No offers available", "There are no special offers available to be displayed. Please clear your profile and try again or set up a new one.");
            return;
        }
        //Update Data and show ui
        uiRoot.AddUiState("SpecialOffer");
        specialOfferUI.SetData( offers[0], shopNameId );
    }

    public void UnlockSupertrainers()
    {
        StartCoroutine( EvaluateBuyOfferOnServer("offer_supertrainer"));
    }
    
    /// <summary>
    /// A click while another server request runs is dropped. Otherwise the flag is held until the
    /// purchase result arrives.
    /// </summary>
    private IEnumerator EvaluateBuyOfferOnServer(string offer)
    {
        if ( DIContainerWeb.IsRequestRunningOnServer )
            yield break;

        DIContainerWeb.IsRequestRunningOnServer = true;

        BuyShopOfferSharedDataObject buyShopOfferSharedDataObject = null;
        DIContainerWeb.LogicLayer.BuyOfferFromShop(offer, o => { buyShopOfferSharedDataObject = o; });

        while ( buyShopOfferSharedDataObject == null )
        {
            yield return null;
        }

        // Server-level errors are checked first, then the purchase error. Any value other than
        // None marks failure, and an enum value not listed throws.
        var succes = DIContainerWeb.GetAndHandleServerErrors( buyShopOfferSharedDataObject.ServerError );
        if ( succes )
        {
            switch ( buyShopOfferSharedDataObject.Error )
            {
                case BuyShopOfferError.None:
                    break;
                case BuyShopOfferError.BalancingMissing:
                    DIContainer.Logger.Log( GetType(), "Buy failed balancing missing" );
                    succes = false;
                    break;
                case BuyShopOfferError.OfferNotShowable:
                    DIContainer.Logger.Log( GetType(), "Buy failed not show-able" );
                    succes = false;
                    break;
                case BuyShopOfferError.OfferNotBuyable:
                    DIContainer.Logger.Log( GetType(), "Buy failed not buy-able" );
                    succes = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        // Cleared before applying, and changes reach the player only when both checks passed.
        DIContainerWeb.IsRequestRunningOnServer = false;

        if ( succes )
        {
            buyShopOfferSharedDataObject.ApplyChangesOnPlayer(
                DIContainer.Player,
                DIContainerLogic.InventoryService,
                DIContainer.TimingService,
                DIContainerBalancing.QuestBalancingDataProvider,
                DIContainerBalancing.TaskBalancingDataProvider );
        }
    }

    public void PurchaseHatch()
    {
    }

    public void ConsumeVouchers()
    {
        DIContainerHatch.PaymentService.ConsumeVouchersInWallet();
    }
	
    #endregion
    
	#region UMP Functions

    public void ToggleDualTrack()
    {
        DIContainer.GetAudioManager().ToggleDualTrack();
        if (m_dualTrackLabel != null)
        {
            // The label shows the audio manager's setting after the toggle.
            m_dualTrackLabel.SetText("Dual Track: " + DIContainer.GetAudioManager().GetUseDualTrack());
        }
    }

    public void DisconnectHatchFacebook()
    {
        // Both result callbacks only write to the debug log.
        DIContainerHatch.ServiceSession.GetCurrentPlayer().RemoveNetwork(NetworkProvider.ProviderFacebook, OnSuccess, OnFailure);
    }
    private void OnFailure(Rcs.Player.ErrorCode errorCode)
    {
        DebugLog.Log(GetType(), "Failed to removed Facebook Network: " + errorCode);
    }

    /// <summary>
    /// The parameterless OnSuccess overload matches RemoveNetwork's success callback; the
    /// AccessToken overload serves the token refresh.
    /// </summary>
    private void OnSuccess()
    {
        DebugLog.Log(GetType(), "Succesfull removed Facebook Network!");
    }
    
    #endregion
}
