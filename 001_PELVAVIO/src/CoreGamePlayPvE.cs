/*
 * Runs a player-versus-environment combat wave and the wave map that links one wave to the next.
 * Init and SetupCombat prepare the arena and restore carried-over health, loot and auto-battle
 * settings, then FinalizeStartCombat plays the intro and starts GameLoop. GameLoop alternates
 * player and pig turns until m_gameFinished is set, then GameEnd either returns to the wave map or
 * finishes the whole combat with the outro and rewards. Choosing a map node calls
 * SetNextWaveCombat, which loads the next wave with a new PersistentCombatContainer carrying the
 * current health and solved-wave count. Auto-battle state crosses wave loads through the
 * PlayerPrefs keys "AutoBattleActive" and "AutoBattleSpeedIncreased".
 */
using Chimera;
using Chimera.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;

public class CoreGamePlayPvE : CoreGamePlayBase
{
	/// <summary>
	/// Set through SetForcedGameEnd; for treasure and special waves only this flag can end the wave
	/// (see CheckForGameEnd), and GameLoop stalls after EndTurn while it stays true.
	/// </summary>
	private bool m_forcedGameEnd;

	/// <summary>
	/// Start offset for the walk-in intro: each flocker starts 15 units behind its attack position
	/// on z.
	/// </summary>
	private Vector3 flockerMoveInOffset = new Vector3(0f, 0f, -15f);

