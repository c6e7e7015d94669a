/*
 * Drives a strip of up to four quest-log buttons (event, daily, story, evolution) and decides when
 * to open a quest's details window or show a task-progress notice. Update waits an initial delay,
 * then once per second, while the UI root is in its base state, rebuilds two queues from the
 * player's quest log (completed quests and quests with changed tasks) and refreshes which buttons
 * are visible. When not locked, it opens the details window for the first queued completed quest
 * and sets m_locked, which PostClaim later clears; with no completed quests queued, it shows task
 * notices at most every 4.5 seconds. The button array and the three text arrays share one slot
 * order: 0 event, 1 daily, 2 story, 3 evolution. Completed achievements skip the queue and instead
 * get a one-time toast and a social-platform report, remembered in persistent storage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Chimera.Library.Components;
using TMPro;
using PELVAVIO.Client.AssetManagement;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;
using Bellanor.UI;

namespace Chimera.UI
{
    /// <summary>
    /// Unity adds a Canvas and an Animator when this component is added, which InitializeQuestIcons
    /// relies on when it calls GetComponent&lt;Animator&gt;() without a null check.
    /// </summary>
    [RequireComponent(typeof (Canvas))]
    [RequireComponent(typeof (Animator))]
    public class QuestLogUIElement : BaseUIElement
    {
        /// <summary>
        /// Optional countdown for the running event. Its completion callback re-runs
        /// UpdateQuestIcons(false), so the event button is refreshed when the timer ends.
        /// </summary>
        [SerializeField]
        private TimerDisplay m_eventTimerDisplay;

        /// <summary>
        /// Cleared by OnCloseWindow unless m_notResetToggle asks it to skip one reset.
        /// </summary>
        [SerializeField]
        public ToggleGroup m_ToggleGroup;

        /// <summary>
        /// Re-lays out the buttons. It is called after buttons are activated or deactivated, at the
        /// end of UpdateQuestIcons and OnShown.
        /// </summary>
        [SerializeField]
        private QuestThumbnailAlign m_alignScript;

        private EventState m_currentEventState;

        /// <summary>
        /// Slot order is fixed: 0 Event, 1 Daily, 2 Story, 3 Evolution. GetButtonFromEnum and
        /// GetIndexFromString both depend on this order.
        /// </summary>
        public QuestLogButton[] m_questButtons = new QuestLogButton[4];

        /// <summary>
        /// Type whose details window is open, or Invalid when none is selected. OpenQuestDetails
        /// does nothing when asked for the type that is already current.
        /// </summary>
        private QuestType m_currentQuestType;

        /// <summary>
        /// Completed quests waiting for their details window. CheckQueuedQuests rebuilds it from
        /// scratch, and DisplayQueuedQuests takes entries from the front.
        /// </summary>
        private List<QuestSharedGameData> m_queuedQuestCompletion = new List<QuestSharedGameData>();

        /// <summary>
        /// Quests with at least one changed task. FillCompletedQuests adds a quest once for each
        /// changed task, so a quest with two changed tasks appears twice.
        /// </summary>
        private List<QuestSharedGameData> m_queuedTaskUpdates = new List<QuestSharedGameData>();

        /// <summary>
        /// Countdown until the next task notice may be shown. OnShown sets it to 0 so that the
        /// first notice is not held back.
        /// </summary>
        private float m_taskUpdateDisplayTimeCur;

        private float m_taskUpdateDisplayTime = 4.5f;

        /// <summary>
        /// Set by DisplayQueuedQuests and cleared by PostClaim. While it is set, Update still runs
        /// the periodic refresh but shows no further popups or task notices.
        /// </summary>
        public bool m_locked;

        /// <summary>
        /// These three text arrays are indexed by GetIndexFromString, so each slot's texts belong
        /// to the button at the same index.
        /// </summary>
        public TextMeshProUGUI[] m_updateDescription = new TextMeshProUGUI[4];

        public TextMeshProUGUI[] m_updateTotalProgress = new TextMeshProUGUI[4];

        public TextMeshProUGUI[] m_updateDelta = new TextMeshProUGUI[4];

        /// <summary>
        /// Seconds Update waits after OnShown before doing anything. OnShown resets it to 1.
        /// </summary>
        private float m_initialDelay = 1f;

        /// <summary>
        /// The refresh period in seconds; m_updateQueryTickCur counts down to the next refresh.
        /// </summary>
        private float m_updateQueryTick = 1f;

        private float m_updateQueryTickCur = 1f;

        /// <summary>
        /// Set when a window replaces the current UI state instead of being stacked on it, so the
        /// next OnCloseWindow leaves the toggles as they are, once.
        /// </summary>
        private bool m_notResetToggle;

        protected override void Awake()
        {
            base.Awake();

            m_locked = false;

            // Registers this instance with MonoBehaviourRegistry, the same registry this class
            // uses to look up UIRoot and other components.
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
        }

        private void Start()
        {
            // Starting at Invalid keeps the first OpenQuestDetails call from matching the current
            // type and returning early.
            m_currentQuestType = QuestType.Invalid;
        }

        public override void OnStartShow(string substate)
        {
            base.OnStartShow(substate);
        }

        public override void OnStartHide(string substate)
        {
            base.OnStartHide(substate);
        }

        public override void Update()
        {
            base.Update();

            // LockPopup stops everything below, including the countdowns, so the delays resume
            // from where they were once it is cleared.
            if (LockPopup) return;

            // The check is >= 0, so the method returns on every frame until the delay has gone
            // negative. At 60 frames per second a delay of 1 lasts about 61 frames.
            if (m_initialDelay >= 0)
            {
                m_initialDelay -= Time.deltaTime;
                return;
            }

            if(!MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInBaseState()) return;

            // After each refresh the countdown is reset to the full period, so this branch runs on
            // every frame once the delay has passed. With 0.02-second frames, a refresh happens
            // about every 50 frames.
            if (m_updateQueryTickCur >= 0)
            {
                m_updateQueryTickCur -= Time.deltaTime;

                if (m_updateQueryTickCur <= 0)
                {
                    CheckQueuedQuests();

                    UpdateQuestIcons(false);

                    m_updateQueryTickCur = m_updateQueryTick;
                }
            }

            // The periodic refresh above still runs while locked; only the display of queued items
            // waits for PostClaim.
            if (m_locked) return;

            // Completed quests take priority over task notices. Task notices are considered only
            // when the completion queue is empty.
            if (m_queuedQuestCompletion.Count != 0)
            {
                DisplayQueuedQuests();
            } 
            else if (m_queuedTaskUpdates.Count != 0)
            {
                DisplayQueuedTasks();
            }
        }

        /// <summary>
        /// Coroutine variant that opens the first completed quest at once, without the initial
        /// delay, waits one second, then yields until UIRoot reports its base state again. A caller
        /// can yield on it to wait for that popup to close.
        /// </summary>
        public IEnumerator FirstQueuedQuestCheck()
        {
            CheckQueuedQuests();

            if (m_queuedQuestCompletion.Count != 0)
            {
                DisplayQueuedQuests();
                yield return new WaitForSeconds(1);
            }

            // Wait until the UI switched back to base state
            yield return (new WaitUntil(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInBaseState));
        }

        private void CheckQueuedQuests()
        {
            // Both queues are cleared before refilling, so every call reflects the current quest
            // log and no entries from an earlier pass carry over.
            m_queuedQuestCompletion.Clear();
            m_queuedTaskUpdates.Clear();

            FillCompletedQuests();
        }
        public void OnCloseWindow()
        {
            // The flag skips exactly one reset and is cleared right after.
            if (!m_notResetToggle)
                m_ToggleGroup.SetAllTogglesOff();

            m_notResetToggle = false;
        }

        /// <summary>
        /// Sorts each quest of the player's log: completed achievements get their one-time toast
        /// and platform report, other completed quests are queued for display, and quests that are
        /// not complete but have changed tasks are queued for task notices. Completion for daily
        /// quests uses the daily bonus sum and the daily timer; every other type requires each
        /// task's count to equal its target.
        /// </summary>
        public void FillCompletedQuests()
        {
            //we need to check for for completed quests and tasks again here, so we can be sure that the cloud data is fully loaded (i.e. our friends progress)
            foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
            {
                // Starts as true, so a quest with no tasks counts as completed.
                bool completed = true;

                // A daily quest counts as complete when the DailyBonusType values of its finished
                // tasks add up to at least 100. For example, finished tasks worth 40, 30 and 30
                // give 100 and complete it, while 40 and 30 give 70 and do not.
                if (quest.BalancingData.QuestType == QuestType.Daily)
                {
                    int tempDailyBonusProgress = 0;

                    // A Claimed daily quest skips the sum, which leaves it at 0 for the timer
                    // check below.
                    if (quest.Data.Status != QuestStatusType.Claimed)
                    {
                        //we add up the DailyBonusType count of each task that is done to compute the current progress for daily quests
                        foreach (TaskSharedGameData task in quest.Tasks)
                        {
                            // Only tasks still Progressing are skipped; a task in any other status
                            // adds its value.
                            if (task.Data.Status == TaskDoneState.Progressing)
                                continue;

                            tempDailyBonusProgress += task.BalancingData.DailyBonusType;
                        }

                        if (tempDailyBonusProgress < 100)
                        {
                            completed = false;
                        }
                    }

                    TimerSharedGameData timerSharedGameData;

                    // The daily timer can override the result. While it runs, a sum below 100
                    // means not complete, which includes every claimed quest. Once it has
                    // finished, the quest counts as complete whatever its sum. With no timer
                    // found, the result from above stands.
                    if (DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_daily_quest", string.Empty, out timerSharedGameData))
                    {
                        if (!timerSharedGameData.IsFinished(DIContainer.Player.Inventory))
                        {
                            if (tempDailyBonusProgress < 100)
                            {
                                completed = false;
                            }
                        }
                        else
                        {
                            completed = true;
                        }
                    }
                    
                }
                else
                {

                    // Needs exact equality: a task at 6 of target 5 counts as not done, just like
                    // one at 3 of target 4. The loop does not break, but the result is the same as
                    // if it did.
                    foreach (TaskSharedGameData task in quest.Tasks)
                    {
                        if (task.Data.TriggersDone != task.BalancingData.TargetAmount)
                        {
                            completed = false;
                        }
                    }
                }

                if (completed)
                {
                    if (quest.BalancingData.QuestType == QuestType.Achievement)
                    {
                        // Only Resolved achievements get the toast; completed achievements in any
                        // other status are skipped.
                        if (quest.Data.Status != QuestStatusType.Resolved) continue;

                        // achievements are an exception here since we finish them as soon as their tasks are completed (which can even happen at app start e.g. if some initial progress was given as in_app_purchase_buyer) no matter if the player already knew about this or not.
                        // however, we do not want to show a popup directly after the player downloaded the app and started it for the first time, which is why we show the achievement popup only once and prevent it from being shown on consequent app starts by remembering its ShownUp state here.
                        string achievementToastHashLocal = "AchievementToast:" + quest.BalancingData.NameId;
                        int achievementToastShownFlag = DIContainer.PersistantKeyValueStorage.GetInt(achievementToastHashLocal, 0);

                        // The key is per achievement NameId, so each achievement shows its toast
                        // at most once across app starts.
                        if (achievementToastShownFlag > 0) continue;

                        // The flag is written and saved before analytics and the toast, so an
                        // exception later in this branch cannot cause the toast to repeat.
                        DIContainer.PersistantKeyValueStorage.SetInt(achievementToastHashLocal, 1);
                        DIContainer.PersistantKeyValueStorage.Save(b => { });

                        // analytics tracking
                        try
                        {
                            DIContainer.GetAnalyticsHelper().TrackAchievementCompletedAnalytics(quest, DIContainer.Player);
                        }
                        catch
                        {
                            DebugLog.Error("Exception while trying to log analytics using TrackAchievementCompletedAnalytics");
                        }

                        DisplayAchievementUnlock(quest);

                        UpdateExternalPlatformAchievement(quest);


                    }
                    else if (quest.BalancingData.QuestType != QuestType.Artefact_SubQuest)
                    { // quests of subtype artefact are not shown in the quest log, do not queue them
                                                
                        // analytics tracking
                        try
                        {
                            DIContainer.GetAnalyticsHelper().TrackQuestCompletedAnalytics(quest, DIContainer.Player);
                        }
                        catch
                        {
                            Debug.LogError("Exception while trying to log analytics");
                        }


                        m_queuedQuestCompletion.Add(quest);
                    }
                }
                else
                {
                    // Achievements that are not complete also take this path, so their changed
                    // tasks are queued too.
                    foreach (TaskSharedGameData task in quest.Tasks)
                    {
                        if (task.HasChanged)
                        {
                            m_queuedTaskUpdates.Add(quest);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the details window for the head of the queue and locks further displays until
        /// PostClaim. The entry is removed even when OpenQuestDetails returns early because that
        /// type is already current.
        /// </summary>
        private void DisplayQueuedQuests()
        {
            m_locked = true;

            OpenQuestDetails(m_queuedQuestCompletion[0].BalancingData.QuestType.ToString());

            m_queuedQuestCompletion.RemoveAt(0);
        }

        private void DisplayQueuedTasks()
        {
            // This only runs when Update calls it, so the timer below counts down only while task
            // updates are queued and the completion queue is empty.
            if (m_locked) return;

            if (m_taskUpdateDisplayTimeCur >= 0)
            {
                m_taskUpdateDisplayTimeCur -= Time.deltaTime;
                return;
            }

            // These flags allow at most one notice for each of the four button types per call,
            // since each type has a single set of slot texts.
            bool seenDaily = false;
            bool seenEvolution = false;
            bool seenEvent = false;
            bool seenStory = false;

            // For each queued quest, only its first changed task is shown, because of the break
            // below. Quests of different types can each show a notice in the same call.
            foreach (QuestSharedGameData quest in m_queuedTaskUpdates)
            {
                if (quest.BalancingData.QuestType == QuestType.Daily && seenDaily) continue;
                if (quest.BalancingData.QuestType == QuestType.Evolution && seenEvolution) continue;
                if (quest.BalancingData.QuestType == QuestType.Event && seenEvent) continue;
                if (quest.BalancingData.QuestType == QuestType.Story && seenStory) continue;

                foreach (TaskSharedGameData task in quest.Tasks)
                {
                    if (!task.HasChanged) continue;

                    // Clearing the flag here keeps the cleanup pass below from treating this task
                    // as still pending.
                    task.HasChanged = false;

                    // Quest name, task name and delta are joined with commas for
                    // DisplayQuestUpdate to split again. For example, quest q1, task t2 and a
                    // change of 3 give "q1,t2,3".
                    string s = quest.Data.NameId + "," + task.Data.NameId + "," + task.AmountChanged;
                    DisplayQuestUpdate(quest.BalancingData.QuestType.ToString(), s);

                    if (quest.BalancingData.QuestType == QuestType.Daily)
                        seenDaily = true;
                    if (quest.BalancingData.QuestType == QuestType.Evolution)
                        seenEvolution = true;
                    if (quest.BalancingData.QuestType == QuestType.Event)
                        seenEvent = true;
                    if (quest.BalancingData.QuestType == QuestType.Story)
                        seenStory = true;

                    // Restarts the 4.5-second wait before the next notice.
                    m_taskUpdateDisplayTimeCur = m_taskUpdateDisplayTime;
                    break;
                }
            }

            // Walks the quest log backwards and drops from the queue every quest with no changed
            // task left. List.Remove removes only the first match, so a quest queued twice loses
            // one entry per call.
            int amount = DIContainer.Player.QuestLog.Quests.Count;
            while (amount-- > 0)
            {
                bool isChanged = false;

                foreach (TaskSharedGameData task in DIContainer.Player.QuestLog.Quests[amount].Tasks)
                {
                    if (task.HasChanged)
                    {
                        isChanged = true;
                        break;
                    }
                }

                if (!isChanged)
                {
                    m_queuedTaskUpdates.Remove(DIContainer.Player.QuestLog.Quests[amount]);
                }
            }
        }

        /// <summary>
        /// Runs only in the base root state and needs a player. After playing Show on this element,
        /// it stops early when completed quests are waiting. Otherwise it marks finished quests and
        /// refreshes the buttons with the "Set…" triggers instead of the animated Show and Hide.
        /// </summary>
        private void InitializeQuestIcons()
        {
            if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().CurrentState != MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().BaseRootState) return;

            if (DIContainer.Player == null)
            {
                Debug.LogError("QuestLogUIElement: Unable to load the player from the DIContainer!");
                return;
            }

            GetComponent<Animator>().SetTrigger("Show");

            if (m_queuedQuestCompletion.Count > 0)
                return;

            CheckForFinishedNewQuests();

            UpdateQuestIcons(true);
        }

        /// <summary>
        /// Rebuilds button visibility from the event state and the quest log. setTriggers picks
        /// "SetVisible"/"SetHidden" over "Show"/"Hide". firedByEventChange skips recomputing the
        /// event state, so a caller that has just changed it is not overridden.
        /// </summary>
        public void UpdateQuestIcons(bool setTriggers, bool firedByEventChange = false)
        {
            var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            if (uiRoot.CurrentState != uiRoot.BaseRootState) return;

            bool dailyActive = false;
            bool evolutionActive = false;
            bool storyActive = false;

            if (!firedByEventChange)
            {
                DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(
                    DIContainerBalancing.EventSetupBalancingDataProvider,
                    DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService,
                    DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);
            }

            EventStateSetup eventState = DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup;
            // This flag is set again in the quest loop below, so an Event-type quest in the log
            // also keeps the event button visible.
            bool hasRelevantEvent = eventState.m_EventState != EventState.NoEvent;

            QuestLogEventButton eventButton = GetButtonFromEnum(QuestType.Event) as QuestLogEventButton;
            if (hasRelevantEvent)
            {
                if (m_eventTimerDisplay != null)
                {
                    m_eventTimerDisplay.StartCountDown(eventState.m_EventTimer, TimerDisplayMode.ShortWithoutSecondsAbrevation, () => UpdateQuestIcons(false));
                }

                eventButton.m_Animator.SetTrigger(setTriggers ? "SetVisible" : "Show");
                // The event timer is shown only while the event is Running or JoinedRunning.
                eventButton.ShowTimer(eventState.m_EventState == EventState.Running || eventState.m_EventState == EventState.JoinedRunning);
                // Teasing and JoinedFinished also set a localized state label. The running states
                // only switch the animator, and any other state sets no state trigger here.
                switch (eventState.m_EventState)
                {
                    case EventState.Teasing:
                        eventButton.m_Animator.SetTrigger("State_Preview");
                        eventButton.SetState(DIContainer.GetLocaService().Tr("quest_thumbnail_preview_label"));
                        break;
                    case EventState.JoinedRunning:
                    case EventState.Running:
                        eventButton.m_Animator.SetTrigger("State_Running");
                        break;
                    case EventState.JoinedFinished:
                        eventButton.m_Animator.SetTrigger("State_Finished");
                        eventButton.SetState(DIContainer.GetLocaService().Tr("quest_thumbnail_finished_label"));
                        break;
                }
                // Event assets move from NotStarted to Loading, and the on-demand load is
                // requested once. When it completes, the callback sets Completed if the provider
                // now exists and NotStarted if not, then re-runs this method. While in Loading,
                // nothing is requested again.
                if (eventState.m_AssetCompletionState == AssetCompletionState.NotStarted)
                {
                    DIContainer.Player.SocialEnvironment.EventEnvironment.SetEventSetupAssetCompletionState(
                        AssetCompletionState.Loading);
                    eventButton.m_Animator.SetBool("IsLoading",
                        eventState.m_AssetCompletionState != AssetCompletionState.Completed);

                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().GetComponent<AssetManager>()
                        .InvokeLoadAssetProviderOnDemand("AssetProvider" + eventState.m_EventBalanicng.AssetBaseId,
                            () =>
                            {
                                DIContainer.Player.SocialEnvironment.EventEnvironment.SetEventSetupAssetCompletionState(
                                    DIContainer.GetAssetProvider("AssetProvider" +
                                                                 eventState.m_EventBalanicng.AssetBaseId) != null
                                        ? AssetCompletionState.Completed
                                        : AssetCompletionState.NotStarted);

                                // instead of simply asking for the new state - recalculate the full state in case it changed during the loading call
                                UpdateQuestIcons(false);
                            });
                }
                else if (eventState.m_AssetCompletionState == AssetCompletionState.Completed)
                {
                    // Sprite names are built from AssetBaseId. For a base id "abc", the provider
                    // is "AssetProviderabc" and the objects are "Event_abc_Icon_Upper" and
                    // "Event_abc_Icon_Lower".
                    eventButton.m_Icon.sprite =
                        DIContainer
                            .GetAssetProvider("AssetProvider" + eventState.m_EventBalanicng.AssetBaseId)
                            .GetObject("Event_" + eventState.m_EventBalanicng.AssetBaseId + "_Icon_Upper")
                        as Sprite;

                    if (eventButton.m_AdditionalIcon != null)
                    {
                        eventButton.m_AdditionalIcon.sprite =
                            DIContainer
                                .GetAssetProvider("AssetProvider" + eventState.m_EventBalanicng.AssetBaseId)
                                .GetObject("Event_" + eventState.m_EventBalanicng.AssetBaseId + "_Icon_Lower")
                            as Sprite;
                    }
                }

                // The loading flag stays on in every state except Completed.
                eventButton.m_Animator.SetBool("IsLoading", eventState.m_AssetCompletionState != AssetCompletionState.Completed);
            }
            else
            {
                // With no event, the button still gets this trigger; it is hidden further down
                // unless an Event-type quest exists.
                eventButton.m_Animator.SetTrigger("SetState_Running");
            }

            foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
            {
                if (quest.BalancingData.QuestType == QuestType.Achievement)
                {
                    continue;
                }
                // A clan task is shown on the event's clan tab (ClanTaskMainUI), not in the quest log.
                if (quest.BalancingData.QuestType == QuestType.Artefact_SubQuest || quest.BalancingData.QuestType == QuestType.ClanTask)
                {
                    continue;
                }
                // Achievement, Artefact_SubQuest and ClanTask quests have no button, and GetButtonFromEnum
                // returns null for them. Any other type without a button would throw here.
                GetButtonFromEnum(quest.BalancingData.QuestType).GetComponent<Animator>()
                    .SetTrigger(setTriggers ? "SetVisible" : "Show");

                if (quest.BalancingData.QuestType == QuestType.Daily)
                    dailyActive = true;
                if (quest.BalancingData.QuestType == QuestType.Evolution)
                    evolutionActive = true;
                if (quest.BalancingData.QuestType == QuestType.Event)
                    hasRelevantEvent = true;
                if (quest.BalancingData.QuestType == QuestType.Story)
                    storyActive = true;

                // Only quests whose NewState is Complete get the "new" marker; OpenQuestDetails
                // clears it when that type is opened.
                if (quest.NewState == QuestNewState.Complete)
                {
                    SetButtonNew(GetButtonFromEnum(quest.BalancingData.QuestType), true);
                }
            }

            if (!dailyActive)
            {
                // The hide trigger is sent while the button is still active, because
                // TriggerButtonTransition ignores buttons that are not active in the hierarchy.
                // Reversing the two lines would skip the animation. The same order holds for the
                // three blocks below.
                TriggerButtonTransition(GetButtonFromEnum(QuestType.Daily), setTriggers ? "SetHidden" : "Hide");
                GetButtonFromEnum(QuestType.Daily).gameObject.SetActive(false);
            }
            else
            {
                GetButtonFromEnum(QuestType.Daily).gameObject.SetActive(true);
            }

            if (!evolutionActive)
            {
                TriggerButtonTransition(GetButtonFromEnum(QuestType.Evolution), setTriggers ? "SetHidden" : "Hide");
                GetButtonFromEnum(QuestType.Evolution).gameObject.SetActive(false);
            }
            else
            {
                GetButtonFromEnum(QuestType.Evolution).gameObject.SetActive(true);
            }

            if (!hasRelevantEvent)
            {
                TriggerButtonTransition(GetButtonFromEnum(QuestType.Event), setTriggers ? "SetHidden" : "Hide");
                GetButtonFromEnum(QuestType.Event).gameObject.SetActive(false);
            }
            else
            {
                GetButtonFromEnum(QuestType.Event).gameObject.SetActive(true);
            }

            if (!storyActive)
            {
                TriggerButtonTransition(GetButtonFromEnum(QuestType.Story), setTriggers ? "SetHidden" : "Hide");
                GetButtonFromEnum(QuestType.Story).gameObject.SetActive(false);
            }
            else
            {
                // storyActive guarantees that at least one Story quest exists, so the search below
                // always finds one. The icon comes from the first Story quest's AssetId.
                QuestBalancingData dungeonBasedQuestBalancingData = null;

                foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
                {
                    if (quest.BalancingData.QuestType != QuestType.Story)
                        continue;

                    dungeonBasedQuestBalancingData = quest.BalancingData;
                    break;
                }

                QuestLogButton questLogButton = GetButtonFromEnum(QuestType.Story);

                questLogButton.gameObject.SetActive(true);

                questLogButton.m_Icon.sprite = DIContainer.GetAssetProvider("AssetProviderSprites")
                    .GetObject(dungeonBasedQuestBalancingData.AssetId) as Sprite;

                questLogButton.GetComponent<Animator>().SetBool("StoryMarker", true);
            }

            m_alignScript.Align();
        }

        /// <summary>
        /// Sets NewState to Completed on every quest whose tasks all equal their targets. The task
        /// scan stops at the first unmet task, and a quest with no tasks counts as finished.
        /// </summary>
        private void CheckForFinishedNewQuests()
        {
            foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
            {
                bool completed = true;

                foreach (TaskSharedGameData task in quest.Tasks)
                {
                    if (task.BalancingData.TargetAmount != task.Data.TriggersDone)
                    {
                        completed = false;
                        break;
                    }
                }

                if (completed)
                {
                    quest.NewState = QuestNewState.Completed;
                }
            }
        }

        /// <summary>
        /// Takes the type as a string matching a QuestType name. Strings other than the four button
        /// types leave the current type as Invalid.
        /// </summary>
        public void OpenQuestDetails(string type)
        {
            if (type == m_currentQuestType.ToString())
            {
                return;
            }

            // Computed before the current type is reset. When event details are open outside the
            // base state, the quest details replace that state instead of being stacked on it. For
            // example, asking for "Daily" while the event window is up switches the state and
            // keeps the toggles for the next close.
            bool useSwitch = m_currentQuestType == QuestType.Event && !MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInBaseState();

            HandleDeselectTransition();

            if (type == "Daily")
            {
                m_currentQuestType = QuestType.Daily;
            }
            if (type == "Evolution")
            {
                m_currentQuestType = QuestType.Evolution;
            }
            if (type == "Story")
            {
                m_currentQuestType = QuestType.Story;
            }
            if (type == "Event")
            {
                m_currentQuestType = QuestType.Event;
            }
            if (useSwitch)
            {
                m_notResetToggle = true;
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().SwitchUiState("QuestDetails", false);
            }
            else
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("QuestDetails");
            }

            // The QuestDetailsUI is looked up after the state has been added or switched to.
            UIChild child = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUiChildForState("QuestDetails");
            QuestDetailsUI eventPopup = child.GetComponent<QuestDetailsUI>();

            TriggerButtonTransition(GetButtonFromEnum(m_currentQuestType), "Select");

            bool newState = false;
            // Only the first quest of the selected type is given to the details window. If it was
            // marked as new, the marker is cleared and the Completed state is stored under the
            // lowercased type name, for example "daily".
            foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
            {
                if (quest.BalancingData.QuestType != m_currentQuestType)
                    continue;

                if (quest.NewState == QuestNewState.Complete)
                {
                    SetButtonNew(GetButtonFromEnum(quest.BalancingData.QuestType), false);
                    quest.SetNewState(QuestNewState.Completed);

                    DIContainer.PersistantKeyValueStorage.SetInt(
                        quest.BalancingData.QuestType.ToString().ToLower(), (int)QuestNewState.Completed);
                    newState = true;
                }

                eventPopup.SetModel(quest, this); ;

                break;
            }

            // Storage is saved only when something was written, once after the loop.
            if (newState)
            {
                DIContainer.PersistantKeyValueStorage.Save(b => { });
            }
        }

        /// <summary>
        /// Refuses to open while event assets are not Completed. The event state is captured here
        /// and passed to the coroutine, so a change during scene loading does not change which
        /// window opens. useSwitch is true when the UI is outside its base state and the current
        /// type is not Event.
        /// </summary>
        public void OpenEventDetails()
        {
            EventState eventStateLocal = DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventState;

            if (DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_AssetCompletionState !=
                AssetCompletionState.Completed)
            {
                DIContainer.Logger.Error(GetType(), "Important Asset download still not completed! Completion state is: " +
                    DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_AssetCompletionState);
                return;
            }

            bool useSwitch = m_currentQuestType != QuestType.Event && !MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInBaseState();

            m_currentQuestType = QuestType.Event;

            var uiroot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            StartCoroutine(OpenEventDetailsCoroutine(uiroot, eventStateLocal, useSwitch));
        }

        /// <summary>
        /// Each branch first waits for the needed UI scene to load on demand, then either switches
        /// to or adds that state. Teasing also passes the event setup to the preview first. A state
        /// with no case throws ArgumentOutOfRangeException, which ends the coroutine.
        /// </summary>
        private IEnumerator OpenEventDetailsCoroutine(UIRoot uiroot, EventState eventState, bool useSwitch)
        {
            switch (eventState)
            {
                case EventState.NoEvent:
                    DIContainer.Logger.Error(GetType(), "No event available to show Popup for!");
                    yield break;

                case EventState.JoinedFinished:
                    yield return StartCoroutine(uiroot.LoadUISceneOnDemandIfNecessary("EventResult"));

                    if (useSwitch)
                    {
                        m_notResetToggle = true;
                        uiroot.SwitchUiState("EventResult", false);
                    }
                    else
                    {
                        uiroot.AddUiState("EventResult");
                    }
                    break;

                case EventState.JoinedRunning:
                case EventState.Running:
                    yield return StartCoroutine(uiroot.LoadUISceneOnDemandIfNecessary("EventDetails"));

                    if (useSwitch)
                    {
                        // Unlike the other branches, this one runs OnCloseWindow before opening,
                        // which clears the toggles unless the flag was already set.
                        OnCloseWindow();
                        uiroot.SwitchUiState("EventDetails", false);
                    }
                    else
                    {
                        OnCloseWindow();
                        uiroot.AddUiState("EventDetails");
                    }
                    break;

                case EventState.Teasing:
                    yield return StartCoroutine(uiroot.LoadUISceneOnDemandIfNecessary("EventPreview"));

                    var eventPopup = MonoBehaviourRegistry.Instance.GetMonoBehaviour<EventPreviewUI>();
                    eventPopup.SetEventStateSetup(DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup);

                    if (useSwitch)
                    {
                        m_notResetToggle = true;
                        uiroot.SwitchUiState("EventPreview", false);
                    }
                    else
                    {
                        uiroot.AddUiState("EventPreview");
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            
        }

        /// <summary>
        /// A button that is not active in the hierarchy gets no trigger. The button must not be
        /// null.
        /// </summary>
        public void TriggerButtonTransition(QuestLogButton button, string state)
        {
            if (button.gameObject.activeInHierarchy)
                button.m_Animator.SetTrigger(state);
        }

        public override void OnShown(string substate)
        {
            // Outside the base root state nothing is reset, and the base OnShown is not called
            // either.
            if(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().CurrentState != MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().BaseRootState)
                return;

            // Resets both timers, so Update waits one second before acting again and the first
            // task notice is not delayed.
            m_initialDelay = 1f;
            m_taskUpdateDisplayTimeCur = 0;

            // The queues are rebuilt before InitializeQuestIcons, which returns early when
            // completed quests are waiting.
            CheckQueuedQuests();

            InitializeQuestIcons();

            base.OnShown(substate);

            m_alignScript.Align();
        }

        /// <summary>
        /// Splits the "quest,task,delta" string, finds the matching quest and task by NameId, and
        /// fills the slot texts for the type. A delta that fails to parse leaves number at 0. The
        /// task's change flag and amount are reset after display.
        /// </summary>
        private void DisplayQuestUpdate(string type, string updateString)
        {
            string[] split = updateString.Split(',');
            string questNameId = split[0];
            string taskNameId = split[1];
            int number = 0;
            int.TryParse(split[2], out number);

            string desc = string.Empty;

            int index = GetIndexFromString(type);

            foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
            {
                if (quest.BalancingData.QuestType == QuestType.Achievement)
                {
                    continue;
                }
                if (quest.BalancingData.QuestType == QuestType.Artefact_SubQuest)
                {
                    continue;
                }
                if (quest.Data.NameId == questNameId)
                {
                    foreach (TaskSharedGameData task in quest.Tasks)
                    {
                        if (task.Data.NameId == taskNameId)
                        {
                            desc = task.BalancingData.LocaId;

                            // The description is localized with {amount} set to the formatted
                            // target. Progress reads as "TriggersDone / TargetAmount", for example
                            // "3 / 10", and the delta as "+2".
                            m_updateDescription[index].text =
                                DIContainer.GetLocaService().Tr(desc, new Dictionary<string, string>()
                                {
                                    {"{amount}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(task.BalancingData.TargetAmount)}
                                });
                            m_updateTotalProgress[index].text = task.Data.TriggersDone + " / " + task.BalancingData.TargetAmount;
                            m_updateDelta[index].text = "+" + task.AmountChanged;

                            m_questButtons[GetIndexFromString(type)].GetComponent<Animator>().SetTrigger("Update");

                            task.HasChanged = false;
                            task.AmountChanged = 0;
                            break;
                        }
                    }
                }
            }

            // Clears a stored string keyed by the type name, for example "Daily", and saves.
            DIContainer.PersistantKeyValueStorage.SetString(type, string.Empty);
            DIContainer.PersistantKeyValueStorage.Save(b => { });
        }

        /// <summary>
        /// Matching ignores case. It returns the same slot index that GetButtonFromEnum uses for
        /// each type, and -1 for any other string.
        /// </summary>
        private int GetIndexFromString(string type)
        {
            type = type.ToLower();

            switch (type)
            {
                case "event":
                    return 0;
                case "daily":
                    return 1;
                case "story":
                    return 2;
                case "evolution":
                    return 3;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Returns null for every type other than the four with buttons, so callers that
        /// dereference the result must pass one of those four.
        /// </summary>
        private QuestLogButton GetButtonFromEnum(QuestType type)
        {
            switch (type)
            {
                case QuestType.Event:
                    return m_questButtons[0];

                case QuestType.Daily:
                    return m_questButtons[1];

                case QuestType.Story:
                    return m_questButtons[2];

                case QuestType.Evolution:
                    return m_questButtons[3];
                default:
                    return null;
            }
        }

        /// <summary>
        /// Tells callers whether another completed quest is still waiting to be shown.
        /// </summary>
        public bool HasMoreCompletedQuests()
        {
            if (m_queuedQuestCompletion.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends Hide to the buttons of quest types other than m_currentQuestType and Show to the
        /// current one. Resetting "Show" first keeps a pending Show from overriding the Hide. After
        /// the loop, the event button always gets Hide as well.
        /// </summary>
        public void HideAllExceptCurrent(QuestType type)
        {
            foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
            {
                if (quest.BalancingData.QuestType == QuestType.Achievement || quest.BalancingData.QuestType == QuestType.Artefact_SubQuest ||
                    quest.BalancingData.QuestType == QuestType.Invalid)
                {
                    continue;
                }
                if (quest.BalancingData.QuestType != m_currentQuestType)
                {
                    GameObject g = GetButtonFromEnum(quest.BalancingData.QuestType).gameObject;
                    if (g == null)
                        continue;

                    Animator anim = g.GetComponent<Animator>();
                    if (anim == null)
                        continue;

                    anim.ResetTrigger("Show");
                    anim.SetTrigger("Hide");
                }
                else
                {
                    GetButtonFromEnum(quest.BalancingData.QuestType).GetComponent<Animator>().SetTrigger("Show");
                }
            }

            GetButtonFromEnum(QuestType.Event).m_Animator.SetTrigger("Hide");
        }

        /// <summary>
        /// Every selected type except Daily has its button hidden. The queues and buttons are then
        /// rebuilt, the selection is cleared, and the lock is released so that Update can show the
        /// next queued item.
        /// </summary>
        public void PostClaim()
        {
            if (m_currentQuestType != QuestType.Invalid && m_currentQuestType != QuestType.Daily)
            {
                GetButtonFromEnum(m_currentQuestType).GetComponent<Animator>().SetTrigger("Hide");
            }

            CheckQueuedQuests();

            UpdateQuestIcons(false);

            HandleDeselectTransition();

            m_locked = false;
        }

        private void SetButtonNew(QuestLogButton button ,bool state)
        {
            button.m_Animator.SetBool("IsNew", state);
        }

        public void HandleDeselectTransition()
        {
            if (m_currentQuestType == QuestType.Invalid)
                return;

            m_currentQuestType = QuestType.Invalid;
        }

        /// <summary>
        /// While true, Update returns at once and every countdown pauses.
        /// </summary>
        public bool LockPopup { get; set; }

        public void HideQuestLog()
        {
            m_Animator.SetTrigger("Hide");
        }

        public void ShowQuestLog()
        {
            m_Animator.SetTrigger("Show");
        }

        /// <summary>
        /// The in-game toast is shown only when Social.localUser is missing or not authenticated;
        /// for an authenticated user this method shows nothing. The header falls back to
        /// "Achievement unlocked!".
        /// </summary>
        private void DisplayAchievementUnlock(QuestSharedGameData quest)
        {
            if (Social.localUser == null || !Social.localUser.authenticated)
            {
                string translatedAchievementName = DIContainer.GetLocaService().Tr(quest.BalancingData.LocaId + "_name");  // achievement name loca keys are built by appending '_name' to the quest loca key
                UIRoot.ShowToast("Generic", new Dictionary<string, string>()
                {
                    {"Header", DIContainer.GetLocaService().Tr("common_toast_achievementunlocked", "Achievement unlocked!")},
                    {
                        "Content",
                        DIContainer.GetLocaService().Tr("common_toast_achievementunlocked_desc",
                            new Dictionary<string, string>()
                            {
                                {"{achievement}", translatedAchievementName}
                            })
                    }
                });
            }
        }

        /// <summary>
        /// Reports 100 percent progress for the platform achievement mapped to the quest's NameId.
        /// It returns without reporting when there is no mapping, no local or authenticated user,
        /// or an empty id. A failed report is only logged.
        /// </summary>
        private void UpdateExternalPlatformAchievement(QuestSharedGameData quest)
        {
            ThirdPartyBalancingData thirdPartyBalancingData = null;
            if (!DIContainerBalancing.ThirdPartyBalancingDataProvider.TryGetBalancingData(quest.BalancingData.NameId,
                out thirdPartyBalancingData))
            {
                return;
            }

            string AchievementId = string.Empty;

            AchievementId = thirdPartyBalancingData.CytavikGooglePlayAchievementId;

            if (DIContainer.SocialPlatform.localUser == null)
            {
                return;
            }

            if (!DIContainer.SocialPlatform.localUser.authenticated)
            {
                return;
            }

            if (string.IsNullOrEmpty(AchievementId))
            {
                return;
            }

            Social.ReportProgress(AchievementId, 100.0d, success =>
            {
                if (!success)
                {
                    DIContainer.Logger.Error(GetType(),
                        "Failed to complete achievement on SocialPlatform '" +
                        DIContainer.SocialPlatform.GetType() + "'");
                }
            });
        }

        /// <summary>
        /// Has the same effect as HandleDeselectTransition: it clears the selection, so the next
        /// OpenQuestDetails call for any type is not skipped.
        /// </summary>
        public void ResetQuestType()
        {
            m_currentQuestType = QuestType.Invalid;
        }
    }
}
