/*
 * Drives the player's clan-task and event-finish server requests from Unity's per-frame Update and
 * from player change events, and also offers league setup and flocker sale requests. Init
 * subscribes to quest, event-setup and inventory changes. A clan task quest reaching Resolved sets
 * the clan state to NotStarted. Update then runs ExecuteUpdateClanEventTasks, whose callback moves
 * the state to NotNeeded or, on error, to RequestFailed with a countdown before the next try.
 * Update also advances the event finish state kept on the player's event environment, which
 * EvaluateFinishEvent writes back. Update does nothing until Init has run, nor while requests are
 * paused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.Interfaces;
using Chimera.UI;
using Chimera.Library.Components.DotNet;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;

public class ServerRequestInvoker : MonoBehaviour
{
  /// <summary>
  /// NotNeeded is the first member, so a new component starts with no clan request pending. Update
  /// only acts on NotStarted and RequestFailed.
  /// </summary>
  private enum ClanEventTaskResolveState
  {
    NotNeeded,
    NotStarted,
    RequestRunning,
    RequestFailed
  }

  /// <summary>
  /// Seconds to wait after a failed clan task update before Update starts another one. It is copied
  /// into m_resolveClanQuestUpdateTimeLeft on each failure.
  /// </summary>
  [SerializeField]
  private float m_resolveClanQuestUpdateTimer = 60f;

  /// <summary>
  /// Seconds the event finish state stays in Retry before going back to NotStarted. It seeds
  /// m_timeLeftTillRetryOfEventJoin in Start and again each time a retry expires.
  /// </summary>
  [SerializeField]
  private float m_timeUntilRetryOfEventJoin = 60f;

  private ClanEventTaskResolveState m_clanEventTaskResolveState;

  /// <summary>
  /// Counts down only while the clan state is RequestFailed.
  /// </summary>
  private float m_resolveClanQuestUpdateTimeLeft;

  private float m_timeLeftTillRetryOfEventJoin;

  /// <summary>
  /// Found in Init. Update reads its CurrentState every frame once initialized, so Init must find a
  /// UIRoot.
  /// </summary>
  private UIRoot m_uiRoot;

  private bool m_initialized;

  private bool m_paused;

  /// <summary>
  /// Waits frame by frame for the registry singleton, then registers this component. Update later
  /// finds it through GetMonoBehaviour&lt;ServerRequestInvoker&gt;().
  /// </summary>
  private IEnumerator Start()
  {
    yield return new WaitUntil(() => MonoBehaviourRegistry.Instance != null);
    this.m_timeLeftTillRetryOfEventJoin = this.m_timeUntilRetryOfEventJoin;
    MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
  }

  public void Init()
  {
    // Each handler is removed before it is added, so calling Init again leaves one subscription
    // per event.
    DIContainer.Player.QuestLog.QuestChanged -= this.QuestLogOnQuestChanged;
    DIContainer.Player.QuestLog.QuestChanged += this.QuestLogOnQuestChanged;
    DIContainer.Player.SocialEnvironment.EventEnvironment.EventSetupChanged -= this.EventEnvironmentOnEventSetupChanged;
    DIContainer.Player.SocialEnvironment.EventEnvironment.EventSetupChanged += EventEnvironmentOnEventSetupChanged;
    DIContainer.Player.Inventory.InventoryOfTypeChanged -= this.InventoryOnInventoryOfTypeChanged;
    DIContainer.Player.Inventory.InventoryOfTypeChanged += this.InventoryOnInventoryOfTypeChanged;
    // Replays every clan task quest through the change handler. A quest that was already Resolved
    // before Init therefore still triggers the clan update. The task list argument is null because
    // the handler does not read it.
    foreach (var quest in
      from quest in DIContainer.Player.QuestLog.Quests
      where quest.BalancingData.QuestType == QuestType.ClanTask
      select quest)
    {
      this.QuestLogOnQuestChanged(quest.Data.Status, quest, null);
    }

    // m_initialized is set last, so Update's guard holds until the UI root is known.
    this.m_uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
    this.m_initialized = true;
    this.m_paused = false;
  }

  /// <summary>
  /// Shows tutorial guides when a Flocker item changes. The amount is not checked, so any change of
  /// a Flocker item can show them.
  /// </summary>
  void InventoryOnInventoryOfTypeChanged(PELVAVIO.Shared.vLatest.Generic.InventoryItemType inventoryItemType, PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData inventoryItemSharedGameData, int amount)
  {
    if (inventoryItemType == PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker)
    {
      FlockerSharedGameData flocker = inventoryItemSharedGameData as FlockerSharedGameData;
      if (flocker != null)
      {
        if (flocker.IsCrystal(DIContainerLogic.RequirementService))
        {
          DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("GotCrystal");
        }

        // The max-level guide needs the flocker to be both at max level and evolvable.
        if (flocker.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider, null) && flocker.IsFlockerEvolvable(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger))
        {
          DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("GotMaxLevel");
        }
      }
    }
  }

  /// <summary>
  /// Removes all three handlers and stops Update by clearing m_initialized. m_paused is left as it
  /// is, and Init resets it to false.
  /// </summary>
  public void DeregisterFromPlayer()
  {
    DIContainer.Player.QuestLog.QuestChanged -= this.QuestLogOnQuestChanged;
    DIContainer.Player.SocialEnvironment.EventEnvironment.EventSetupChanged -= this.EventEnvironmentOnEventSetupChanged;
    DIContainer.Player.Inventory.InventoryOfTypeChanged -= this.InventoryOnInventoryOfTypeChanged;
    this.m_initialized = false;
  }

  /// <summary>
  /// While paused, Update returns at once, so both the clan retry countdown and the event finish
  /// states stop. Coroutines already running keep going.
  /// </summary>
  public void PauseServerRequests(bool pause)
  {
    this.m_paused = pause;
  }

  private void Update()
  {
    if (!this.m_initialized || this.m_paused)
    {
      return;
    }

    // For example, with a 60 s timer a failed update sets the time left to 60. Each frame
    // subtracts Time.deltaTime, and after about 60 s the state returns to NotStarted. The frame
    // after that starts a new request. RequestRunning and NotNeeded do nothing here.
    if (this.m_clanEventTaskResolveState == ClanEventTaskResolveState.RequestFailed)
    {
      this.m_resolveClanQuestUpdateTimeLeft -= Time.deltaTime;
      if (this.m_resolveClanQuestUpdateTimeLeft <= 0f)
      {
        this.m_clanEventTaskResolveState = ClanEventTaskResolveState.NotStarted;
      }
    }
    else if (this.m_clanEventTaskResolveState == ClanEventTaskResolveState.NotStarted)
    {
      // The state becomes RequestRunning before the coroutine starts, so later frames don't start
      // a second request while this one is pending.
      this.m_clanEventTaskResolveState = ClanEventTaskResolveState.RequestRunning;
      this.StartCoroutine(this.ExecuteUpdateClanEventTasks(OnExecuteUpdateClanEventTasksFinished));
    }

    // Finishing the event only proceeds while the map is shown. Its states are NotStarted,
    // Pending, Succesful or Failed, then Retry, and back to NotStarted after the retry delay.
    if (DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventState == EventState.JoinedFinished && this.m_uiRoot.CurrentState == "Map")
    {
      switch (DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventFinishState)
      {
        case EventFinishState.NotStarted:
          DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventFinishState = EventFinishState.Pending;
          // Pending stops this case from firing again while the request runs. With invokeApply
          // false, EvaluateFinishEvent stores the result and writes the finish state itself, which
          // is why the empty OnFinishedCurrentEvent callback is enough.
          MonoBehaviourRegistry.Instance.GetMonoBehaviour<ServerRequestInvoker>().InvokeFinishCurrentEvent(false, this.OnFinishedCurrentEvent);
          break;
        case EventFinishState.Succesful:
          {
            // The state stays Succesful, so this check runs every frame. EventResult is added only
            // when the UI is back in its base state.
            EventResultUI eventResultUi = this.m_uiRoot.GetUiChildForState("EventResult").GetComponent<EventResultUI>();
            if (eventResultUi != null && this.m_uiRoot.IsInBaseState())
            {
              this.m_uiRoot.AddUiState("EventResult");
            }

            break;
          }
        case EventFinishState.Failed:
          // A failed finish moves to Retry, so it is retried after m_timeUntilRetryOfEventJoin
          // seconds.
          DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventFinishState = EventFinishState.Retry;
          break;
        case EventFinishState.Retry:
          // The countdown only advances while the event is finished, the map is shown and the
          // state is Retry.
          if (this.m_timeLeftTillRetryOfEventJoin <= 0f)
          {
            // The countdown is refilled before going back to NotStarted, so every later retry
            // waits the full period again.
            this.m_timeLeftTillRetryOfEventJoin = this.m_timeUntilRetryOfEventJoin;
            DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventFinishState = EventFinishState.NotStarted;
          }
          else
          {
            this.m_timeLeftTillRetryOfEventJoin -= Time.deltaTime;
          }

          break;
      }
    }
  }

  private void OnFinishedCurrentEvent(FinishEventSharedDataObject finishEventSharedDataObject)
  {
  }

  /// <summary>
  /// A player who is not in a clan gets Error NoClan, which also lands in RequestFailed. The
  /// request is then repeated every m_resolveClanQuestUpdateTimer seconds.
  /// </summary>
  private void OnExecuteUpdateClanEventTasksFinished(FetchClanSharedDataObject fetchClanSharedDataObject)
  {
    if (fetchClanSharedDataObject.Error != ClanRequestError.None || fetchClanSharedDataObject.ServerError != SharedDataBaseObject.NetworkError.Success)
    {
      this.m_clanEventTaskResolveState = ClanEventTaskResolveState.RequestFailed;
      this.m_resolveClanQuestUpdateTimeLeft = this.m_resolveClanQuestUpdateTimer;
    }
    else
    {
      this.m_clanEventTaskResolveState = ClanEventTaskResolveState.NotNeeded;
    }
  }

  /// <summary>
  /// Without a clan it answers at once with a NoClan object and sends nothing. Otherwise the
  /// request's callback stores the result in a local variable, and WaitUntil checks that variable
  /// once per frame until it is set.
  /// </summary>
  public IEnumerator ExecuteUpdateClanEventTasks(Action<FetchClanSharedDataObject> callback)
  {
    FetchClanSharedDataObject fetchClanSharedDataObject = null;

    if (!DIContainer.Player.SocialEnvironment.IsInClan())
    {
      callback.Invoke(new FetchClanSharedDataObject
      {
        Error = ClanRequestError.NoClan
      });
      yield break;
    }

    DIContainerWeb.LogicLayer.UpdateClanEventTasks(o => fetchClanSharedDataObject = o);
    yield return new WaitUntil(() => fetchClanSharedDataObject != null);

    // On a server error the object is returned to the callback as received, without applying
    // anything to the player.
    if (!DIContainerWeb.GetAndHandleServerErrors(fetchClanSharedDataObject.ServerError))
    {
      DIContainer.Logger.Error(GetType(), "ServerError while update clan events: " + fetchClanSharedDataObject.ServerError);

      callback.Invoke(fetchClanSharedDataObject);

      yield break;
    }

    // NoClan goes back to the callback without being applied. Any Error value besides None and
    // NoClan throws ArgumentOutOfRangeException, which ends the coroutine before the callback
    // runs.
    if (fetchClanSharedDataObject.Error != ClanRequestError.None)
    {
      switch (fetchClanSharedDataObject.Error)
      {
        case ClanRequestError.None:
          break;

        case ClanRequestError.NoClan:
          break;

        default:
          throw new ArgumentOutOfRangeException();
      }

      if (callback != null)
      {
        callback.Invoke(fetchClanSharedDataObject);
      }

      yield break;
    }

    // Only a result with no server or request error changes the player's clan and task data.
    fetchClanSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);

    if (callback != null)
    {
      callback(fetchClanSharedDataObject);
    }
  }

  /// <summary>
  /// Each unsubscribe is guarded because the player or its parts may already be gone when the
  /// component is destroyed.
  /// </summary>
  private void OnDestroy()
  {
    if (DIContainer.Player != null)
    {
      if (DIContainer.Player.QuestLog != null)
      {
        DIContainer.Player.QuestLog.QuestChanged -= this.QuestLogOnQuestChanged;
      }

      if (DIContainer.Player.SocialEnvironment != null)
      {
        DIContainer.Player.SocialEnvironment.EventEnvironment.EventSetupChanged -= this.EventEnvironmentOnEventSetupChanged;
      }
    }
  }

  /// <summary>
  /// Reacts only when a clan task quest becomes Resolved while no clan request is pending or
  /// waiting for a retry. A resolve during RequestRunning or RequestFailed does not add another
  /// request.
  /// </summary>
  private void QuestLogOnQuestChanged(QuestStatusType questStatusType, QuestSharedGameData questSharedGameData, List<TaskSharedDataObject> list)
  {
    if (questSharedGameData.BalancingData.QuestType != QuestType.ClanTask || questStatusType != QuestStatusType.Resolved || this.m_clanEventTaskResolveState != ClanEventTaskResolveState.NotNeeded)
    {
      return;
    }

    this.m_clanEventTaskResolveState = ClanEventTaskResolveState.NotStarted;
    // Setting the time left to zero, together with NotStarted, lets the next Update start the
    // request at once.
    this.m_resolveClanQuestUpdateTimeLeft = 0f;
  }

  public void InvokeUpdateCurrentLeagueSetup(bool andFetchCompetitors)
  {
    // The lambda carries andFetchCompetitors through to the result handler.
    DIContainerWeb.LogicLayer.GetCurrentLeagueSetup(o => this.OnGetCurrentLeagueSetupFinished(o, andFetchCompetitors));
  }

  /// <summary>
  /// Refreshes quest icons when the event setup changes, but only if a QuestLogUIElement is
  /// registered.
  /// </summary>
  private void EventEnvironmentOnEventSetupChanged()
  {
    QuestLogUIElement questLogUiElement = MonoBehaviourRegistry.Instance.GetMonoBehaviour<QuestLogUIElement>();

    if (questLogUiElement != null)
    {
      questLogUiElement.UpdateQuestIcons(false);
    }
  }

  private void OnGetCurrentLeagueSetupFinished(FinishLeagueSharedDataObject finishLeagueSharedDataObject, bool andFetchCompetitors)
  {
    // On a server error it logs and returns, so the player is left unchanged and the league job is
    // not started.
    if (!DIContainerWeb.GetAndHandleServerErrors(finishLeagueSharedDataObject.ServerError))
    {
      DIContainer.Logger.Error(GetType(), "ServerError while getting current league setup: " + finishLeagueSharedDataObject.ServerError);
      return;
    }

    finishLeagueSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider, DIContainer.Logger);

    // The competitors come with the league job of the background update.
    if (andFetchCompetitors)
    {
      DIContainer.CronJobInvoker.InvokeUpdateLeague();
    }
  }

  /// <summary>
  /// Starts the coroutine on this component, so the coroutine stops if this object is destroyed.
  /// </summary>
  public void InvokeFinishCurrentEvent(bool invokeApply, Action<FinishEventSharedDataObject> callback)
  {
    DebugLog.Error("Finishing the current event");
    this.StartCoroutine(this.EvaluateFinishEvent(invokeApply, callback));
  }

  /// <summary>
  /// If the player has joined no event, the callback gets null and the finish state is not touched.
  /// On a server error the state is set to Failed and the callback is not invoked. Update turns
  /// Failed into Retry.
  /// </summary>
  IEnumerator EvaluateFinishEvent(bool invokeApply, Action<FinishEventSharedDataObject> callback)
  {
    EventSetupBalancingData eventSetupBalancingData = null;
    if (!DIContainer.Player.SocialEnvironment.EventEnvironment.TryGetCurrentEventSetup(out eventSetupBalancingData, DIContainerBalancing.EventSetupBalancingDataProvider))
    {
      DebugLog.Error(GetType(), "You haven't joined any event!");

      if (callback != null)
      {
        callback.Invoke(null);
      }

      yield break;
    }

    FinishEventSharedDataObject finishEventSharedDataObject = null;
    DIContainerWeb.LogicLayer.FinishEvent(eventSetupBalancingData.NameId, o => finishEventSharedDataObject = o);
    yield return new WaitUntil(() => finishEventSharedDataObject != null);

    if (!DIContainerWeb.GetAndHandleServerErrors(finishEventSharedDataObject.ServerError))
    {
      DIContainer.Logger.Error(GetType(), "ServerError while finish current league setup: " + finishEventSharedDataObject.ServerError);
      DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventFinishState = EventFinishState.Failed;

      yield break;
    }

    // The known request errors go back to the callback without changing the finish state or
    // applying changes. Any other value throws.
    if (finishEventSharedDataObject.Error != FinishEventRequestError.None)
    {
      switch (finishEventSharedDataObject.Error)
      {
        case FinishEventRequestError.None:
          break;

        case FinishEventRequestError.EventNotExisting:
          break;

        case FinishEventRequestError.UsersJoinedEventBiggerThanServerUsersJoined:
          break;

        default:
          throw new ArgumentOutOfRangeException();
      }

      if (callback != null)
      {
        callback(finishEventSharedDataObject);
      }

      yield break;
    }

    // With invokeApply the result is applied and the event state setup is recomputed. Without it,
    // the result is only stored and reported through the finish state for Update to show.
    if (invokeApply)
    {
      finishEventSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
      DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger, true);
    }
    else
    {
      // Any other Error has already returned above, so this branch sets Succesful.
      DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventFinishState = finishEventSharedDataObject.Error == FinishEventRequestError.None ? EventFinishState.Succesful : EventFinishState.Failed;
      DIContainer.Player.SocialEnvironment.EventEnvironment.FinishEventSharedData = finishEventSharedDataObject;
      // The joined event setup id is replaced by the resolved id taken from the server result just
      // stored.
      DIContainer.Player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId = DIContainer.Player.SocialEnvironment.EventEnvironment.FinishEventSharedData.ResolvedEventSetupNameId;
    }

    if (callback != null)
    {
      callback.Invoke(finishEventSharedDataObject);
    }
  }

  /// <summary>
  /// DIContainerWeb.IsRequestRunningOnServer acts as a shared busy flag. If it is already set, the
  /// sale is dropped without notice. Otherwise the flag is set for the whole request, and the
  /// flocker is marked SellInProgress while the result is polled each frame.
  /// </summary>
  public IEnumerator EvaluateSellOnServerCoroutine(FlockerSharedGameData soldFlocker)
  {
    if (DIContainerWeb.IsRequestRunningOnServer)
    {
      yield break;
    }

    DIContainerWeb.IsRequestRunningOnServer = true;

    SellFlockerResultSharedDataObject sellResultSharedDataObject = null;
    soldFlocker.SellInProgress = true;
    DIContainerWeb.LogicLayer.SellFlocker(soldFlocker, DIContainer.Player.SelectedFlockerList, fuseResult => sellResultSharedDataObject = fuseResult);
    while (sellResultSharedDataObject == null)
    {
      yield return null;
    }

    bool succes = DIContainerWeb.GetAndHandleServerErrors(sellResultSharedDataObject.ServerError);

    // A failed sale clears both flags, so the flocker can be sold again and other requests can
    // run.
    if (!succes)
    {
      DIContainerWeb.IsRequestRunningOnServer = false;
      soldFlocker.SellInProgress = false;
      yield break;
    }

    DIContainer.GetAudioManager().PlayFromAsset("UI_Sell");
    // Subscribing only around ApplyChangesOnPlayer makes OnInventoryChanged see just the removals
    // caused by this sale. Sold flockers then drop out of SelectedFlockerList.
    DIContainer.Player.Inventory.InventoryOfTypeChanged += this.OnInventoryChanged;
    sellResultSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    DIContainer.Player.Inventory.InventoryOfTypeChanged -= this.OnInventoryChanged;

    // Refreshes the display element for each changed currency, named "CurrenciesDisplay." plus the
    // currency key.
    foreach(var currencyChange in sellResultSharedDataObject.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
    {
      MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + currencyChange.Key);
    }
    MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUiState("TeamManager");

    DIContainerWeb.IsRequestRunningOnServer = false;
  }

  /// <summary>
  /// Reacts only to a Flocker item whose amount decreases. For example, -1 for a selected flocker
  /// removes its UniqueId from the selection, while +1 or an unselected flocker is ignored.
  /// </summary>
  public void OnInventoryChanged(PELVAVIO.Shared.vLatest.Generic.InventoryItemType type, PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData data, int amount)
  {
    // The check uses data.ItemBalancing.ItemType, not the type parameter.
    if (data.ItemBalancing.ItemType != PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker || amount >= 0)
    {
      return;
    }

    var flocker = data as FlockerSharedGameData;
    if (flocker == null)
    {
      return;
    }

    if (DIContainer.Player.SelectedFlockerList.Contains(flocker.Data.UniqueId))
    {
      DIContainer.Player.SelectedFlockerList.Remove(flocker.Data.UniqueId);
    }
    else
    {
      return;
    }
  }
}