	/// <summary>
	/// Registers this instance so other components can find it through MonoBehaviourRegistry;
	/// OnDestroy removes it again.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.AddMonoBehaviour<CoreGamePlayPvE>(this);
		}
	}

	public override IEnumerator Init(PersistentCombatContainer combatContainer, FriendSharedGameData coopPartner, GamePlayInitalization referenceObject)
	{
		SetReferences(referenceObject);
		// The first wave of a combat clears any auto-battle keys left in PlayerPrefs, so a fresh
		// combat never inherits them.
		if (combatContainer.SolvedWaves == 0)
		{
			PlayerPrefs.DeleteKey("AutoBattleActive");
			PlayerPrefs.DeleteKey("AutoBattleSpeedIncreased");
		}
		yield return StartCoroutine(base.Init(combatContainer, coopPartner, referenceObject));
		if (combatContainer != null)
		{
			// Counts the waves still to play. Example: 3 follow-up waves and 1 solved wave give 3
			// - 1 - 1 = 1.
			combatContainer.CombatStartSharedDataObject.WavesLeft = combatContainer.CombatStartSharedDataObject.Wave.FollowUpWaves.Count - combatContainer.SolvedWaves - 1;
		}
		// The wave map is only rebuilt for the first wave of a multi-wave combat; later waves
		// reuse the map state built at that point.
		if (combatContainer != null && combatContainer.CombatStartSharedDataObject.Wave.FollowUpWaves.Count > 0 && combatContainer.SolvedWaves == 0)
		{
			WaveCombatMapUI waveMapUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<WaveCombatMapUI>();
			waveMapUI.Reset();
			waveMapUI.GetComponent<WaveGenerationEditor>().LoadMapWithName(combatContainer.CombatStartSharedDataObject.WaveCombatMapNameID);
			waveMapUI.SetupAllNodes();
			ScoutTargetHotspotBalancingData hotspot = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(m_persistentCombatContainer.CombatStartSharedDataObject.MissionBalancingId);
			if (hotspot != null)
			{
				waveMapUI.SetData(DIContainer.GetLocaService().Tr(hotspot.LocaId + "_name"));
			}
		}
		// The collider of the current flocker team is turned off for the whole combat.
		m_CurrentFlockerTeam.transform.GetComponent<Collider>().enabled = false;
		// Restores the auto-battle settings that GameEnd saved before loading this wave, then
		// deletes the keys so they are read once only.
		if (IsAutoBattleUnlocked() && combatContainer.SolvedWaves > 0)
		{
			AutoBattleActive = PlayerPrefs.GetInt("AutoBattleActive") > 0;
			SetAutoBattleSpeedIncrease(PlayerPrefs.GetInt("AutoBattleSpeedIncreased") > 0);
			PlayerPrefs.DeleteKey("AutoBattleActive");
			PlayerPrefs.DeleteKey("AutoBattleSpeedIncreased");
			CombatUI ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
			if (ui != null)
			{
				ui.SetAutoBattleButtons(AutoBattleActive, AutoBattleSpeedIncreased);
			}
		}
		// Must run after base.Init, because it moves the flockers of the team that Init set up.
		SetupDefaultIntro();
	}

	/// <summary>
	/// Plays the camera and jump-in intro fully before the turn loop starts.
	/// </summary>
	public override IEnumerator FinalizeStartCombat()
	{
		yield return StartCoroutine(DefaultIntro());
		RestartGameLoop();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<CoreGamePlayPvE>();
		}
	}

	/// <summary>
	/// Entry point for a wave load. The container is stored before Init runs, and carried-over
	/// health is applied after Init so that team setup does not overwrite it.
	/// </summary>
	public IEnumerator SetupCombat(PersistentCombatContainer combatContainer, FriendSharedGameData coopPartner, GamePlayInitalization referenceObject)
	{
		SetCombatContainer(combatContainer);
		if (m_middleLine != null)
		{
			m_middleLine.SetActive(value: false);
		}
		yield return StartCoroutine(Init(combatContainer, coopPartner, referenceObject));
		// -1 marks that no health was carried over, so the team keeps the health Init gave it.
		if (combatContainer.FlockerHealth != -1f)
		{
			m_PlayerFlockerTeam.Health = combatContainer.FlockerHealth;
			m_PlayerFlockerTeam.UpdateHealthBarInstantly();
		}
		m_MinTimeForPigTurnExecutionInSec = referenceObject.m_MinTimeForPigTurnExecutionInSec;
		// Shows the loot gathered in earlier waves of the same combat, if there are defeated
		// participants or chest loot to list.
		if (combatContainer.CombatStartSharedDataObject.DefeatedParticipants != null && combatContainer.CombatStartSharedDataObject.DefeatedParticipants.Count > 0 || (combatContainer.CombatStartSharedDataObject.CollectedChestLoot != null && combatContainer.CombatStartSharedDataObject.CollectedChestLoot.Count > 0))
		{
			UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			if (root != null)
			{
				CombatLootUIElement element = root.GetUIElementForState("CombatLootDisplay") as CombatLootUIElement;
				if (element != null)
				{
					element.SetLootFromPreviousCombat(combatContainer.CombatStartSharedDataObject.DefeatedParticipants, combatContainer.CombatStartSharedDataObject.CollectedChestLoot, combatContainer.CombatStartSharedDataObject.AdditionalDroppedLoot);
				}
			}
		}
	}

	/// <summary>
	/// One pass of the while loop is a full round: player turn, EndTurn, then pig turn. It ends
	/// when m_gameFinished is set, and GameEnd is started by name afterwards.
	/// </summary>
	private IEnumerator GameLoop()
	{
		if (m_FirstTurn)
		{
			TriggerCombatStartPassiveSkills();
		}
		while (!m_gameFinished)
		{
			m_PlayerFlockerTeam.ResetTargetedFlockers();
			yield return StartCoroutine(PreparePlayerTurn(m_FirstTurn));
			yield return StartCoroutine(m_PlayerFlockerTeam.UpdateTurnCounters(m_FirstTurn));
			yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("FlockerTurnStarted", string.Empty));
			if (m_FirstTurn)
			{
				foreach (PigCharacterController pig in m_pigList)
				{
					pig.SetVisualTurnCounter(pig.TurnCounter);
					pig.UpdateTurnCounterEffects();
				}
			}
			// From the second round on, participants are re-positioned and flockers move back to
			// their attack position before input is awaited.
			if (!m_FirstTurn)
			{
				InitiateParticipantPositionAdjustments();
				yield return StartCoroutine(m_PlayerFlockerTeam.MoveFlockersToAttackPosition());
			}
			bool attacked = false;
			// If every remaining flocker is incapacitated, player input is skipped and the turn
			// goes straight to EndTurn.
			if (!m_PlayerFlockerTeam.CheckIfAllRemainingFlockersIncapacitated())
			{
				yield return new WaitForSeconds(0.15f);
				yield return StartCoroutine(WaitForPlayerInput());
				yield return StartCoroutine(WaitTillAllMoved());
				attacked = true;
			}
			// Started without yield, so the combo meter's damage calculation and visuals run
			// alongside the rest of the turn.
			StartCoroutine(CurrentComboMeter.CalculateDamageModifier(withVisualRepresentation: true));
			if (attacked)
			{
				yield return StartCoroutine(m_PlayerFlockerTeam.JumpFlockerToExhaustedPositionAfterAttack());
			}
			UpdatePigHealthBars();
			yield return StartCoroutine(EndTurn());
			// Waits until the forced end flag is cleared, which CheckForGameEnd does when it
			// finishes a treasure or special wave.
			if (m_forcedGameEnd)
			{
				yield return new WaitWhile(() => m_forcedGameEnd);
			}
			if (m_gameFinished)
			{
				break;
			}
			yield return StartCoroutine(PreparePigTurn(m_FirstTurn));
			float realtimeOnPigStartTurn = Time.realtimeSinceStartup;
			yield return StartCoroutine(UpdatePigTurnCounters(m_FirstTurn));
			if (GetAttackingPigAmount() > 0)
			{
				yield return StartCoroutine(PigAttacks(m_pigList));
				yield return StartCoroutine(WaitForPigAttacks());
				// Pigs queued during the attacks attack in further passes until the queue is
				// empty. Each pass hands PigAttacks a copy of the queue.
				while (m_queuedAttackingPigs.Count > 0)
				{
					List<PigCharacterController> pigs = new List<PigCharacterController>(m_queuedAttackingPigs);
					yield return StartCoroutine(PigAttacks(pigs));
					yield return StartCoroutine(WaitForPigAttacks());
				}
			}
			yield return StartCoroutine(UpdatePigs());
			yield return StartCoroutine(PigTurnEvaluation());
			// Pads the pig turn to a minimum length. Example: a 0.4 s turn with a 1.5 s minimum
			// waits a further 1.1 s.
			float deltaTime = Time.realtimeSinceStartup - realtimeOnPigStartTurn;
			if (deltaTime < m_MinTimeForPigTurnExecutionInSec)
			{
				yield return new WaitForSeconds(m_MinTimeForPigTurnExecutionInSec - deltaTime);
			}
			m_FirstTurn = false;
		}
		StartCoroutine("GameEnd");
	}

	/// <summary>
	/// Puts each flocker at x = 0, y = 0 and z = attack z - 15. Example: attack z 3 gives a start z
	/// of -12. DefaultIntro then jumps them forward.
	/// </summary>
	private void SetupDefaultIntro()
	{
		List<FlockerCharacterController> list = GetPlayerFlockerTeam().GetFlockerList();
		foreach (FlockerCharacterController flocker in list)
		{
			flocker.transform.position = flockerMoveInOffset + new Vector3(0f, 0f, flocker.m_attackPosition.z);
		}
	}

	/// <summary>
	/// Camera intro first, then the flockers jump to their attack positions 0.1 s apart. The menu
	/// transition flag is cleared once all jumps have started, and after that the tutorial guides
	/// may show.
	/// </summary>
	private IEnumerator DefaultIntro()
	{
		Animator animator = m_cameraController.GetDistanceTransform().GetComponent<Animator>();
		animator.SetTrigger("CombatIntro_Default");
		yield return new WaitForSeconds(0.5f);
		List<FlockerCharacterController> flockerList = GetPlayerFlockerTeam().GetFlockerList();
		foreach (FlockerCharacterController flocker in flockerList)
		{
			CharacterJumpHandler jumpHandler = flocker.GetComponentInChildren<CharacterJumpHandler>();
			JumpSettings settings = jumpHandler.GetSettings("EnterCombat");
			StartCoroutine(flocker.JumpToPosition(flocker.m_attackPosition, settings));
			yield return new WaitForSeconds(0.1f);
		}
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
		if (CoopPartner != null && m_CurrentFlockerTeam != null && m_CurrentFlockerTeam.CoopFlocker != null)
		{
			// The coop flocker is cached as the dialog speaker only for the coop tutorial guide
			// and is cleared after both guides.
			DIContainer.Player.CachedDialogFlocker = m_CurrentFlockerTeam.CoopFlocker;
			yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("CombatIntroFinishedCoop", string.Empty));
		}
		yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("CombatIntroFinished", string.Empty));
		DIContainer.Player.CachedDialogFlocker = null;
	}

	/// <summary>
	/// Puts each flocker straight at its exhausted position, with no walk-in.
	/// </summary>
	private void SetupDungeonChestIntro()
	{
		List<FlockerCharacterController> list = GetPlayerFlockerTeam().GetFlockerList();
		foreach (FlockerCharacterController flocker in list)
		{
			flocker.transform.position = flocker.m_exhaustedPosition;
		}
	}

	/// <summary>
	/// Zooms the camera onto the centre, then after 1 s triggers the show animation on every arena
	/// prop.
	/// </summary>
	private IEnumerator DungeonChestIntro()
	{
		Animator animator = m_cameraController.GetDistanceTransform().GetComponent<Animator>();
		animator.SetBool("ZoomOnCenterWithTilt", value: true);
		yield return new WaitForSeconds(1f);
		List<ArenaProp> list = GetArenaPropList();
		foreach (ArenaProp prop in list)
		{
			prop.GetComponent<Animator>().SetTrigger("Show");
		}
	}

	private void DisableArenaPropLogic()
	{
		foreach (ArenaProp item in m_arenaPropList)
		{
			// Null entries in the prop list are skipped.
			if (!(item == null))
			{
				item.enabled = false;
			}
		}
	}

	protected override IEnumerator GameEnd()
	{
		// Read before the base end sequence runs, so the value saved to PlayerPrefs below is the
		// one in effect when the wave ended.
		bool speedIncreased = AutoBattleSpeedIncreased;
		yield return StartCoroutine(base.GameEnd());
		DisableArenaPropLogic();
		// Incremented before the map tutorial key and the next container are built. Both rely on
		// the new count; e.g. a first solved wave yields the key "EnteredDungeonMapAfterWave01".
		m_persistentCombatContainer.SolvedWaves++;
		foreach (CombatParticipantSharedDataObject participant in m_persistentCombatContainer.CombatStartSharedDataObject.Wave.Participants)
		{
			// Adds each participant at most once, since the same shared object carries on across
			// waves.
			if (participant.Defeated && !m_persistentCombatContainer.CombatStartSharedDataObject.DefeatedParticipants.Contains(participant))
			{
				m_persistentCombatContainer.CombatStartSharedDataObject.DefeatedParticipants.Add(participant);
			}
		}
		// Branch for a won wave with more waves on the map. The flockers walk out and the wave map
		// opens with the reachable nodes clickable. The else branch covers a loss or the final
		// wave.
		if (m_waveEndState == WaveEndState.PlayerFlockersWon && m_persistentCombatContainer.CombatStartSharedDataObject.Wave.FollowUpWaves.Count > 0)
		{
			foreach (FlockerCharacterController flocker2 in m_PlayerFlockerTeam.GetFlockerList())
			{
				flocker2.DestroyTurnTimer();
			}
			yield return new WaitForSeconds(0.5f);
			Animator animator = m_cameraController.GetDistanceTransform().GetComponent<Animator>();
			animator.SetTrigger("CombatOutro_Won");
			foreach (FlockerCharacterController flocker in m_PlayerFlockerTeam.m_flockerList)
			{
				flocker.ResetBehaviour();
				flocker.transform.localEulerAngles = Vector3.zero;
				flocker.IsMoveable = true;
				flocker.m_capsuleCollider.enabled = false;
				flocker.Walk(flocker.transform.forward, 10f, 2.5f, 0.5f);
			}
			yield return new WaitForSeconds(0.75f);
			// Healing applies only after combat and boss waves, not after treasure or special
			// waves.
			if (m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType == WaveType.Combat || m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType == WaveType.Boss)
			{
				HealTeamAfterWave();
			}
			UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			uiRoot.AddUiState("WaveCombatMap", string.Empty);
			WaveCombatMapUI waveMapUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<WaveCombatMapUI>();
			waveMapUI.SetInteractivity(interactable: false);
			waveMapUI.ResetActiveNodes();
			waveMapUI.SetupAllNodes();
			yield return new WaitForSeconds(0.5f);
			waveMapUI.SetNodeFinished(m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveCombatMapNodeID, true);
			yield return new WaitWhile(uiRoot.IsInTransition);
			yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("EnteredDungeonMapAfterWave" + m_persistentCombatContainer.SolvedWaves.ToString("00"), string.Empty));
			waveMapUI.SetInteractivity(interactable: true);
			waveMapUI.SetSubstate("Default");
			yield return new WaitForSeconds(0.5f);
			// Marks the nodes reachable from the current wave as clickable, leaving out path-only
			// nodes and the current wave itself.
			foreach (WaveSharedDataObject followUpCombat in GetAllDirectlyReachableWaves(new List<WaveSharedDataObject>(), m_persistentCombatContainer.CombatStartSharedDataObject.Wave))
			{
				if (!followUpCombat.PathOnly && followUpCombat != m_persistentCombatContainer.CombatStartSharedDataObject.Wave)
				{
					waveMapUI.SetNodeClickable(followUpCombat.WaveCombatMapNodeID, true);
				}
			}
			// Saved here so that Init of the next wave can restore auto battle; see its
			// PlayerPrefs block.
			if (IsAutoBattleUnlocked() && AutoBattleActive)
			{
				PlayerPrefs.SetInt("AutoBattleActive", 1);
				PlayerPrefs.SetInt("AutoBattleSpeedIncreased", speedIncreased ? 1 : 0);
			}
		}
		else
		{
			UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			if (uiRoot != null)
			{
				// Waits for the UI to return to its base state before clearing BaseRootState, so
				// the combat UI changes below apply to a settled UI.
				yield return new WaitUntil(uiRoot.IsInBaseState);
				uiRoot.BaseRootState = string.Empty;
				if (m_waveEndState == WaveEndState.PlayerFlockersWon)
				{
					CombatUI combatUI = uiRoot.GetUiChildForState("Combat").GetComponent<CombatUI>();
					if (combatUI != null)
					{
						Animator anim = combatUI.GetComponent<Animator>();
						if (anim != null)
						{
							anim.SetTrigger("Hide");
						}
						combatUI.SetAutoBattleVisibility(visible: false);
						combatUI.SetSubstate("Dialog");
					}
				}
			}
			if (m_waveEndState == WaveEndState.PlayerFlockersWon)
			{
				m_PlayerFlockerTeam.Cheer();
			}
			Animator animator = m_cameraController.GetDistanceTransform().GetComponent<Animator>();
			if (animator != null)
			{
				if (m_waveEndState == WaveEndState.PlayerFlockersLost)
				{
					animator.SetTrigger("CombatOutro_Lost");
				}
				else
				{
					animator.SetTrigger("CombatOutro_Won");
					yield return new WaitForSeconds(2f);
					// Only a won wave waits 2 s and plays Outro; a lost wave only sets the camera
					// trigger.
					yield return StartCoroutine(Outro());
				}
			}
			if (uiRoot != null && m_waveEndState == WaveEndState.PlayerFlockersWon)
			{
				uiRoot.RemoveUiState(keepOverlay: false);
			}
			// While the inventory item "item_unlock_startup_combat" is above zero, the win shows a
			// tutorial guide and loads the map; otherwise the battle rewards are shown.
			if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_startup_combat") > 0)
			{
				yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("WonBattle", string.Empty));
				MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().LoadMap();
			}
			else
			{
				yield return StartCoroutine(ShowBattleRewards());
			}
		}
	}

	/// <summary>
	/// Adds a percentage of the story-level team power to the team's health. Example:
	/// PigTeamPowerNormal 2000 and restore_health_percentage 25 add 500. If either value is
	/// missing, it logs an error and changes nothing.
	/// </summary>
	private void HealTeamAfterWave()
	{
		PigProgressionBalancingData pigBalancingData = BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "StoryProgression", DIContainer.Player.GetProgressionLevel(DIContainerLogic.InventoryService), DIContainer.Logger);
		if (pigBalancingData == null)
		{
			DIContainer.Logger.Error(GetType(), "Unable to restore health after wave because no valid PigProgressionBalancingData could be found!");
			return;
		}
		float percentage = 0f;
		if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("restore_health_percentage", out percentage))
		{
			DIContainer.Logger.Error(GetType(), "Unable to restore health after wave because no percentage has been specified in the global balancing (entry 'restore_health_percentage')!");
			return;
		}
		float restoreHealthAmount = pigBalancingData.PigTeamPowerNormal * (percentage / 100f);
		m_PlayerFlockerTeam.Health += restoreHealthAmount;
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().m_playerHealthBar.UpdateHealth();
	}

	/// <summary>
	/// Collects the waves the player can choose next. The given wave is always added. Follow-ups
	/// are expanded only from the starting wave (list size 1) or from path-only waves, so path-only
	/// nodes are passed through and the first non-path wave along each branch ends that branch. A
	/// follow-up is skipped if it is already listed or if it has requirements the player does not
	/// meet.
	/// </summary>
	private List<WaveSharedDataObject> GetAllDirectlyReachableWaves(List<WaveSharedDataObject> reachableWaves, WaveSharedDataObject wave)
	{
		WaveCombatMapNode node = MonoBehaviourRegistry.Instance.GetMonoBehaviour<WaveCombatMapUI>().GetNodeWithID(wave.WaveCombatMapNodeID);
		reachableWaves.Add(wave);
		if (wave.PathOnly || reachableWaves.Count <= 1)
		{
			if (wave.FollowUpWaves != null && wave.FollowUpWaves.Count > 0)
			{
				foreach (WaveSharedDataObject follow in wave.FollowUpWaves)
				{
					WaveSharedDataObject followUpWave = follow;
					if (!reachableWaves.Contains(followUpWave) && (followUpWave.Requirements == null || followUpWave.Requirements.Count == 0 || DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, followUpWave.Requirements)))
					{
						List<WaveSharedDataObject> waves = GetAllDirectlyReachableWaves(reachableWaves, followUpWave);
						foreach (WaveSharedDataObject item in waves)
						{
							if (!reachableWaves.Contains(item))
							{
								reachableWaves.Add(item);
							}
						}
					}
				}
			}
			return reachableWaves;
		}
		return reachableWaves;
	}

	/// <summary>
	/// Called with the map node the player chose. Before any wave is solved the map only closes.
	/// Otherwise the matching reachable wave becomes the current wave and loading starts; a node
	/// that matches no reachable wave does nothing.
	/// </summary>
	public void SetNextWaveCombat(int nodeID)
	{
		if (m_persistentCombatContainer.SolvedWaves == 0)
		{
			UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			root.RemoveUiState(keepOverlay: false);
			return;
		}
		List<WaveSharedDataObject> rechableWaves = GetAllDirectlyReachableWaves(new List<WaveSharedDataObject>(), m_persistentCombatContainer.CombatStartSharedDataObject.Wave);
		foreach (WaveSharedDataObject combat in rechableWaves)
		{
			if (combat.WaveCombatMapNodeID == nodeID)
			{
				m_persistentCombatContainer.CombatStartSharedDataObject.Wave = combat;
				// Marked before the coroutine starts; DefaultIntro of the next wave clears the
				// flag again.
				MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
				StartCoroutine(CloseMapAndRunToNextWaveCombat());
				break;
			}
		}
	}

	/// <summary>
	/// The map UI state is removed, and its transition must finish before the next wave loads.
	/// </summary>
	private IEnumerator CloseMapAndRunToNextWaveCombat()
	{
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		uiRoot.RemoveUiState(true);
		yield return new WaitWhile(uiRoot.IsInTransition);
		yield return StartCoroutine(RunToNextWaveCombat());
	}

	private IEnumerator RunToNextWaveCombat()
	{
		// Carries the chosen wave, the current team health and the solved count into the next
		// load, where SetupCombat reapplies the health.
		PersistentCombatContainer container = new PersistentCombatContainer(m_persistentCombatContainer.CombatStartSharedDataObject, m_PlayerFlockerTeam.Health, m_persistentCombatContainer.SolvedWaves);
		yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().LoadNextWaveCombat(container, unloadCombatUI: false));
	}

	/// <summary>
	/// Prepares each pig for the next round. Pigs that are ready to attack get their turn counter
	/// re-initialised, and arm stance handlers that are hidden during attacks are switched on
	/// again. Null entries are skipped.
	/// </summary>
	protected override IEnumerator UpdatePigs()
	{
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<SpectatorManager>().UpdateManager();
		// Cleared each round so WaitForPigAttacks of the next round starts from an empty set.
		m_finishedPigAttacks.Clear();
		foreach (PigCharacterController pig in m_pigList)
		{
			if (pig != null)
			{
				if (pig.IsReadyForAttack())
				{
					pig.ReInitalizeTurnCounter();
				}
				pig.UpdateTurnCounterOnTurnSwitched();
				UpdateProjectileGear(pig);
				if (pig.ArmStanceHandler != null && pig.ArmStanceHandler.DeactivateDuringAttack)
				{
					pig.ArmStanceHandler.SetBool(value: true);
				}
			}
		}
		yield return null;
	}

	public void TryToRevive(CombatLostReviveUI lostUi)
	{
		StartCoroutine(TryToReviveCoroutine(lostUi));
	}

	/// <summary>
	/// If the revive requirements are met, a server request revives the flockers, with the lost
	/// UI's buttons disabled until the answer arrives. Otherwise only an unmet pay-item or
	/// have-item requirement, taken from the first unmet entry, shows a missing-currency hint.
	/// </summary>
	private IEnumerator TryToReviveCoroutine(CombatLostReviveUI lostReviveUi)
	{
		List<Requirement> reqs = DIContainer.Player.GetReviveRequirements(DIContainerLogic.InventoryService, DIContainerBalancing.GlobalGamePlayValuesProvider);
		List<Requirement> unmetRequirements = null;
		if (DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, reqs, out unmetRequirements))
		{
			ReviveFlockersResultSharedDataObject result = null;
			DIContainerWeb.IsRequestRunningOnServer = true;
			DIContainerWeb.LogicLayer.ReviveFlockers(delegate(ReviveFlockersResultSharedDataObject o)
			{
				result = o;
			});
			if (lostReviveUi != null)
			{
				lostReviveUi.DisableButtons(disable: true);
			}
			// The callback sets result, so this waits until the server has answered.
			yield return new WaitWhile(() => result == null);
			DIContainerWeb.IsRequestRunningOnServer = false;
			// Revive runs only when the error handler returns true for the server error field.
			if (DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
			{
				Revive(result);
			}
			if (lostReviveUi != null)
			{
				lostReviveUi.DisableButtons(disable: false);
			}
		}
		else if (unmetRequirements.Count > 0)
		{
			Requirement firstFailedRequirement = unmetRequirements[0];
			switch (firstFailedRequirement.RequirementType)
			{
			case RequirementType.PayItem:
			case RequirementType.HaveItem:
				UIRoot.ShowMissingCurrencyInfo(firstFailedRequirement, forceToast: false);
				break;
			}
		}
	}

	/// <summary>
	/// Returns a lost wave to play: end state and finished flag are cleared, health is reset, and
	/// camera and UI are restored. The server result, if any, is applied to the player and each
	/// changed currency display is refreshed. Turn counters are rebuilt, then the game loop
	/// restarts.
	/// </summary>
	public void Revive(ReviveFlockersResultSharedDataObject result)
	{
		m_waveEndState = WaveEndState.None;
		m_gameFinished = false;
		m_PlayerFlockerTeam.ResetHealth();
		Animator animator = m_cameraController.GetDistanceTransform().GetComponent<Animator>();
		animator.SetTrigger("Reset");
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (uiRoot != null)
		{
			uiRoot.BaseRootState = "Combat";
		}
		CombatUI combatUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
		if (combatUI != null)
		{
			animator = combatUI.GetComponent<Animator>();
			if (animator != null)
			{
				animator.ResetTrigger("Hide");
			}
			combatUI.ResetAutoBattleButtonTrigger();
		}
		// A speed setting left in PlayerPrefs is taken back and the key deleted.
		if (PlayerPrefs.HasKey("AutoBattleSpeedIncreased"))
		{
			SetAutoBattleSpeedIncrease(PlayerPrefs.GetInt("AutoBattleSpeedIncreased") > 0);
			PlayerPrefs.DeleteKey("AutoBattleSpeedIncreased");
		}
		CombatLostMainUI lostUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatLostMainUI>();
		if (lostUI != null)
		{
			lostUI.FinishRevive();
		}
		if (result != null)
		{
			result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
			if (uiRoot != null)
			{
				// Refreshes one UI element per changed currency, named "CurrenciesDisplay." plus
				// the currency key.
				foreach (KeyValuePair<string, int> currencyChange in result.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
				{
					uiRoot.RefreshUIElement("CurrenciesDisplay." + currencyChange.Key);
				}
			}
		}
		StartCoroutine(SetFlockerTurnCounters());
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<InputManager>().Reset();
		RestartGameLoop();
	}

	/// <summary>
	/// Handles flockers in list order, waiting frame by frame until each one's turn timer is active
	/// in the hierarchy before setting its counter display.
	/// </summary>
	private IEnumerator SetFlockerTurnCounters()
	{
		foreach (FlockerCharacterController flocker in m_PlayerFlockerTeam.GetFlockerList())
		{
			while (!flocker.TurnTimer.gameObject.activeInHierarchy)
			{
				yield return null;
			}
			flocker.SetTurnCounter(flocker.TurnCounter);
			flocker.TurnTimer.SetTurnCounter(flocker.TurnCounter, flocker.TurnCounterLock > 0);
			flocker.TurnTimer.UpdateTurnCounter();
		}
	}

	/// <summary>
	/// During player input only combat and boss waves can end; every other wave type returns false
	/// here.
	/// </summary>
	protected override bool CheckForGameEndWhileWaiting()
	{
		if (m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType != WaveType.Combat && m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType != WaveType.Boss)
		{
			return false;
		}
		return CheckForGameEnd();
	}

	/// <summary>
	/// Treasure and special waves end only through the forced flag, which is consumed here and
	/// counts as a player win. Every other wave type uses the base check.
	/// </summary>
	public override bool CheckForGameEnd()
	{
		if (m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType == WaveType.TreasureBig || m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType == WaveType.Special || m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType == WaveType.TreasureSmall)
		{
			if (m_forcedGameEnd)
			{
				m_forcedGameEnd = false;
				m_gameFinished = true;
				m_waveEndState = WaveEndState.PlayerFlockersWon;
				return true;
			}
			return false;
		}
		return base.CheckForGameEnd();
	}

	public void SetForcedGameEnd(bool forced)
	{
		m_forcedGameEnd = forced;
	}
}
