/*
 * Drives the detail panel for one quest. SetModel takes a quest model and the quest log element
 * that opened it, then picks an animator state by quest type and rebuilds the task rows, title,
 * description, presenter render and reward icons. For daily quests it also fills the bonus bar and
 * starts a countdown that Update ticks each frame. Refresh works out whether the quest is complete
 * and switches the footer between claimable and claimed. A claim runs as a coroutine chain:
 * EvaluateClaimQuest sends the confirm request, applies the result to the player, plays reward
 * collection and refreshes the map, and only on success does EvaluateFinishClaim close the panel
 * and hand control back to the log. The shared DIContainerWeb.IsRequestRunningOnServer flag is
 * raised before the request and lowered on the failure, success and finish paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class QuestDetailsUI : BaseUIScene
{
  [SerializeField]
  private Animator m_footerAnimator;

  public TextMeshProUGUI m_questTitle;
  public TextMeshProUGUI m_questDescription;
  public TextMeshProUGUI m_questTimerValue;
  /// <summary>
  /// Daily quests use the Daily prefab and container, and all other types use the plain ones;
  /// ClearAllTasks empties both.
  /// </summary>
  public GameObject m_questTaskPrefab;
  public GameObject m_questTaskDailyPrefab;
  public Transform m_questTaskListContents;
  public Transform m_questTaskListContentsDaily;
  /// <summary>
  /// Quest currently shown; null before the first SetModel and again after a finished claim, which
  /// is why Update and FixClipping check it first.
  /// </summary>
  private QuestSharedGameData m_model;
  /// <summary>
  /// Counts the task rows added since the last ClearAllTasks.
  /// </summary>
  private int m_taskCount;
  /// <summary>
  /// Seconds left on the daily timer, seeded by StartTimer and lowered by UpdateTimer; Refresh
  /// treats zero or less as an expired day.
  /// </summary>
  private float m_questTimerCountdown;
  public Image m_questRewardCurrentFlocker;
  public Image m_questRewardEvolvedFlocker;
  /// <summary>
  /// Label and bar resized by SetDailyQuestBonus from the clamped bonus total.
  /// </summary>
  public TextMeshProUGUI m_questBonusLabel;
  public Image m_questBonusBar;
  /// <summary>
  /// Log element passed to SetModel; the panel asks it to hide other quests, deselect and run its
  /// post-claim step.
  /// </summary>
  private QuestLogUIElement m_questLog;
  /// <summary>
  /// Seconds EvaluateFinishClaim waits after a successful claim before removing the UI state.
  /// </summary>
  public float m_postClaimDelay = 0.5f;
  /// <summary>
  /// Raised at the start of EvaluateClaimQuest and lowered again on each of its exits and in the
  /// finish paths.
  /// </summary>
  private bool m_claimLockout;

  /// <summary>
  /// Read-only view of the shown quest for other components; SetModel writes the field directly.
  /// </summary>
  public QuestSharedGameData Model
  {
    get { return m_model; }
    private set { m_model = value; }
  }

  /// <summary>
  /// When true, CloseWindowLogNotify neither removes the UI state nor clears the tasks; SetModel
  /// resets it to false for each new quest.
  /// </summary>
  public bool KeepOpen { get; set; }

  /// <summary>
  /// Only Daily quests seed the countdown in SetModel; for Default quests it goes on from whatever
  /// value it already holds.
  /// </summary>
  private void Update()
  {
    if (m_model == null)
      return;

    if (m_model.BalancingData.QuestType == QuestType.Default ||
        m_model.BalancingData.QuestType == QuestType.Daily)
      UpdateTimer(false);
  }

  /// <summary>
  /// After the base class starts the removal, the root's transition-running flag, which
  /// EvaluateClaimQuest may have raised, is cleared, and the registered quest log element, if any,
  /// is told the window closed.
  /// </summary>
  public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
  {
    base.StartRemoveUiStateTransition(_eMenuTransition);
    QuestLogUIElement element = MonoBehaviourRegistry.Instance.GetMonoBehaviour<QuestLogUIElement>();
    m_UiRoot.IsInMenuTransitionRunning = false;
    if (element != null)
      element.OnCloseWindow();
  }

  [SerializeField]
  private Transform m_rewardsRoot;

  /// <summary>
  /// RawImage that receives the presenter render requested in SetQuestPresenter.
  /// </summary>
  [SerializeField]
  private RawImage m_iconQuestPresenter;

  /// <summary>
  /// Guards EvaluateFinishClaim so that it acts once per SetModel.
  /// </summary>
  private bool m_finishedOnce;

  /// <summary>
  /// Reward collection animations still running: incremented for each triggered reward in
  /// EvaluateClaimQuest and decremented by OnCollectionFinished, and the claim waits until it
  /// reaches zero.
  /// </summary>
  private int m_itemToWaitForCollectionResolve;

  /// <summary>
  /// Full width of the bonus bar, used as the 100% width when SetDailyQuestBonus resizes the bar.
  /// </summary>
  private float m_progressBarWidth;

  protected override void Awake()
  {
    base.Awake();
    // Read before any resize, so the layout width and not an already shrunk one becomes the
    // reference.
    m_progressBarWidth = m_questBonusBar.GetComponent<RectTransform>().rect.width;
  }

  /// <summary>
  /// Rebuilds the whole panel for a new quest; it must run before Update, Refresh or any claim
  /// path, since they all read m_model and m_questLog.
  /// </summary>
  public void SetModel(QuestSharedGameData quest, QuestLogUIElement log)
  {
    m_questLog = log;
    m_model = quest;

    KeepOpen = false;

    // Evolution, Daily and Story each pick their own animator state; Default quests set no
    // trigger.
    if (m_model.BalancingData.QuestType == QuestType.Evolution)
      anim.SetTrigger("State_EvolutionQuest");
    else if (m_model.BalancingData.QuestType == QuestType.Daily)
      anim.SetTrigger("State_DailyQuest");
    else if (m_model.BalancingData.QuestType == QuestType.Story)
      anim.SetTrigger("State_StoryQuest");

    // Footer state is set from the model now, and the Refresh at the end may overwrite it.
    SetFooterButtonState();

    // Re-arms EvaluateFinishClaim for this quest.
    m_finishedOnce = false;

    // Unity's Destroy is deferred to the end of the frame, so the old rows still exist while the
    // new ones are added.
    ClearAllTasks();
    SetTitle(m_model.BalancingData.LocaId);
    SetDescription(m_model.BalancingData.LocaId);
    SetQuestPresenter(quest);

    // Evolution quests show current and next sprites instead of loot icons, so m_rewardsRoot is
    // left untouched for them.
    if (m_model.BalancingData.QuestType == QuestType.Evolution)
      SetEvolutionReward();
    else
      SetRewards();

    if (m_model.BalancingData.QuestType == QuestType.Daily)
    {
      SetDailyQuestBonus();
      StartTimer();
    }

    // sort daily challenge tasks based on done state
    if (m_model.BalancingData.QuestType == QuestType.Daily)
      m_model.Tasks.Sort((x, y) =>
          {
              // left is claimed
              if (x.Data.Status == TaskDoneState.CompletedAndCollected)
              {
                  if (y.Data.Status == TaskDoneState.CompletedAndCollected)
                      return 0; // no change
                  return -1; // move left down
              }
              // move right up
              if (x.Data.Status == TaskDoneState.Completed)
              {
                  if (y.Data.Status == TaskDoneState.Completed)
                      return 0; // no change
                  return 1; // move left up
              }
              // sort remaining stuff without impact
              if (y.Data.Status == TaskDoneState.CompletedAndCollected)
                  return 1; // move left up
              if (y.Data.Status == TaskDoneState.Completed)
                  return -1; // move left down
              return 0; // no change
          });

    // After the daily sort the rows appear with collected tasks first, then tasks neither
    // completed nor collected, then completed-but-uncollected tasks last. For example, x Completed
    // against y in progress returns 1, so x moves after y. List.Sort is not stable, so the order
    // within a group may change. The sort mutates m_model.Tasks in place.
    foreach (TaskSharedGameData task in m_model.Tasks)
      AddTask(task);

    //fixes clipping due to using canvas group alpha over 1
    Invoke("FixClipping", 2.0f);
    // Runs last so its completeness check sees the bonus and countdown set up above.
    Refresh();
  }

  /// <summary>
  /// Scheduled by name two seconds after SetModel, by which time the model may already have been
  /// cleared, so it checks its references first.
  /// </summary>
  private void FixClipping()
  {
    if (m_model == null || m_questTaskListContentsDaily == null)
      return;
    CanvasGroup group = m_questTaskListContentsDaily.GetComponentInParent<CanvasGroup>();
    if (group == null)
      return;
    if (m_model.BalancingData.QuestType == QuestType.Daily)
      group.alpha = 1.1f;
    else
      group.alpha = 1.1f;
  }

  /// <summary>
  /// For Daily quests, a Claimed status wins; otherwise a bonus total of 100 or more makes the
  /// footer claimable. Other quests become claimable once IsQuestFinished reports true and never
  /// show Claimed here.
  /// </summary>
  private void SetFooterButtonState()
  {
    if (m_model.BalancingData.QuestType == QuestType.Daily)
    {
      //timer finished and quest already claimed
      if (m_model.Data.Status == QuestStatusType.Claimed)
      {
        m_footerAnimator.SetBool("Claimed", true);
        m_footerAnimator.SetBool("Claimable", false);
      }
      else if (GetDailyBonusTotal() >= 100)
      {
        m_footerAnimator.SetBool("Claimed", false);
        m_footerAnimator.SetBool("Claimable", true);
      }
      else
      {
        m_footerAnimator.SetBool("Claimed", false);
        m_footerAnimator.SetBool("Claimable", false);
      }
    }
    else
    {
      if (m_model.IsQuestFinished())
      {
        m_footerAnimator.SetBool("Claimed", false);
        m_footerAnimator.SetBool("Claimable", true);
      }
      else
      {
        m_footerAnimator.SetBool("Claimed", false);
        m_footerAnimator.SetBool("Claimable", false);
      }
    }
  }

  /// <summary>
  /// Resolves PresenterId in this order: a flocker balancing entry, then a pig balancing entry,
  /// then the literal team_leader, which uses the first selected flocker from the player's
  /// inventory. If none of these match, RenderContent still runs with an empty list.
  /// </summary>
  private void SetQuestPresenter(QuestSharedGameData quest)
  {
    // Without a presenter id no render is requested, and the image keeps its previous content.
    if (string.IsNullOrEmpty(quest.BalancingData.PresenterId))
      return;
    var contentList = new List<ContentNameAndModelPair>();

    PigBalancingData pigData = null;
    FlockerBalancingData flockerData = null;
    if (DIContainerBalancing.FlockerBalancingDataProvider.TryGetBalancingData(quest.BalancingData.PresenterId, out flockerData))
    {
      FlockerSharedGameData flocker = new FlockerSharedGameData(quest.BalancingData.PresenterId, DIContainerBalancing.FlockerBalancingDataProvider);
      if (flocker == null)
      {
        Debug.LogError("Unable to load FlockerSharedGameData for specified story presenter " + quest.BalancingData.PresenterId + "!");
        return;
      }

      contentList.Add(new ContentNameAndModelPair(flocker.BalancingData.AssetBaseId + "_UI", flocker));
    }
    else if (DIContainerBalancing.PigBalancingDataProvider.TryGetBalancingData(quest.BalancingData.PresenterId, out pigData))
    {
      // Pig presenters are built from the balancing data plus a participant object that carries
      // only NameId.
      PigGameData flocker = new PigGameData(pigData, new CombatParticipantSharedDataObject()
      {
        NameId = pigData.NameId
      }, 0, 1);
      if (flocker == null)
      {
        Debug.LogError("Unable to load FlockerSharedGameData for specified story presenter " + quest.BalancingData.PresenterId + "!");
        return;
      }

      contentList.Add(new ContentNameAndModelPair(flocker.BalancingData.CharacterAssetId + "_UI", flocker));
    }
    else if (quest.BalancingData.PresenterId == "team_leader" &&
            DIContainer.Player.SelectedFlockerList.Count > 0)
    {
      FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, DIContainer.Player.SelectedFlockerList[0]);

      if (flocker == null)
      {
        Debug.LogError("Unable to load FlockerSharedGameData for team_leader story presenter " + quest.BalancingData.PresenterId + "!");
        return;
      }

      contentList.Add(new ContentNameAndModelPair(flocker.BalancingData.AssetBaseId + "_UI", flocker));
    }

    m_uiChild.m_RenderTextureManager.RenderContent("QuestPresenter", contentList, m_iconQuestPresenter);
  }

  /// <summary>
  /// Sums DailyBonusType over tasks that reached their target, were skipped or are Completed; a
  /// CompletedAndCollected task counts only through the target check. Example: tasks worth 40, 40
  /// and 30 with two at target give 80, and with the third Completed they give 110, which callers
  /// treat as at least 100.
  /// </summary>
  private int GetDailyBonusTotal()
  {
    int total = 0;
    foreach (TaskSharedGameData task in m_model.Tasks)
    {
      if (task.Data.TriggersDone == task.BalancingData.TargetAmount ||
          task.Data.Status == TaskDoneState.Skipped ||
          task.Data.Status == TaskDoneState.Completed)
      {
        total += task.BalancingData.DailyBonusType;
      }
    }
    return total;
  }

  /// <summary>
  /// Replaces the reward icons with fresh assets built from the quest loot; any item whose asset
  /// fails to load gets no icon.
  /// </summary>
  private void SetRewards()
  {
    if (m_rewardsRoot == null)
      return;

    // Destroy is deferred, so the old children stay under m_rewardsRoot until the frame ends.
    foreach (Transform child in m_rewardsRoot)
    {
      Destroy(child.gameObject);
    }

    List<IInventoryItemSharedGameData> itemsFromLoot = DIContainerLogic.LootService.GetItemsFromLoot(m_model.Data.Loot, false);
    foreach (IInventoryItemSharedGameData gameData in itemsFromLoot)
    {
      BaseItemAsset itemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(gameData, ItemVisualizationType.UI);
      // Soft and hard currency items set IsCurrency, which EvaluateClaimQuest reads back to set
      // rewardHasMoney.
      if (itemAsset != null && (gameData.Name == "item_currency_soft" || gameData.Name == "item_currency_hard"))
      {
        itemAsset.GetComponent<Animator>().SetBool("IsCurrency", true);
      }

      if (itemAsset != null)
      {
        // Passing false keeps the asset's local transform values instead of its world position.
        itemAsset.transform.SetParent(m_rewardsRoot, false);
      }
    }

    // Hide rewards once the daily timer has finished
    if (m_model.BalancingData.QuestType == QuestType.Daily)
    {
      Debug.LogError("DailyQuest");

      TimerSharedGameData tGD;

      // A missing timer counts as finished, as CloseWindowLogNotify takes it.
      if (!DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_daily_quest", string.Empty, out tGD) ||
          tGD.IsFinished(DIContainer.Player.Inventory))
      {
        // After the day ends, the rewards are hidden when the bonus never reached 100 or was
        // already claimed; the collection loop in EvaluateClaimQuest skips hidden children because
        // it checks activeInHierarchy.
        if (GetDailyBonusTotal() < 100 ||
            m_model.Data.Status == QuestStatusType.Claimed)
        {
          foreach (Transform child in m_rewardsRoot)
          {
            child.gameObject.SetActive(false);
          }
        }
      }
    }
  }

  /// <summary>
  /// Looks up locaID with _name appended; an empty id or a missing text reference logs an error and
  /// leaves the title unchanged.
  /// </summary>
  private void SetTitle(string locaID)
  {
    if (locaID == string.Empty)
    {
      Debug.LogError("QuestDetailsUI: Cannot set the title string. The string is empty!");
      return;
    }

    if (m_questTitle == null)
    {
      Debug.LogError("QuestDetailsUI: You forgot to set up the quest details title reference");
      return;
    }

    string s = DIContainer.GetLocaService().Tr(locaID + "_name");
    m_questTitle.text = s;
  }

  private void SetDescription(string locaID)
  {
    if (locaID == string.Empty)
    {
      Debug.LogError("QuestDetailsUI: Cannot set the description string. The string is empty!");
      return;
    }

    if (m_questDescription == null)
      return;

    // The suffix picks the solved or the active text, so Refresh sets the description again once
    // the quest is complete.
    string s = DIContainer.GetLocaService().Tr(locaID + (m_model.IsQuestFinished() ? "_solved" : "_active"));
    m_questDescription.text = s;
  }

  /// <summary>
  /// Lowers the countdown by the frame time and rewrites the label only when the whole-second part
  /// changes or when forced. Example: going from 125.3 to 124.9 changes 125 to 124, so the label
  /// becomes 0:02:04. At zero or below the label keeps its last text.
  /// </summary>
  private void UpdateTimer(bool forceUpdate)
  {
    float prevTimer = Time.deltaTime;
    m_questTimerCountdown -= Time.deltaTime;
    // Adding the same delta back rebuilds the value from before this frame, so the comparison
    // detects a change of whole second.
    if (!forceUpdate && (int)m_questTimerCountdown == (int)(m_questTimerCountdown + prevTimer))
      return;

    int timer = (int)m_questTimerCountdown;
    if (timer <= 0)
      return;

    // Hours are not wrapped at 24, and only minutes and seconds are zero-padded: 3725 seconds
    // gives 1:02:05.
    int hours = timer / 3600;
    int minutes = (timer % 3600) / 60;
    int seconds = timer % 60;
    string timertxt = hours.ToString() + ":";
    if (minutes >= 10)
      timertxt = timertxt + minutes.ToString() + ":";
    else
      timertxt = timertxt + "0" + minutes.ToString() + ":";
    if (seconds >= 10)
      timertxt += seconds.ToString();
    else
      timertxt = timertxt + "0" + seconds.ToString();
    m_questTimerValue.text = timertxt;
  }

  /// <summary>
  /// Empties both task containers whatever the quest type, since the previous quest may have used
  /// the other container.
  /// </summary>
  private void ClearAllTasks()
  {
    foreach (Transform child in m_questTaskListContents)
    {
      Destroy(child.gameObject);
    }
    foreach (Transform child in m_questTaskListContentsDaily)
    {
      Destroy(child.gameObject);
    }
    m_taskCount = 0;
  }

  /// <summary>
  /// SetParent without the flag keeps world values, so scale, position and rotation are reset to
  /// local identity afterwards.
  /// </summary>
  private void AddTask(TaskSharedGameData task)
  {
    GameObject go = null;
    if (m_model.BalancingData.QuestType == QuestType.Daily)
    {
      go = Instantiate(m_questTaskDailyPrefab);
      go.transform.SetParent(m_questTaskListContentsDaily.transform);
    }
    else
    {
      go = Instantiate(m_questTaskPrefab);
      go.transform.SetParent(m_questTaskListContents.transform);
    }
    go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
    go.transform.localRotation = Quaternion.identity;

    m_taskCount++;
    // Each row receives the quest type, this panel and the model along with its task.
    go.GetComponent<QuestTaskUI>().Initialize(task, m_model.BalancingData.QuestType, this, m_model);
  }

  /// <summary>
  /// Seeds the countdown from the inventory timer_daily_quest timer; a missing timer logs an error
  /// and keeps the previous countdown value.
  /// </summary>
  private void StartTimer()
  {
    TimerSharedGameData tsgd;
    if (!DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory,
      "timer_daily_quest", string.Empty, out tsgd))
    {
      DebugLog.Error("[StartTimer] Failed to get the timer!");
      return;
    }

    int time = (int)tsgd.TimeLeftTillFinished(DIContainer.Player.Inventory).TotalSeconds;

    // A finished timer forces zero and writes 0:00:00 directly, because UpdateTimer writes nothing
    // once the whole seconds are zero or below.
    if (tsgd.IsFinished(DIContainer.Player.Inventory))
    {
      m_questTimerValue.text = "0:00:00";
      time = 0;
    }

    m_questTimerCountdown = time;
    UpdateTimer(true);
  }

  private void SetEvolutionReward()
  {
    //FlockerInEvolution is already evolved = the first one has already evolved when this method is called
    string flockerID = string.Empty;
    string flockerNextID = DIContainer.Player.GetFlockerInEvolutionProgress().GetFlockerEvoltion(DIContainerLogic.InventoryService, DIContainer.Player.Data.CurrentEvolutionBranch).CharacterAssetName;

    // If several flockers report being in evolution, the last one in the inventory list is used.
    foreach (IInventoryItemSharedGameData data in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
    {
      FlockerSharedGameData flocker = data as FlockerSharedGameData;
      if (DIContainer.Player.IsFlockerInEvolution(flocker))
      {
        flockerID = flocker.CharacterAssetName;
      }
    }

    if (flockerID == string.Empty)
    {
      DebugLog.Error("QuestDetailsUI: Unable to set the flocker evolution sprites. No evolution quest going. Do not add it via the dev console");
      return;
    }

    // Both sprites are looked up by asset name; if either one is missing, neither image changes.
    Sprite flockerSprite = (Sprite)DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(flockerID);
    Sprite flockerNextSprite = (Sprite)DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(flockerNextID);

    if (flockerSprite == null || flockerNextSprite == null)
    {
      Debug.LogError("QuestDetailsUI: Unable to set the flocker reward sprites! One or both of them is null!");
      return;
    }

    m_questRewardCurrentFlocker.sprite = flockerSprite;
    m_questRewardEvolvedFlocker.sprite = flockerNextSprite;
  }

  /// <summary>
  /// Clamps the total to 100 and scales the bar width and label from it. Example: a total of 45 on
  /// a 300-wide bar gives width 135 and 45%; a total of 130 gives 300 and 100%.
  /// </summary>
  private void SetDailyQuestBonus()
  {
    int dailyBonusTotal = GetDailyBonusTotal();

    if (dailyBonusTotal > 100)
      dailyBonusTotal = 100;

    float barWidth = m_progressBarWidth * (dailyBonusTotal / 100.0f);
    m_questBonusBar.GetComponent<RectTransform>().SetWidth(barWidth);

    int barPercent = (int)((dailyBonusTotal / 100.0f) * 100);
    m_questBonusLabel.text = barPercent.ToString() + "%";
  }

  /// <summary>
  /// Daily quests whose timer is missing or finished go to the claim coroutine instead of closing.
  /// In every other case the UI state is removed unless KeepOpen is set.
  /// </summary>
  public void CloseWindowLogNotify()
  {
    if (m_model.BalancingData.QuestType == QuestType.Daily)
    {
      TimerSharedGameData tsgd;
      if (!DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory,
        "timer_daily_quest", string.Empty, out tsgd))
      {
        ClaimAndFinishClaim();
      }
      else
      {
        if (tsgd.IsFinished(DIContainer.Player.Inventory))
          ClaimAndFinishClaim();
        else if (!KeepOpen)
          m_uiChild.RemoveCurrentUiState();
      }
    }
    else
    {
      if (!KeepOpen)
        m_uiChild.RemoveCurrentUiState();
    }

    if (KeepOpen)
      return;

    // Runs right after a claim coroutine has been started as well, because that coroutine
    // continues on later frames.
    ClearAllTasks();
    m_questLog.HandleDeselectTransition();
  }

  /// <summary>
  /// Recomputes completion whenever the base class refreshes this scene.
  /// </summary>
  public override void StartRefreshUiTransition()
  {
    base.StartRefreshUiTransition();
    Refresh();
  }

  /// <summary>
  /// Daily quests are complete once the countdown is at zero or below or the bonus reaches 100.
  /// Other quests need each task at its target or skipped, so a non-daily quest with no tasks
  /// counts as complete. A complete quest updates the description, makes the log hide other quests
  /// of this type and sets the footer from the claim status.
  /// </summary>
  public void Refresh()
  {
    bool questCompleted = true;
    if (m_model.BalancingData.QuestType == QuestType.Daily)
    {
      SetDailyQuestBonus();

      if (m_questTimerCountdown <= 0.0f)
        questCompleted = true;
      else if (GetDailyBonusTotal() >= 100)
        questCompleted = true;
      else
        questCompleted = false;
    }
    else
    {
      foreach (TaskSharedGameData task in m_model.Tasks)
      {
        if (task.BalancingData.TargetAmount != task.Data.TriggersDone &&
            task.Data.Status != TaskDoneState.Skipped)
        {
          questCompleted = false;
        }
      }
    }

    if (questCompleted)
    {
      SetDescription(m_model.BalancingData.LocaId);

      m_questLog.HideAllExceptCurrent(m_model.BalancingData.QuestType);

      SetDescription(m_model.BalancingData.LocaId);

      // An unclaimed complete quest becomes claimable, and a claimed one shows Claimed.
      if (m_model.Data.Status != QuestStatusType.Claimed)
      {
        m_footerAnimator.SetBool("Claimed", false);
        m_footerAnimator.SetBool("Claimable", true);
      }
      else
      {
        m_footerAnimator.SetBool("Claimed", true);
        m_footerAnimator.SetBool("Claimable", false);
      }
    }
    else
    {
      // An incomplete quest only clears ForceClaim on the panel animator; the footer bools keep
      // their earlier values.
      GetComponent<Animator>().SetBool("ForceClaim", false);
    }
  }

  /// <summary>
  /// Waits for the claim to report through its callback; only the Succesfull state starts
  /// EvaluateFinishClaim, and on failure the panel stays open.
  /// </summary>
  private IEnumerator ClaimAndFinishClaimCoroutine()
  {
    CriticalCoroutineRunningState runningState = CriticalCoroutineRunningState.Running;

    yield return StartCoroutine(EvaluateClaimQuest((state) => { runningState = state; }));

    if (runningState == CriticalCoroutineRunningState.Succesfull)
    {
      StartCoroutine(EvaluateFinishClaim());
    }
  }

  private void ClaimAndFinishClaim()
  {
    StartCoroutine(ClaimAndFinishClaimCoroutine());
  }

  /// <summary>
  /// With a controller, waits one frame, fires Show and polls the Visibility layer until a state
  /// named or tagged Visible is reached. It then waits half a second before reporting the add as
  /// finished, and without a controller only that wait runs.
  /// </summary>
  protected override IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition)
  {
    if (anim.runtimeAnimatorController != null)
    {
      yield return null;
      anim.SetTrigger("Show");

      if (m_impacter != null)
        m_impacter.enabled = true;

      AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility"));
      while (!stateInfo.IsName("Visible") && !stateInfo.IsTag("Visible"))
      {
        yield return null;
        stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility"));
      }
    }
    yield return new WaitForSeconds(0.5f);
    m_uiChild.OnAddFinished();
  }

  /// <summary>
  /// Ignored unless this scene is the root's current state. A quest not yet Resolved or
  /// ResolvedAndUserConfirmed takes the close path instead, which still claims for a daily quest
  /// whose timer is missing or finished.
  /// </summary>
  public void ClaimQuest()
  {
    if (m_UiRoot.CurrentState != m_uiChild.name)
    {
      return;
    }

    if (m_model.Data.Status != QuestStatusType.Resolved &&
        m_model.Data.Status != QuestStatusType.ResolvedAndUserConfirmed)
    {
      CloseWindowLogNotify();
      return;
    }

    StartCoroutine(ClaimAndFinishClaimCoroutine());
  }

  /// <summary>
  /// Sends ConfirmAndRewardQuest, waits for the response and reports Failed or Succesfull through
  /// callback; callers have to wait for the callback before acting on the result.
  /// </summary>
  private IEnumerator EvaluateClaimQuest(System.Action<CriticalCoroutineRunningState> callback)
  {
    m_claimLockout = true;

    m_UiRoot.IsInMenuTransitionRunning = true;

    // The trigger fires before the busy check, so the footer animates even when the request is
    // refused.
    m_footerAnimator.SetTrigger("Claim");

    // Another request is in flight, so this backs out without touching the shared flag that
    // belongs to that request.
    if (DIContainerWeb.IsRequestRunningOnServer)
    {
      m_UiRoot.IsInMenuTransitionRunning = false;
      m_claimLockout = false;
      callback(CriticalCoroutineRunningState.Failed);
      yield break;
    }

    DIContainerWeb.IsRequestRunningOnServer = true;
    ConfirmAndRewardQuestSharedDataObject confirmQuestSharedDataObject = null;
    DIContainerWeb.LogicLayer.ConfirmAndRewardQuest(m_model, delegate (ConfirmAndRewardQuestSharedDataObject o) { confirmQuestSharedDataObject = o; });

    // Loops one frame at a time until the delegate stores the server response.
    while (confirmQuestSharedDataObject == null)
      yield return null;

    // GetAndHandleServerErrors decides transport success; the quest-specific Error is checked
    // after that, and an unknown value throws.
    bool success = DIContainerWeb.GetAndHandleServerErrors(confirmQuestSharedDataObject.ServerError);

    if (success)
    {
      m_claimLockout = false;

      switch (confirmQuestSharedDataObject.Error)
      {
        case ConfirmAndRewardQuestError.None:
          break;
        case ConfirmAndRewardQuestError.QuestNotFinished:
          DIContainer.Logger.Log(GetType(), "QuestDetailsUI: Quest is NOT FINISHED.");
          success = false;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
    // A server error and an unfinished quest both end here as a failure.
    if (!success)
    {
      DIContainerWeb.IsRequestRunningOnServer = false;
      m_UiRoot.IsInMenuTransitionRunning = false;
      m_claimLockout = false;

      callback(CriticalCoroutineRunningState.Failed);
      yield break;
    }

    // Captured before the server changes are applied, because the reward animation below depends
    // on this earlier status.
    QuestStatusType oldStatus = m_model.Data.Status;

    confirmQuestSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.ScoutTargetBalancingDataProvider);

    int numChildren = m_rewardsRoot.transform.childCount;

    bool rewardHasMoney = false;

    // The busy flag is cleared before EvolveFlockerOnServer runs, and this coroutine waits for
    // that evolve to finish.
    if (m_model.BalancingData.QuestType == QuestType.Evolution)
    {
      DIContainerWeb.IsRequestRunningOnServer = false;
      yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<TeamManagerMainUI>().m_EvolutionUI.EvolveFlockerOnServer(false, true, 0));
      GetComponent<Animator>().SetBool("ForceClaim", false);
      m_claimLockout = false;
    }
    else if (oldStatus != QuestStatusType.Claimed)
    {
      m_itemToWaitForCollectionResolve = 0;
      // Walks the rewards from the last child to the first and skips hidden ones. Each active
      // reward gets a tween 1.5 times longer, starts its collection and registers
      // OnCollectionFinished. Example: three visible rewards set the counter to 3, and the wait
      // ends after the third callback.
      for (int i = m_rewardsRoot.transform.childCount - 1; i >= 0; i--)
      {
        if (!m_rewardsRoot.transform.GetChild(i).gameObject.activeInHierarchy)
          continue;

        if (m_rewardsRoot.transform.GetChild(i).GetComponent<Animator>().GetBool("IsCurrency"))
          rewardHasMoney = true;

        m_rewardsRoot.transform.GetChild(i).GetComponent<CHMotionTween>().m_DurationInSeconds *= 1.5f;

        BasicUIItemDisplay itemDisplay = m_rewardsRoot.transform.GetChild(i).GetComponent<BasicUIItemDisplay>();

        // Because the loop runs backwards, rewardHasMoney covers only children at higher indices;
        // index 0 forces the claim trigger unless a currency was already seen.
        if (i == 0 && !rewardHasMoney)
          itemDisplay.m_forceTriggerClaim = true;

        itemDisplay.TriggerCollection(true, m_uiChild.CanvasScale);
        itemDisplay.OnFinishedCollection.AddListener(OnCollectionFinished);

        m_itemToWaitForCollectionResolve++;
      }
      yield return new WaitWhile(() => m_itemToWaitForCollectionResolve > 0);
    }

    // Cleared here for both branches before the follow-up refreshes.
    DIContainerWeb.IsRequestRunningOnServer = false;

    // The claim may have granted currency, so both currency displays are refreshed.
    MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
    MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
    // Any FinishQuest tutorial runs before the map refresh and before success is reported.
    yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("FinishQuest", string.Empty));

    // reload scout targets
    CoreMapState core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
    // Map work runs only when a CoreMapState is registered. Lock states are refreshed with the
    // flag from HasPostQuestMapAnimation, then the scout targets listed by the server are removed
    // and new ones are spawned.
    if (core != null)
    {
      DebugLog.Log("Try Respawn ScoutTargets");
      core.RefreshAllLockStates(HasPostQuestMapAnimation(m_model.BalancingData));
      core.RemoveScoutTargets(confirmQuestSharedDataObject.RemoveScoutTargets);
      core.RespawnScoutTargets(true);
      core.UpdateScoutsDelayed();
      core.StartSpawnScoutTargetsOnServerCoroutine();
    }

    // Reported only after rewards, tutorial and map refresh are done, so EvaluateFinishClaim
    // starts after all of them.
    callback(CriticalCoroutineRunningState.Succesfull);
  }

  /// <summary>
  /// True when the quest's FinishQuest dialog sequence has an element whose first comma-separated
  /// token, once trimmed and lowercased, starts with animation. Example: " Animation,x" matches,
  /// but "text,animation" does not.
  /// </summary>
  private bool HasPostQuestMapAnimation(QuestBalancingData quest)
  {
    if (quest == null || quest.DialogTriggers == null ||
        !quest.DialogTriggers.ContainsKey(DialogTrigger.FinishQuest))
      return false;

    DialogSequenceBalancingData dialog = DIContainerBalancing.DialogSequenceBalancingDataProvider.GetBalancingData(quest.DialogTriggers[DialogTrigger.FinishQuest]);
    if (dialog == null)
      return false;

    foreach (var s in dialog.SequenceElements)
    {
      string[] tokens = s.Split(',');
      if (tokens.Length > 0)
      {
        if (tokens[0].Trim().ToLower().StartsWith("animation"))
          return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Listener on each reward's OnFinishedCollection; the WaitWhile in EvaluateClaimQuest resumes
  /// once this brings the counter to zero.
  /// </summary>
  private void OnCollectionFinished()
  {
    m_itemToWaitForCollectionResolve--;
  }

  /// <summary>
  /// Runs the finish step directly, without sending a claim request.
  /// </summary>
  public void FinishClaim()
  {
    StartCoroutine(EvaluateFinishClaim());
  }

  /// <summary>
  /// Once m_finishedOnce is set, a later call only clears the busy flag. After m_postClaimDelay it
  /// removes this UI state, passing whether the log has more completed quests. It then releases the
  /// locks, drops the quest from the player's log unless its status is Claimed, clears the tasks
  /// and notifies the log.
  /// </summary>
  private IEnumerator EvaluateFinishClaim()
  {
    if (m_finishedOnce)
    {
      DIContainerWeb.IsRequestRunningOnServer = false;
      yield break;
    }
    m_finishedOnce = true;

    yield return new WaitForSeconds(m_postClaimDelay);
    if (m_questLog.HasMoreCompletedQuests())
      m_uiChild.RemoveCurrentUiState(true);
    else
      m_uiChild.RemoveCurrentUiState(false);
    m_claimLockout = false;

    m_UiRoot.IsInMenuTransitionRunning = false;

    if (m_model.Data.Status != QuestStatusType.Claimed)
    {
      DIContainer.Player.QuestLog.Quests.Remove(m_model);
    }

    DIContainerWeb.IsRequestRunningOnServer = false;

    ClearAllTasks();
    m_questLog.PostClaim();
    // Cleared only after its last use; Update then stops ticking and FixClipping returns early.
    m_model = null;

    CoreMapState csm = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
    // Locks the map for the quest-finished dialog before ContentLoader starts spawning it.
    if (csm)
      csm.m_lockForPendingQuestFinishedDialog = true;
    MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.StartQuestFinishDialogSpawning();
  }

  /// <summary>
  /// Closes and clears like EvaluateFinishClaim but without the delay or the once-only guard. It
  /// always removes the quest from the player's log and also runs the log's deselect transition.
  /// </summary>
  private void InstantFinish()
  {
    m_uiChild.RemoveCurrentUiState(true);
    GetComponent<Animator>().SetBool("ForceClaim", false);

    DIContainerWeb.IsRequestRunningOnServer = false;

    ClearAllTasks();
    m_questLog.PostClaim();
    m_questLog.HandleDeselectTransition();
    DIContainer.Player.QuestLog.Quests.Remove(m_model);
    m_model = null;

    m_claimLockout = false;

    m_UiRoot.IsInMenuTransitionRunning = false;
  }

  /// <summary>
  /// Calls HideSkip on each row of the non-daily container only; each child there needs a
  /// QuestTaskUI.
  /// </summary>
  private void HideUnclaimedTaskSkipButtons()
  {
    foreach (Transform child in m_questTaskListContents)
    {
      child.GetComponent<QuestTaskUI>().HideSkip();
    }
  }

  /// <summary>
  /// Releases the busy flag and lets the log run its post-claim step.
  /// </summary>
  private void UIRefresh()
  {
    DIContainerWeb.IsRequestRunningOnServer = false;
    m_questLog.PostClaim();
  }

  /// <summary>
  /// Reads the root's skip setting on each access.
  /// </summary>
  public bool IsSkipEnabled
  {
    get { return m_UiRoot.IsTaskSkipEnabled; }
  }
}
