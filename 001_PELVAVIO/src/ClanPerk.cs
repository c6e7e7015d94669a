/*
 * A Unity UI widget for one clan perk, driven through animator triggers for locked, unlocked and
 * active looks. SetData records the perk name and runs SetPerkData on the UIRoot, which waits for
 * this object and its animator, fills the localized labels and the activation price, then calls
 * CheckTimerStart. CheckTimerStart finds the clan perk timer that matches the perk; while it runs,
 * it fetches the activating player's data, and that callback sets m_isActivated so Update counts
 * down every frame. Activate first flushes pending clan contributions, then checks currency and
 * sends the activation request, whose response calls CheckTimerStart again.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class ClanPerk : MonoBehaviour
{
    // Store here BalancingData.NameId or BalancingData.Name (something unique) as perkBalancingName
    private string m_perkBalancingName = string.Empty;

    // locked
    [Header("Locked State")]
    [SerializeField]
    private TMPro.TextMeshProUGUI m_unlockRequirement;


    // normal
    [Header("Perk Details")]
    [SerializeField]
    private TMPro.TextMeshProUGUI m_perkDetailsLevel;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_perkDetailsTitle;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_perkDetailsDescription;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_perkDetailsDuration;

    // activation cost
    [SerializeField]
    private ResourceDisplay m_activateCost;

    // cooldown
    [Header("Activated State")]
    [SerializeField]
    private TMPro.TextMeshProUGUI m_activatedPlayerName;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_timeRemaining;
    [SerializeField]
    private AvatarDisplay m_activatedPlayerAvatar;

    // data
    private bool m_isInitialized = false;
    /// <summary>
    /// Gates the per-frame countdown in Update and picks the Active trigger in SetPerkData. Only
    /// the friend-fetch callback sets it true; UpdateTimer clears it at zero.
    /// </summary>
    private bool m_isActivated = false;
    private string m_perkLocaBase = string.Empty;
    /// <summary>
    /// Seeded from the clan timer's time left, then reduced by the frame time on every UpdateTimer
    /// call, forced calls included.
    /// </summary>
    private float m_secondsRemaining;
    /// <summary>
    /// The title given to SetData. It is sent to the server on activation, and CheckTimerStart cuts
    /// its first five characters to build the timer name.
    /// </summary>
    private string m_perkItemName;
    /// <summary>
    /// Stops CheckTimerStart from fetching the activator's data again while a timer runs. It is
    /// reset when the timer ends so the next activation loads its avatar.
    /// </summary>
    private bool m_activatedPlayerSet = false;

    // animation
    private Animator m_animator;
    #region unity methods

    public void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    public void OnEnable()
    {
        // Refreshes the timer each time the widget is shown. Before SetData runs this returns at
        // once, because m_isInitialized is still false.
        CheckTimerStart();
    }

    public void Update()
    {
        if (!m_isActivated)
            return;

        UpdateTimer();
    }

    #endregion

    public void SetClanUnlockLevel(int level)
    {
        // This can be called before Awake has run, for example while the object is inactive, so
        // the Animator is fetched here if it is still missing.
        if (m_animator == null)
        {
            m_animator = GetComponent<Animator>();
        }
        Dictionary<string, string> replacements = new Dictionary<string, string>();
        m_animator.SetTrigger("Locked");
        replacements["{level}"] = level.ToString();
        string levelText = DIContainer.GetLocaService().Tr("social_clan_clandetails_clanlevel_label", replacements);

        m_unlockRequirement.text = levelText;
    }

    private void UpdateTimer(bool forceUpdate = false)
    {
        float deltaTime = Time.deltaTime;
        m_secondsRemaining -= deltaTime;
        // Skips the label write until the whole-second part changes. For example, going from 13.02
        // to 12.99 with a delta of 0.03 gives 12 versus 13, so it redraws; 12.99 to 12.96 gives 12
        // both times, so it returns. forceUpdate bypasses the check.
        if (!forceUpdate && (int)m_secondsRemaining == (int)(m_secondsRemaining + deltaTime))
            return;
        int seconds = (int)m_secondsRemaining; // the cast drops the decimals, so we only have the int part now

        // disable update routine when finished
        if (seconds <= 0)
        {
            // At zero the label is left as it is: both flags reset, Update stops counting, and the
            // widget returns to its unlocked look.
            m_isActivated = false;
            m_activatedPlayerSet = false;
            m_animator.SetTrigger("Unlocked");
            return;
        }

        // determine time remaining in instance
        int hours = seconds / 3600;
        int minutes = (seconds % 3600) / 60;
        int secs = seconds % 60;

        // write to the label
        string newText = hours.ToString() + ":";
        if (minutes >= 10)
            newText += minutes.ToString() + ":";
        else
            newText += "0" + minutes.ToString() + ":";

        if (secs >= 10)
            newText += secs.ToString();
        else
            newText += "0" + secs.ToString();

        m_timeRemaining.text = newText;
    }

    // runs from outside of clan perk, just call for all clan perk objects instead of trying to find the right one
    public void SetData(string title, int level)
    {
        m_isInitialized = true;
        m_perkItemName = title;

        // The coroutine runs on the UIRoot because Unity cannot start a coroutine on an inactive
        // object; SetPerkData itself waits until this object becomes active.
        UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        root.StartCoroutine(SetPerkData(title, level));
    }

    public IEnumerator SetPerkData(string title, int level)
    {
        // Drops the first ten characters of the title to form the localization key base, which
        // gets "_title" here and "_desc" in the info popup.
        m_perkLocaBase = "social_clan_" + title.Substring(10);
        m_perkBalancingName = title;
        while (!gameObject.activeInHierarchy)
        {
            yield return null;
        }
        // Waits until the "State" layer has finished its current transition before firing the next
        // state trigger.
        while (m_animator.IsInTransition(m_animator.GetLayerIndex("State")))
        {
            yield return null;
        }
        if (m_isActivated)
        {
            m_animator.SetTrigger("Active");
        }
        else
        {
            m_animator.SetTrigger("Unlocked");
        }

        m_perkDetailsTitle.text = DIContainer.GetLocaService().Tr(m_perkLocaBase + "_title");
        m_perkDetailsLevel.text = DIContainer.GetLocaService().Tr("social_clan_clandetails_perk_rank_label") + " " + level.ToString();

        // Get cost
        List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> cost = new List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
        OfferBalancingData offer = DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData("offer_" + title);
        // With no offer or no buy requirement, the coroutine ends here, so the price, the Free
        // flag and the timer check are all skipped.
        if (offer == null || offer.BuyRequirements.Count < 1)
        {
            yield break;
        }

        // Display Price
        m_activateCost.SetModel("Icon_" + DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(offer.BuyRequirements[0].NameId).AssetBaseId, (int)offer.BuyRequirements[0].Value);

        // Set token of animator here
        m_animator.SetBool("Free", true);

        // Runs only after the labels and the price are set.
        CheckTimerStart();
    }

    public void Activate()
    {
        // Activate the clan perk
        StartCoroutine(ProcessActivation());
    }

    public IEnumerator ProcessActivation()
    {
        // Submit pending purchases
        ClanContribute clanContribute = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanContribute>();
        // Pending contributions are submitted and awaited first, so the currency check below runs
        // only after that request has finished.
        if (clanContribute && clanContribute.HasPendingContributions())
        {
            clanContribute.SubmitPurchases();
        }
        // Wait
        while (clanContribute && clanContribute.IsProcessingRequest())
        {
            yield return null;
        }

        // Check what offer is connected to this
        OfferBalancingData offer = DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData("offer_" + m_perkBalancingName);
        if (offer == null || offer.BuyRequirements.Count < 1)
        {
            yield break;
        }

        // Only the first buy requirement is checked. If the player has less than its value, the
        // missing-currency popup gets Activate as its callback to try again.
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, offer.BuyRequirements[0].NameId) < offer.BuyRequirements[0].Value)
        {
            UIRoot.ShowMissingCurrencyPopup(offer.BuyRequirements[0].NameId, (int)(offer.BuyRequirements[0].Value), "shop_hardcurrency", Activate);
            yield break;
        }

        // Raised before the request and lowered in ActivateResponse.
        DIContainerWeb.IsRequestRunningOnServer = true;

        DIContainerWeb.LogicLayer.ActivateClanPerk(DIContainer.Player.SocialEnvironment.Data.CurrentClanId, m_perkItemName, ActivateResponse);
    }

    public void ActivateResponse(ActivateClanPerkSharedDataObject response)
    {
        // Lowered before the error check, so a failed request still clears it. A NotEnoughCurrency
        // error also triggers a clan refresh.
        DIContainerWeb.IsRequestRunningOnServer = false;
        if (response.Error != ActivateClanPerkRequestError.None)
        {
            if (response.Error == ActivateClanPerkRequestError.NotEnoughCurrency)
            {
                DIContainer.CronJobInvoker.InvokeUpdateClan();
            }
            DebugLog.Error(GetType(), "Activating the perk failed for reason: " + response.Error.ToString());
            return;
        }
        // Changes from the response are applied to the player before the name, the currency
        // displays and the timer are refreshed.
        response.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);

        string playerName = DIContainer.Player.SocialEnvironment.Data.SocialPlayerName;
        // A null or empty social name falls back to the localized unknown-player text.
        if (playerName == null || playerName == string.Empty)
            playerName = DIContainer.GetLocaService().Tr("common_unknownplayer_name");
        m_activatedPlayerName.text = playerName;

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");

        // Rereads the clan's perk timers to start the countdown and the avatar fetch for this
        // perk.
        CheckTimerStart();

        DIContainer.CronJobInvoker.InvokeUpdateClan();

        // if this is a scout perk, we need to call UpdateScoutsInTown after activation
        CoreTownState coreTownState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        if (coreTownState != null && coreTownState.gameObject.activeInHierarchy)
        {
            coreTownState.UpdateScoutsInTown();
        }
    }

    private void CheckTimerStart()
    {
        // don't do anything if parameters aren't set
        if (!m_isInitialized)
            return;

        // There is no break, so every timer whose NameId matches is processed in turn.
        string searchName = "timer_" + m_perkItemName.Substring(5);
        foreach (PELVAVIO.Shared.vLatest.SharedGameData.TimerSharedGameData timer in DIContainer.Player.SocialEnvironment.CurrentClan.PerkTimers)
        {
            if (timer.Data.NameId != searchName)
                continue;

            // perk active?
            if (!timer.IsFinished(DIContainer.Player.Inventory))
            {
                // display time
                m_secondsRemaining = (float)timer.TimeLeftTillFinished(DIContainer.Player.Inventory).TotalSeconds;
                // The timer's UniqueId is the single uid sent to GetSpecificFriends. The callback
                // rejects any answer that does not hold exactly one player.
                List<string> playerUIDList = new List<string>();
                playerUIDList.Add(timer.Data.UniqueId);

                // load the avatar model by calling fetch friends with this player's uid
                if (!m_activatedPlayerSet)
                {
                    DIContainerWeb.IsRequestRunningOnServer = true;
                    DIContainerWeb.LogicLayer.GetSpecificFriends(playerUIDList, TimerStarterDataFetchedCallback);
                }
            }
            // perk inactive, make sure the avatar can be loaded again
            else
            {
                // A finished timer: the forced update sees zero seconds and takes the reset path
                // in UpdateTimer, which fires Unlocked.
                m_secondsRemaining = 0.0f;
                m_activatedPlayerSet = false;
                UpdateTimer(true);
            }
        }
    }

    private void TimerStarterDataFetchedCallback(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject callback)
    {
        // Lowered before the count check, so an unexpected answer still clears the flag.
        DIContainerWeb.IsRequestRunningOnServer = false;

        // in theory, there can only ever be 1 data object - our one player
        if (callback.FriendPublicPlayerDatas.Count != 1)
            return;


        List<PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData> friendDatas = new List<PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData>();


        foreach (PublicPlayerSharedDataObject ppsdo in callback.FriendPublicPlayerDatas)
        {
            // Wraps the player's public inventory so the friend data below can use it.
            PELVAVIO.Shared.vLatest.SharedGameData.InventorySharedGameData igd = new PELVAVIO.Client.GameDatas.InventoryGameData(ppsdo.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);
            igd.FillDictionary(ppsdo.PublicInventory);

            // should not happen
            if (igd == null)
                continue;

            PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData fsgd = new PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData(ppsdo);
            fsgd.SetInventory(igd);
            friendDatas.Add(fsgd);
        }

        // should not happen
        if (friendDatas.Count != 1)
            return;

        // When the activator is the local player, the name, avatar and level come from local data;
        // otherwise they come from the fetched friend data.
        if (friendDatas[0].Data.SocialId == DIContainer.Player.SocialEnvironment.Data.SocialId)
        {
            m_activatedPlayerName.text = DIContainer.Player.SocialEnvironment.Data.SocialPlayerName;
            m_activatedPlayerAvatar.SetInternalSprite(DIContainer.Player.SocialEnvironment.Data.InternalAvatarName, false);
            m_activatedPlayerAvatar.SetLevelLabel(DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));
        }
        else
        {
            m_activatedPlayerName.text = callback.FriendPublicPlayerDatas[0].SocialPlayerName;
            m_activatedPlayerAvatar.SetModel(friendDatas[0]);
        }

        // The countdown starts only once the avatar is set; the forced update draws the first
        // label value without waiting for a second to pass.
        m_isActivated = true;
        UpdateTimer(true);
        m_animator.SetTrigger("Activate");
        m_activatedPlayerSet = true;
    }

    // Show the popup with the detailed perk stats
    public void DisplayClanPerkInfoPopup()
    {
        UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (root == null)
        {
            return;
        }

        // The popup state is pushed first; the popup instance is looked up afterward, and the
        // method returns quietly if it is not found.
        root.AddUiState("GeneralInfoPopup", string.Empty);
        GeneralInfoPopup next = MonoBehaviourRegistry.Instance.GetMonoBehaviour<GeneralInfoPopup>();
        if (next == null)
        {
            return;
        }
        string infoText = DIContainer.GetLocaService().Tr(m_perkLocaBase + "_desc");
        if (infoText.Contains("{amount}"))
        {
            foreach (PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData p in DIContainerBalancing.PerkBalancingDataProvider.GetBalancingDataList())
            {
                // Matches by substring; the first perk whose NameId contains the balancing name
                // supplies the amount, and the loop then stops.
                if (!p.NameId.Contains(m_perkBalancingName))
                    continue;
                int minValue = System.Convert.ToInt32(p.PerkParameters["min"]);
                int maxValue = System.Convert.ToInt32(p.PerkParameters["max"]);
                // The mean of min and max, truncated; min 10 and max 20 gives 15.
                int loot = (int)((minValue + maxValue) * 0.5f);
                infoText = infoText.Replace("{amount}", loot.ToString());
                break;
            }
        }
        // The popup heading combines the title label with the rank label, and a dash is put in
        // front of the description.
        next.SetData(m_perkDetailsTitle.text + " " + m_perkDetailsLevel.text, "- " + infoText);
    }
}
