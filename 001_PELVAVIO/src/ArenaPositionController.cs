/*
 * Drives an arena spot on the map. It polls league state every five seconds to animate an
 * attention indicator, keeps a screen-space marker pinned over its world position, and on a click
 * either opens the PvP arena UI or runs the league-finish flow. Init must run before the polling
 * and the marker exist, and it bails out early when leagues are locked. The finish flow fetches
 * competitors, asks the server to finish the league and shows the result screen. It uses
 * DIContainerWeb.IsRequestRunningOnServer as a shared busy flag, which every exit after setting it
 * clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using UnityEngine.Events;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;

public class ArenaPositionController : MonoBehaviour 
{
	MapUI m_mapUi;
	/// <summary>
	/// Last value pushed to the animator. UpdateArenaState compares against it, so the Active bool
	/// is only written when the resolvable state changes.
	/// </summary>
	bool m_showAttentionMarker = false;
	[SerializeField]
	UnityEvent OnClickedEvent;
	UIChild m_worldUiChild;
	/// <summary>
	/// Canvas scale copied from the Map UI child in each LateUpdate; screen positions are divided
	/// by it to get canvas units.
	/// </summary>
	float m_uiBasicScaler;
	
	#region Inspector Variables
	
	[SerializeField]
	protected Camera m_mapCamera;
	
	#endregion
	
	RectTransform m_attentionMarker = null;
	Animator m_animator;
	
	public void Awake()
	{
		// Registers the controller so other code can find it through MonoBehaviourRegistry;
		// OnDestroy removes it again.
		MonoBehaviourRegistry.Instance.AddMonoBehaviour<ArenaPositionController>(this);
	}

	public void Init()
	{
		// With leagues locked, the whole object is disabled and Init returns before the marker is
		// created or polling starts, so LateUpdate and UpdateArenaState never do any work.
		if(!DIContainer.Player.SocialEnvironment.LeagueEnvironment.HasUnlockedLeagues(DIContainerLogic.InventoryService, DIContainer.Player.Inventory))
		{
			gameObject.SetActive(false);
			return;
		}
		
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		m_worldUiChild = uiRoot.GetUiChildForState("Map");
		m_animator = gameObject.GetComponentInChildren<Animator>();
		
		// The marker lives under the map UI's marker root, not under this object, which is why
		// OnDestroy destroys it explicitly.
		GameObject attentionMarkerPrefab = GameObject.Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("Arena_Attention_Marker")) as GameObject;
		if(attentionMarkerPrefab != null)
		{
			m_attentionMarker = attentionMarkerPrefab.GetComponent<RectTransform>();
		}
		
		m_mapUi = m_worldUiChild.GetComponent<MapUI>();
		
		if(m_attentionMarker != null)
		{
			// Passing false to SetParent keeps the marker's local layout values instead of
			// preserving its world position; the marker starts hidden.
			m_attentionMarker.SetParent(m_mapUi.GetMarkerRoot(), false);
			m_attentionMarker.gameObject.SetActive(false);
		}
		
		// UpdateArenaState is invoked by name, once immediately and then every 5 seconds, so
		// renaming that method silently stops the polling.
		InvokeRepeating("UpdateArenaState", 0, 5);
	}
	
	public void OnClicked()
	{
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		// Clicks are ignored unless the UI is in its base state with input unlocked, and unless
		// the player owns at least one item_unlock_league.
		if(uiRoot.CurrentState != uiRoot.BaseRootState || uiRoot.IsInputLockedInBaseState)
		{
			return;
		}
		
		if(DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_league", string.Empty) <= 0)
		{
			return;
		}
		
		FinishLeagueIfResolved();
	}
	
	/// <summary>
	/// Coroutine form of FinishLeagueIfResolved: it waits for EvaluateFinishLeague to complete, and
	/// it does not raise OnClickedEvent.
	/// </summary>
	public IEnumerator FinishLeagueIfResolvedCoroutine()
	{
		DebugLog.Error(this.GetType(), "Finishing the current league");
		// Refreshes the league state setup from balancing, inventory and time before asking
		// whether the league can be resolved; a league that cannot be resolved just opens or
		// closes the arena UI.
		LeagueStateSetup currentLeagueSetup = DIContainer.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider, DIContainerBalancing.LeagueScheduleBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);
		if(!DIContainer.Player.SocialEnvironment.LeagueEnvironment.IsCurrentLeagueResolvable(DIContainer.Player, currentLeagueSetup, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.LeagueScheduleBalancingDataProvider, DIContainer.Player.SocialEnvironment.LeagueEnvironment.OrderedLeagueScheduleBalancingDatas))
		{
			ShowArenaUI();
			yield break;
		}
		yield return StartCoroutine(EvaluateFinishLeague());
	}
	
	public void FinishLeagueIfResolved()
	{
		DebugLog.Error(this.GetType(), "Finishing the current league");
		LeagueStateSetup currentLeagueSetup = DIContainer.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider, DIContainerBalancing.LeagueScheduleBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);
		if(!DIContainer.Player.SocialEnvironment.LeagueEnvironment.IsCurrentLeagueResolvable(DIContainer.Player, currentLeagueSetup, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.LeagueScheduleBalancingDataProvider, DIContainer.Player.SocialEnvironment.LeagueEnvironment.OrderedLeagueScheduleBalancingDatas))
		{
			// OnClickedEvent fires only on the arena-UI path, not when the league-finish flow
			// starts.
			if (OnClickedEvent != null)
			{
				OnClickedEvent.Invoke();
			}
			ShowArenaUI();
			return;
		}
		StartCoroutine(EvaluateFinishLeague());
	}
	
	void LateUpdate()
	{
		if(!m_attentionMarker)
		{
			return;
		}
			
		if(m_worldUiChild!=null)
		{
			m_uiBasicScaler = m_worldUiChild.CanvasScale;
		}
		
		// Example: if the camera maps this transform to screen point (800, 400) and CanvasScale is
		// 2, the marker's anchored position becomes (400, 200).
		Vector2 anchoredPosition = m_mapCamera.WorldToScreenPoint(this.transform.position) / m_uiBasicScaler;
		m_attentionMarker.anchoredPosition = anchoredPosition;
	}
	
	/// <summary>
	/// Reports how many scheduled leagues have ended since the one the player last joined. It
	/// returns false with 0 when there is no past joined schedule or no other entry qualifies, and
	/// true with 0 while that joined league is still running.
	/// </summary>
	public bool TryGetPassedLeaguesSinceJoin(
		IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancing,
		List<LeagueScheduleBalancingData> sortedLeagueScheduleBalancingDatas, 
		ITimingService timingService,
		LeagueEnvironmentSharedGameData leagueEnvironment,
		out int passedLeagues)
	{
		LeagueScheduleBalancingData joinedScheduleData = null;
		if(!leagueEnvironment.TryGetPastJoinedLeagueSchedule(out joinedScheduleData, leagueScheduleBalancing))
		{
			passedLeagues = 0;
			return false;
		}
		if(!leagueEnvironment.IsPastJoinedLeagueOver(leagueScheduleBalancing, timingService))
		{
			passedLeagues = 0;
			return true;
		}
		
		int joinedLeagueIndex = 0;
		if(sortedLeagueScheduleBalancingDatas != null)
		{
			// Walks the sorted schedule list. The joined entry only records its index, and the
			// first other entry for which IsBefore reports true on its end time ends the search.
			for(int i = 0; i < sortedLeagueScheduleBalancingDatas.Count; ++i)
			{
				LeagueScheduleBalancingData scheduleData = sortedLeagueScheduleBalancingDatas[i];
				if(scheduleData.NameId.Equals(joinedScheduleData.NameId))
				{
					joinedLeagueIndex = i;
					continue;
				}
				
				bool hasPassed = timingService.IsBefore(timingService.GetDateTimeFromTimestamp(scheduleData.LeagueEndTimeStamp));
				if(hasPassed)
				{
					// Example: with the joined entry at index 2 and the first reported entry at
					// index 5, the result is 5 - 2 - 1 = 2.
					passedLeagues = i-joinedLeagueIndex-1;
					return true;
				}
			}
		}
		passedLeagues = 0;
		return false;
	}
	
	/// <summary>
	/// Local variant of the resolvability check, used by the polling; locked leagues are never
	/// resolvable.
	/// </summary>
	public bool IsCurrentLeagueResolvable(PlayerSharedGameData player, LeagueStateSetup leagueStateSetup, IInventoryService inventoryService, ITimingService timingService, IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancing, List<LeagueScheduleBalancingData> sortedLeagueScheduleBalancingDatas, LeagueEnvironmentSharedGameData leagueEnvironment)
	{
		if (!leagueEnvironment.HasUnlockedLeagues(inventoryService, player.Inventory))
		{
			return false;
		}
		
		int passedLeaguesSinceJoin = 0;
		TryGetPassedLeaguesSinceJoin(leagueScheduleBalancing, sortedLeagueScheduleBalancingDatas, timingService, leagueEnvironment, out passedLeaguesSinceJoin);
		
		// A player who never joined but is above league level 1 counts as resolvable once at least
		// one scheduled league has passed since the last joined schedule.
		if(!player.SocialEnvironment.LeagueEnvironment.HasJoinedLeague() && player.SocialEnvironment.LeagueEnvironment.GetCurrentLeagueLevel(inventoryService, player.Inventory) > 1)
		{
			//user has not joined a league yet but is at least at league 2 > evaluate finish screen
			int passedLeaguesSinceUnlock = 0;
			bool hasPassedLeaguesSinceUnlock = TryGetPassedLeaguesSinceJoin(leagueScheduleBalancing, sortedLeagueScheduleBalancingDatas, timingService, leagueEnvironment, out passedLeaguesSinceUnlock);
			if(hasPassedLeaguesSinceUnlock && passedLeaguesSinceUnlock > 0)
			{
				return true;
			}
		}
		// Otherwise the joined league must have finished.
		return (leagueStateSetup.m_LeagueState == LeagueState.JoinedFinished);
	}
	
	void UpdateArenaState()
	{
		if(DIContainer.Player == null)
		{
			return;
		}
		if(DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueStateSetup == null)
		{
			return;
		}
		// Uses the stored LeagueStateSetup as it is, without calling
		// UpdateCurrentLeagueStateSetup, so the indicator reflects whatever setup was last
		// computed.
		bool showAttentionMarker = IsCurrentLeagueResolvable(DIContainer.Player, DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueStateSetup, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.LeagueScheduleBalancingDataProvider, DIContainer.Player.SocialEnvironment.LeagueEnvironment.OrderedLeagueScheduleBalancingDatas, DIContainer.Player.SocialEnvironment.LeagueEnvironment);
		if(m_showAttentionMarker && !showAttentionMarker)
		{
			m_showAttentionMarker = false;
			m_animator.SetBool("Active",false);
		}
		else if(!m_showAttentionMarker && showAttentionMarker)
		{
			m_showAttentionMarker = true;
			m_animator.SetBool("Active",true);
		}
	}
	
	void ShowArenaUI()
	{
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		// Acts as a toggle: if the arena state is already on top, it is removed instead of being
		// loaded again.
		if(uiRoot.CurrentState == "PvPArena")
		{
			uiRoot.RemoveUiState(false, MenuAnimationTransition.None);
			return;
		}
		StartCoroutine(LoadPvPArenaUI());
	}
	
	public IEnumerator LoadPvPArenaUI()
	{
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		// Loads the PvPArena UI scene on demand before looking up its child, so the component
		// exists when InitializeData runs.
		yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("PvPArena"));
		UIChild child = uiRoot.GetUiChildForState("PvPArena");
		PvPArenaUI pvpui 				= child.GetComponent<PvPArenaUI>();
		pvpui.InitializeData(true);
		pvpui.SetSubstate("Default");
	}

	public IEnumerator EvaluateFinishLeague()
	{
		// Another server request is in flight, so the flow quits without touching the flag and
		// leaves the running request to clear it.
		if(DIContainerWeb.IsRequestRunningOnServer)
		{
			yield break;
		}
		DIContainerWeb.IsRequestRunningOnServer = true;
		FinishLeagueSharedDataObject finishLeagueSharedDataObject = null;
		FetchCompetitorsRequestSharedDataObject fetchCompetitorsSharedDataObject = null;
		// The Copy() result is taken before FinishCurrentLeague runs, and this is the object that
		// SetResults later receives.
		LeagueStateSetup leagueStateSetup = DIContainer.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider, DIContainerBalancing.LeagueScheduleBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger).Copy();
		
		// Competitor ids come from the current leaderboard entries; with no leaderboard, the
		// request is sent with an empty list.
		List<string> currentCompetitors = new List<string>();
		if(DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores != null &&
			DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries != null)
		 {
			foreach(LeaderBoardScore score in DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries)
			{
				currentCompetitors.Add(score.UniqueId);
			}
		}
		DIContainerWeb.LogicLayer.GetCompetitorsRequestDTO(currentCompetitors, leagueStateSetup.CurrentScheduleBalancing.NameId, leagueStateSetup.CurrentLeagueSetupBalancing.NameId, o => 
		{ 
			fetchCompetitorsSharedDataObject = o; 
		});
		// The callbacks only assign the result, so these waits check each frame until a response
		// object arrives.
		yield return new WaitWhile(() => fetchCompetitorsSharedDataObject == null); 
		
		// Only UnableToFetchCompetitors aborts the flow; any other error still goes on to
		// finishing the league.
		if(fetchCompetitorsSharedDataObject.Error == LeagueRequestError.UnableToFetchCompetitors)
		{
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}
		
		// Finishing is requested only after the competitor fetch has answered, so the two requests
		// never overlap.
		DIContainerWeb.LogicLayer.FinishCurrentLeague(o => 
		{ 
			finishLeagueSharedDataObject = o; 
		});
		yield return new WaitWhile(() => finishLeagueSharedDataObject == null || fetchCompetitorsSharedDataObject == null); 
		
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		// If the result screen is already showing, it is closed and no new one is built.
		if(uiRoot.CurrentState == "PvPLeagueResult")
		{
			uiRoot.RemoveUiState(false, MenuAnimationTransition.None);
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}
			
		uiRoot.AddUiState("PvPLeagueResult", string.Empty, MenuAnimationTransition.None);
		PvPLeagueResultUI pvpui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PvPLeagueResultUI>();
		// The result UI gets the pre-finish setup together with both server responses.
		pvpui.SetResults(leagueStateSetup, finishLeagueSharedDataObject, fetchCompetitorsSharedDataObject);
		DIContainerWeb.IsRequestRunningOnServer = false;
	}
	
	void OnDestroy()
	{
		if((MonoBehaviourRegistry.Instance != null))
		{
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<ArenaPositionController>();
		}
		// The marker was reparented outside this object, so it must be destroyed here, or it would
		// remain under the map UI.
		if(m_attentionMarker)
		{
			Destroy(m_attentionMarker.gameObject);
		}
	}
}
