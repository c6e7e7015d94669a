/*
 * Runs the clan screen. It checks the age gate, feature unlock and clan membership to pick an
 * Animator state, then fills in the current clan's name, level, XP bar, perks, join rules and
 * contribution offer. It also lets the player edit, create or leave a clan and buy a contribution.
 * Name and description are typed on the native touch-screen keyboard, which Update polls every
 * frame, mirroring and trimming the text until the keyboard reports done. Create, edit, leave and
 * buy each run as a coroutine: it claims the shared DIContainerWeb.IsRequestRunningOnServer flag,
 * waits for a callback result, sorts the errors and applies the result to the player. Create, edit
 * and buy then call SetData again. m_lockRefresh is set while the edit/create form is shown, so
 * SetData does not refill the clan details over it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera;
using TMPro;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.Clan;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every screen switch is an Animator trigger (NotOldEnough, ClanLocked, NoClan, SetClanInfo,
/// ClanInfo, EditClan), so the Animator must sit on the same GameObject; Start fetches it.
/// </summary>
[RequireComponent(typeof(Animator))]
public class ClanUI : MonoBehaviour
{
    /// <summary>
    /// SetData shows this only to members whose role compares at least equal to ClanTitle.Leader.
    /// </summary>
    [SerializeField]
    private GameObject m_editClanButton;
    /// <summary>
    /// SetData writes this twice: first the formatted value of the shop offer's first buy
    /// requirement, then SetClanContributionData overwrites it with the raw requirement value when
    /// the balancing offer has exactly one content.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_contribuitonCostText;
    [SerializeField]
    private Image m_contribuitonCostImage;
    [SerializeField]
    private ClanBannerCreation m_bannerCreation;
    /// <summary>
    /// Holds the first offer of the "shop_clan" shop, cached by SetData. The purchase itself buys
    /// slot 0 of that shop.
    /// </summary>
    private OfferBalancingData m_buyContributionOffer;
    /// <summary>
    /// Set by EditClan and CreateNewClan. While it is true, SetData returns before refilling clan
    /// details, so the open form keeps its values. It is cleared by CancelEditCreate, by a
    /// successful create or edit, by CloseWindow and by ResetLockRefresh.
    /// </summary>
    private bool m_lockRefresh = false;
    /// <summary>
    /// Non-null only while a keyboard session is open. Update polls it every frame, and
    /// IsKeyboardOpen reports on it.
    /// </summary>
    private TouchScreenKeyboard m_keyboard;
    /// <summary>
    /// Chooses which label the keyboard text is mirrored into and finally committed to.
    /// </summary>
    private ClanUIKeyboardFocus m_keyboardFocus;
    
    [Header("Clan Details")]
    [SerializeField]
    private TextMeshProUGUI m_clanTitle;
    [SerializeField]
    private TextMeshProUGUI m_clanDescription;
    [SerializeField]
    private TextMeshProUGUI m_clanLevel;
    [SerializeField]
    private TextMeshProUGUI m_clanExperience;
    [SerializeField]
    private Image m_progressBar;
    [SerializeField]
    private Image m_clanIconLevelCurrent;
    [SerializeField]
    private Image m_clanIconLevelNext;
    /// <summary>
    /// Full bar width, measured once in Start. SetupClanXPBar scales it by the XP fraction.
    /// </summary>
    private float m_progressWidth;
    [SerializeField]
    private ClanBannerElement m_clanBanner;
    /// <summary>
    /// Indexed by the SortPriority of each perk's basic item, not by enumeration order, so the
    /// inspector size must cover the highest priority in use.
    /// </summary>
    [SerializeField]
    private ClanPerk[] m_perks = new ClanPerk[4];
    [SerializeField]
    private AnimatedButton m_buyContributionButton;

    [SerializeField]
    [Header("Clan Edit / Create")]
    private TextMeshProUGUI m_editActionTitle;
    [SerializeField]
    private TextMeshProUGUI m_editClanTitle;
    [SerializeField]
    private TextMeshProUGUI m_createClanTitle;
    [SerializeField]
    private TextMeshProUGUI m_editClanDescription;
    [SerializeField]
    private TextMeshProUGUI m_editCreateFinishLabel;
    [SerializeField]
    private TextMeshProUGUI m_joinClanLevel;
    [SerializeField]
    private TextMeshProUGUI m_joinConditions;
    /// <summary>
    /// m_joinInitial is the starting requirement for a new clan. m_joinInterval is the step for the
    /// +/- buttons. m_joinLevelCurrent is the last value after SetJoinLevel's clamping, and it is
    /// what gets sent to the server.
    /// </summary>
    private int m_joinInitial;
    private int m_joinInterval;
    private int m_joinLevelCurrent;
    /// <summary>
    /// Read from balancing in Start, each with a fallback when the key is missing. They bound join
    /// levels and the name and description lengths.
    /// </summary>
    private int m_clanUnlockLevel;
    private int m_clanNameLengthMin;
    private int m_clanNameLengthMax;
    private int m_clanDescriptionLengthMax;
    /// <summary>
    /// Kept in step with the displayed text by SetJoinType and sent with create and edit requests.
    /// </summary>
    private ClanJoinType m_joinTypeCurrent;
    /// <summary>
    /// EditClan and CreateNewClan switch off entries 1 and 2 and leave entry 0 as it is, so the
    /// array needs at least three assigned toggles.
    /// </summary>
    [SerializeField]
    private AnimatedToggle[] toggles = new AnimatedToggle[3];

    [SerializeField]
    [Header("Reworked Element")]
    private AnimatedButton m_clanTitleButton;
    [SerializeField]
    private AnimatedButton m_clanDescriptionButton;
    [SerializeField]
    private TextMeshProUGUI m_clanContributionAdded;

    private Animator m_animator;
    /// <summary>
    /// Found by name in Start. SetUIInteractState deactivates it while the keyboard is open, so
    /// touches don't reach the UI underneath.
    /// </summary>
    private GameObject m_uiEventSystem;
    /// <summary>
    /// Target of the current keyboard session. HandleKeyboardInput resets it to None after
    /// committing.
    /// </summary>
    public enum ClanUIKeyboardFocus
    {
        None = 0,
        Title,
        Details
    }

    /// <summary>
    /// Registers itself with MonoBehaviourRegistry so other components can look it up, then caches
    /// the Animator, the bar width, the balancing limits and the event system object.
    /// </summary>
    public void Start()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
        m_animator = GetComponent<Animator>();
        m_progressWidth = m_progressBar.rectTransform.GetWidth() * 2; // *2 because we have two images right now, to simulate both spreading in the right and left direction
        
        // Each TryGetInt that fails leaves the field at the hard-coded default below it. For
        // example, without "clan_join_min_level_interval" the +/- buttons move the join level by
        // 5.
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("clan_join_min_level_interval", out m_joinInterval))
        {
            m_joinInterval = 5;
        }

        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("clan_join_min_level_initial", out m_joinInitial))
        {
            m_joinInitial = 0;
        }

        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("clan_unlock_level", out m_clanUnlockLevel))
        {
            m_clanUnlockLevel = 0;
        }

        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("clan_title_min_characters", out m_clanNameLengthMin))
        {
            m_clanNameLengthMin = 3;
        }

        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("clan_title_max_characters", out m_clanNameLengthMax))
        {
            m_clanNameLengthMax = 15;
        }

        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("clan_desc_max_characters", out m_clanDescriptionLengthMax))
        {
            m_clanDescriptionLengthMax = 50;
        }

        // When the lookup fails only an error is logged. SetUIInteractState still dereferences
        // this field later.
        m_uiEventSystem = GameObject.Find("UIEventSystem");
        if (m_uiEventSystem == null)
        {
            DebugLog.Error(GetType(), "Unable to find the UIEventSystem");
        }
    }

    /// <summary>
    /// Idle until a keyboard session exists. Each frame the preview is updated and trimmed before
    /// the done check, so the text committed on the done frame has already been cut to the limit.
    /// Interaction is then turned back on.
    /// </summary>
    public void Update()
    {
        if (m_keyboard == null)
        {
            return;
        }
        UpdateLivePreview();

        if (m_keyboard.done)
        {
            HandleKeyboardInput();
            SetUIInteractState(true);
        }
    }

    /// <summary>
    /// Chooses the screen state in a fixed order: age gate, then feature unlock, then membership,
    /// then clan details. The first failing check sets its trigger and skips the rest.
    /// </summary>
    public void SetData()
    {
        // Runs before any branch, so the member lock is refreshed even when a gate fails.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI>().RefreshMemberLock();

        if (!DIContainer.Player.CanPassAgeGate(DIContainerLogic.RequirementService))
        {
            m_animator.SetTrigger("NotOldEnough");
            // The age verification state is pushed only while the check has not been done yet;
            // otherwise just the NotOldEnough state is shown.
            if (!DIContainer.Player.IsAgeGateCheckAlreadyDone())
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().AddUiState("AgeVerification");
            }
        }
        else if (!DIContainer.Player.IsClanFeatureUnlocked(DIContainerLogic.InventoryService))
        {
            m_animator.SetTrigger("ClanLocked");
        }
        else if (!DIContainer.Player.SocialEnvironment.IsInClan())
        {
            m_animator.SetTrigger("NoClan");
        }
        else
        {
            ClanSharedGameData clan = DIContainer.Player.SocialEnvironment.CurrentClan;
            // In a clan but without loaded data: returns without setting any trigger, so the
            // screen stays as it was.
            if (clan == null)
            {
                return;
            }

            // An open edit/create form blocks the refresh. Callers that want a repaint clear
            // m_lockRefresh first.
            if (m_lockRefresh)
                return;

            m_animator.SetTrigger("SetClanInfo");
            // Only the first offer and only its first buy requirement feed the cost label; with no
            // offers the label keeps its previous text.
            List<OfferBalancingData> offers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_clan", true);
            if (offers.Count > 0)
            {
                m_buyContributionOffer = offers[0];
                Requirement requirement = null;
                foreach (Requirement buyRequirement in DIContainerLogic.ShopService.GetBuyRequirements(m_buyContributionOffer))
                {
                    requirement = buyRequirement;
                    break;
                }
                if (requirement != null)
                {
                    m_contribuitonCostText.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat((int)requirement.Value);
                }
            }

            m_clanTitle.text = clan.Data.Name;
            m_clanDescription.text = clan.Data.Description;

            // "{level}" is the placeholder the localised level label is filled through.
            Dictionary<string, string> ls = new Dictionary<string, string>();
            ls["{level}"] = clan.Data.Level.ToString();
            string toSet = DIContainer.GetLocaService().Tr("social_clan_clandetails_clanlevel_label", ls);
            m_clanLevel.text = toSet;
            SetupClanXPBar(clan);
            SetupClanPerks();
            // Loads the server's join settings into the fields the edit form works on.
            // SetJoinLevel may clamp the level, so the stored value can differ from the clan's.
            m_joinTypeCurrent = clan.Data.JoinType;
            m_joinLevelCurrent = clan.Data.JoinLevel;
            SetJoinLevel(m_joinLevelCurrent);
            SetJoinType(m_joinTypeCurrent);

            // The enum comparison treats any role ranked below Leader as unable to edit.
            if (DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(DIContainer.Player.SocialEnvironment.Data.SocialId) < ClanTitle.Leader)
            {
                m_editClanButton.SetActive(false);
            }
            else
            {
                m_editClanButton.SetActive(true);
            }
            m_clanBanner.SetData(DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner);
            // Runs after the cost label was set above, so its value wins whenever the balancing
            // offer has exactly one content.
            SetClanContributionData();
        }
    }

    /// <summary>
    /// At max level the bar is filled and a localised max label is shown. Otherwise the text reads
    /// "current / needed" and the width is the same fraction of m_progressWidth. When the goal is 0
    /// and the clan is not at max, nothing is updated.
    /// </summary>
    private void SetupClanXPBar(ClanSharedGameData clan)
    {
        int remainingPoints = clan.Data.XpCurrentRelativ;
        int progressGoal = clan.GetXpNeededForNextLevel(DIContainerLogic.InventoryService);
        if (clan.GetMaxClanLevel(DIContainerLogic.InventoryService) == clan.Data.Level)
        {
            m_progressBar.rectTransform.SetWidth(m_progressWidth);
            m_clanExperience.text = DIContainer.GetLocaService().Tr("social_clan_clandetails_maxlevel_label");
        }
        else if (progressGoal != 0)
        {
            string toSet = remainingPoints.ToString() + " / " + progressGoal;
            m_clanExperience.text = toSet;
            // Example: m_progressWidth 400, XpCurrentRelativ 30 and progressGoal 120 give 400 ×
            // 0.25 = 100.
            float width = m_progressWidth * ((float)clan.Data.XpCurrentRelativ / (float)progressGoal);
            m_progressBar.rectTransform.SetWidth(width);
        }
    }

    /// <summary>
    /// Called each frame from Update while a keyboard is open. It copies the keyboard text into the
    /// focused label and cuts the keyboard text to the balancing limit. The label is written before
    /// the cut, so it shows the shortened text on the next frame.
    /// </summary>
    public void UpdateLivePreview()
    {
        if (m_keyboardFocus == ClanUIKeyboardFocus.Title)
        {
            m_createClanTitle.text = m_keyboard.text;
            int maxChar = 0;
            // Reads the limit again every frame rather than using the value cached in Start; the
            // fallback is the same.
            if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("clan_title_max_characters", out maxChar))
            {
                maxChar = 15;
            }
            int currentLength = m_keyboard.text.Length;
            if (currentLength > maxChar)
            {
                // Example: limit 15 and 17 typed characters leave the first 15 in the keyboard.
                m_keyboard.text = m_keyboard.text.Substring(0, maxChar);
            }
        }
        else if (m_keyboardFocus == ClanUIKeyboardFocus.Details)
        {
            m_editClanDescription.text = m_keyboard.text;
            int maxChar = 0;
            if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("clan_desc_max_characters", out maxChar))
            {
                maxChar = 50;
            }
            int currentLength = m_keyboard.text.Length;
            if (currentLength > maxChar)
            {
                m_keyboard.text = m_keyboard.text.Substring(0, maxChar);
            }
        }
    }

    /// <summary>
    /// Focus must be set before OpenKeyboardInput, which uses it to prefill the keyboard.
    /// </summary>
    public void EditTitle()
    {
        m_keyboardFocus = ClanUIKeyboardFocus.Title;
        OpenKeyboardInput();
    }

    public void EditDescription()
    {
        m_keyboardFocus = ClanUIKeyboardFocus.Details;
        OpenKeyboardInput();
    }

    /// <summary>
    /// Opens an empty native keyboard, then copies in the focused label's current text unless that
    /// text is still the localised placeholder. In that case it returns before
    /// SetUIInteractState(false), so the UI stays interactive for that session.
    /// </summary>
    public void OpenKeyboardInput()
    {
        TouchScreenKeyboard.hideInput = false;
        // m_keyboard becomes non-null here, which starts the per-frame polling in Update.
        m_keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false);

        if (m_keyboardFocus == ClanUIKeyboardFocus.Title)
        {
            if (m_createClanTitle.text == DIContainer.GetLocaService().Tr("social_clan_noclan_input_clan_name"))
            {
                return;
            }
            m_keyboard.text = m_createClanTitle.text;
        }

        if (m_keyboardFocus == ClanUIKeyboardFocus.Details)
        {
            if (m_editClanDescription.text == DIContainer.GetLocaService().Tr("social_clan_noclan_input_clan_description"))
            {
                return;
            }
            m_keyboard.text = m_editClanDescription.text;
        }
        SetUIInteractState(false);
    }

    /// <summary>
    /// Commits the final text to the focused label. Clearing both fields ends polling in Update and
    /// makes IsKeyboardOpen return false.
    /// </summary>
    private void HandleKeyboardInput()
    {
        switch (m_keyboardFocus)
        {
            case ClanUIKeyboardFocus.None:
                // Do nothing
                break;
            case ClanUIKeyboardFocus.Title:
                m_createClanTitle.text = m_keyboard.text;
                break;
            case ClanUIKeyboardFocus.Details:
                m_editClanDescription.text = m_keyboard.text;
                break;
        }

        m_keyboardFocus = ClanUIKeyboardFocus.None;
        m_keyboard = null;
    }

    /// <summary>
    /// A leader who is the last member is warned that leaving disbands the clan. A leader with
    /// other members only gets a notice, with no leave action. Everyone else gets a plain leave
    /// confirmation that calls LeaveClan.
    /// </summary>
    public void PromptLeaveClan()
    {
        if (DIContainer.Player.SocialEnvironment.CurrentClan.IsClanLeaderAndLastMember(DIContainer.Player.SocialEnvironment.Data.SocialId))
        {
            Chimera.UI.UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr("social_clan_disband_warning_header"), DIContainer.GetLocaService().Tr("social_clan_disband_warning_content"), LeaveClan, null);
        }
        else if (DIContainer.Player.SocialEnvironment.CurrentClan.IsClanLeaderAndNotLastMember(DIContainer.Player.SocialEnvironment.Data.SocialId))
        {
            Chimera.UI.UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("social_clan_leave_leader_header"), DIContainer.GetLocaService().Tr("social_clan_leave_leader_content"));
        }
        else
        {
            Chimera.UI.UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr("social_clan_leave_warning_header"), DIContainer.GetLocaService().Tr("social_clan_leave_warning_content"), LeaveClan, null);
        }
    }

    /// <summary>
    /// Switches to the NoClan state before the server has answered; the coroutine then does the
    /// request and the local cleanup.
    /// </summary>
    public void LeaveClan()
    {
        m_animator.SetTrigger("NoClan");
        StartCoroutine(FinishClanLeaveOnServer());
    }

    /// <summary>
    /// Gives up at once if another request holds the shared busy flag; otherwise it claims the flag
    /// for the length of this request.
    /// </summary>
    private IEnumerator FinishClanLeaveOnServer()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;

        LeaveClanSharedDataObject leaveClanSharedData = null;
        // The callback fills the local variable, and the loop below yields one frame at a time
        // until it is non-null. There is no timeout.
        DIContainerWeb.LogicLayer.LeaveCurrentClan(o => { leaveClanSharedData = o; });
        while (leaveClanSharedData == null)
        {
            yield return null;
        }
        // Only a failure reported by GetAndHandleServerErrors stops the flow. IsNotInClan and
        // ServerError inside the result are logged or ignored, and the cleanup below still runs.
        bool success = DIContainerWeb.GetAndHandleServerErrors(leaveClanSharedData.ServerError);
        // handle error
        if (success)
        {
            switch (leaveClanSharedData.Error)
            {
                case LeaveClanRequestError.None:
                    // no error
                    break;
                case LeaveClanRequestError.IsNotInClan:
                    DebugLog.Error("ClanUI: Player is trying to leave a clan but is not a part of one");
                    break;
                case LeaveClanRequestError.ServerError:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        DebugLog.Error("Leave clan result: " + leaveClanSharedData.Error);
        if (!success)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // The chat room name is read from CurrentClan, with a null check, before the server result
        // is applied to the player.
        if (DIContainer.Player.SocialEnvironment.CurrentClan != null)
        {
            DIContainerWeb.Chat.LeaveChatRoom(DIContainer.Player.SocialEnvironment.CurrentClan.Data.ChatRoomName);
        }
        ChatHandler chatHandler = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatHandler>();
        if (chatHandler)
        {
            chatHandler.ClearClanMessages();
        }

        ClanManagerUI clanManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI>();
        if (clanManager != null)
        {
            clanManager.m_clanMemberUI.SetData();
        }

        // The busy flag is released only after the result has been applied, and the member lock is
        // refreshed last.
        leaveClanSharedData.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
        DIContainerWeb.IsRequestRunningOnServer = false;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI>().RefreshMemberLock();
    }

    /// <summary>
    /// Prefills the form from the current clan and locks refreshes. The description button keeps
    /// whatever interactable state it already had.
    /// </summary>
    public void EditClan()
    {
        m_bannerCreation.InitializeBanner(DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner);
        m_lockRefresh = true;
        m_clanTitleButton.interactable = false;
        ClanSharedGameData clan = DIContainer.Player.SocialEnvironment.CurrentClan;

        m_animator.SetTrigger("EditClan");
        // When Tr returns null, the ?? keeps the label's existing text.
        m_editActionTitle.text = DIContainer.GetLocaService().Tr("social_clan_clanproperties_editclan_header") ?? m_editActionTitle.text;
        m_editClanDescription.text = clan.Data.Description;
        m_editClanTitle.text = clan.Data.Name;
        m_editCreateFinishLabel.text = DIContainer.GetLocaService().Tr("common_edit_finish_label") ?? m_editCreateFinishLabel.text;
        toggles[1].isOn = false;
        toggles[2].isOn = false;
    }

    /// <summary>
    /// Fills the title and description labels with localised placeholder texts. OpenKeyboardInput,
    /// FinishCreateClan and FinishClanCreationOnServer compare against these texts to tell whether
    /// anything was entered.
    /// </summary>
    public void CreateNewClan()
    {
        m_lockRefresh = true;
        m_animator.SetTrigger("EditClan");
        m_clanTitleButton.interactable = true;
        m_clanDescriptionButton.interactable = true;

        m_editActionTitle.text = DIContainer.GetLocaService().Tr("social_clan_clanproperties_newclan_header") ?? m_editActionTitle.text;
        m_editClanTitle.text = DIContainer.GetLocaService().Tr("common_create_label") ?? m_editClanTitle.text;
        m_createClanTitle.text = DIContainer.GetLocaService().Tr("social_clan_noclan_input_clan_name") ?? m_createClanTitle.text;
        m_editClanDescription.text = DIContainer.GetLocaService().Tr("social_clan_noclan_input_clan_description") ?? m_editClanDescription.text;
        // Passes through SetJoinLevel, so the initial value is clamped like any other.
        SetJoinLevel(m_joinInitial);
        SetJoinType(ClanJoinType.Anyone);
        // A new banner starts with ID 0 for icon, border and pattern, and the banner editor is
        // initialised with it.
        ClanBanner clanBanner = new ClanBanner();
        clanBanner.IconID = 0;
        clanBanner.BorderID = 0;
        clanBanner.PatternID = 0;
        toggles[1].isOn = false;
        toggles[2].isOn = false;
        m_bannerCreation.InitializeBanner(clanBanner);
    }

    /// <summary>
    /// Having a current clan means the form was opened for editing; otherwise it was opened for
    /// creation.
    /// </summary>
    public void FinishEditCreate()
    {
        if (DIContainer.Player.SocialEnvironment.CurrentClan != null)
        {
            FinishEditClan();
        }
        else
        {
            FinishCreateClan();
        }
    }

    public void FindClan()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI>().SwitchToClanListRecommended();
    }

    /// <summary>
    /// Clears the lock before SetData so the details can be refilled. SetData may set a further
    /// trigger after the one chosen here.
    /// </summary>
    public void CancelEditCreate()
    {
        if (DIContainer.Player.SocialEnvironment.IsInClan())
        {
            m_animator.SetTrigger("ClanInfo");
        }
        else
        {
            m_animator.SetTrigger("NoClan");
        }
        m_lockRefresh = false;
        SetData();
    }

    /// <summary>
    /// Rejects a title that is still the placeholder or whose length is outside [min, max]. Example
    /// with 3 and 15: "AB" fails and the popup body gets {min}=3 and {max}=15. The description is
    /// checked only against its maximum. Neither failure starts a request.
    /// </summary>
    private void FinishCreateClan()
    {
        if ((m_createClanTitle.text == DIContainer.GetLocaService().Tr("social_clan_noclan_input_clan_name")) || (m_createClanTitle.text.Length > m_clanNameLengthMax) || (m_createClanTitle.text.Length < m_clanNameLengthMin))
        {
            string body = string.Empty;
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict["{min}"] = m_clanNameLengthMin.ToString();
            dict["{max}"] = m_clanNameLengthMax.ToString();
            body = DIContainer.GetLocaService().Tr("social_clan_create_title_invalid_length_body", dict);
            Chimera.UI.UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("social_clan_create_title_invalid_length_header"), body);

            return;
        }

        if (m_editClanDescription.text.Length > m_clanDescriptionLengthMax)
        {
            string body = string.Empty;
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict["{max}"] = m_clanDescriptionLengthMax.ToString();
            body = DIContainer.GetLocaService().Tr("social_clan_create_desc_invalid_length_body", dict);
            Chimera.UI.UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("social_clan_create_desc_invalid_length_header"), body);

            return;
        }
        
        StartCoroutine(FinishClanCreationOnServer());
    }

    /// <summary>
    /// Shares the busy-flag protocol of the other request coroutines. Logic errors about names show
    /// a popup and stop; NotUnlockedClanCreation and AlreadyInClan are only logged and the result
    /// is still applied.
    /// </summary>
    private IEnumerator FinishClanCreationOnServer()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;

        CreateClanSharedDataObject createClanSharedData = null;
        // An untouched description is sent as an empty string rather than as the placeholder.
        var text = m_editClanDescription.text;
        if (text == DIContainer.GetLocaService().Tr("social_clan_noclan_input_clan_description"))
        {
            text = String.Empty;
        }

        // SetJoinLevel stores 0 to mean no requirement; the request sends 1 instead.
        var joinLevel = m_joinLevelCurrent;
        if (joinLevel == 0)
        {
            joinLevel = 1;
        }
        DIContainerWeb.LogicLayer.CreateNewClan(m_createClanTitle.text, text, m_joinTypeCurrent, joinLevel, m_bannerCreation.GetBanner(), o => { createClanSharedData = o; });
        while (createClanSharedData == null)
        {
            yield return null;
        }
        bool success = DIContainerWeb.GetAndHandleServerErrors(createClanSharedData.ServerError);
        // handle error
        if (success)
        {
            switch (createClanSharedData.Error)
            {
                case CreateClanRequestError.None:
                    // no error
                    break;
                case CreateClanRequestError.NotUnlockedClanCreation:
                    DebugLog.Error("ClanUI: Player is attempting to create clan but has not reached the required level");
                    break;
                case CreateClanRequestError.InvalidClanName:
                    Chimera.UI.UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("social_clan_create_name_invalid_header"), DIContainer.GetLocaService().Tr("social_clan_create_name_invalid_content"));
                    success = false;
                    break;
                case CreateClanRequestError.SameNameExists:
                    Chimera.UI.UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("social_clan_create_name_taken_header"), DIContainer.GetLocaService().Tr("social_clan_create_name_taken_content"));
                    success = false;
                    break;
                case CreateClanRequestError.AlreadyInClan:
                    DebugLog.Error("ClanUI: Player is attempting to create clan but they are already in a clan");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        if (!success)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // The busy flag is released before the result is applied, unlike in the leave coroutine.
        DIContainerWeb.IsRequestRunningOnServer = false;
        createClanSharedData.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
        // After applying, the player joins the new clan's chat room and the last seen clan level
        // is stored as 1 and saved.
        DIContainerWeb.Chat.ConnectToChatRoom(createClanSharedData.ClanData.ChatRoomName, false);
        DIContainer.PersistantKeyValueStorage.SetInt("ClanLastSeenLevel", 1);
        DIContainer.PersistantKeyValueStorage.Save(b => { });
        m_lockRefresh = false;
        SetData();
    }

    private void FinishEditClan()
    {
        StartCoroutine(FinishClanEditOnServer());
    }

    /// <summary>
    /// Sends only description, banner, join type and join level; the title label is not part of the
    /// request. Every error other than None stops before anything is applied.
    /// </summary>
    private IEnumerator FinishClanEditOnServer()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;

        EditClanSharedDataObject editClanSharedData = null;
        // Same 0 → 1 join level mapping as clan creation.
        var joinLevel = m_joinLevelCurrent;
        if (joinLevel == 0)
        {
            joinLevel = 1;
        }
        DIContainerWeb.LogicLayer.EditClanData(m_editClanDescription.text, m_bannerCreation.GetBanner(), m_joinTypeCurrent, joinLevel, o => { editClanSharedData = o; });
        DebugLog.Error("Sending edit clan data: " + m_editClanDescription.text);
        while (editClanSharedData == null)
        {
            yield return null;
        }
        bool success = DIContainerWeb.GetAndHandleServerErrors(editClanSharedData.ServerError);
        // handle error
        if (success)
        {
            switch (editClanSharedData.Error)
            {
                case EditClanRequestError.None:
                    // no error
                    break;
                case EditClanRequestError.NoClan:
                case EditClanRequestError.NotMemberInClan:
                case EditClanRequestError.NotRoleToEdit:
                case EditClanRequestError.UploadError:
                case EditClanRequestError.ServerError:
                    success = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        DebugLog.Error("Error: " + editClanSharedData.Error);
        if (!success)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        editClanSharedData.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
        DebugLog.Error("Finished editing clan with error:" + editClanSharedData.Error);
        DIContainerWeb.IsRequestRunningOnServer = false;
        m_lockRefresh = false;
        SetData();
    }

    /// <summary>
    /// Steps are applied in order: 1 becomes 0, the value is raised to the unlock level, then
    /// lowered to the max player rank. Example with unlock level 5 and interval 5: input 1 becomes
    /// 0, then 5, and the label shows the "none" text. Input 10 shows the prefix text followed by
    /// 10. Input 45 with a max rank of 40 becomes 40.
    /// </summary>
    private void SetJoinLevel(int value)
    {
        // Because we skip rank 1 -> we skip this in the balancing -> this means 1 is alright
        if (value == 1)
        {
            value = 0;
        }

        // Can't go lower than the clan unlock level
        if (value < m_clanUnlockLevel)
        {
            value = m_clanUnlockLevel;
        }

        // The level can't be higher than our max level
        int maxRank = DIContainerLogic.InventoryService.GetMaxLevelForItem("item_levelable_player_rank");
        if (value > maxRank)
        {
            value = maxRank;
        }

        string finalValueString;
        // Both the unlock level and 0 are shown as having no requirement.
        if (value == m_clanUnlockLevel || value == 0)
        {
            finalValueString = DIContainer.GetLocaService().Tr("social_clan_join_min_level_none");
        }
        else
        {
            finalValueString = DIContainer.GetLocaService().Tr("social_clan_join_min_level");
            finalValueString += value;
        }
        m_joinLevelCurrent = value;
        m_joinClanLevel.text = finalValueString;
    }

    /// <summary>
    /// Steps by m_joinInterval; SetJoinLevel clamps the result, so repeated presses stop at the
    /// unlock level or the max rank.
    /// </summary>
    public void IncreaseJoinRequirement()
    {
        SetJoinLevel(m_joinLevelCurrent + m_joinInterval);
    }

    public void DecreaseJoinRequirements()
    {
        SetJoinLevel(m_joinLevelCurrent - m_joinInterval);
    }

    /// <summary>
    /// Steps through the integer range from Anyone to Nobody, wrapping past Nobody back to Anyone.
    /// Any enum values between those two numbers are included in numeric order.
    /// </summary>
    public void IncreaseJoinType()
    {
        int value = (int)m_joinTypeCurrent;
        ++value;
        if (value > (int)ClanJoinType.Nobody)
        {
            value = (int)ClanJoinType.Anyone;
        }
        m_joinTypeCurrent = (ClanJoinType)value;
        SetJoinType(m_joinTypeCurrent);
    }

    public void DecreaseJoinType()
    {
        int value = (int)m_joinTypeCurrent;
        --value;
        if (value < (int)ClanJoinType.Anyone)
        {
            value = (int)ClanJoinType.Nobody;
        }
        m_joinTypeCurrent = (ClanJoinType)value;
        SetJoinType(m_joinTypeCurrent);
    }

    
    /// <summary>
    /// An enum value without a case leaves the join label empty.
    /// </summary>
    public void SetJoinType(ClanJoinType type)
    {
        m_joinTypeCurrent = type;
        string joinText = string.Empty;
        switch(m_joinTypeCurrent)
        {
            case ClanJoinType.Anyone:
                joinText = DIContainer.GetLocaService().Tr("social_clan_join_type_anyone");
                break;
            case ClanJoinType.Invitation:
                joinText = DIContainer.GetLocaService().Tr("social_clan_join_type_invitation");
                break;
            case ClanJoinType.Nobody:
                joinText = DIContainer.GetLocaService().Tr("social_clan_join_type_nobody");
                break;
            case ClanJoinType.Request:
                joinText = DIContainer.GetLocaService().Tr("social_clan_join_type_request");
                break;
        }
        m_joinConditions.text = joinText;
    }

    /// <summary>
    /// Only progression entries of "clan_shared_level" count. An entry is unlocked when its Level
    /// is below the current clan level; all others are locked. Each perk is keyed by the NameId of
    /// the entry's first drop table, and each perk ends up in exactly one dictionary.
    /// </summary>
    public void SetupClanPerks()
    {
        List<GenericLevelProgressionBalancingData> unlockedPerks = new List<GenericLevelProgressionBalancingData>();
        List<GenericLevelProgressionBalancingData> lockedPerks = new List<GenericLevelProgressionBalancingData>();
        int clanLevel = DIContainer.Player.SocialEnvironment.CurrentClan.Data.Level;

        foreach (GenericLevelProgressionBalancingData genericItem in DIContainerBalancing.GenericLevelProgressionBalancingDataProvider.GetBalancingDataList())
        {
            if (genericItem.LevelableItemId != "clan_shared_level")
            {
                continue;
            }
            if (genericItem.Level < clanLevel)
            {
                unlockedPerks.Add(genericItem);
            }
            else
            {
                lockedPerks.Add(genericItem);
            }
        }
        // sort by reverse order
        unlockedPerks.Sort(delegate(GenericLevelProgressionBalancingData a, GenericLevelProgressionBalancingData b)
        {
            return b.Level.CompareTo(a.Level);
        });

        Dictionary<string, int> unlockedPerkLevels = new Dictionary<string, int>();
        Dictionary<string, int> lockedPerkLevels = new Dictionary<string, int>();

        // The list is sorted by level, highest first, so the first entry kept per perk is the
        // highest passed level. The number shown comes from the clan's PerkItems, not from that
        // entry.
        foreach (GenericLevelProgressionBalancingData balancingData in unlockedPerks)
        {
            if (balancingData.LevelPassedDropTables == null)
            {
                continue;
            }
            LootDropTable dropTable = null;
            foreach (LootDropTable levelDropTable in balancingData.LevelPassedDropTables)
            {
                dropTable = levelDropTable;
                break;
            }
            if (dropTable == null)
            {
                continue;
            }

            if (unlockedPerkLevels.ContainsKey(dropTable.NameId))
            {
                continue;
            }
            // Stays 0 when the clan has no perk item with this name.
            int curValue = 0;
            foreach (BasicItemSharedDataObject perk in DIContainer.Player.SocialEnvironment.CurrentClan.Data.PerkItems)
            {
                if (perk.NameId == dropTable.NameId)
                {
                    curValue = perk.Value;
                    break;
                }
            }

            unlockedPerkLevels.Add(dropTable.NameId, curValue);
        }

        // Locked entries are taken in provider order. A perk is skipped if it was already kept as
        // locked or is already unlocked.
        foreach (GenericLevelProgressionBalancingData balanceData in lockedPerks)
        {
            LootDropTable dropTable = null;
            if (balanceData.LevelPassedDropTables != null)
            {
                foreach (LootDropTable levelDropTable in balanceData.LevelPassedDropTables)
                {
                    dropTable = levelDropTable;
                    break;
                }
            }
            if (dropTable == null)
            {
                continue;
            }
            if (lockedPerkLevels.ContainsKey(dropTable.NameId))
            {
                continue;
            }
            // Example: clan level 3, and a perk first granted by the level 4 entry. It is locked
            // and shown as unlocking at 5, because the Level < clanLevel rule only counts that
            // entry once the clan reaches 5.
            if (unlockedPerkLevels.ContainsKey(dropTable.NameId))
            {
                continue;
            }
            // +1 to show what the level would be when unlocked
            lockedPerkLevels.Add(dropTable.NameId, balanceData.Level + 1);
        }

        // Slots are chosen by GetPerkIndex, not by the counter. Unlocked perks get SetData; locked
        // perks get only their unlock level.
        int index = 0;
        foreach (KeyValuePair<string, int> item in unlockedPerkLevels)
        {
            m_perks[GetPerkIndex(item.Key)].SetData(item.Key, item.Value);
            index++;
        }

        index = unlockedPerkLevels.Count;
        foreach (KeyValuePair<string, int> item in lockedPerkLevels)
        {
            m_perks[GetPerkIndex(item.Key)].SetClanUnlockLevel(item.Value);
            index++;
        }
    }

    /// <summary>
    /// Linear search of all basic items for a matching NameId. When nothing matches, an error is
    /// logged and slot 0 is returned.
    /// </summary>
    public int GetPerkIndex(string perkName)
    {
        IList<BasicItemBalancingData> balancingList = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingDataList();
        foreach (BasicItemBalancingData balancingData in balancingList)
        {
            if (balancingData.NameId == perkName)
            {
                return balancingData.SortPriority;
            }
        }

        DebugLog.Error(GetType(), "Sort order invalid or basic item not found for: " + perkName);
        return 0;
    }

    /// <summary>
    /// Re-reads the shop offers instead of using the cached one. With no offers, IsOfferBuyable is
    /// skipped, the missing list stays empty and the method returns without any popup.
    /// </summary>
    public void BuyContributionClicked()
    {
        List<OfferBalancingData> offers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_clan", true);
        List<Requirement> missingBuyRequirements = new List<Requirement>();

        if (offers.Count > 0 && DIContainerLogic.ShopService.IsOfferBuyable(DIContainer.Player, offers[0], out missingBuyRequirements))
        {
            StartCoroutine(EvaluateBuyContributionOnServer());
        }
        else
        {
            if (missingBuyRequirements.Count == 0)
            {
                return;
            }
            // Only the first missing requirement is reported. BuyContributionClicked is passed as
            // the popup's follow-up action, so the purchase is attempted again from there.
            Chimera.UI.UIRoot.ShowMissingCurrencyPopup(missingBuyRequirements[0].NameId, (int)missingBuyRequirements[0].Value, "shop_softcurrency", BuyContributionClicked);
        }
    }

    private IEnumerator EvaluateBuyContributionOnServer()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;

        BuyShopOfferSharedDataObject buyShopOfferSharedDataObject = null;
        // The button is disabled for the length of the request and re-enabled once the result is
        // known, whether or not the purchase succeeded.
        m_buyContributionButton.interactable = false;
        // Slot 0 of "shop_clan" is bought, matching the first offer read by SetData and
        // BuyContributionClicked.
        DIContainerWeb.LogicLayer.BuyOfferFromShopWithSpecificSlot("shop_clan", 0, o => { buyShopOfferSharedDataObject = o; });
        while (buyShopOfferSharedDataObject == null)
        {
            yield return null;
        }

        // Handle errors
        bool succes = DIContainerWeb.GetAndHandleServerErrors(buyShopOfferSharedDataObject.ServerError);

        if (succes)
        {
            switch (buyShopOfferSharedDataObject.Error)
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

        m_buyContributionButton.interactable = true;
        DIContainerWeb.IsRequestRunningOnServer = false;
        if (!succes)
        {
            yield break;
        }

        // After the purchase is applied, both currency displays are refreshed.
        buyShopOfferSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");

        if (DIContainer.Player.SocialEnvironment.CurrentClan == null)
        {
            yield break;
        }
        OfferBalancingData offer;
        // The clan score is raised locally by the single content amount of
        // "offer_misc_clan_contribution". If the player has no clan, or the offer is missing or
        // has other than one content, the coroutine ends without the score change or SetData.
        DIContainerBalancing.OfferBalancingDataProvider.TryGetBalancingData("offer_misc_clan_contribution", out offer);
        if (offer == null || offer.OfferContents.Count != 1)
        {
            yield break;
        }
        DIContainer.Player.SocialEnvironment.CurrentClan.AddScore(offer.OfferContents[0].Amount, DIContainer.Player.SocialEnvironment.Data.SocialId, DIContainerLogic.InventoryService, DIContainerLogic.LootService, DIContainerLogic.ShopService, DIContainerBalancing.TimerBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
        SetData();
    }

    /// <summary>
    /// Updates the clan attention marker in the town view when that component is registered, and
    /// clears the refresh lock so the next SetData repaints.
    /// </summary>
    public void CloseWindow()
    {
        CoreTownState coreTownState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        if (coreTownState != null)
        {
            coreTownState.SetClanAttationMarker();
        }

        m_lockRefresh = false;
    }

    public void ResetStates()
    {
        // currently no states used when star leading to clan menu
    }

    /// <summary>
    /// Turns the UI event system and the map camera controller on or off together. Both
    /// m_uiEventSystem and a registered MapCameraController are dereferenced here without checks.
    /// </summary>
    private void SetUIInteractState(bool state)
    {
        m_uiEventSystem.SetActive(state);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>().enabled = state;
    }
    
    /// <summary>
    /// Hides the buy button at max clan level, then fills the bonus and cost from
    /// "offer_misc_clan_contribution". If that offer is missing, an error is logged and the cost
    /// label keeps the value SetData wrote.
    /// </summary>
    private void SetClanContributionData()
    {
        ClanSharedGameData clan = DIContainer.Player.SocialEnvironment.CurrentClan;
        if (clan == null)
        {
            return;
        }

        if (DIContainer.Player.SocialEnvironment.CurrentClan.Data.Level == clan.GetMaxClanLevel(DIContainerLogic.InventoryService))
        {
            m_buyContributionButton.gameObject.SetActive(false);
        }
        else
        {
            m_buyContributionButton.gameObject.SetActive(true);
        }


        OfferBalancingData offer = null;
        DIContainerBalancing.OfferBalancingDataProvider.TryGetBalancingData("offer_misc_clan_contribution", out offer);
        if (offer == null)
        {
            DebugLog.Error(GetType(), "Unable to fetch the clan contribution offer");
            return;
        }
        // "+amount" is shown only when the offer's first content is the clan contribution
        // currency.
        if (offer.OfferContents.Count != 0 && offer.OfferContents[0].NameId == "item_currency_clan_contribution")
        {
            m_clanContributionAdded.text = "+" + offer.OfferContents[0].Amount;
        }

        // We only need to check how much currency we pay as we know which currency we use (i.e. CP)
        if (offer.OfferContents.Count == 1)
        {
            m_contribuitonCostText.text = offer.BuyRequirements[0].Value.ToString();
            BasicItemBalancingData balance = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(offer.BuyRequirements[0].NameId);
            // The icon is looked up as "Icon_" plus the AssetBaseId of the first buy requirement's
            // item.
            m_contribuitonCostImage.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_" + balance.AssetBaseId) as Sprite;
        }
    }

    /// <summary>
    /// Needed because the decorating shared map has to stop its reference position machine when we are typing
    /// </summary>
    /// <returns>True if we open the keyboard</returns>
    public bool IsKeyboardOpen()
    {
        // True from OpenKeyboardInput until HandleKeyboardInput clears the field on the done
        // frame.
        return m_keyboard != null;
    }

    /// <summary>
    /// Lets other components release the refresh lock without going through CancelEditCreate or
    /// CloseWindow.
    /// </summary>
    public void ResetLockRefresh()
    {
        m_lockRefresh = false;
    }
}
