/*
 * Runs the gacha shop scene: it fills slot signs from the shop's gacha offers, buys an offer on
 * the server when a slot is pressed, and then walks the animator and the town visualization
 * through each hatched flocker. A purchase sets IsBuying and starts two coroutines side by side.
 * EvaluateBuyGachaOfferOnServer fills m_hatchedFlockers, while a hatching coroutine waits each
 * frame until that list has entries or m_abortHatchingProcess is set. FinishCurrentHatch then
 * either hatches the next flocker with the fast coroutine or ends the run through
 * FinalizeGachaWhenReady, which clears IsBuying and redraws the signs. Most guards read the
 * current state of the animator's States layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;
using Chimera.PiggyMonetizationPlus;

public class GachaUI : BaseUIScene
{
    /// <summary>
    /// Offers in the order the shop service returns them; list position i drives sign i, and the
    /// offer there must have SlotId i + 1 to be bought.
    /// </summary>
    private List<OfferBalancingData> m_currentGachaOffersList = new List<OfferBalancingData>();
    [SerializeField]
    private List<GachaSlotSign> m_gachaSlotSigns = new List<GachaSlotSign>();
    /// <summary>
    /// Set while a purchase and its hatching run; the buy entry points and
    /// VideoGachaWatchedSuccessful do nothing while it is true.
    /// </summary>
    public bool IsBuying { get; private set; }

    /// <summary>
    /// Index into m_hatchedFlockers of the flocker being shown; reset to 0 for each purchase and
    /// advanced after each hatch.
    /// </summary>
    private int m_currentHatchIndex;
    /// <summary>
    /// Flockers won by the current purchase: sorted inventory flockers first, then flockers from
    /// reward messages. It stays empty until the server reply is applied, which is what the
    /// hatching coroutines wait for.
    /// </summary>
    private List<FlockerSharedGameData> m_hatchedFlockers = new List<FlockerSharedGameData>();
    [SerializeField]
    private TextMeshProUGUI m_FlockerName;
    [SerializeField]
    private List<GameObject> m_RarityStars = new List<GameObject>();
    [SerializeField]
    private Animator m_videoGachaAnimator;
    /// <summary>
    /// List index of the bought slot: index 2 takes the fast hatching path, and index 0 is passed
    /// as the flag to SimpleEggHatchVisualization.
    /// </summary>
    private int m_lastPressedSlot;

    /// <summary>
    /// Set when a purchase is dropped because another server request is running; the hatching
    /// coroutines then end the hatch animation and clear it.
    /// </summary>
    private bool m_abortHatchingProcess;

    /// <summary>
    /// Holds the slow hatching coroutine after it shows its flocker, until FinishCurrentHatch
    /// clears it; the fast coroutine sets it back to true when it starts.
    /// </summary>
    public bool m_WaitForHatch = true;
    /// <summary>
    /// Count of flockers that came from inventory changes; entries at or after this index came from
    /// reward messages, and reaching it shows the inventory-full popup.
    /// </summary>
    private int m_indexOfSentByMessageFlockers;
    /// <summary>
    /// True while item_unlock_gacha has no positive value; it lets the close button work from the
    /// ShowGachaMachines state.
    /// </summary>
    private bool m_firstGachaHatch;

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        SetSubstate("default");
        // Read again on each opening, so the first-visit close rule follows the current inventory.
        m_firstGachaHatch = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_gacha") <= 0;
        RefreshSignStates(true);
       
        base.StartAddUiStateTransition(_eMenuTransition);
        UpdateVideoGachaSign();

        // Reopening the scene allows a new purchase, even if an earlier run left IsBuying set.
        IsBuying = false;
    }

    protected override void Awake()
    {
        base.Awake();
        // Registers this instance so other code can find it through MonoBehaviourRegistry;
        // OnDestroy removes it.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
        MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<GachaUI>();
    }

    /// <summary>
    /// Shows the rewarded-video sign only when a gacha offer with SlotId 4 exists and the ad
    /// manager reports a state for RewardVideo.Gacha. A Ready status shows the sign and any other
    /// status hides it; if either check fails, the animator is left as it is.
    /// </summary>
    public void UpdateVideoGachaSign()
    {
        List<OfferBalancingData> offerBalancingData = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_gacha", true);
        bool foundSlot = false;
        foreach (var offer in offerBalancingData)
        {
            // foundSlot takes the value from each offer in turn, so the break is what keeps a
            // match; an empty list leaves it false.
            foundSlot = offer.SlotId == 4;
            if (foundSlot)
                break;
        }

        AdEntity adEntity;
        if (DIContainerHatch.HatchAdsManager.TryGetAdState("RewardVideo.Gacha", out adEntity) && foundSlot)
        {
            if (adEntity.status == "Ready")
            {
                m_videoGachaAnimator.SetTrigger("Show");
            }
            else
            {
                m_videoGachaAnimator.SetTrigger("Hide");
            }
           
        }
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        // Hidden before the base transition so the sign does not stay visible while the scene
        // leaves.
        m_videoGachaAnimator.SetTrigger("Hide");
        base.StartRemoveUiStateTransition(_eMenuTransition);
    }

    public void VideoGachaClicked()
    {
        ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        if (contentLoader != null)
        {
            // Input is turned off while the ad plays; BuyOfferFromSlot turns it back on once a
            // purchase starts.
            contentLoader.m_LoadingChain.EnableInputInstantly(false);
        }

        DIContainerHatch.HatchAdsManager.ShowAd("RewardVideo.Gacha");
    }

    public void VideoGachaWatchedSuccessful()
    {
        UpdateVideoGachaSign();
        if (!IsBuying)
        {
            // List index 3 maps to the SlotId 4 offer that UpdateVideoGachaSign looks for, because
            // BuyOfferFromSlot requires SlotId == index + 1.
            BuyOfferFromSlot(3);
        }
    }

    public override void StartRefreshUiTransition()
    {
        base.StartRefreshUiTransition();
        RefreshSignStates(false);
    }

    /// <summary>
    /// Pairs offers and signs by index up to the shorter list, then hides the remaining signs. For
    /// example, 3 offers and 5 signs show signs 0 to 2 and hide signs 3 and 4; index carries over
    /// so the second loop starts where the first stopped.
    /// </summary>
    private void RefreshSignStates(bool setInstant)
    {
        m_currentGachaOffersList = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_gacha", true);
        UpdateVideoGachaSign();
        int index = 0;
        for (index = 0; index < m_currentGachaOffersList.Count && index < m_gachaSlotSigns.Count; index++)
        {
            OfferBalancingData offerBalance = m_currentGachaOffersList[index];
            GachaSlotSign slotSign = m_gachaSlotSigns[index];
            slotSign.gameObject.SetActive(true);
            slotSign.SetOffer(offerBalance, this, setInstant);
        }

        for (int i = index; i < m_gachaSlotSigns.Count; i++)
        {
            m_gachaSlotSigns[i].gameObject.SetActive(false);
        }
    }

    public void BuySlotOneOffer()
    {
        if (!IsBuying)
        {
            BuyOfferFromSlot(0);
        }
    }

    public void BuySlotTwoOffer()
    {
        if (!IsBuying)
        {
            BuyOfferFromSlot(1);
        }
    }

    public void BuySlotThreeOffer()
    {
        if (IsBuying)
            return;

        // The third machine only starts from ChooseGachaMachine on the States layer; other states
        // are logged as errors and ignored.
        if (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("ChooseGachaMachine") == false)
        {
            LogWithState("Unable to start gacha machine in this animator state!");
            return; 
        }
     
        BuyOfferFromSlot(2);
    }

    /// <summary>
    /// slotId is a list index and must be in range for m_currentGachaOffersList. A purchase starts
    /// only if the offer is buyable and its SlotId is slotId + 1, so index 2 must hold SlotId 3.
    /// Otherwise the first missing requirement decides the reaction, and nothing happens if no
    /// requirement is reported.
    /// </summary>
    private void BuyOfferFromSlot(int slotId)
    {
        List<Requirement> missingRequirements = new List<Requirement>();
        if (DIContainerLogic.ShopService.IsOfferBuyable(DIContainer.Player,
                m_currentGachaOffersList[slotId],
                out missingRequirements)
            && slotId + 1 == m_currentGachaOffersList[slotId].SlotId)
        {
            IsBuying = true;
            m_lastPressedSlot = slotId;
            // Results of any earlier purchase are dropped here, so the hatching coroutines wait
            // for the new server reply.
            m_hatchedFlockers.Clear();
            m_currentHatchIndex = 0;

            ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
            // The loading chain gets three things: a check that stays Running until
            // m_hatchedFlockers has entries, the server coroutine for this slot, and a warning
            // popup for failure.
            StartCoroutine(contentLoader.m_LoadingChain.DoCoroutineUntilSuccesfullElseShowError(
                (() => m_hatchedFlockers.Count <= 0 ? CriticalCoroutineRunningState.Running : CriticalCoroutineRunningState.Succesfull),
                (() => EvaluateBuyGachaOfferOnServer(slotId)),
                () =>
                    contentLoader.m_LoadingChain.ShowWarningPopupTillClicked(
                        DIContainer.GetLocaService().Tr("scouting_request_failed_header"),
                        DIContainer.GetLocaService().Tr("scouting_request_failed_desc"),
                        DIContainer.GetLocaService().Tr("scouting_request_failed_button")))
            );
         
            m_videoGachaAnimator.SetTrigger("Hide");
            anim.SetBool("HatchingProcess", true);
            m_WaitForHatch = true;
            // Slot index 2 uses the fast visualization; the other slots use the slow one, which
            // waits for FinishCurrentHatch.
            if (m_lastPressedSlot == 2)
            {
                StartCoroutine(EvaluateHatchingProcessFast());
            }
            else
            {
                StartCoroutine(EvaluateHatchingProcess(m_currentHatchIndex + 1 < m_hatchedFlockers.Count ));
            }
            ContentLoader tmp = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
            if (tmp != null)
            {
                tmp.m_LoadingChain.EnableInputInstantly(true);
            }
        }
        else if (missingRequirements.Count > 0)
        {
            Requirement missingReq = missingRequirements[0];
            switch (missingReq.RequirementType)
            {
                // A hard currency shortfall opens the hard-currency shop through the ShopInvoker
                // on this GameObject, and other items show the missing-currency info. Other
                // requirement types get no reaction.
                case RequirementType.PayItem:
                case RequirementType.HaveItem:
                    if(missingReq.NameId == "item_currency_hard")
                    {
                        GetComponent<ShopInvoker>().OpenShop("shop_hardcurrency");
                        break;
                    }
                    UIRoot.ShowMissingCurrencyInfo(missingReq);
                    break;
            }
        }
    }

    /// <summary>
    /// Sends the purchase for one slot and, on success, applies it to the player and fills
    /// m_hatchedFlockers. DIContainerWeb.IsRequestRunningOnServer acts as a shared busy flag: it is
    /// set for the request and cleared at both the failure exit and the success exit.
    /// </summary>
    private IEnumerator EvaluateBuyGachaOfferOnServer(int slotId)
    {
       if (DIContainerWeb.IsRequestRunningOnServer)
        {
            
            // If another request is running, the purchase is dropped. The abort flag lets the
            // waiting hatching coroutine close the animation, and IsBuying is cleared so a new buy
            // can start.
            m_abortHatchingProcess = true;
            IsBuying = false;
            yield break;
        }
        
        DIContainerWeb.IsRequestRunningOnServer = true;

        BuyShopOfferSharedDataObject buyDataObj = null;
        DIContainerWeb.LogicLayer.BuyOfferFromShopWithSpecificSlot("shop_gacha", slotId, o => { buyDataObj = o; });
        // The reply arrives through the callback, so the coroutine polls once per frame until the
        // callback has set it.
        while (buyDataObj == null)
        {
            yield return null;
        }

        bool succes = DIContainerWeb.GetAndHandleServerErrors(buyDataObj.ServerError);
        if (succes)
        {
            // Only None keeps the purchase. The three known offer errors are logged and fail it,
            // and any other value throws.
            switch (buyDataObj.Error)
            {
                case BuyShopOfferError.None:
                    break;
                case BuyShopOfferError.BalancingMissing:
                    DIContainer.Logger.Log(GetType(), "Buy failed balancing missing");
                    succes = false;
                    break;
                case BuyShopOfferError.OfferNotShowable:
                    DIContainer.Logger.Log(GetType(), "Buy failed not show-able");
                    succes = false;
                    break;
                case BuyShopOfferError.OfferNotBuyable:
                    DIContainer.Logger.Log(GetType(), "Buy failed not buy-able");
                    succes = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        // A failed purchase adds no flockers, so the hatching coroutine keeps waiting on the empty
        // list.
        if (succes == false)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        buyDataObj.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
        foreach (var flocker in buyDataObj.InventoryChanges.Flockers)
        {
            m_hatchedFlockers.Add(FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory,
                flocker.UniqueId));
        }

        // Only the inventory flockers are sorted; flockers from messages are appended after this
        // and stay in message order.
        m_hatchedFlockers.Sort(
            delegate(FlockerSharedGameData birdX, FlockerSharedGameData birdY)
            {
                return FlockerSharedGameData.CompareByNumber(birdX, birdY,
                    DIContainerLogic.RequirementService,
                    DIContainerBalancing.CombatValueProgressionBalancingDataProvider,
                    DIContainerBalancing.GlobalGamePlayValuesProvider);
            });

        // Example: two inventory flockers and one rewarded by message give a list of three with
        // this value at 2, so the popup appears when the third flocker is about to be shown.
        m_indexOfSentByMessageFlockers = m_hatchedFlockers.Count;
        foreach (var message in buyDataObj.SocialChanges.NewMessages)
        {
            IMailboxMessageSharedGameData messageGameData = DIContainer.Player.SocialEnvironment.GenerateMessage(
                DIContainer.Player.SocialEnvironment, message);
            // Only GenericReward messages count, and only when their first loot item is a flocker.
            if (messageGameData.BalancingData.MessageType == MessageType.GenericReward)
            {
                List<IInventoryItemSharedGameData> lootItems =
                    DIContainerLogic.LootService.GetItemsFromLoot(messageGameData.Loot, false);
                if (lootItems.Count > 0)
                {
                    FlockerSharedGameData flocker = lootItems[0] as FlockerSharedGameData;
                    if (flocker != null)
                    {
                        m_hatchedFlockers.Add(flocker);
                    }
                }
            }
        }

        DIContainerWeb.IsRequestRunningOnServer = false;
    }

    /// <summary>
    /// Slow hatching of one flocker. It waits for the server result or an abort, plays the simple
    /// egg visualization, and fills the name and stars. It then holds until FinishCurrentHatch
    /// clears m_WaitForHatch before advancing the index; with fast set, both the visualization and
    /// the hold are skipped.
    /// </summary>
    private IEnumerator EvaluateHatchingProcess(bool fast)
    {
        float timeElapsed = 0;
        while (m_hatchedFlockers.Count <= 0 && !m_abortHatchingProcess)
        {
            yield return null;
            timeElapsed += Time.deltaTime;
        }

        if (m_currentHatchIndex == m_indexOfSentByMessageFlockers)
        {
            UIRoot.ShowNotificationPopup(
                DIContainer.GetLocaService().Tr("common_warning_notification_inventoryfull_header"),
                DIContainer.GetLocaService().Tr("common_warning_notification_inventoryfull_label"));
        }

        // An abort resets the HatchingProcess bool, triggers EndHatching and redraws the signs,
        // then clears the flag for the next purchase.
        if (m_abortHatchingProcess)
        {
            anim.SetBool("HatchingProcess", false);
            anim.SetTrigger("EndHatching");

            RefreshSignStates(true);
            m_abortHatchingProcess = false;
            yield break;
        }
        if (fast){}
        else
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().SimpleEggHatchVisualization(m_hatchedFlockers[m_currentHatchIndex], m_lastPressedSlot == 0);
            yield return new WaitForSeconds(1.5f);
        }
       
        m_FlockerName.text = m_hatchedFlockers[m_currentHatchIndex].ItemLocalizedName;
        // Star i is active when i is below the rarity, so a rarity of 3 with five stars shows
        // stars 0 to 2.
        for (int i = 0; i < m_RarityStars.Count; i++)
        {
            m_RarityStars[i].SetActive(i < m_hatchedFlockers[m_currentHatchIndex].BalancingData.RarityStars);
        }

        while (fast == false && m_WaitForHatch)
        {
            yield return null;
        }

        

        anim.SetBool("HatchingProcess", false);
        // Advanced only after the hold ends, so FinishCurrentHatch still sees this flocker's index
        // while the coroutine waits.
        m_currentHatchIndex++;
    }


    /// <summary>
    /// Fast hatching of the flocker at m_currentHatchIndex. It sets m_WaitForHatch at once, which
    /// the guard in FinishCurrentHatch reads for multi-flocker results, and waits for the result
    /// the same way as the slow version. It prepares the town's fast visualization on first use,
    /// then shows the flocker and advances the index.
    /// </summary>
    private IEnumerator EvaluateHatchingProcessFast()
    {
        
        m_WaitForHatch = true;
        float timeElapsed = 0;
        while (m_hatchedFlockers.Count <= 0 && !m_abortHatchingProcess)
        {
            yield return null;
            timeElapsed += Time.deltaTime;
        }

        if (m_currentHatchIndex == m_indexOfSentByMessageFlockers)
        {
            UIRoot.ShowNotificationPopup(
                DIContainer.GetLocaService().Tr("common_warning_notification_inventoryfull_header"),
                DIContainer.GetLocaService().Tr("common_warning_notification_inventoryfull_label"));
        }

        if (m_abortHatchingProcess)
        {
            anim.SetBool("HatchingProcess", false);
            anim.SetTrigger("EndHatching");

            RefreshSignStates(true);
            m_abortHatchingProcess = false;
            yield break;
        }
        CoreTownState town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        if (town.IsFastEggHatchVisualizationSetUp() == false)
        {
            // Setup is waited out one frame at a time; the extra yield gives the town one frame
            // before IsSettingUpFastEggHatchVisualization is polled.
            town.SetupFastEggHatchVisualization();
            yield return null;
            while (town.IsSettingUpFastEggHatchVisualization())
            {
                yield return null;
            }     
        }
        town.FastEggHatchVisualization(m_hatchedFlockers[m_currentHatchIndex]);
        m_FlockerName.text = m_hatchedFlockers[m_currentHatchIndex].ItemLocalizedName;
        for (int i = 0; i < m_RarityStars.Count; i++)
        {
            m_RarityStars[i].SetActive(i < m_hatchedFlockers[m_currentHatchIndex].BalancingData.RarityStars);
        }
        m_currentHatchIndex++;
        // Animator.Update(0) evaluates the animator with no time step, so parameter changes made
        // so far apply before HatchingProcess is cleared.
        anim.Update(0);
        anim.SetBool("HatchingProcess", false);
        if (m_currentHatchIndex > m_hatchedFlockers.Count)
        {
            Invoke("FinishCurrentHatch", 1.0f);
        } 
        else
        {
            anim.Update(0);
        }
    }

    /// <summary>
    /// Closing works from ChooseGachaMachine, or from ShowGachaMachines while m_firstGachaHatch is
    /// true; any other state is logged and ignored. Leaving removes the UI state, lets the town
    /// leave the gacha and returns town input to the Town state.
    /// </summary>
    public void OnCloseButtonPressed()
    {
        if (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("ChooseGachaMachine") == false)
        {
            if (!m_firstGachaHatch || !anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("ShowGachaMachines"))
            {
                LogWithState("Unable to leave gacha machine in this animator state!");
                return;
            }
        }
        
        m_uiChild.RemoveCurrentUiState();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().LeaveGacha();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>().SetState(TownStates.Town);
    }

    /// <summary>
    /// Advances the result sequence. It ignores calls while IsBuying is false, and with several
    /// flockers also while m_WaitForHatch is false; each fast coroutine sets that flag back to true
    /// when it starts.
    /// </summary>
    public void FinishCurrentHatch()
    {
        if (m_hatchedFlockers.Count > 1 && !m_WaitForHatch)
        {
            return;
        }

        
        if (!IsBuying)
        {
            return;
        }

        // Clearing the flag also releases the slow coroutine's hold.
        m_WaitForHatch = false;
        // Remaining flockers are shown one at a time by the fast coroutine; after the last one,
        // the town finishes the hatch.
        if (m_currentHatchIndex < m_hatchedFlockers.Count)
        {
            anim.SetTrigger("ShowNextResult");
            anim.SetBool("HatchingProcess", true);
            StartCoroutine(EvaluateHatchingProcessFast());

        }
        else
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().FinishHatch(m_hatchedFlockers.Count > 1);
            // The town's gacha flocker is destroyed for any count other than one, and a single
            // result finalizes with no delay instead of one second.
            if (m_hatchedFlockers.Count != 1)
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().DestroyGachaFlocker();    
            }
            StartCoroutine(FinalizeGachaWhenReady(m_hatchedFlockers.Count == 1 ? 0f : 1f));
        }
    }
    /// <summary>
    /// Ends a purchase: IsBuying is cleared at once. After the delay it waits for the GachaResult
    /// state, triggers EndHatching, waits for any GachaFinished tutorial guide and redraws the
    /// signs.
    /// </summary>
    private IEnumerator FinalizeGachaWhenReady(float delay = 1.0f)
    {
        IsBuying = false;
        yield return new WaitForSeconds(delay);
        while (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("GachaResult") == false)
        {
            yield return null;
        }
        anim.SetTrigger("EndHatching");
        
        if (DIContainer.TutorialMgr != null)
        {
            yield return StartCoroutine(
                DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary(
                    "GachaFinished", string.Empty));
        }

        RefreshSignStates(true);
    }

    /// <summary>
    /// Immediate variant that acts only if the States layer is already in GachaResult and otherwise
    /// does nothing. It also refreshes the video sign and shows the tutorial guide without waiting.
    /// </summary>
    private void FinalizeGacha()
    {
        if(anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("GachaResult"))
        {
            anim.SetTrigger("EndHatching");
            IsBuying = false;
            UpdateVideoGachaSign();
            if (DIContainer.TutorialMgr != null)
            {
                DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant(
                    "GachaFinished", string.Empty);
            }

            RefreshSignStates(true);
        }
    }

    /// <summary>
    /// OnCloseButtonPressed leaves from ShowGachaMachines only while m_firstGachaHatch is true;
    /// otherwise it logs and stays.
    /// </summary>
    private IEnumerator WaitTillEndOfHatching()
    {
        while (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("ShowGachaMachines") == false)
        {
            yield return null;
        }

        OnCloseButtonPressed();
    }
    
    /// <summary>
    /// Reports the current States-layer state as one of the listed names, or n/a for any other
    /// state, and logs the message as an error.
    /// </summary>
    private void LogWithState(string message)
    {
        string state = "n/a";
        if (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("ChooseGachaMachine"))
        {
            state = "ChooseGachaMachine";
        }
        else if (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("StartHatching"))
        {
            state = "StartHatching";
        }
        if (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("HatchingProcess"))
        {
            state = "HatchingProcess";
        }
        else if (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("ShowGachaResult"))
        {
            state = "ShowGachaResult";
        }
        else if (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("GachaResult"))
        {
            state = "GachaResult";
        }
        else if (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("HideGachaResult"))
        {
            state = "HideGachaResult";
        }
        else if (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("ShowGachaMachines"))
        {
            state = "ShowGachaMachines";
        }

        DIContainer.Logger.Error(GetType(), message + " State: " + state);
    }
}
