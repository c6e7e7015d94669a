/*
 * Drives the arena lobby screen: ticket counts, battle price, league header, the rank bar with its
 * promotion and demotion zones, and the league countdown. SetData refreshes tickets and cost
 * first, then recomputes the league state. If league balancing exists, it sets the header, sizes
 * the zones, creates rank slots, and schedules participant placement 0.1 s later so the new slots
 * are laid out first. It then starts a countdown that re-invokes itself every second and sets the
 * animator state. Starting a battle applies the same hard-currency price formula as the label,
 * checks requirements, raises the shared request flag and hands the first arena offer to
 * game-state navigation. A watched reward video buys the video ticket offer and refreshes the
 * ticket display.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using UnityEngine;
using UnityEngine.UI;
using Chimera.UI;
using Chimera.PiggyMonetizationPlus;

public class ArenaUI : MonoBehaviour
{
    /// <summary>
    /// One animator per league, in the order of the setup's NextUsedLeagues; element i is marked
    /// Active when the current league level is i + 1.
    /// </summary>
    [SerializeField]
    List<Animator> m_leagueImages = new List<Animator>();

    [SerializeField]
    TextMeshProUGUI m_headerLabel;

    [SerializeField]
    TextMeshProUGUI m_timeLeftLabel;

    [SerializeField]
    PvPArenaDetailedPlayer m_playerDetails;

    [SerializeField]
    TextMeshProUGUI m_dailyFreeBattlesLabel;

    [SerializeField]
    TextMeshProUGUI m_arenaBattleTicketsLabel;

    [SerializeField]
    TextMeshProUGUI m_startBattleCostLabel;

    [SerializeField]
    IconPlacementHandler m_startBattleCostIcon;

    [SerializeField]
    RectTransform m_rankSlotRoot;

    [SerializeField]
    LayoutElement m_rankingDemotion;

    [SerializeField]
    LayoutElement m_rankingStay;

    [SerializeField]
    LayoutElement m_rankingPromotion;

    [SerializeField]
    Animator m_animator;

    [SerializeField]
    GameObject m_WaitingRoot;

    [SerializeField]
    TextMeshProUGUI m_WaitingForPlayersLabel;

    /// <summary>
    /// Podium widgets for ranks 1 to 3, indexed by rank minus one.
    /// </summary>
    [SerializeField]
    List<PvPArenaDetailedPlayer> m_topPlayers;

    [SerializeField]
    List<GameObject> m_waitingDemotionObjects;

    [SerializeField]
    List<GameObject> m_waitingPromotionObjects;

    [SerializeField]
    GameObject m_startBattleButton;

    [SerializeField]
    GameObject m_finishLeagueButton;

    [SerializeField]
    GameObject m_arenaWatchVideoButton;

    [SerializeField]
    GameObject m_dailyFreeTicketsRoot;

    [SerializeField]
    IconPlacementHandler m_videoReward;

    /// <summary>
    /// Rank slot transforms along the bar. Rank r maps to index Count - r, so the last element is
    /// rank 1. GenerateFlockershades resizes the list to the league's participant count.
    /// </summary>
    [SerializeField]
    List<Transform> m_flockershadeList;

    LeagueBalancingData m_league;
    int m_playerPoints;
    int m_playerRank;
    Requirement m_usedStartBattleRequirement;

    public void Awake()
    {
        // Registering here lets other components look this screen up through the registry.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<ArenaUI>(this);
    }

    public void OnDestroy()
    {
        // Unregistering only happens while the registry instance still exists.
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<ArenaUI>();
        }
    }

    public void SetData()
    {
        SetTicketAmount();
        SetStartBattleCost();

        // The league state is recomputed before its balancing is read, so the header and zones use
        // the current league.
        LeagueStateSetup leagueState = DIContainer.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(
            DIContainerBalancing.LeagueSetupBalancingDataProvider,
            DIContainerBalancing.LeagueBalancingDataProvider,
            DIContainerBalancing.LeagueScheduleBalancingDataProvider, 
            DIContainerLogic.InventoryService,
            DIContainer.Player.Inventory,
            DIContainer.TimingService,
            DIContainer.Logger,
            true);

        m_league = leagueState.CurrentLeagueBalancing;

        // Data check
        if (m_league == null)
        {
            // Without league balancing the method stops here; tickets and cost are already
            // updated, but the header, bar, timer and animator keep their previous values.
            return;
        }

        // Header
        m_headerLabel.text = DIContainer.GetLocaService().Tr(m_league.LocaBaseId + "_name");

        // Zones
        CreateBar();
        StartTimer();
        SetVisualState();
    }

    public void SetVisualState()
    {
        m_animator.SetBool("Finished", false);

        int leagueUnlocked = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_league");

        // Any count of the unlock item above zero fires Unlocked; zero or less fires Locked.
        m_animator.SetTrigger(leagueUnlocked > 0 ? "Unlocked" : "Locked");

        bool notJoined = !DIContainer.Player.SocialEnvironment.LeagueEnvironment.HasJoinedLeague();

        SetCurrentLeague();
    }

    private void SetButtonState(bool leagueActive)
    {
        // Exactly one of the two buttons is active: start while the league runs, finish once it
        // has ended.
        m_startBattleButton.SetActive(leagueActive);
        m_finishLeagueButton.SetActive(!leagueActive);
    }

    public void SetTicketAmount()
    {
        int dailyFree = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_arena_ticket_free");
        int basic = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_arena_ticket_basic");

        bool videoAvailable = false;
        // A reward video is offered only when no free tickets remain. With dailyFree 0 and an ad
        // status of "Ready", the video button replaces the free ticket count. With dailyFree 2,
        // "2" is shown and the video button is hidden.
        if (dailyFree == 0)
        {
            AdEntity adEntity;
            if (DIContainerHatch.HatchAdsManager.TryGetAdState("RewardVideo.Arena", out adEntity))
            {
                // Only a status equal to "Ready" counts; an unknown ad state leaves videoAvailable
                // false.
                videoAvailable = adEntity.status == "Ready";
            }

            if (videoAvailable)
            {
                m_arenaWatchVideoButton.SetActive(true);
                CreateVideoReward();
                m_dailyFreeTicketsRoot.SetActive(false);
            }
            else
            {
                m_arenaWatchVideoButton.SetActive(false);
                m_dailyFreeTicketsRoot.SetActive(true);
                m_dailyFreeBattlesLabel.text = dailyFree.ToString();
            }
        }
        else
        {
            m_arenaWatchVideoButton.SetActive(false);
            m_dailyFreeTicketsRoot.SetActive(true);
            m_dailyFreeBattlesLabel.text = dailyFree.ToString();
        }

        // The paid ticket count is shown in every branch.
        m_arenaBattleTicketsLabel.text = basic.ToString();
    }

    void CreateVideoReward()
    {
        OfferBalancingData offerBalancingData = DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData("offer_arena_video_ticket");
        if (offerBalancingData == null)
        {
            return;
        }

        BasicItemBalancingData basicItemBalancingData = null;
        int amount = 0;

        // The first content entry whose NameId resolves to a basic item supplies the icon; entries
        // with unknown items are skipped.
        foreach (LootDropTable lootDrop in offerBalancingData.OfferContents)
        {
            basicItemBalancingData = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(lootDrop.NameId);
            if (basicItemBalancingData == null)
            {
                continue;
            }

            amount = lootDrop.Amount;
            break;
        }

        // With no resolvable item the icon keeps whatever it showed before.
        if (basicItemBalancingData == null)
        {
            return;
        }

        // Icon
        Sprite iconSprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_videoReward.GetIconNameAdjustments(basicItemBalancingData.AssetBaseId)) as Sprite;
        m_videoReward.SetIcon(iconSprite, null);
    }
    
    public void WatchVideo()
    {
        DIContainerHatch.HatchAdsManager.ShowAd("RewardVideo.Arena");
    }

    public void SetStartBattleCost()
    {
        List<OfferBalancingData> offers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_arena_tickets", true);
        // Only the first offer of the arena ticket shop and its first requirement drive the
        // displayed cost.
        if (offers.Count > 0 && offers[0].BuyRequirements != null && offers[0].BuyRequirements.Count > 0)
        {
            int price = 100;

            // The hard-currency offer gets more expensive with each paid entry today. With
            // arena_hc_price 50 and 2 paid entries, the label shows 50 * (2 + 1) = 150. If the
            // global value is missing, 100 per step is used.
            if (offers[0].NameId ==  "offer_arena_hardcurrency")
            {
                if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("arena_hc_price", out price))
                {
                    Debug.LogError("did not found price per battle - set it to 100");
                    price = 100;
                }

                m_startBattleCostLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(price * (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_payed_arena_entrys_today") + 1));
            }
            else
            {
                // Other offers show their first requirement's value, truncated to an int.
                m_startBattleCostLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat((int)offers[0].BuyRequirements[0].Value);
            }

            m_startBattleCostLabel.gameObject.SetActive(true);

            BasicItemBalancingData data = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(offers[0].BuyRequirements[0].NameId);
            // The label is already visible here; missing item data only leaves the cost icon
            // unchanged.
            if (data == null)
            {
                return;
            }

            Sprite iconSprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_startBattleCostIcon.GetIconNameAdjustments(data.AssetBaseId)) as Sprite;
            m_startBattleCostIcon.SetIcon(iconSprite, null);
            m_startBattleCostIcon.gameObject.SetActive(true);
        }
        else
        {
            m_startBattleCostIcon.gameObject.SetActive(false);

            // With no arena offer the cost label is hidden.
            if (offers.Count > 0 && (offers[0].BuyRequirements == null || offers[0].BuyRequirements.Count == 0))
            {
                m_startBattleCostLabel.text = DIContainer.GetLocaService().Tr("common_freemarker_label");
            }
            else
            {
                m_startBattleCostLabel.gameObject.SetActive(false);
            }
        }
    }

    public void OnLeagueButtonClicked(string leagueID)
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // The league info UI state is pushed first, then the registered info screen receives the
        // clicked league ID.
        uiRoot.AddUiState("PvPLeagueInfo");
        PVPLeagueInfoUI pvpLeagueInfoUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PVPLeagueInfoUI>();
        pvpLeagueInfoUI.SetData(leagueID);
    }

    void SetupPaticipants()
    {
        if (m_league == null)
        {
            DIContainer.Logger.Error(GetType(), "Unable to setup participants because league balancing is null!");
            return;
        }

        // Promotion state
        bool lastLeague = m_league.RankNeededForPromotion <= 0;
        foreach (GameObject item in m_waitingPromotionObjects)
        {
            if (item == null)
            {
                continue;
            }

            item.SetActive(lastLeague == false);
        }

        // Label
        LeaderboardScores leaderBoardScores = DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores;

        // Waiting is on when there are fewer entries than the promotion rank: a promotion rank of
        // 5 with 4 entries waits. In the top league, with a value of 0, any non-null list counts
        // as filled.
        m_animator.SetBool("WaitingForPlayers", leaderBoardScores == null || leaderBoardScores.LeaderBoardEntries == null || leaderBoardScores.LeaderBoardEntries.Count < m_league.RankNeededForPromotion);

        if (DIContainer.Player.SocialEnvironment.LeagueEnvironment.HasJoinedLeague() == false)
        {
            m_WaitingForPlayersLabel.text = DIContainer.GetLocaService().Tr("arena_not_joined", "Play a Battle to join the Action");
        }
        else
        {
            m_WaitingForPlayersLabel.text = DIContainer.GetLocaService().Tr("arena_waiting_for_players", "Waiting for Players...");
        }

        // Check for data
        if (leaderBoardScores == null || leaderBoardScores.LeaderBoardEntries == null)
        {
            return;
        }

        // Top 3
        LeaderBoardScore localScore = null;
        int localPos = 0;
        int numParticipants = (int)DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueStateSetup.CurrentLeagueSetupBalancing.MaximumMatchmakingPlayers;

        float unit = 960f / (float)(numParticipants);
        for (int i = 0; i < leaderBoardScores.LeaderBoardEntries.Count; i++)
        {
            // The first three entries fill the podium widgets; entries from index 3 on only affect
            // the rank slots.
            if (i < 3)
            {
                // Set 1st to 3rd
                if (leaderBoardScores.LeaderBoardEntries[i].UniqueId == DIContainer.Player.SocialEnvironment.Data.SocialId)
                {
                    FriendSharedGameData localPublicPlayerData = new FriendSharedGameData(DIContainer.Player.PublicPlayer);

                    if (m_topPlayers.Count > i)
                    {
                        // The last argument is 1 for every podium entry while fewer than 13 slots
                        // exist; otherwise it is the rank i + 1.
                        m_topPlayers[i].SetData(localPublicPlayerData, (int)leaderBoardScores.LeaderBoardEntries[i].Points, m_flockershadeList.Count < 13 ? 1 : (i + 1));
                    }
                }
                else
                {
                    FriendSharedGameData recivedPublicPlayerData = null;

                    // If the competitor is missing from the dictionary, or there are too few
                    // podium widgets, an error is logged and the widget keeps its old content.
                    if (DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueCompetitors.TryGetValue(leaderBoardScores.LeaderBoardEntries[i].UniqueId, out recivedPublicPlayerData) && m_topPlayers.Count > i)
                    {
                        m_topPlayers[i].SetData(recivedPublicPlayerData, (int)leaderBoardScores.LeaderBoardEntries[i].Points, m_flockershadeList.Count < 13 ? 1 : (i + 1));
                    }
                    else
                    {
                        Debug.LogError("no friend found for uid " + leaderBoardScores.LeaderBoardEntries[i].UniqueId);
                    }
                }

                // Rank i + 1 uses slot Count - 1 - i. With 20 slots, rank 1 is slot 19 and rank 3
                // is slot 17. The lower-bound check skips entries beyond the slot count.
                if (m_flockershadeList.Count > m_flockershadeList.Count - 1 - i && m_flockershadeList.Count - 1 - i >= 0)
                {
                    m_flockershadeList[m_flockershadeList.Count - 1 - i].GetComponent<Animator>().SetTrigger("ShowRank");

                    m_flockershadeList[m_flockershadeList.Count - 1 - i].GetComponentInChildren<TextMeshProUGUI>().text = "#" + (i + 1).ToString();

                    if (m_topPlayers.Count > i)
                    {
                        // The podium widget moves horizontally to its slot's x; y and z are kept.
                        m_topPlayers[i].transform.localPosition = new Vector3(m_flockershadeList[m_flockershadeList.Count - 1 - i].localPosition.x, m_topPlayers[i].transform.localPosition.y, m_topPlayers[i].transform.localPosition.z);
                    }
                }
            }

            // Check for local player
            if (leaderBoardScores.LeaderBoardEntries[i].UniqueId == DIContainer.Player.SocialEnvironment.Data.SocialId)
            {
                localScore = leaderBoardScores.LeaderBoardEntries[i];
                localPos = i + 1;
            }
            else if (i >= 3)
            {
                if (m_flockershadeList.Count > m_flockershadeList.Count - 1 - i && m_flockershadeList.Count - 1 - i >= 0)
                {
                    m_flockershadeList[m_flockershadeList.Count - 1 - i].GetComponent<Animator>().SetTrigger("HideRank");
                }
            }
        }

        FriendSharedGameData localPlayerFriendData = new FriendSharedGameData(DIContainer.Player.PublicPlayer);

        // localPos stays 0 when the local player is not on the leaderboard, so an absent player is
        // handled like a podium player: the details widget is hidden. Rank 7 shows it.
        if (localPos < 4)
        {
            m_playerDetails.gameObject.SetActive(false);
        }
        else // Other than first three positions
        {
            if (m_playerDetails != null)
            {
                m_playerDetails.gameObject.SetActive(true);
                // localScore is set together with localPos, so it is non-null whenever localPos is
                // 4 or more.
                m_playerDetails.SetData(localPlayerFriendData, (int)localScore.Points, localPos);

                // Move flockeshade
                if (m_flockershadeList.Count > m_flockershadeList.Count - localPos && m_flockershadeList.Count - localPos >= 0)
                {
                    m_playerDetails.transform.localPosition = new Vector3(m_flockershadeList[m_flockershadeList.Count - localPos].localPosition.x, m_playerDetails.transform.localPosition.y, 0);
                }
            }

            // Prepare Flockershade for promotion
            if (m_flockershadeList.Count > m_flockershadeList.Count - localPos && m_flockershadeList.Count - localPos >= 0)
            {
                m_flockershadeList[m_flockershadeList.Count - localPos].GetComponent<Animator>().SetTrigger("ShowRank");

                m_flockershadeList[m_flockershadeList.Count - localPos].GetComponentInChildren<TextMeshProUGUI>().text = "#" + localPos.ToString();
            }
        }
    }

    int GenerateFlockershades()
    {
        int numParticipants = (int)DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueStateSetup.CurrentLeagueSetupBalancing.MaximumMatchmakingPlayers;

        // Slot 0 is cloned or the last slot destroyed until the list matches the participant
        // count. With 20 slots and 24 players, four clones are appended; with 30 slots, the last
        // ten are destroyed. Slot 0 is the template, so the list must start non-empty.
        while (numParticipants != m_flockershadeList.Count)
        {
            if (numParticipants > m_flockershadeList.Count)
            {
                GameObject go = Instantiate<GameObject>(m_flockershadeList[0].gameObject);
                go.transform.SetParent(m_flockershadeList[0].transform.parent, false);

                go.transform.SetAsLastSibling(); // Last sibling is drawn last
                // The clone's local transform is reset; the parent layout is marked for rebuild
                // below, and placement is read only after the delayed SetupPaticipants.
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;

                m_flockershadeList.Add(go.transform);
            }
            else if (numParticipants < m_flockershadeList.Count)
            {
                Destroy(m_flockershadeList[m_flockershadeList.Count - 1].gameObject);
                m_flockershadeList.RemoveAt(m_flockershadeList.Count - 1);
            }
        }

        LayoutRebuilder.MarkLayoutForRebuild(m_flockershadeList[0].transform.parent.GetComponent<RectTransform>());

        return numParticipants;
    }

    System.Collections.IEnumerator UpdatePoints(int from, int to)
    {   
        yield break;
    }

    System.Collections.IEnumerator UpdateRank(int from, int to)
    {        
        yield break;
    }

    void StartTimer()
    {
        TimerSharedGameData timer = DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueStateSetup.m_LeagueTimer;

        // An ended league sets Finished and shows the finish button; otherwise the start button is
        // shown and the countdown begins.
        if (timer.IsFinished(DIContainer.Player.Inventory))
        {
            m_animator.SetBool("Finished", true);
            SetButtonState(false);
        }
        else
        {
            SetButtonState(true);
            UpdateTimer();
        }
    }

    void UpdateTimer()
    {
        TimerSharedGameData timer = DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueStateSetup.m_LeagueTimer;

        if (timer == null || timer.IsFinished(DIContainer.Player.Inventory))
        {
            m_animator.SetBool("Finished", true);
            SetButtonState(false);
        }
        else
        {
            System.TimeSpan span = timer.TimeLeftTillFinished(DIContainer.Player.Inventory);
            // The remaining time is formatted with a one-minute floor.
            m_timeLeftLabel.text = DIContainer.NumberFormatProvider.GetDurationFormatOneMinuteMinimum(span, true);

            // Invoke by method name schedules the next tick one second later; the chain ends once
            // the timer is missing or finished.
            Invoke("UpdateTimer", 1);
        }
    }

    public void OnClickedFinishCurrentLeague()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // The current UI state is removed first, then the first ArenaPositionController found in
        // the scene is asked to finish the league.
        uiRoot.RemoveUiState();

        ArenaPositionController arenaPosController = FindObjectOfType<ArenaPositionController>();
        if (arenaPosController != null)
        {
            arenaPosController.FinishLeagueIfResolved();
        }
    }

    void SetCurrentLeague()
    {
        List<string> currentLeagueSetup = DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueStateSetup.CurrentLeagueSetupBalancing.NextUsedLeagues;

        List<LeagueBalancingData> leagues = new List<LeagueBalancingData>();
        foreach (string league in currentLeagueSetup)
        {
            // League balancing is looked up for each ID in the setup's NextUsedLeagues order, so
            // index i matches m_leagueImages[i].
            leagues.Add(DIContainerBalancing.LeagueBalancingDataProvider.GetBalancingData(league));
        }

        // Only as many images as both lists allow are updated; extra images or leagues are left
        // untouched.
        for (int i = 0; i < m_leagueImages.Count && i < leagues.Count; i++)
        {
            IconPlacementHandler icon = m_leagueImages[i].GetComponentsInChildren<IconPlacementHandler>(true).FirstOrDefault();
            if (icon)
            {
                string iconName = icon.GetIconNameAdjustments(leagues[i].AssetBaseId);
                Image img = icon.GetComponent<Image>();
                if (img)
                {
                    img.sprite = DIContainer.GetAssetProvider("AssetProviderSocial").GetObject(iconName) as Sprite;
                }
            }


            // The league level is compared as one-based, so level 2 activates image index 1 and
            // clears Active on all others.
            m_leagueImages[i].SetBool("Active", i == (DIContainer.Player.SocialEnvironment.LeagueEnvironment.GetCurrentLeagueLevel(DIContainerLogic.InventoryService, DIContainer.Player.Inventory) - 1));
            
        }
    }

    void CreateBar()
    {
        // Size
        SetupZones();
    }

    void SetupZones()
    {
        int numParticipants = (int)DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueStateSetup.CurrentLeagueSetupBalancing.MaximumMatchmakingPlayers;

        // The bar is 960 units wide, split evenly per participant: 20 players give 48 units per
        // rank.
        float unit = 960f / (float)(numParticipants);

        // Relegation applies only when the stay rank is below the participant count. With a stay
        // rank of 20 and 20 players, the demotion zone and its waiting objects are hidden.
        bool usingRelegations = m_league.RankNeededForStay != numParticipants;

        // Demotion
        m_rankingDemotion.gameObject.SetActive(usingRelegations);
        foreach (GameObject item in m_waitingDemotionObjects)
        {
            item.SetActive(usingRelegations);
        }

        // With 20 players and a stay rank of 15, five ranks demote and the zone is 5 * 48 = 240
        // units wide; a promotion rank of 3 gives 144.
        int demoteCount = numParticipants - m_league.RankNeededForStay;
        m_rankingDemotion.preferredWidth = demoteCount * unit;

        // Promotion
        m_rankingPromotion.preferredWidth = m_league.RankNeededForPromotion * unit;

        // Generate Flockershade
        int maxParticipants = GenerateFlockershades();

        // The delay gives newly cloned slots a layout pass before SetupPaticipants reads their
        // positions.
        Invoke("SetupPaticipants", 0.1f); // Delay for flockershade layout
    }

    public void OnStartBattleClicked()
    {
        List<OfferBalancingData> offers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_arena_tickets", true);
        // No arena offer means the click does nothing.
        if (offers.Count == 0)
        {
            return;
        }

        // need to compare that the price is the same as for displaying in ui
        {
            int price = 100;
            if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("arena_hc_price", out price))
            {
                Debug.LogError("did not found price per battle - set it to 100");
                price = 100;
            }

            if (offers[0].BuyRequirements != null)
            {
                foreach (Requirement requirement in offers[0].BuyRequirements)
                {
                    if (requirement.NameId == "item_currency_hard")
                    {
                        // Each hard-currency requirement is set to the same price * (paid entries
                        // today + 1) used for the label, so the check below tests the price the
                        // player sees.
                        requirement.Value = price * (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_payed_arena_entrys_today") + 1);
                    }
                }
            }
        }
        // end of compare

        List<Requirement> missingRequirements = null;
        if (DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, offers[0].BuyRequirements, out missingRequirements) == false)
        {
            // Only the first missing requirement is inspected. Pay or have item requirements open
            // the missing-currency info; any other type returns silently.
            switch (missingRequirements[0].RequirementType)
            {
                case RequirementType.PayItem:
                case RequirementType.HaveItem:
                    UIRoot.ShowMissingCurrencyInfo(missingRequirements[0]);
                    break;
            }
            return;
        }

        // Only one server request may run at a time; a second click while one is running is
        // ignored.
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            return;
        }

        // The shared request flag is raised and input is disabled before navigation starts.
        SetWebRequestRunning(true);

        // The first requirement, or null if there is none, is kept and passed on as the one used
        // to pay for the battle.
        m_usedStartBattleRequirement = offers[0].BuyRequirements != null && offers[0].BuyRequirements.Count > 0 ? offers[0].BuyRequirements[0] : null;

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.StartArenaBattleExecution(offers[0], m_usedStartBattleRequirement, m_playerPoints, m_playerRank);
    }

    void SetWebRequestRunning(bool running)
    {
        DIContainerWeb.IsRequestRunningOnServer = running;

        ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        if (contentLoader != null)
        {
            // Input is enabled exactly when no request is running.
            contentLoader.m_LoadingChain.EnableInputInstantly(!running);
        }
    }

    internal void VideoArenaWatchedSuccessful()
    {
        OfferBalancingData offerBalancingData = DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData("offer_arena_video_ticket");
        // The video ticket offer is bought through the shop helper's coroutine, and the screen is
        // refreshed when the purchase completes.
        StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopHelper>().DoBuyOfferFromShop(offerBalancingData, (OfferBalancingData offer) => OnVideoWatchedSuccessful(offer)));
    }

    public void OnVideoWatchedSuccessful(OfferBalancingData offer)
    {
        // The free ticket count is re-read after the purchase, so it includes the ticket granted
        // by the video.
        int dailyFree = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_arena_ticket_free");

        m_arenaWatchVideoButton.SetActive(false);
        m_dailyFreeTicketsRoot.SetActive(true);
        m_dailyFreeBattlesLabel.text = dailyFree.ToString();

        // The cost is recomputed because the displayed price depends on the player's current
        // state.
        SetStartBattleCost();
    }
}
