/*
 * Runs a player-versus-opponent battle in which a computer-driven opponent team and the player's
 * team take turns, with a shared pig phase after each team turn. SetupCombat builds the combat
 * container and runs Init, which sets up the opponent team, the base combat and the opponent AI.
 * FinalizeStartCombat then restarts the game loop. GameLoop alternates the two teams through
 * ToggleFlockerTeamTurn and runs pig attacks and pig respawns after each turn. CheckForGameEnd
 * sets m_gameFinished, which ends the loop and leads to GameEnd. Pigs defeated during a turn are
 * queued in the two spawn lists by PigHasBeenDefeated, and RespawnDefeatedPigs places them on the
 * matching half of the field and clears the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Combat.AI;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;

public class CoreGamePlayPvP : CoreGamePlayBase
{
	/// <summary>
	/// Team that PvPAIPlayer drives. Init marks it as the opponent, and positive-z positions count
	/// as its half of the field.
	/// </summary>
	public FlockerTeam m_opponentFlockerTeam;

	/// <summary>
	/// Flipped once per GameLoop pass by ToggleFlockerTeamTurn. It decides which spawn list a
	/// defeated pig goes to and which team GetPvPTeamWithinRange may return.
	/// </summary>
	public bool m_isPlayersTurn;

	/// <summary>
	/// Counts only the player's turns, raised once each time the player's branch of GameLoop
	/// starts.
	/// </summary>
	public int m_roundCount;

	private PigSpawnHandler m_pigSpawnHandler;

	private GameObject m_pigSpawnVFX;

	/// <summary>
	/// Defeats queued here respawn on the negative-z half. Both lists are filled by
	/// PigHasBeenDefeated and emptied at the end of RespawnDefeatedPigs.
	/// </summary>
	private readonly List<CombatParticipantSharedDataObject> m_pigsToSpawnAtPlayersHalf = new List<CombatParticipantSharedDataObject>();

	private readonly List<CombatParticipantSharedDataObject> m_pigsToSpawnAtOpponentsHalf = new List<CombatParticipantSharedDataObject>();

	private IAIPlayer m_opponentAI;

	private Animator m_dungeonKeyPieceAnimator;

	/// <summary>
	/// Kept from Init and may be null. In that case the opponent team was built from the local
	/// player's own flockers.
	/// </summary>
	private FriendSharedGameData m_pvpOpponent;

	public override bool IsRevivePossible => false;

	public override bool IsPlayerTurn => m_isPlayersTurn;

	protected override void Awake()
	{
		base.Awake();
		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
		}
	}

	protected override void SetReferences(GamePlayInitalization referenceObject)
	{
		// A null reference object leaves every reference unset, including the base class ones.
		if (!(referenceObject == null))
		{
			base.SetReferences(referenceObject);
			m_opponentFlockerTeam = referenceObject.OpponentFlockerTeam;
			m_pigSpawnVFX = referenceObject.m_PvPPigRespawnVFX;
			m_MinTimeForPigTurnExecutionInSec = referenceObject.m_MinTimeForPigTurnExecutionInSec;
		}
	}

	/// <summary>
	/// The flag argument is not passed on: the call always disables the opponent team's input
	/// colliders.
	/// </summary>
	public void EnableflockerInputColliders(bool flag)
	{
		m_opponentFlockerTeam.EnableflockerInputColliders(flag: false);
	}

	public FriendSharedGameData GetPvpOpponent()
	{
		return m_pvpOpponent;
	}

	/// <summary>
	/// The opponent team must be set up before base.Init runs, and base.Init receives null as the
	/// opponent. The AI is created only after base.Init, so it sees the finished combat state.
	/// </summary>
	public override IEnumerator Init(PersistentCombatContainer combatContainer, FriendSharedGameData pvpOpponent, GamePlayInitalization referenceObject)
	{
		SetReferences(referenceObject);
		if (m_middleLine != null)
		{
			m_middleLine.SetActive(value: true);
		}
		m_pigSpawnHandler = GetComponent<PigSpawnHandler>();
		m_opponentFlockerTeam.m_IsOpponent = true;
		m_pvpOpponent = pvpOpponent;
		// With no opponent data, the opponent team mirrors the local player's selected flockers
		// and inventory.
		if (pvpOpponent != null)
		{
			yield return StartCoroutine(m_opponentFlockerTeam.Setup(pvpOpponent.Data.SelectedFlockers, pvpOpponent.Inventory, interactable: false, null, null, combatContainer));
		}
		else
		{
			yield return StartCoroutine(m_opponentFlockerTeam.Setup(DIContainer.Player.SelectedFlockerList, DIContainer.Player.Inventory, interactable: false, null, null, combatContainer));
		}
		// The opponent team's health bar comes from the registered CombatUI, so a CombatUI must be
		// registered before Init runs.
		m_opponentFlockerTeam.m_healthBar = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().m_opponentHealthBar;
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().SetOpponent(pvpOpponent);
		yield return StartCoroutine(base.Init(combatContainer, null, referenceObject));
		m_opponentAI = new PvPAIPlayer();
		m_opponentAI.Initialize(this, m_opponentFlockerTeam);
		ScoutTargetHotspotBalancingData balancingData = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(m_persistentCombatContainer.CombatStartSharedDataObject.MissionBalancingId);
		// The key piece is created only for PvP and CoOpLeague missions. In all other cases
		// the animator stays null and AnimateKeyPiece returns at once.
		if (balancingData.MissionType == MissionTemplateType.PvP || balancingData.MissionType == MissionTemplateType.CoOpLeague)
		{
			SetupKeyPiece();
		}
	}

	/// <summary>
	/// Blocks on the key piece "Present" animation and any intro tutorial before restarting the
	/// game loop. When no key piece was created, AnimateKeyPiece ends at once.
	/// </summary>
	public override IEnumerator FinalizeStartCombat()
	{
		yield return StartCoroutine(AnimateKeyPiece("Present"));
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().IsInMenuTransitionRunning = false;
		yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("CombatIntroFinished", string.Empty));
		RestartGameLoop();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<CoreGamePlayPvP>();
		}
	}

	public IEnumerator SetupCombat(CombatStartSharedDataObject startData, FriendSharedGameData pvpOpponent, GamePlayInitalization referenceObject)
	{
		// The container's ForcedTeamPower is set to the local player's team power.
		// RespawnDefeatedPigs later passes it to CombatPigFactory, so respawned pigs are scaled
		// from the player's power.
		PersistentCombatContainer container = new PersistentCombatContainer(startData, -1f, 0);
		SetCombatContainer(container);
		int referenceTeamPower = DIContainer.Player.GetTeamPower(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
		container.ForcedTeamPower = referenceTeamPower;
		yield return StartCoroutine(Init(container, pvpOpponent, referenceObject));
	}

	/// <summary>
	/// Builds the spawn data for a defeated pig. It copies the level and name, rolls fresh loot for
	/// that level and faces the pig away from one team. With the zero position that
	/// PigHasBeenDefeated passes, z is not above 0, so the else branch runs and the rotation is
	/// computed from the player team's position.
	/// </summary>
	private CombatParticipantSharedDataObject CreateBalancedDummyPig(PigBalancingData balancing, CombatParticipantSharedDataObject participant, Vector3 position)
	{
		CombatParticipantSharedDataObject dummyPig = new CombatParticipantSharedDataObject();
		dummyPig.Level = participant.Level;
		dummyPig.Defeated = false;
		dummyPig.Loot = DIContainerLogic.LootService.GenerateLoot(balancing.LootTables, participant.Level, DIContainer.Player);
		dummyPig.NameId = participant.NameId;
		dummyPig.PartType = ParticipantType.Pig;
		dummyPig.Position = new SerializedVector3();
		dummyPig.Position.X = position.x;
		dummyPig.Position.Y = position.y;
		dummyPig.Position.Z = position.z;
		Vector3 rotation;
		// Positive z is the opponent's half. A pig there is turned using the opponent team's
		// position.
		if (position.z > 0f)
		{
			rotation = Quaternion.LookRotation(position - m_opponentFlockerTeam.transform.position).eulerAngles;
		}
		else
		{
			rotation = Quaternion.LookRotation(position - m_PlayerFlockerTeam.transform.position).eulerAngles;
		}
		dummyPig.Rotation = new SerializedVector3();
		dummyPig.Rotation.X = rotation.x;
		dummyPig.Rotation.Y = rotation.y;
		dummyPig.Rotation.Z = rotation.z;
		return dummyPig;
	}

	/// <summary>
	/// The base call covers the player's side, and this override adds the CombatStart trigger for
	/// every opponent flocker.
	/// </summary>
	protected override void TriggerCombatStartPassiveSkills()
	{
		base.TriggerCombatStartPassiveSkills();
		foreach (FlockerCharacterController flocker in m_opponentFlockerTeam.GetFlockerList())
		{
			flocker.TriggerPassiveSkills(BehaviourTriggers.CombatStart, null, new Dictionary<string, object>());
		}
	}

	/// <summary>
	/// Each pass is one team turn followed by one pig phase. ToggleFlockerTeamTurn flips the side
	/// every pass, so when m_isPlayersTurn is false on entry the first pass is the player's.
	/// m_FirstTurn stays true through the first full pass, so pig counters are shown and position
	/// adjustments are skipped on both the first player turn and the first opponent turn.
	/// </summary>
	private IEnumerator GameLoop()
	{
		if (m_FirstTurn)
		{
			TriggerCombatStartPassiveSkills();
		}
		while (!m_gameFinished)
		{
			// Passing the negation flips the turn: if the last pass was the opponent's, this one
			// becomes the player's.
			ToggleFlockerTeamTurn(!m_isPlayersTurn);
			m_PlayerFlockerTeam.ResetTargetedFlockers();
			m_opponentFlockerTeam.ResetTargetedFlockers();
			if (m_isPlayersTurn)
			{
				m_opponentFlockerTeam.EnableflockerInputColliders(flag: false);
				m_roundCount++;
				yield return StartCoroutine(PreparePlayerTurn(m_FirstTurn));
				yield return StartCoroutine(m_PlayerFlockerTeam.UpdateTurnCounters(m_FirstTurn));
				if (m_FirstTurn)
				{
					foreach (PigCharacterController pig in m_pigList)
					{
						pig.SetVisualTurnCounter(pig.TurnCounter);
						pig.UpdateTurnCounterOnTurnSwitched();
					}
				}
				if (!m_FirstTurn)
				{
					InitiateParticipantPositionAdjustments();
				}
				yield return StartCoroutine(m_PlayerFlockerTeam.MoveFlockersToAttackPosition());
				bool attacked = false;
				// When every remaining flocker is incapacitated, input is skipped and attacked
				// stays false, so the exhausted-position jump is skipped too.
				if (!m_PlayerFlockerTeam.CheckIfAllRemainingFlockersIncapacitated())
				{
					yield return StartCoroutine(WaitForPlayerInput());
					yield return StartCoroutine(WaitTillAllMoved());
					attacked = true;
				}
				// The damage modifier coroutine is started without waiting, so the turn continues
				// while it runs.
				StartCoroutine(CurrentComboMeter.CalculateDamageModifier(withVisualRepresentation: true));
				if (attacked)
				{
					yield return StartCoroutine(m_PlayerFlockerTeam.JumpFlockerToExhaustedPositionAfterAttack(null));
				}
				UpdatePigHealthBars();
				yield return StartCoroutine(EndTurn());
				// The opponent's input colliders are re-enabled after the player's turn ends.
				m_opponentFlockerTeam.EnableflockerInputColliders(flag: true);
			}
			else
			{
				yield return StartCoroutine(PrepareOpponentTurn(m_FirstTurn));
				yield return StartCoroutine(m_opponentFlockerTeam.UpdateTurnCounters(m_FirstTurn));
				if (m_FirstTurn)
				{
					foreach (PigCharacterController pig in m_pigList)
					{
						pig.SetVisualTurnCounter(pig.TurnCounter);
						pig.UpdateTurnCounterOnTurnSwitched();
					}
				}
				if (!m_FirstTurn)
				{
					InitiateParticipantPositionAdjustments();
				}
				yield return StartCoroutine(m_opponentFlockerTeam.MoveFlockersToAttackPosition());
				bool attacked = false;
				if (!m_opponentFlockerTeam.CheckIfAllRemainingFlockersIncapacitated())
				{
					// The AI's PerformTurn takes the place of waiting for player input. Health
					// bars are then refreshed by hand after the attack has settled.
					yield return StartCoroutine(m_opponentAI.PerformTurn());
					yield return StartCoroutine(WaitTillAllMoved());
					MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().m_playerHealthBar.UpdateHealth();
					MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().m_opponentHealthBar.UpdateHealth();
					attacked = true;
				}
				StartCoroutine(CurrentComboMeter.CalculateDamageModifier(withVisualRepresentation: false));
				if (attacked)
				{
					yield return StartCoroutine(m_opponentFlockerTeam.JumpFlockerToExhaustedPositionAfterAttack(null));
				}
				UpdatePigHealthBars();
				yield return StartCoroutine(EndTurn());
			}
			// EndTurn can finish the game, and this break skips the pig phase.
			if (m_gameFinished)
			{
				break;
			}
			yield return StartCoroutine(PreparePigTurn(m_FirstTurn));
			yield return StartCoroutine(RotatePigsToTargetFlockerTeam());
			// Real time is used, so the pig phase's length is measured without regard to the time
			// scale.
			float realtimeOnPigStartTurn = Time.realtimeSinceStartup;
			yield return StartCoroutine(UpdatePigTurnCounters(m_FirstTurn));
			if (GetAttackingPigAmount() > 0)
			{
				yield return StartCoroutine(PigAttacks(m_pigList));
				yield return StartCoroutine(WaitForPigAttacks());
				// Pigs queued during an attack round get extra rounds until the queue stays empty.
				// The copy lets the queue change while those pigs attack.
				while (m_queuedAttackingPigs.Count > 0)
				{
					List<PigCharacterController> pigs = new List<PigCharacterController>(m_queuedAttackingPigs);
					yield return StartCoroutine(PigAttacks(pigs));
					yield return StartCoroutine(WaitForPigAttacks());
				}
			}
			yield return StartCoroutine(RespawnDefeatedPigs());
			yield return StartCoroutine(UpdatePigs());
			yield return StartCoroutine(PigTurnEvaluation());
			float deltaTime = Time.realtimeSinceStartup - realtimeOnPigStartTurn;
			// Pads the pig phase to its minimum length. For example, a minimum of 2 s and 0.5 s
			// spent leaves a wait of 1.5 s. A phase that already took longer has no wait.
			if (deltaTime < m_MinTimeForPigTurnExecutionInSec)
			{
				yield return new WaitForSeconds(m_MinTimeForPigTurnExecutionInSec - deltaTime);
			}
			if (m_gameFinished)
			{
				break;
			}
			yield return StartCoroutine(UpdatePigs());
			m_FirstTurn = false;
		}
		StartCoroutine("GameEnd");
	}

	/// <summary>
	/// After the base end sequence, the winning side cheers and a win also plays the key piece
	/// "Gain" animation. A loss adds 1.5 s after the outro before the rewards are shown.
	/// </summary>
	protected override IEnumerator GameEnd()
	{
		yield return StartCoroutine(base.GameEnd());
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().BaseRootState = string.Empty;
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RemoveUiState();
		if (m_waveEndState == WaveEndState.PlayerFlockersWon)
		{
			m_PlayerFlockerTeam.Cheer();
			yield return StartCoroutine(AnimateKeyPiece("Gain"));
		}
		else
		{
			m_opponentFlockerTeam.Cheer();
		}
		yield return StartCoroutine(Outro());
		if (m_waveEndState != WaveEndState.PlayerFlockersWon)
		{
			yield return new WaitForSeconds(1.5f);
		}
		yield return StartCoroutine(ShowBattleRewards());
	}

	/// <summary>
	/// Sets the acting team and enables the collider of only the team that is not acting.
	/// </summary>
	private void ToggleFlockerTeamTurn(bool isPlayerTurn)
	{
		if (isPlayerTurn)
		{
			m_CurrentFlockerTeam = m_PlayerFlockerTeam;
		}
		else
		{
			m_CurrentFlockerTeam = m_opponentFlockerTeam;
		}
		m_isPlayersTurn = isPlayerTurn;
		m_PlayerFlockerTeam.transform.GetComponent<Collider>().enabled = !isPlayerTurn;
		m_opponentFlockerTeam.transform.GetComponent<Collider>().enabled = isPlayerTurn;
	}

	private IEnumerator PrepareOpponentTurn(bool firstTurn = false)
	{
		State = GameLoopStates.PreparePlayerTurn;
		SpaceManager.FreeAllReservations();
		m_opponentFlockerTeam.CheckIfAllFlockersExhausted();
		yield return StartCoroutine(m_opponentAI.PrepareTurn());
		yield return new WaitForSeconds(0.2f);
	}

	/// <summary>
	/// The half is the one belonging to the side not acting. A pig defeated during the opponent's
	/// turn respawns on the player's half, and one defeated during the player's turn respawns on
	/// the opponent's half.
	/// </summary>
	public void PigHasBeenDefeated(PigBalancingData balancing, CombatParticipantSharedDataObject participant)
	{
		if (!m_isPlayersTurn)
		{
			m_pigsToSpawnAtPlayersHalf.Add(CreateBalancedDummyPig(balancing, participant, Vector3.zero));
		}
		else
		{
			m_pigsToSpawnAtOpponentsHalf.Add(CreateBalancedDummyPig(balancing, participant, Vector3.zero));
		}
	}

	protected override void UpdateFlockerPassiveSkillTimers()
	{
		base.UpdateFlockerPassiveSkillTimers();
		foreach (FlockerCharacterController flocker in m_opponentFlockerTeam.GetFlockerList())
		{
			flocker.UpdatePassiveSkillTimers(m_CurrentFlockerTeam);
		}
	}

	/// <summary>
	/// Opponent flockers are run one after another with the CombatStart trigger, each after the
	/// previous one finishes and after the base flockers.
	/// </summary>
	protected override IEnumerator TriggerFlockerPassiveSkills(bool firstTurn)
	{
		yield return StartCoroutine(base.TriggerFlockerPassiveSkills(firstTurn));
		foreach (FlockerCharacterController flocker in m_opponentFlockerTeam.GetFlockerList())
		{
			yield return StartCoroutine(flocker.TriggerPassiveSkillsBlocking(BehaviourTriggers.CombatStart, m_CurrentFlockerTeam, new Dictionary<string, object>()));
		}
	}

	/// <summary>
	/// Plays the AI's shot as a drag on the shooting HUD. Random pauses come first, then an aim
	/// sweep that eases from a start vector to a target vector, then the launch with whatever drag
	/// magnitude the HUD ends on.
	/// </summary>
	internal IEnumerator PerformOpponentTurn()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));
		yield return StartCoroutine(m_opponentFlockerTeam.WaitForMotionTweenFinished());
		yield return StartCoroutine(m_opponentFlockerTeam.MoveFlockersToIdlePosition(forced: false));
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.25f, 0.5f));
		yield return StartCoroutine(m_opponentFlockerTeam.WaitForMotionTweenFinished());
		PigCharacterController pigToPush = FindPigToPush();
		Vector3 targetShootVec;
		Vector3 currentShootVec;
		float targetMagnitude;
		// With a pig to push, the aim starts along the line toward the player team and sweeps to
		// the pig. An AOE attacker takes its drag length from the HUD for a point within 2 units
		// of the pig. Other attackers use the distance to the pig with up to 0.5 units of jitter
		// either way.
		if (pigToPush != null)
		{
			targetShootVec = m_opponentFlockerTeam.CurrentCharacter.transform.position - pigToPush.transform.position;
			currentShootVec = m_opponentFlockerTeam.CurrentCharacter.transform.position - m_PlayerFlockerTeam.transform.position;
			if (m_opponentFlockerTeam.CurrentCharacter.AttackBehaviour is AoeAttackBehaviour)
			{
				targetMagnitude = m_shootingHUD.GetDragNeeded(pigToPush.transform.position + HorizontalRandomVector(2f), m_opponentFlockerTeam.CurrentCharacter);
			}
			else
			{
				targetMagnitude = targetShootVec.magnitude + UnityEngine.Random.Range(-0.5f, 0.5f);
			}
			targetShootVec += HorizontalRandomVector(1f);
		}
		else
		{
			targetShootVec = m_opponentFlockerTeam.CurrentCharacter.transform.position - m_PlayerFlockerTeam.transform.position;
			targetShootVec += HorizontalRandomVector(1f);
			targetMagnitude = targetShootVec.magnitude + UnityEngine.Random.Range(-0.5f, 0.5f);
			// With no pig, the sweep starts at right angles to the target, to one side or the
			// other with equal odds, since the cross product with up or down is perpendicular to
			// targetShootVec.
			currentShootVec = Vector3.Cross((UnityEngine.Random.Range(0f, 1f) < 0.5f) ? Vector3.up : (-Vector3.up), targetShootVec);
		}
		Vector3 startVec = currentShootVec;
		m_shootingHUD.DragStart(m_opponentFlockerTeam.CurrentCharacter.transform.position, m_opponentFlockerTeam.CurrentCharacter);
		float animationDuration = UnityEngine.Random.Range(0.5f, 0.9f);
		float animationTime = 0f;
		// animationTime is normalised time from 0 to 1. For example, a 0.5 s duration at 0.1 s
		// frames adds 0.2 per frame and ends after five frames. Clamping to 1 makes the last frame
		// evaluate the curve exactly at its end.
		while (animationTime < 1f)
		{
			animationTime += Time.deltaTime / animationDuration;
			if (animationTime > 1f)
			{
				animationTime = 1f;
			}
			currentShootVec = Vector3.Lerp(startVec, targetShootVec, m_curveManager.GetCurve("ai_aim").Evaluate(animationTime));
			float currentDragMagnitude = Mathf.Lerp(0f, targetMagnitude, m_curveManager.GetCurve("ai_aim").Evaluate(animationTime));
			m_shootingHUD.gameObject.SetActive(value: true);
			// The drag passed to the HUD never falls below the HUD's minimum, even at the start of
			// the sweep where the lerp gives 0.
			m_shootingHUD.Drag(currentShootVec, m_opponentFlockerTeam.CurrentCharacter, Mathf.Max(currentDragMagnitude, m_shootingHUD.m_minDrag));
			yield return null;
		}
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 0.8f));
		OnFlockerLaunched(m_shootingHUD.m_currentDragMagnitude);
		m_opponentFlockerTeam.CurrentCharacter.TurnAvailable = false;
	}

	/// <summary>
	/// Returns null only when no pigs exist. Pigs with positive z, on the opponent's own half, are
	/// preferred, and the whole list is used when none are there.
	/// </summary>
	private PigCharacterController FindPigToPush()
	{
		if (m_pigList.Count < 1)
		{
			return null;
		}
		List<PigCharacterController> pigsOnOpponentsHalf = new List<PigCharacterController>();
		foreach (PigCharacterController pig in m_pigList)
		{
			if (!(pig.transform.position.z <= 0f))
			{
				pigsOnOpponentsHalf.Add(pig);
			}
		}
		return ChoosePigForAttack((pigsOnOpponentsHalf.Count > 0) ? pigsOnOpponentsHalf : m_pigList);
	}

	/// <summary>
	/// The list is never empty here, because FindPigToPush returns early when there are no pigs. A
	/// random ready-to-attack pig wins. Otherwise the choice is made at random among the pigs
	/// within 0.001 of the lowest health.
	/// </summary>
	private PigCharacterController ChoosePigForAttack(List<PigCharacterController> pigs)
	{
		List<PigCharacterController> readyPigs = new List<PigCharacterController>();
		foreach (PigCharacterController pig in pigs)
		{
			if (pig.IsReadyForAttack())
			{
				readyPigs.Add(pig);
			}
		}
		if (readyPigs.Count > 0)
		{
			return readyPigs[UnityEngine.Random.Range(0, readyPigs.Count)];
		}
		List<PigCharacterController> weakestPigs = new List<PigCharacterController>();
		float lowestHealth = float.MaxValue;
		foreach (PigCharacterController pig in pigs)
		{
			if (pig.CurrentHealth < lowestHealth)
			{
				lowestHealth = pig.CurrentHealth;
			}
		}
		foreach (PigCharacterController pig in pigs)
		{
			if (Math.Abs(pig.CurrentHealth - lowestHealth) < 0.001f)
			{
				weakestPigs.Add(pig);
			}
		}
		return weakestPigs[UnityEngine.Random.Range(0, weakestPigs.Count)];
	}

	/// <summary>
	/// Both teams are checked. If both are at zero health, the opponent check runs second, so the
	/// result is a player win and GameEndActions runs.
	/// </summary>
	public override bool CheckForGameEnd()
	{
		if (m_PlayerFlockerTeam.Health <= 0f)
		{
			m_waveEndState = WaveEndState.PlayerFlockersLost;
			m_gameFinished = true;
		}
		if (m_opponentFlockerTeam.Health <= 0f)
		{
			m_waveEndState = WaveEndState.PlayerFlockersWon;
			m_gameFinished = true;
			GameEndActions(m_opponentFlockerTeam.transform, isPvP: true);
		}
		return m_gameFinished;
	}

	/// <summary>
	/// Pigs on the negative-z half face the player team, and all others face the opponent team. The
	/// rotations run in parallel, and one shared wait of turnDuration covers all of them.
	/// </summary>
	private IEnumerator RotatePigsToTargetFlockerTeam()
	{
		float turnDuration = 0.2f;
		foreach (PigCharacterController pig in m_pigList)
		{
			Quaternion lookRotation;
			if (pig.transform.position.z < 0f)
			{
				lookRotation = Quaternion.LookRotation(m_PlayerFlockerTeam.transform.position - pig.transform.position, Vector3.up);
			}
			else
			{
				lookRotation = Quaternion.LookRotation(m_opponentFlockerTeam.transform.position - pig.transform.position, Vector3.up);
			}
			StartCoroutine(pig.RotateToDirection(lookRotation, turnDuration));
		}
		yield return new WaitForSeconds(turnDuration);
	}

	/// <summary>
	/// Respawns every queued pig before its lists are cleared. Each new pig first sits at a height
	/// of 1000, out of view, until a free spot is found on the right half. A pig with no room is
	/// destroyed.
	/// </summary>
	private IEnumerator RespawnDefeatedPigs()
	{
		yield return new WaitForSeconds(0.2f);
		if (m_pigSpawnHandler == null)
		{
			m_pigSpawnHandler = base.gameObject.AddComponent<PigSpawnHandler>();
		}
		List<CombatParticipantSharedDataObject> pigsToSpawn = new List<CombatParticipantSharedDataObject>();
		pigsToSpawn.AddRange(m_pigsToSpawnAtPlayersHalf);
		pigsToSpawn.AddRange(m_pigsToSpawnAtOpponentsHalf);
		List<PigCharacterController> spawnedPigs = new List<PigCharacterController>();
		List<string> keys = new List<string>();
		foreach (CombatParticipantSharedDataObject participantDataObject in pigsToSpawn)
		{
			PigCharacterController pig = CombatPigFactory.CreatePig(participantDataObject, m_persistentCombatContainer.ForcedTeamPower, m_persistentCombatContainer.CombatStartSharedDataObject.DifficultyLevel);
			if (pig == null)
			{
				continue;
			}
			pig.transform.position = new Vector3(0f, 1000f, 0f);
			spawnedPigs.Add(pig);
			float radius = pig.GetCapsuleCollider().radius;
			// A pig from the player-half list goes to the back (negative z) and any other pig goes
			// to the front.
			Vector3 battlefieldHalf = (!m_pigsToSpawnAtPlayersHalf.Contains(participantDataObject)) ? Vector3.forward : Vector3.back;
			// The box is centred on the chosen half, pulled inward by the player space and the pig
			// radius. Its half-extents keep the pig clear of the border and of the team area, so
			// the whole capsule stays inside the field.
			if (!GetUnoccupiedPositionWithinBox(battlefieldHalf * (10f - RequiredPlayerSpace - radius), new Vector2(10f - RequiredBorderSpace - radius, 10f - RequiredPlayerSpace - radius), radius, out var spawnPosition))
			{
				UnityEngine.Object.Destroy(pig.gameObject);
				continue;
			}
			pig.transform.SetParent(m_pigRoot);
			AddPig(pig);
			keys.Add(Guid.NewGuid().ToString());
			// Reserving each spot with a unique key stops later pigs in the same batch from being
			// placed on top of it. The keys are freed only after the spawn motion has played.
			SpaceManager.Reserve(keys[keys.Count - 1], spawnPosition, radius);
			StartCoroutine(m_pigSpawnHandler.PlayAnimation(pig.gameObject, pig, spawnPosition, (m_pigSpawnVFX != null) ? m_pigSpawnVFX.name : string.Empty));
		}
		// Every spawn animation was started without waiting, so one wait of the motion duration
		// covers them all.
		yield return new WaitForSeconds(m_pigSpawnHandler.m_MotionDuration);
		foreach (PigCharacterController spawnedPig in spawnedPigs)
		{
			spawnedPig.TriggerPassiveSkills(BehaviourTriggers.CombatStart, null, new Dictionary<string, object>());
		}
		foreach (string key in keys)
		{
			SpaceManager.Free(key);
		}
		keys.Clear();
		m_pigsToSpawnAtPlayersHalf.Clear();
		m_pigsToSpawnAtOpponentsHalf.Clear();
	}

	/// <summary>
	/// Zero or negative damage is ignored, and isOpponent picks which team takes the hit.
	/// </summary>
	public void HitPvPTeam(bool isOpponent, float damage, bool lastAttack = false, Vector3 impactPosition = default(Vector3))
	{
		if (damage > 0f)
		{
			if (isOpponent)
			{
				m_opponentFlockerTeam.Hit(damage, lastAttack, impactPosition);
			}
			else
			{
				m_PlayerFlockerTeam.Hit(damage, lastAttack, impactPosition);
			}
		}
	}

	/// <summary>
	/// Only the team not currently acting can be returned, and only when its centre is within
	/// distance of the point. Otherwise the result is null.
	/// </summary>
	public FlockerTeam GetPvPTeamWithinRange(Vector3 point, float distance)
	{
		if (!m_isPlayersTurn && (m_PlayerFlockerTeam.transform.position - point).magnitude <= distance)
		{
			return m_PlayerFlockerTeam;
		}
		if (m_isPlayersTurn && (m_opponentFlockerTeam.transform.position - point).magnitude <= distance)
		{
			return m_opponentFlockerTeam;
		}
		return null;
	}

	/// <summary>
	/// Ready pigs get a fresh turn counter, and every pig refreshes its projectile gear and its arm
	/// stance.
	/// </summary>
	protected override IEnumerator UpdatePigs()
	{
		foreach (PigCharacterController pig in m_pigList)
		{
			if (pig != null && pig.IsReadyForAttack())
			{
				pig.ReInitalizeTurnCounter();
				pig.ShowTurnCounter(hideAutomatically: true);
			}
			if (pig != null)
			{
				UpdateProjectileGear(pig);
				if (pig.ArmStanceHandler != null && pig.ArmStanceHandler.DeactivateDuringAttack)
				{
					pig.ArmStanceHandler.SetBool(value: true);
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Health bars are refreshed before the end check, so the final pig damage is shown even when
	/// the game ends.
	/// </summary>
	protected override IEnumerator PigTurnEvaluation()
	{
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().m_playerHealthBar.UpdateHealth();
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().m_opponentHealthBar.UpdateHealth();
		if (CheckForGameEnd())
		{
			yield break;
		}
		yield return null;
	}

	/// <summary>
	/// The participant is recorded only once and only when defeated. It is skipped if the attacker
	/// is on the opponent team, or if the attacker is not a flocker and it is the opponent's turn.
	/// </summary>
	public override void AddDefeatedParticipant(CombatParticipantSharedDataObject participant, BaseCharacterController attacker)
	{
		if (participant != null && participant.Defeated && !m_persistentCombatContainer.CombatStartSharedDataObject.DefeatedParticipants.Contains(participant))
		{
			FlockerCharacterController flockerCharacterController = attacker as FlockerCharacterController;
			if (!(flockerCharacterController == null) || IsPlayerTurn)
			{
				FlockerTeam teamForFlocker = GetTeamForFlocker(flockerCharacterController);
				if (!(teamForFlocker != null) || !teamForFlocker.m_IsOpponent)
				{
					m_persistentCombatContainer.CombatStartSharedDataObject.DefeatedParticipants.Add(participant);
				}
			}
		}
	}

	/// <summary>
	/// The offset is flat on the ground plane, with x and z each drawn from -v to v.
	/// </summary>
	private Vector3 HorizontalRandomVector(float v)
	{
		return new Vector3(UnityEngine.Random.Range(0f - v, v), 0f, UnityEngine.Random.Range(0f - v, v));
	}

	public FlockerTeam GetOpponentFlockerTeam()
	{
		return m_opponentFlockerTeam;
	}

	/// <summary>
	/// The opponent team is checked first, and a flocker on neither team gives null.
	/// </summary>
	public override FlockerTeam GetTeamForFlocker(FlockerCharacterController flocker)
	{
		FlockerTeam result = null;
		if (m_opponentFlockerTeam.GetFlockerList().Contains(flocker))
		{
			result = m_opponentFlockerTeam;
		}
		else if (m_PlayerFlockerTeam.GetFlockerList().Contains(flocker))
		{
			result = m_PlayerFlockerTeam;
		}
		return result;
	}

	/// <summary>
	/// The key piece is parented to this object at zero offset. Its Animator is kept only when the
	/// asset loads, and it stays null otherwise.
	/// </summary>
	private void SetupKeyPiece()
	{
		GameObject original = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("DungeonKeyPiece") as GameObject;
		if (!(original == null))
		{
			original = UnityEngine.Object.Instantiate(original);
			original.transform.SetParent(base.transform);
			original.transform.localScale = Vector3.one;
			original.transform.localPosition = Vector3.zero;
			original.transform.localRotation = Quaternion.identity;
			m_dungeonKeyPieceAnimator = original.GetComponent<Animator>();
		}
	}

	/// <summary>
	/// After setting the trigger, the coroutine waits until the animator leaves the "Hidden" state
	/// and then until it returns to it. In this way the caller waits for the whole animation.
	/// </summary>
	private IEnumerator AnimateKeyPiece(string trigger)
	{
		if (!(m_dungeonKeyPieceAnimator == null))
		{
			m_dungeonKeyPieceAnimator.SetTrigger(trigger);
			int layer = m_dungeonKeyPieceAnimator.GetLayerIndex("Base Layer");
			yield return new WaitUntil(() => !m_dungeonKeyPieceAnimator.GetCurrentAnimatorStateInfo(layer).IsName("Hidden"));
			yield return new WaitUntil(() => m_dungeonKeyPieceAnimator.GetCurrentAnimatorStateInfo(layer).IsName("Hidden"));
		}
	}
}
