/*
 * Shows one adventure mission tied to a scout hotspot, in one of three states: team selection, in
 * progress or completed. SetAndRouteUIState is the entry point. It reads the mission from the
 * hotspot's dropped loot, where entry 0 is the mission and entries 1 to 3 are the rewards, then
 * looks for a player adventure with the hotspot's unique id and routes to the matching setup
 * method. In team selection, clicking flocker slots recomputes team power and the reward bar fill,
 * and StartAdventure sends the chosen ids to the server; its response runs the routing again.
 * While in progress, a coroutine refreshes the countdown and skip cost, and FinishQuest or
 * ClaimRewards send the finish request, whose response shows the completed state and removes the
 * hotspot marker. m_currentUIState is shared by the coroutines, the reward prefab choice and the
 * reward slot choice.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inherits from a base UI scene; m_uiChild, used here for render textures and for closing the
/// window, comes from that base class.
/// </summary>
public class AdventureDetailsUI : Chimera.UI.BaseUIScene
{
    [Header("General")]
    private AdventureMissionBalancingData m_adventure;
    private ScoutTargetHotspotSharedGameData m_hotspot;
    /// <summary>
    /// Decides which reward prefab CreateRewardItem uses and which slot array SetRewardRootState
    /// toggles. Both coroutines keep running only while it is InProgress.
    /// </summary>
    private AdventureUIState m_currentUIState;
    private ScoutTargetHotspotMarker m_hotspotMarker;
    [SerializeField] protected Transform m_teamFlockerRoot;
    [SerializeField] protected GameObject m_teamFlockerItem;
    /// <summary>
    /// Delays are in seconds and feed ShowProgressTeamDialog: the first bubble waits the initial
    /// delay, and later ones wait a random float between the min and the max.
    /// </summary>
    [SerializeField] private float m_teamDialogInitialDelay = 2;
    [SerializeField] private float m_teamDialogDelayMin = 10;
    [SerializeField] private float m_teamDialogDelayMax = 15;
    [SerializeField] private GameObject m_rewardPrefabPreparation;
    [SerializeField] private GameObject m_rewardPrefabProgress;
    [SerializeField] private GameObject m_rewardPrefabFinished;
    [SerializeField] private GameObject m_rewardPrefabFlocker;
    [SerializeField] private TextMeshProUGUI m_adventureName;
    [SerializeField] private GameObject m_closeWindowButton;
    /// <summary>
    /// Last fill value sent to the bar animator, so the next UpdateRewardBars can animate from the
    /// old fill to the new one.
    /// </summary>
    private float m_currentFill = 0;
    /// <summary>
    /// Set once a finish request has been sent and reset at each routing; ClaimRewards closes the
    /// window instead of sending a second request while it is true.
    /// </summary>
    private bool m_alreadyClaimed;
    private string m_adventureNameId;
    /// <summary>
    /// Sum of the adjusted power of the selected slots, rebuilt from scratch on each recompute
    /// rather than adjusted by deltas.
    /// </summary>
    private float m_totalTeamPower;
    /// <summary>
    /// Seconds left on the running timer; set during routing and refreshed in SetSkipCost, where it
    /// is the base of the skip cost.
    /// </summary>
    private float m_timeLeft;
    /// <summary>
    /// Unrounded hard currency cost of skipping. Zero means the skip is free, and FinishQuest tells
    /// the server whether it is above zero.
    /// </summary>
    private float m_currentSkipCost;
    [SerializeField] private Animator m_barFillAnimator;
    [SerializeField] private Animator m_clockAnimator;
    /// <summary>
    /// Number of reward tiers reached by the current team power, from 0 to 3; it also selects which
    /// duration the start labels show.
    /// </summary>
    private int m_rewardsAvailable;

    [SerializeField]
    private Image[] m_progressBars = new Image[3];

    [SerializeField]
    private Transform[] m_rewardSlots = new Transform[3];
    [SerializeField]
    private Animator[] m_rewardSlotAnimators = new Animator[3];
    /// <summary>
    /// Reward objects instantiated at runtime, one per reward slot index; they are owned here and
    /// destroyed before a slot is refilled.
    /// </summary>
    private GameObject[] m_rewardIcons = new GameObject[3];

    [SerializeField]
    private BasicUIItemDisplay[] m_rewardItems = new BasicUIItemDisplay[3];

    [SerializeField]
    private GameObject[] m_adventureTeammember = new GameObject[5];
    [SerializeField]
    private RawImage[] m_teamRenderImages = new RawImage[5];

    /// <summary>
    /// Filled and sorted in PopulateFlockerSelection; entry i is bound to child i of
    /// m_teamFlockerRoot.
    /// </summary>
    private List<FlockerSharedGameData> m_flockers = new List<FlockerSharedGameData>();

    [Header("TeamSelection")]
    [SerializeField]
    private TextMeshProUGUI m_adventureDescription;
    [SerializeField]
    private TextMeshProUGUI m_adventureColorBonus;
    [SerializeField]
    private GameObject m_adventureColorBonusObject;

    [SerializeField]
    private TextMeshProUGUI m_selectedFlockersCount;

    [SerializeField]
    private TextMeshProUGUI m_teamPower;
    [SerializeField]
    private TextMeshProUGUI m_teamPowerUpdate;
    [SerializeField]
    private Animator m_teamPowerAnimator;
    [SerializeField]
    private AnimatedButton m_startButtonScript;

    [SerializeField]
    private ScrollRect m_flockerScrollRect;

    [SerializeField]
    private TextMeshProUGUI m_startClockTimeLabel;
    [SerializeField]
    private TextMeshProUGUI m_startButtonTimeLabel;
    [SerializeField]
    private TextMeshProUGUI m_startButtonTimeUnitLabel;

    [Header("InProgress/Completed")]
    [SerializeField]
    private TextMeshProUGUI m_timeCountdown;

    [SerializeField]
    private Transform[] m_inProgressRewardSlots = new Transform[3];
    [SerializeField]
    private Transform[] m_adventureFlockerRoots = new Transform[5];
    [SerializeField]
    private Transform[] m_completedRewardSlots = new Transform[3];

    [SerializeField]
    private Transform m_inProgressRewardRoot;
    /// <summary>
    /// Timer of the running adventure for this hotspot; null in team selection, in which case the
    /// in-progress label refresh does nothing.
    /// </summary>
    private TimerSharedGameData m_adventureTimer;

    /// <summary>
    /// Cost rounded up to whole units as shown on the label; FakeHardCurrencySkip subtracts it from
    /// the displayed balance.
    /// </summary>
    private int m_skipHardCurrencyAmount;

    [SerializeField]
    private TextMeshProUGUI m_skipHardCurrencyAmountLabel;
    [SerializeField]
    private GameObject m_skipHardCurrencyAmountObject;
    [SerializeField]
    private GameObject m_skipFreeObject;

    [SerializeField]
    private RawImage m_teamRenderInProgressImage;
    [SerializeField]
    private RawImage m_teamRenderFinishedImage;

    [SerializeField]
    private Animator m_speechBubbleProgressAnimator;
    [SerializeField]
    private TextMeshProUGUI m_speechBubbleProgressText;

    [SerializeField]
    private Animator m_speechBubbleFinishedAnimator;
    [SerializeField]
    private TextMeshProUGUI m_speechBubbleFinishedText;

    [SerializeField]
    private GameObject m_inProgressRewardPrefab;

    [SerializeField]
    private Animator m_inProgressAlarmClock;

    [SerializeField]
    private Animator m_inProgressBar;


    /// <summary>
    /// Registers the scene in the registry so other code can reach it by type.
    /// </summary>
    private void Start()
    {
        SetSubstate("Default");
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<AdventureDetailsUI>(this);
    }

    /// <summary>
    /// Both skip buttons are enabled again here because FinishQuest disables them, and the same
    /// window can be routed again later.
    /// </summary>
    public void SetAndRouteUIState(ScoutTargetHotspotMarker scoutTarget)
    {
        m_skipHardCurrencyAmountObject.GetComponent<AnimatedButton>().interactable = true;
        m_skipFreeObject.GetComponent<AnimatedButton>().interactable = true;

        m_hotspotMarker = scoutTarget;
        m_hotspot = scoutTarget.Model;
        m_closeWindowButton.SetActive(true);
        m_alreadyClaimed = false;

        // The loot list must hold four entries: the mission at index 0 and three rewards at
        // indices 1 to 3, which SetRewards and AddInProgressRewards read by index. Any other count
        // closes the window.
        if (m_hotspot.Data.DroppedLoot.Count != 4)
        {
            DebugLog.Error(GetType(), "A dropped mission does not have exactly one item! It has: " + m_hotspot.Data.DroppedLoot.Count);
            CloseWindow();
            return;
        }

        // The mission balancing is found through the NameId of the first loot entry.
        m_adventure = DIContainerBalancing.AdventureMissionBalancingDataProvider.GetBalancingData(m_hotspot.Data.DroppedLoot[0].NameId);
        if (m_adventure == null)
        {
            DebugLog.Error(GetType(), "Unable to find the correct adventure in balancing. Removing the UI");
            CloseWindow();
            return;
        }
        SetAlarmClockRarity();

        bool adventureFound = false;
        bool adventureFinished = false;
        // Scans the player's adventures for one with the hotspot's unique id. A finished timer
        // marks the adventure finished; otherwise the seconds left are stored for the skip cost.
        foreach (AdventureMissionSharedGameData runAdventure in DIContainer.Player.Adventures)
        {
            if(runAdventure.Data.UniqueId != m_hotspot.Data.UniqueId)
            {
                continue;
            }

            adventureFound = true;
            
            m_adventureTimer = DIContainer.Player.GetRunningAdventureTimer(runAdventure, DIContainerLogic.InventoryService);
            // A running adventure with no timer returns before any routing, so the window keeps
            // its previous content and no coroutine starts.
            if (m_adventureTimer == null)
            {
                return;
            }
           
            if (m_adventureTimer.IsFinished(DIContainer.Player.Inventory))
            {
                adventureFinished = true;
                continue;
            }
            m_timeLeft = (float)m_adventureTimer.TimeLeftTillFinished(DIContainer.Player.Inventory).TotalSeconds;

        }
        // No match shows team selection, a finished match shows completed, and an unfinished match
        // shows in progress.
        if (adventureFound)
        {
            if (adventureFinished)
            {
                SetCompletedData();
            }
            else
            {
                SetInProgressData();
            }
        
        }
        else
        {
            SetTeamSelectionData();
        }

        // Both coroutines check m_currentUIState first and stop at once unless it is InProgress.
        // This call starts new ones each time and does not stop earlier ones.
        StartCoroutine(ShowProgressTeamDialog());
        StartCoroutine(UpdateTimerAndSkipCost());
    }

    private void SetTeamSelectionData()
    {
        ResetTeamSelection();
        
        // The clock animator switches to selection, and the state is set before SetRewards so any
        // reward prefab chosen afterwards is the preparation one.
        m_clockAnimator.SetTrigger("TeamSelection");
        m_currentUIState = AdventureUIState.TeamSelection;

        SetAdventureTitleAndDescription();

        
        // An empty color bonus hides the bonus line. Otherwise the bonus text is put into the
        // localized string through the "{color}" placeholder.
        if (m_adventure.ColorBonus == string.Empty)
        {
            
            m_adventureColorBonusObject.SetActive(false);
        }
        else
        {
            m_adventureColorBonusObject.SetActive(true);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("{color}", m_adventure.ColorBonus.ToString());
            m_adventureColorBonus.text = DIContainer.GetLocaService().Tr("adventure_bonusinfo_color", dict);
        }
     
      
        // The slots are filled before the count label is updated, so the count reads the freshly
        // deselected slots, which gives 0 of the maximum.
        PopulateFlockerSelection();
        UpdateFlockerCount();

        SetRewards();


    }

    /// <summary>
    /// Localization keys are the mission LocaId plus "_name" or "_desc".
    /// </summary>
    private void SetAdventureTitleAndDescription()
    {
        m_adventureName.text = DIContainer.GetLocaService().Tr(m_adventure.LocaId + "_name");
        m_adventureDescription.text = DIContainer.GetLocaService().Tr(m_adventure.LocaId + "_desc");
    }

    private void ResetTeamSelection()
    {

    }

    /// <summary>
    /// Shows the three possible rewards in the serialized item displays, with display i getting
    /// loot entry i + 1. Item data is generated even when a display is null; that slot is then left
    /// unchanged.
    /// </summary>
    private void SetRewards()
    {
        ClearRewards();

        for (int i = 0; i < 3; i++)
        {
            DebugLog.Error("This hotspot drops: " + m_hotspot.Data.DroppedLoot[i + 1].NameId);

            IInventoryItemSharedGameData itemData = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(m_hotspot.Data.DroppedLoot[i + 1].Level, m_hotspot.Data.DroppedLoot[i + 1].NameId, m_hotspot.Data.DroppedLoot[i + 1].Value, m_hotspot.Data.DroppedLoot[i + 1].OverrideEquipmentSource);

            if (m_rewardItems[i] == null)
            {
                continue;
            }
            m_rewardItems[i].SetItem(itemData);
        }
    }
    /// <summary>
    /// The prefab is chosen by the flocker flag first and then by state; states other than
    /// TeamSelection and InProgress use the finished prefab. The new object is centered in root
    /// with centered anchors and zero offset. The previous object at the index is not destroyed
    /// here, so callers must destroy it first.
    /// </summary>
    public void CreateRewardItem(bool flocker, Transform root, int index)
    {
        GameObject obj;
        if (flocker)
        {
            obj = Instantiate(m_rewardPrefabFlocker);
        }
        else if (m_currentUIState == AdventureUIState.TeamSelection)
        {
            obj = Instantiate(m_rewardPrefabPreparation);
        }
        else if (m_currentUIState == AdventureUIState.InProgress)
        {
            obj = Instantiate(m_rewardPrefabProgress);
        }
        else
        {
            obj = Instantiate(m_rewardPrefabFinished);
        }
        obj.transform.SetParent(root);
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localRotation = Quaternion.identity;
        obj.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
        obj.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
        Vector3 pos = obj.transform.localPosition;
        // The chained assignment zeroes all three axes.
        pos.z = pos.y = pos.x = 0;
        obj.GetComponent<RectTransform>().anchoredPosition3D = pos;

        m_rewardIcons[index] = obj; 
    }

    /// <summary>
    /// Entries are destroyed but left in the array; Unity compares destroyed objects equal to null,
    /// so later null checks skip them once destruction has completed.
    /// </summary>
    public void ClearRewards()
    {
        for (int i = 0; i < 3; i++)
        {
            if (m_rewardIcons[i] == null)
            {
                continue;
            }
            Destroy(m_rewardIcons[i]);
        }
        
    }

    /// <summary>
    /// Lists every flocker in the inventory, strongest first, and binds each one to a slot child by
    /// index, deselected and with the color bonus.
    /// </summary>
    public void PopulateFlockerSelection()
    {
        m_flockers.Clear();
        List<int> runningAdventureFlockerIds = new List<int>();
        for (int i = 0; i < DIContainer.Player.Adventures.Count; i++)
        {
            for (int j = 0; j < DIContainer.Player.Adventures[i].Data.Flockers.Count; j++)
            {
                runningAdventureFlockerIds.Add(DIContainer.Player.Adventures[i].Data.Flockers[j]);
            }
           
        }
       
        // The cast assumes every item under the Flocker type is a FlockerSharedGameData.
        foreach (IInventoryItemSharedGameData flocker in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
        {
            m_flockers.Add((FlockerSharedGameData)flocker);
        }
        // Sorts in place with GetRealFlockerPower, which orders by adjusted power from high to
        // low.
        m_flockers.Sort(GetRealFlockerPower);

        // Makes sure there are at least as many children as flockers, so GetChild in the next loop
        // stays in range.
        PrepareItemAmount(m_flockers.Count);
        for (int i = 0; i < m_flockers.Count; i++)
        {
            AdventureFlockerSlot slot = m_teamFlockerRoot.GetChild(i).GetComponent<AdventureFlockerSlot>();
            slot.SetData(m_flockers[i], null, m_adventure.ColorBonus);
            slot.SetSelected(false);
     
        }
        // Uses Unity's object truth test, so a missing or destroyed label is skipped.
        if (m_teamPower)
        {
            m_teamPower.text = "0";
        }
    }

    /// <summary>
    /// Comparison for Sort: a flocker whose bird type equals the color bonus counts double.
    /// Returning val2.CompareTo(val) sorts from high to low. Example: A has 40 with the matching
    /// color, so 80, and B has 60; 60.CompareTo(80) is negative, so A comes first.
    /// </summary>
    private int GetRealFlockerPower(FlockerSharedGameData flocker1, FlockerSharedGameData flocker2)
    {
        float val = flocker1.BalancingData.BirdType == m_adventure.ColorBonus ? flocker1.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider) * 2 : flocker1.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
        float val2 = flocker2.BalancingData.BirdType == m_adventure.ColorBonus ? flocker2.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider) * 2 : flocker2.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
        return val2.CompareTo(val);
    }

    public void UpdateRewardBars()
    {
        string stringID = "storyprogression_";


        int storyLevel = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
        string story = stringID + storyLevel.ToString("00");

        int level = 0;
        // "RelativeToLevel" missions use the player level; every other progression type uses the
        // progression level. The pair of type and level picks the threshold row.
        if(m_adventure.ProgressionType == "RelativeToLevel")
        {
            level = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
        }
        else
        {
            level = DIContainer.Player.GetProgressionLevel(DIContainerLogic.InventoryService);
        }

        AdventureMissionProgressionBalancingData nextGoal = DIContainerBalancing.AdventureMissionProgressionBalancingDataProvider.GetBalancingDataOfTypeAndLevel(m_adventure.ProgressionType, level, DIContainer.Logger);
        if (nextGoal == null)
        {
            DebugLog.Error(GetType(), "Could not find mission balancing with type: " + m_adventure.ProgressionType + " and level: " + level);
            return;
        }

        // The three thresholds are cumulative totals for tiers 1 to 3.
        List<int> powerNeeded = new List<int>() { nextGoal.Level1, nextGoal.Level2, nextGoal.Level3 };

        float test = GetTotalTeamPower();
        float currentFill = 0;

        
        // Converts the totals to per-tier widths. Index 2 must change before index 1, because it
        // needs the original cumulative value at index 1.
        powerNeeded[2] = powerNeeded[2] - powerNeeded[1];
        powerNeeded[1] -= powerNeeded[0];

        m_rewardsAvailable = 0;
        // Example: thresholds 100/250/450 become widths 100/150/200. A power of 300 fills tier 1,
        // leaves 200, fills tier 2, leaves 50, and gives a fill of 2 + 50/200 = 2.25 with 2 tiers
        // available. A power exactly equal to a width counts that tier as reached, as on the server.
        for (int i = 0; i < 3; i++)
        {
            if(test >= powerNeeded[i])
            {
                currentFill++;
                test -= powerNeeded[i];
                m_rewardsAvailable++;
            }
            else
            {
                currentFill += test /powerNeeded[i];
                test = 0;
                break;
            }
        }

        // The start labels follow the tier count just computed.
        SetTeamSelectionTimerLabels(m_rewardsAvailable);

        // The animator gets the old fill and the new fill before the trigger fires. m_currentFill
        // is updated afterwards, so the next call animates from this fill.
        m_barFillAnimator.SetFloat("Progress_Current", m_currentFill);
        m_barFillAnimator.SetFloat("Progress_Updated", currentFill);
        m_currentFill = currentFill;
        m_barFillAnimator.SetTrigger("Update");
    }


    /// <summary>
    /// With no tier reached, only the clock label is set to "0", and the button label keeps its
    /// last value.
    /// </summary>
    private void SetTeamSelectionTimerLabels(int rewardCount)
    {
        if(rewardCount == 0)
        {
            m_startClockTimeLabel.text = "0";
            return;
        }

        // Durations holds one timer id per tier, indexed by tier count minus one, so two tiers use
        // the second entry. The index comes from m_rewardsAvailable, which both callers also pass
        // as rewardCount.
        TimerBalancingData timerBalancing = DIContainerBalancing.TimerBalancingDataProvider.GetBalancingData(m_adventure.Durations[m_rewardsAvailable - 1]);
        if(timerBalancing == null)
        {
            DebugLog.Error(GetType(), "Unable to find the adventure timer!");
            return;

        }
        // Integer division gives whole hours rounded down: 5400 seconds shows 1.
        int timeInHours = timerBalancing.Duration / 3600;
        m_startClockTimeLabel.text = timeInHours.ToString();
        m_startButtonTimeLabel.text = timeInHours.ToString();
    }

    /// <summary>
    /// Refreshes the in-progress countdown on the clock label and puts the unit on the button unit
    /// label.
    /// </summary>
    private void SetInProgressTimerLabel()
    {
        if (m_adventureTimer == null)
        {
            return;
        }

        float timeLeftTillFinished = (float)m_adventureTimer.TimeLeftTillFinished(DIContainer.Player.Inventory).TotalSeconds;
        int timeLeftLabel = 0;
        // A negative time left counts as a free skip and calls FinishQuest, which sends the finish
        // request itself.
        if (timeLeftTillFinished < 0)
        {
            m_currentSkipCost = 0;
            FinishQuest();
            return;
        }
        // Under an hour the label shows minutes rounded up, so 125 seconds shows 3. Otherwise it
        // shows hours rounded up, so 3601 seconds shows 2.
        if (timeLeftTillFinished < 3600)
        {
            timeLeftLabel = (int)System.Math.Ceiling(timeLeftTillFinished / 60);
            m_startButtonTimeUnitLabel.text = DIContainer.GetLocaService().Tr("common_time_minute_short");
        }
        else
        {
            timeLeftLabel = (int)System.Math.Ceiling(timeLeftTillFinished / 3600);
            m_startButtonTimeUnitLabel.text = DIContainer.GetLocaService().Tr("common_time_hour_short");
        }
        m_startClockTimeLabel.text = timeLeftLabel.ToString();
    }

    /// <summary>
    /// Selecting is refused once the selected count reaches the maximum; deselecting is always
    /// passed on.
    /// </summary>
    public void FlockerClicked(bool state, int siblingIndex)
    {
        if(state && GetSelectedFlockerAmount() >= GetMaxFlockerAmount())
        {
            return;
        }

        // The slot returns the power change as a float, which is truncated to an int for
        // SetNewPowerAmount.
        float updatedAmount =  m_teamFlockerRoot.GetChild(siblingIndex).GetComponent<AdventureFlockerSlot>().SetSelected(state, m_adventure.ColorBonus);
        SetNewPowerAmount((int)updatedAmount);
    }

    /// <summary>
    /// Recomputes the total from all selected slots instead of applying updateAmount, then updates
    /// the reward bars.
    /// </summary>
    public void SetNewPowerAmount(int updateAmount)
    {
        m_totalTeamPower = 0;
        for (int i = 0; i < m_teamFlockerRoot.childCount; i++)
        {
            if(m_teamFlockerRoot.GetChild(i).GetComponent<AdventureFlockerSlot>().IsSelected())
            {
                m_totalTeamPower += m_teamFlockerRoot.GetChild(i).GetComponent<AdventureFlockerSlot>().GetAdjustedFlockerPower(m_adventure.ColorBonus);
            }
        }
        UpdateRewardBars();

        if (updateAmount <= 0)
        {
            return;
        }
    }

    /// <summary>
    /// Falls back to 5 when the balancing key is missing, which matches the five-entry team member
    /// arrays.
    /// </summary>
    private int GetMaxFlockerAmount()
    {
        int amount = 0;
        if(!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("adventures_max_flocker_amount", out amount))
        {
            DebugLog.Error(GetType(), "Missing balancing for the maximum amount of flockers allowed in an adventure");
            return 5;
        }
        return amount;
    }

    /// <summary>
    /// Slots without the component are logged and left out of the count.
    /// </summary>
    private int GetSelectedFlockerAmount()
    {
        int selectedFlockers = 0;
        for (int i = 0; i < m_teamFlockerRoot.childCount; i++)
        {
            AdventureFlockerSlot adventureFlocker = m_teamFlockerRoot.GetChild(i).GetComponent<AdventureFlockerSlot>();
            if(adventureFlocker == null)
            {
                DebugLog.Error(GetType(), "Unable to get the flocker slot data.");
                continue;
            }
            if (adventureFlocker.IsSelected())
            {
                selectedFlockers++;
            }
        }
        return selectedFlockers;
    }

    /// <summary>
    /// Collects the unique ids of the selected slots in child order. The request-running flag is
    /// set before sending, and StartAdventureResponse clears it.
    /// </summary>
    public void StartAdventure()
    {
        List<int> flockerList = new List<int>();
        for (int i = 0; i < m_teamFlockerRoot.childCount; i++)
        {
            if (m_teamFlockerRoot.GetChild(i).GetComponent<AdventureFlockerSlot>().IsSelected())
            {
                flockerList.Add(m_teamFlockerRoot.GetChild(i).GetComponent<AdventureFlockerSlot>().GetFlockerUniqueId());
            }
        }
        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.StartAdventure(m_hotspot.Data, flockerList, StartAdventureResponse);
    }

    /// <summary>
    /// The flag is cleared before the error check, so a failed start also clears it; on error the
    /// selection UI stays as it is.
    /// </summary>
    private void StartAdventureResponse(StartAdventureSharedDataObject response)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;

        if(response.Error != StartAdventureError.None)
        {
            DebugLog.Error(GetType(), "Server response: " + response.Error.ToString());
            return;
        }
        // After the server changes are applied, the player owns the adventure, so the routing
        // below finds it and shows the in-progress state.
        response.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.AdventureMissionBalancingDataProvider);

        m_hotspotMarker.UpdateAdventureState();

        SetAndRouteUIState(m_hotspotMarker);
    }

    /// <summary>
    /// Sets up the running view: title, team render, clock and bar progress, earned rewards, skip
    /// cost and countdown.
    /// </summary>
    private void SetInProgressData()
    {
        m_currentUIState = AdventureUIState.InProgress;
        m_clockAnimator.SetTrigger("SetProgressState");

        AdventureMissionSharedGameData adventure = null;
        for (int i = 0; i < DIContainer.Player.Adventures.Count; i++)
        {
            if (DIContainer.Player.Adventures[i].Data.UniqueId != m_hotspot.Data.UniqueId)
            {
                continue;
            }
            adventure = DIContainer.Player.Adventures[i];
            break;
        }
        // After CloseWindow the method goes on, and the steps below still use the adventure.
        if (adventure == null)
        {
            DebugLog.Error(GetType(), "Unable to find a running matching adventure");
            CloseWindow();
        }

        SetAdventureTitleAndDescription();

        m_adventureColorBonusObject.SetActive(false);
        CreateFlockerRenderImage("Progress", m_teamRenderInProgressImage, true);

        TimerSharedGameData timer = DIContainer.Player.GetRunningAdventureTimer(adventure, DIContainerLogic.InventoryService);
        if(timer == null)
        {
            return;
        }

        // Progress is the finished share of the duration: 1800 seconds left of 7200 gives 1 - 0.25
        // = 0.75.
        float timeLeft = (float)timer.TimeLeftTillFinished(DIContainer.Player.Inventory).TotalSeconds;
        float duration = timer.DurationInSeconds;
        float progress = (1 - (timeLeft / duration));

        m_inProgressAlarmClock.SetFloat("Progress", progress);
        m_inProgressBar.SetFloat("Progress", progress);


        AddInProgressRewards(m_inProgressRewardSlots);

        SetSkipCost();
        SetInProgressTimerLabel();
    }

    /// <summary>
    /// Gives the same sum as SetNewPowerAmount but returns it without storing it; UpdateRewardBars
    /// uses it.
    /// </summary>
    private float GetTotalTeamPower()
    {
        float adven = 0;
        for (int i = 0; i < m_teamFlockerRoot.childCount; i++)
        {
            if (m_teamFlockerRoot.GetChild(i).GetComponent<AdventureFlockerSlot>().IsSelected())
            {
                adven += m_teamFlockerRoot.GetChild(i).GetComponent<AdventureFlockerSlot>().GetAdjustedFlockerPower(m_adventure.ColorBonus); 
            }
        }
        return adven;
    }

    /// <summary>
    /// Rebuilds the reward icons for the running or finished adventure under the given slot roots.
    /// </summary>
    private void AddInProgressRewards(Transform[] root)
    {

        AdventureMissionSharedGameData adventure = null;
        foreach (AdventureMissionSharedGameData missionData in DIContainer.Player.Adventures)
        {
            if(missionData.Data.UniqueId != m_hotspot.Data.UniqueId)
            {
                continue;
            }

            adventure = missionData;
            break;
        }

        for (int i = 0; i < 3; i++)
        {
            if(m_rewardIcons[i] != null)
            {
                Destroy(m_rewardIcons[i]);
            }

            
            

            // A tier is compared with the PowerRequirement and TeamPower stored in the adventure
            // data, not with the current slot selection. A tier whose requirement is above the
            // power is hidden, and an equal value counts as reached.
            if (adventure.Data.PowerRequirement[i] > adventure.Data.TeamPower)
            {
                SetRewardRootState(false, i);
                continue;
            }
            SetRewardRootState(true, i);
            // CreateRewardItem stores the new icon at index i, and the following line fills it
            // with the item of loot entry i + 1.
            CreateRewardItem(false, root[i], i);


            IInventoryItemSharedGameData itemData = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(m_hotspot.Data.DroppedLoot[i + 1].Level, m_hotspot.Data.DroppedLoot[i + 1].NameId, m_hotspot.Data.DroppedLoot[i + 1].Value, m_hotspot.Data.DroppedLoot[i + 1].OverrideEquipmentSource);
            m_rewardIcons[i].GetComponent<BasicUIItemDisplay>().SetItem(itemData);
         
        }
    }

    /// <summary>
    /// InProgress toggles the in-progress slots; every other state toggles the completed slots.
    /// </summary>
    private void SetRewardRootState(bool enabled, int index)
    {
        if(m_currentUIState == AdventureUIState.InProgress)
        {
            m_inProgressRewardSlots[index].gameObject.SetActive(enabled);
        }
        else
        {
            m_completedRewardSlots[index].gameObject.SetActive(enabled);
        }
    }

    /// <summary>
    /// Finds a flocker by unique id and renders five copies of it into the in-progress image under
    /// the "Progress" content name.
    /// </summary>
    private void AddFlocker(int flockerID, int index, bool rotate)
    {
        FlockerSharedGameData model = null;
        foreach (IInventoryItemSharedGameData flocker in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
        {
            model = flocker as FlockerSharedGameData;
            if(model.Data.UniqueId != flockerID)
            {
                continue;
            }
            break;
        }

        List<ContentNameAndModelPair> modelPairs = new List<ContentNameAndModelPair>();
        m_uiChild.m_RenderTextureManager.RenderContent("Progress", new List<ContentNameAndModelPair>()
        {
            new ContentNameAndModelPair(model.ItemAssetName+"_UI",model),
            new ContentNameAndModelPair(model.ItemAssetName+"_UI",model),
            new ContentNameAndModelPair(model.ItemAssetName+"_UI",model),
            new ContentNameAndModelPair(model.ItemAssetName+"_UI",model),
            new ContentNameAndModelPair(model.ItemAssetName+"_UI",model)
        }, m_teamRenderInProgressImage);
    }

    /// <summary>
    /// Gathers the models of the flockers in this hotspot's adventure, in their stored order, and
    /// renders them under contentName into destination. Ids with no inventory match are left out.
    /// </summary>
    private void CreateFlockerRenderImage(string contentName, RawImage destination, bool rotate)
    {
        List<ContentNameAndModelPair> modelPairs = new List<ContentNameAndModelPair>();
        foreach (AdventureMissionSharedGameData missionData in DIContainer.Player.Adventures)
        {
            if (missionData.Data.UniqueId != m_hotspot.Data.UniqueId)
            {
                continue;
            }
            
            foreach (int flocker in missionData.Data.Flockers)
            {
                foreach (IInventoryItemSharedGameData flockerData in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
                {
                    FlockerSharedGameData fmodel = flockerData as FlockerSharedGameData;
                    if (fmodel.Data.UniqueId != flocker)
                    {
                        continue;
                    }
                    ContentNameAndModelPair pair = new ContentNameAndModelPair(fmodel.ItemAssetName + "_UI", fmodel);
                    modelPairs.Add(pair);
                }
            }

        }

        m_uiChild.m_RenderTextureManager.RenderContent(contentName, modelPairs, destination);

        // Each rendered object is turned 180 degrees about Y; with nothing rendered the method
        // returns first.
        List<GameObject> objs = m_uiChild.m_RenderTextureManager.GetRenderedContent(contentName);
        if (objs.Count == 0)
        {
            return;
        }
        foreach (GameObject obj in objs)
        {
            obj.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
       
    }

    /// <summary>
    /// Refreshes the skip cost and the countdown every 10 seconds. The loop ends after the wait
    /// during which the state leaves InProgress.
    /// </summary>
    private IEnumerator UpdateTimerAndSkipCost()
    {
        float updateInterval = 10;
        while (m_currentUIState == AdventureUIState.InProgress)
        {
            SetSkipCost();
            SetInProgressTimerLabel();
            yield return new WaitForSeconds(updateInterval);
        }
    }

    /// <summary>
    /// Cost is (timeLeft - threshold) / 3600 * perHour. With 10 per hour and a threshold of 1800:
    /// 5400 seconds left costs 10, 2000 seconds costs about 0.56, which rounds up to 1 and is paid,
    /// and 1500 seconds is negative, so free. A missing key returns early and leaves the display as
    /// it was.
    /// </summary>
    private void SetSkipCost()
    {
        int skipCostPerHour = 0;
        if(!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("adventures_skip_diamond_per_hour", out skipCostPerHour))
        {
            DebugLog.Error(GetType(), "Unable to get the adventures skip per hour diamond cost!");
            return;
        }

        int threshold = 0;
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("adventures_skip_free_threshold", out threshold))
        {
            DebugLog.Error(GetType(), "Unable to get the adventures skip threshold!");
            return;
        }

        // The time left is read again from the running timer, so the cost follows the live timer.
        if (m_adventureTimer != null) m_timeLeft = (float)m_adventureTimer.TimeLeftTillFinished(DIContainer.Player.Inventory).TotalSeconds;
        m_currentSkipCost = ((float)(m_timeLeft - threshold) / 3600) * skipCostPerHour;
        // The free button shows only when the rounded-up cost is zero or less; the cost is then
        // stored as exactly 0.
        if((int)System.Math.Ceiling(m_currentSkipCost) <= 0)
        {
            m_skipFreeObject.SetActive(true);
            m_skipHardCurrencyAmountObject.SetActive(false);
            m_currentSkipCost = 0;
            return;
        }

        m_skipFreeObject.SetActive(false);
        m_skipHardCurrencyAmountObject.SetActive(true);
        m_skipHardCurrencyAmount = (int)System.Math.Ceiling(m_currentSkipCost);
        m_skipHardCurrencyAmountLabel.text = m_skipHardCurrencyAmount.ToString();
    }

    /// <summary>
    /// Builds a speech bubble id from zone, type and a random index from 1 to the configured count;
    /// the upper bound of the int Random.Range is exclusive. With the key missing the count stays
    /// 0, Random.Range(0, 0) returns 0, and the index is 1.
    /// </summary>
    private void SetAdventureSpeechBubble(string type)
    {
        int maxAmount = 0;
        if(!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("adventure_speechbubble_" + type + "_count", out maxAmount))
        {
            DebugLog.Error(GetType(), "Cannot find the adventure_speechbubble_" + type + "_count in Global Balancing!");
        }

        string id = "adventure_region_" + m_adventure.Zone + "_" + type + "_" + (UnityEngine.Random.Range(0, maxAmount) + 1);

    }

    /// <summary>
    /// Requires the rounded-up skip cost in hard currency. A free skip asks for 0, and a shortfall
    /// opens the missing currency info and sends nothing.
    /// </summary>
    public void FinishQuest()
    {
        // The requirement uses the cost rounded up, as the label and the server do.
        Requirement req = new Requirement()
        {
            RequirementType = Chimera.UI.UIRoot.HardCurrencyRequirementType,
            NameId = Chimera.UI.UIRoot.HardCurrencyInventoryId,
            Value = (int)System.Math.Ceiling(m_currentSkipCost)
        };
        List<Requirement> reqList = new List<Requirement>();
        reqList.Add(req);

        List<Requirement> unfulfilledRequirements = new List<Requirement>();
        if (!DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, reqList, out unfulfilledRequirements))
        {
            Chimera.UI.UIRoot.ShowMissingCurrencyInfo(req, false);
            return;
        }

        // A paid skip lowers the displayed balance before the server answers.
        if (m_skipHardCurrencyAmount != 0)
        {
            FakeHardCurrencySkip();
        }

        // Both skip buttons are disabled so repeated taps cannot send more requests;
        // SetAndRouteUIState enables them again.
        m_skipHardCurrencyAmountObject.GetComponent<AnimatedButton>().interactable = false;
        m_skipFreeObject.GetComponent<AnimatedButton>().interactable = false;

        DIContainerWeb.IsRequestRunningOnServer = true;
        // The second argument tells the server whether this is a paid skip.
        DIContainerWeb.LogicLayer.FinishAdventure(m_hotspot.Data.UniqueId, m_currentSkipCost > 0, FinishAdventureResponse);
        m_alreadyClaimed = true;
    }

    /// <summary>
    /// On error the window closes; the player data and the marker stay unchanged.
    /// </summary>
    private void FinishAdventureResponse(FinishAdventureSharedDataObject response)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;
        if(response.Error != FinishAdventureError.None)
        {
            DebugLog.Error(GetType(), "Finishing the adventure returned with error: " + response.Error.ToString());
            CloseWindow();
            return;
        }

        // The completed view is built before the server changes are applied to the player.
        SetCompletedData();
        response.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.AdventureMissionBalancingDataProvider);
      

        m_hotspotMarker.Remove();
    }

    /// <summary>
    /// Shows the finished view. The close button is hidden, so ClaimRewards is the way out.
    /// </summary>
    private void SetCompletedData()
    {
        m_currentUIState = AdventureUIState.Completed;
        AdventureMissionSharedGameData adventure = null;
        for (int i = 0; i < DIContainer.Player.Adventures.Count; i++)
        {
            if (DIContainer.Player.Adventures[i].Data.UniqueId != m_hotspot.Data.UniqueId)
            {
                continue;
            }
            adventure = DIContainer.Player.Adventures[i];
            break;
        }
        // After CloseWindow the method goes on, and the steps below still run.
        if (adventure == null)
        {
            DebugLog.Error(GetType(), "Unable to find a running matching adventure");
            CloseWindow();
        }

        SetAdventureTitleAndDescription();

        CreateFlockerRenderImage("Finished", m_teamRenderFinishedImage, false);

        AddInProgressRewards(m_completedRewardSlots);

        StartCoroutine(ShowFinishedTeamDialog());

        m_closeWindowButton.SetActive(false);
        m_adventureColorBonusObject.SetActive(false);


        m_clockAnimator.SetTrigger("SetFinishedState");
    }

    /// <summary>
    /// Currency displays are refreshed first. When nothing has been sent yet, it tracks analytics
    /// and sends a free finish; the response shows the completed view. A second call closes the
    /// window.
    /// </summary>
    public void ClaimRewards()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");

        if (!m_alreadyClaimed)
        {
            AdventureMissionSharedGameData model = null;
            for (int i = 0; i < DIContainer.Player.Adventures.Count; i++)
            {
                if (DIContainer.Player.Adventures[i].Data.UniqueId != m_hotspot.Data.UniqueId)
                {
                    continue;
                }
                model = DIContainer.Player.Adventures[i];
                break;
            }
            if (model != null)
            {
                // Any analytics exception is caught and logged, so the finish request below is
                // still sent.
                try
                {
                    DIContainer.GetAnalyticsHelper().TrackAdventureFinishedAnalytics(model.Data, DIContainer.Player);

                }
                catch
                {
                    Debug.LogError("Exception while trying to log analytics");
                }
              
            }

            DIContainerWeb.IsRequestRunningOnServer = true;
            DIContainerWeb.LogicLayer.FinishAdventure(m_hotspot.Data.UniqueId, false, FinishAdventureResponse);
            m_alreadyClaimed = true;
        }
        else
        {
            CloseWindow();
        }
        
    }

    /// <summary>
    /// Makes at least count children exist and leaves exactly the first count active. Example: 8
    /// children and 5 flockers gives -3, so children 0 to 4 are active and 5 to 7 inactive; 3
    /// children and 5 flockers activates all three and creates two more.
    /// </summary>
    private void PrepareItemAmount(int count)
    {
        int amount = count - m_teamFlockerRoot.childCount;
        if (amount >= 0)
        {
            foreach (Transform rewardItem in m_teamFlockerRoot)
            {
                rewardItem.gameObject.SetActive(true);
            }
            for (int i = 0; i < amount; i++)
            {
                CreateNewItem();
            }
        }
        else if (amount < 0)
        {
            foreach (Transform rewardItem in m_teamFlockerRoot)
            {
                rewardItem.gameObject.SetActive(false);
            }

            int curCount = 0;
            foreach (Transform rewardItem in m_teamFlockerRoot)
            {
                rewardItem.gameObject.SetActive(curCount < count);
                curCount++;
            }
        }
    }

    /// <summary>
    /// Appends a new slot as the last child at unit scale with no rotation; only the z of its
    /// anchored position is zeroed.
    /// </summary>
    private void CreateNewItem()
    {
        GameObject obj = Instantiate(m_teamFlockerItem);
        obj.transform.SetParent(m_teamFlockerRoot);
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localRotation = Quaternion.identity;
        Vector3 pos = obj.transform.localPosition;
        pos.z = 0;
        obj.GetComponent<RectTransform>().anchoredPosition3D = pos;
    }

    public void CloseWindow()
    {
        // The base class's UI child removes the current UI state with the argument false.
        m_uiChild.RemoveCurrentUiState(false);
    }

    /// <summary>
    /// Label format is selected count, a slash, then the maximum, for example "2/5".
    /// </summary>
    public void UpdateFlockerCount()
    {
        int amount = GetSelectedFlockerAmount();
        m_selectedFlockersCount.text = amount.ToString() + "/" + GetMaxFlockerAmount().ToString();
    }

    /// <summary>
    /// Convert.ToInt32 rounds the float to the nearest integer and sends halves to even, so 12.5
    /// shows 12 and 13.5 shows 14.
    /// </summary>
    public void UpdateTeamPower()
    {
        m_totalTeamPower = 0;
        for (int i = 0; i < m_teamFlockerRoot.childCount; i++)
        {
            AdventureFlockerSlot adventureFlocker = m_teamFlockerRoot.GetChild(i).GetComponent<AdventureFlockerSlot>();
            if (adventureFlocker == null)
            {
                DebugLog.Error(GetType(), "Unable to get the flocker slot data.");
                continue;
            }
            if (adventureFlocker.IsSelected())
            {
                m_totalTeamPower += adventureFlocker.GetAdjustedFlockerPower(m_adventure.ColorBonus);
            }
        }
        m_teamPower.text = System.Convert.ToInt32(m_totalTeamPower).ToString();
    }

    /// <summary>
    /// Redraws the start labels with the last tier count from UpdateRewardBars.
    /// </summary>
    public void UpdateClockDisplay()
    {
        SetTeamSelectionTimerLabels(m_rewardsAvailable);
    }

    /// <summary>
    /// Shows only in progress. The int Random.Range(1, 4) picks suffix 1, 2 or 3 for the LocaId
    /// "_progress_" key, and the float range picks the next delay.
    /// </summary>
    public IEnumerator ShowProgressTeamDialog()
    {
        if(m_currentUIState != AdventureUIState.InProgress)
        {
            yield break;
        }
    

        yield return new WaitForSeconds(m_teamDialogInitialDelay);

        while (m_currentUIState == AdventureUIState.InProgress)
        {
            m_speechBubbleProgressText.text = DIContainer.GetLocaService().Tr(m_adventure.LocaId + "_progress_" + UnityEngine.Random.Range(1, 4));
            m_speechBubbleProgressAnimator.SetTrigger("Show");

            float delay = UnityEngine.Random.Range(m_teamDialogDelayMin, m_teamDialogDelayMax);
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Shows the finished bubble once, half a second after the completed view is set up.
    /// </summary>
    public IEnumerator ShowFinishedTeamDialog()
    {
        yield return new WaitForSeconds(0.5f);
        m_speechBubbleFinishedText.text = DIContainer.GetLocaService().Tr(m_adventure.LocaId + "_finished");
        m_speechBubbleFinishedAnimator.SetTrigger("Show");
    }

    /// <summary>
    /// Changes only the shown hard currency, to the inventory value minus the rounded skip cost,
    /// ahead of the server; a null element, object or currency component stops it without an
    /// update.
    /// </summary>
    public void FakeHardCurrencySkip()
    {
        Chimera.UI.UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
        var elementRaw = uiRoot.GetUIElementForState("CurrenciesDisplay");
        UICurrenciesElement element = elementRaw as UICurrenciesElement;
        if (element != null)
        {
            GameObject hcCurrent = element.GetValueObjectForSubstate("item_currency_hard");
            if (hcCurrent != null)
            {
                UICurrency uic = hcCurrent.GetComponentInParent<UICurrency>();
                if (uic != null)
                {
                    uic.SetCurrency(DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_hard", string.Empty) - m_skipHardCurrencyAmount, true);
                }
            }
        }
    }

    /// <summary>
    /// A mission counts as rare when its NameId starts with "adventure_double". Without an
    /// in-progress clock nothing is set.
    /// </summary>
    private void SetAlarmClockRarity()
    {
        bool rare = false;
        if(m_adventure.NameId.StartsWith("adventure_double"))
        {
            rare = true;
        }

        if(m_inProgressAlarmClock == null)
        {
            return;
        }
        m_inProgressAlarmClock.SetBool("IsRare", rare);
    }
}
