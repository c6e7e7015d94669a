/*
 * Runs one pig in combat: it takes incoming hits, applies damage and health, plays knockback, and
 * drives defeat through to destruction. SetModel must run first, because it stores the
 * PigCombatant that nearly every property reads, builds the attack and movement behaviours from
 * balancing data, and sets starting health. SetAssets then connects the visual asset, health bar,
 * slow-motion estimator and arm stance handler. A hit flows through GetHit, then ExecuteHit, then
 * DefeatPig, then DyingFallAfterMovement, then DyingFall, and finally DestroyPig on the core
 * gameplay object. Knockback state lives in the base class's m_knockback flags, which KnockBack,
 * KnockBackCoroutine and AdjustKnockBackCoroutine share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Combat;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

/// <summary>
/// Handles state transitions of a pig.
/// </summary>
[SelectionBase]
public class PigCharacterController : BaseCharacterController, IPushable
{
	#region Fields

	/// <summary>
	/// Handle of the running CorrectPositionRoutine, or null when none runs. CorrectPosition
	/// replaces it, and DyingFall stops it.
	/// </summary>
	protected Coroutine m_positionCorrectionCoroutine;

	/// <summary>
	/// Set once by DefeatPig or LeaveBattle and never cleared here. It keeps DefeatPig from
	/// starting a second death sequence.
	/// </summary>
	protected bool m_defeated = false;

	/// <summary>
	/// Always within 0..ModifiedHealth, because it is written only through the clamping
	/// CurrentHealth setter.
	/// </summary>
	private float m_currentHealth;

	[SerializeField]
	private AssetControllerAnchor m_deathVFXAnchor = AssetControllerAnchor.AnchorCenter;

	/// <summary>
	/// Set in SetAssets only when a health bar object is passed, so every use checks it first.
	/// </summary>
	private PigHealthBarDisplay m_healthBar;
	private GameObject m_defeatMarker;
	private GameObject m_damagePopup;
	private GameObject m_backAttackPopup;
	/// <summary>
	/// The slow-motion estimator's collider, disabled in SetAssets and switched by
	/// ActivateSlowMoEstimation. It stays null when the asset has no estimator.
	/// </summary>
	private Collider m_SlowMotionEstimator;

	/// <summary>
	/// Key to a function that returns a fractional damage change for a given attacker.
	/// GetDamageIntakeModifier sums all of them, and each key is unique.
	/// </summary>
	protected Dictionary<string, Func<BaseCharacterController, float>> m_damageIntakeModifierFunctions = new Dictionary<string, Func<BaseCharacterController, float>>();
	/// <summary>
	/// Impact effects share keys with m_damageIntakeModifierFunctions, and
	/// PlayDamageIntakeImpactEffects looks each key up there.
	/// </summary>
	protected Dictionary<string, Action<BaseCharacterController, BaseCharacterController>> m_damageIntakeImpactEffects = new Dictionary<string, Action<BaseCharacterController, BaseCharacterController>>();

	[SerializeField]
	private GameObject m_pigCollisionSFX;

	[SerializeField]
	private List<GameObject> m_deathVFX;

	#endregion

	/// <summary>
	/// Raised with the clamped value on every CurrentHealth assignment, even when the value has not
	/// changed.
	/// </summary>
	public event Action<float> HealthChanged;

	#region Properties

	/// <summary>
	/// Set by SetModel. Until then, every property that reads it throws on null.
	/// </summary>
	public PigCombatantData PigCombatant { get; set; }

	public override ICombatantData Combatant
	{
		get { return PigCombatant; }
	}

	public override int Level
	{
		get { return PigCombatant.Level; }
	}

	/// <summary>
	/// Casts DataObject to PigGameData, so a different data object type makes this a null
	/// dereference.
	/// </summary>
	public CombatParticipantSharedDataObject CombatParticipantData
	{
		get { return (PigCombatant.DataObject as PigGameData).Data; }
	}

	public override CombatSkillBalancingData SkillBalancingData
	{
		get { return PigCombatant.SkillBalancing; }
	}

	public List<CombatSkillBalancingData> SpecialSkillBalancingDatas
	{
		get { return PigCombatant.SpecialSkillBalancingDatas; }
	}

	public override Vector3 MoveSpeed
	{
		get { return MovementBehaviour.ActiveSpeed; }
		// Speed is accepted only while the pig has health left, or when its attack behaviour is a
		// PigShooterAttackBehaviour. Otherwise the pig is forced to a stop, so a knocked-out pig
		// cannot be moved through this setter.
		set
		{
			if (CurrentHealth > 0 || AttackBehaviour is PigShooterAttackBehaviour)
			{
				MovementBehaviour.ActiveSpeed = value;
				m_moveSpeed = value;
			}
			else
			{
				MovementBehaviour.ActiveSpeed = Vector3.zero;
				m_moveSpeed = Vector3.zero;
			}
		}
	}

	public float CurrentHealth
	{
		get { return m_currentHealth; }
		// With ModifiedHealth 100, assigning 130 stores 100 and assigning -5 stores 0. Listeners
		// such as UpdateHealthReactionStrategies then see the clamped value.
		set
		{
			m_currentHealth = Mathf.Clamp(value, 0, ModifiedHealth);

			if (HealthChanged != null)
			{
				HealthChanged(m_currentHealth);
			}
		}
	}

	public float SlowMotionEstimatorRadius { get; set; }

	public PigArmStanceHandler ArmStanceHandler { get; private set; }

	#endregion

	public override void Awake()
	{
		base.Awake();

		// Runs in Awake, before SetModel, which adds the InitialTurnCounterDelta on top later.
		ReInitalizeTurnCounter();

		InstantiatePersistentFX();
	}

	public override float ModifiedDamage
	{
		// Additive damage factors scale the base damage. For example, Damage 40 with a summed
		// factor of 0.25 gives 40 × 1.25 = 50.
		get
		{
			return PigCombatant.Damage * (1.0f + PigCombatant.SummedAdditiveDamageModifierFactor);
		}
	}

	public override float ModifiedHealth
	{
		get
		{
			return PigCombatant.Health;
		}
	}

	public PigGameData GetModel()
	{
		return PigCombatant.DataObject as PigGameData;
	}

	public PigBalancingData GetBalancing()
	{
		return PigCombatant.BalancingData;
	}

	public override bool IsDefeated
	{
		get
		{
			return m_defeated;
		}
	}

	protected override List<ReactionStrategy> ReactionStrategies
	{
		// Null when the pig has no balancing data, which the base class receives as its reaction
		// strategy list.
		get
		{
			return (PigCombatant.BalancingData != null ? PigCombatant.BalancingData.ReactionStrategies : null);
		}
	}

	public bool RotateOnThreat { get; set; }

	public override bool IsPerkApplicationAllowed(PerkApplicationType perkApplicationType)
	{
		// Only perks that apply to all pigs affect this controller. Flocker-wide perks and every
		// other type are refused.
		switch (perkApplicationType)
		{
		case PerkApplicationType.AllFlockers:
			return false;
		case PerkApplicationType.AllPigs:
			return true;
		default:
			return false;
		}
	}

	public override bool UseThreatAnimation
	{
		// The threat animation is used unless an arm stance handler exists and asks to ignore it.
		get { return ArmStanceHandler == null || !ArmStanceHandler.IgnoreThreatAnimation; }
	}

	#region Public methods

	public void SetModel(PigCombatantData pig)
	{
		// SkillOriginator points at this pig, so its own skills report it as their source.
		PigCombatant = pig;
		SkillOriginator = this;

		DisableTurnCounterVisualization = false;

		// Health is filled before HealthChanged gets UpdateHealthReactionStrategies below, so this
		// first assignment triggers no reaction strategies.
		CurrentHealth = ModifiedHealth;
		PushModifier = PigCombatant.BalancingData.PushModifier;

		VFXTriggerGroup = new VisualEffectTriggerGroup();

		// attackbehaviour
		if (PigCombatant.SkillBalancing != null)
		{
			// The behaviour type is resolved by name from balancing data, case-insensitively.
			// Type.GetType with throwOnError set to true throws if no type named
			// "PELVAVIO.Combat.CharacterBehaviour.<TargetingBehaviour>Behaviour" exists.
			AttackBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + PigCombatant.SkillBalancing.TargetingBehaviour + "Behaviour", true, true)) as ICombatBehaviour;
			// When balancing has no skill, the fallback PigAttackBehaviour is built from a default
			// PigCombatSkillBalancingData.
			AttackBehaviour.Init(this, PigCombatant.SkillBalancing);
		}
		else
		{
			AttackBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour.PigAttackBehaviour", true, true)) as ICombatBehaviour;
			AttackBehaviour.Init(this, new PigCombatSkillBalancingData());
		}

		// special skills
		PassiveCombatBehaviours = new Dictionary<string, TimedPassiveSkill>();
		// Each special skill is registered as a permanent passive, with a fresh GUID string per
		// call.
		foreach (var skill in PigCombatant.SpecialSkillBalancingDatas)
		{
			AddPermanentPassiveSkill(skill.NameId, this, false, Guid.NewGuid().ToString());
		}

		// movement behaviour
		var movementBehaviourBalancing = PigCombatant.SkillBalancing != null ? DIContainerBalancing.MovementBehaviourBalancingDataProvider.GetBalancingData(PigCombatant.SkillBalancing.MovementBehaviour) : null;
		if (movementBehaviourBalancing != null)
		{
			MovementBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + movementBehaviourBalancing.BehaviourTemplate + "Behaviour", true, true)) as BaseMovementBehaviour;
			MovementBehaviour.Init(this, movementBehaviourBalancing);
		}
		else
		{
			MovementBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour.PigMovementBehaviour", true, true)) as BaseMovementBehaviour;
			MovementBehaviour.Init(this, new MovementBehaviourBalancingData());
		}

		// Copies every balancing tag onto the TagHandler. This requires that component on the same
		// GameObject.
		TagHandler tagHandler = GetComponent<TagHandler>();
		foreach (string tag in pig.BalancingData.Tags)
		{
			tagHandler.AddTag(tag);
		}

		RotateOnThreat = true;
		CanBeKnockedBack = true;

		HealthChanged += UpdateHealthReactionStrategies;

		// add first turn threat level adjustment
		Combatant.TurnCounter += GetBalancing().InitialTurnCounterDelta;
		TurnCounter += GetBalancing().InitialTurnCounterDelta;

		// In PvP the lasting skill-effect VFX reference is cleared.
		CoreGamePlayPvP coreGameplayPvP = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>();
		if (coreGameplayPvP != null)
		{
			m_skillEffectLastingVFX = null;
		}
	}

	/// <summary>
	/// Opens the pig details UI state and fills it with this pig's combat data.
	/// </summary>
	public override void Clicked()
	{
		//menu show Dialog
		Chimera.UI.UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();

		PigDetailsUI pigDetailsUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PigDetailsUI>();

		uiRoot.AddUiState("PigDetails");
		pigDetailsUI.SetCombatData(this);
		pigDetailsUI.SetSubstate("Default");
	}

	/// <summary>
	/// Needs SetModel to have run first, since it reads PigCombatant and uses CurrentHealth to
	/// start the health bar.
	/// </summary>
	public virtual void SetAssets(GameObject asset, GameObject attackTimer, GameObject healthBar)
	{
		SetAsset(asset, attackTimer);
		m_assetController.SetModel(PigCombatant.DataObject as PigGameData, this);

		if (healthBar)
		{
			m_healthBar = healthBar.GetComponent<PigHealthBarDisplay>();
			CombatUI combatUi = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
			if (combatUi != null)
			{
				combatUi.AddPigHealthBar(m_healthBar, m_assetController.transform);
			}
			m_healthBar.Init(CurrentHealth);
		}

		// remove slow-mo estimator if there is one and store the radius
		SlowMotionEstimator slowMotionEstimator = GetComponentInChildren<SlowMotionEstimator>();
		if (slowMotionEstimator)
		{
			m_SlowMotionEstimator = slowMotionEstimator.GetComponent<Collider>();
			m_SlowMotionEstimator.enabled = false;

			if (m_SlowMotionEstimator is SphereCollider)
			{
				SlowMotionEstimatorRadius = (m_SlowMotionEstimator as SphereCollider).radius;
			}
			else if (m_SlowMotionEstimator is CapsuleCollider)
			{
				SlowMotionEstimatorRadius = (m_SlowMotionEstimator as CapsuleCollider).radius;
			}
			else
			{
				// For any other collider shape, the half-diagonal of its bounding box stands in
				// for the radius.
				SlowMotionEstimatorRadius = m_SlowMotionEstimator.bounds.extents.magnitude;
			}
		}
		ArmStanceHandler = m_assetController.GetComponent<PigArmStanceHandler>();
		if (ArmStanceHandler != null)
		{
			ArmStanceHandler.SetAnimator(m_assetController.m_Animator);
			ArmStanceHandler.SetBool(true);
		}

		DamageReduction = 1.0f;
		// The turn timer shows the counter, which already includes the initial delta from
		// SetModel.
		m_Init = true;

		m_turnTimer.SetTurnCounter(TurnCounter, false);
	}

	public override IEnumerator Attack(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters = null)
	{
		// Realtime behaviours are stopped and waited on before the attack, then restarted
		// afterwards only if the pig survived.
		yield return StartCoroutine(StopAllRealtimeBehavioursBlocking(false, false));

		AudioManager audioManager = DIContainer.GetAudioManager();
		if (audioManager)
		{
			// The size enum name loses a trailing "Pig". For example, MediumPig becomes Medium and
			// plays "Pig_Medium_Attack".
			string size = PigCombatant.BalancingData.SizeType.ToString();
			if (size.EndsWith("Pig"))
			{
				size = size.Substring(0, size.Length - 3);
			}
			audioManager.PlayFromAsset("Pig_" + size + "_Attack", gameObject);
		}

		MovementBehaviour.ActiveSpeed = Vector3.zero;

		yield return StartCoroutine(base.Attack(speed, lastAttackInTurn, parameters));

		// The base attack coroutine can finish before the attack behaviour does, so this polls
		// once per frame until it reports finished.
		while (!AttackBehaviour.IsAttackFinished())
		{
			yield return null;
		}

		if (!IsDefeated)
		{
			StartAllRealtimeBehaviours();

			CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
			// The AttackFinished passives get the current flocker team when a core exists, and
			// null otherwise.
			yield return StartCoroutine(TriggerPassiveSkillsBlocking(BehaviourTriggers.AttackFinished, core != null ? core.m_CurrentFlockerTeam : null, new Dictionary<string, object>()));
		}
	}

	/// <summary>
	/// Only records the knockback parameters and stops realtime behaviours. The flight itself is
	/// KnockBackCoroutine's job. A second call is ignored while m_knockbackInvoked is set.
	/// </summary>
	public void KnockBack(Vector3 speed, bool backAttack, bool vertical = true, bool forced = false)
	{
		if (!CanBeKnockedBack || m_knockbackInvoked)
		{
			return;
		}

		m_knockbackInvoked = true;
		m_knockbackSpeed = speed;
		m_knockbackCritical = backAttack;
		m_knockbackVertical = vertical;
		m_knockbackForced = forced;

		SetImpactDirection(speed);

		if (!m_knockbackAdjustable)
		{
			m_knockbackAdjustable = false;
			DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("MaxPushSpeed", out m_maxPush);
			DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("KnockbackMaxPushFactor", out m_knockbackMaxPushFactor);
		}

		StopAllRealtimeBehaviours(true, true, false);
	}

	public override IEnumerator KnockBackCoroutine(Vector3 speed)
	{
		// Skips when a knockback is already playing, when the pig cannot move, or when it has no
		// health left and the knockback was not forced.
		if (m_knockbackRunning || !IsMoveable || (CurrentHealth <= 0 && !m_knockbackForced))
		{
			yield break;
		}

		m_knockbackRunning = true;

		// The capsule height is raised for the flight and restored from oldHeight after it. Any
		// early exit after this point would leave it at 10.
		float oldHeight = GetCapsuleCollider().height;
		GetCapsuleCollider().height = 10.0f;

		SetImpactDirection(speed);
		if (ArmStanceHandler != null && ArmStanceHandler.DeactivateDuringHit)
		{
			ArmStanceHandler.SetBool(false);
		}

		// need to flag the get hit animation before the first update so that it starts immeditaly
		// and not only after the pigs flight is already mostly done
		if (!SkipGetHitAnimation)
		{
			if (!HasPassiveSkillParameter(m_knockbackCritical ? "IgnoreGetHitAnimCritical" : "IgnoreGetHitAnim", null))
			{
				m_assetController.SetGetHit(true);
			}
		}

		// calculate hit animation transition
		float pushFactor = Mathf.Min(1.0f, speed.magnitude / (m_maxPush * m_knockbackMaxPushFactor));
		float duration = MovementBehaviour.MaxPushFlightDuration * pushFactor;

		if (m_motionTween != null && m_knockbackVertical)
		{
			// The tween's settings are saved here and loaded back after the flight, so this
			// temporary setup does not leak into later tweens.
			MotionTweenSettings settings = m_motionTween.GetSettings();
			m_motionTween.m_IgnoreNonYTranslations = true;
			m_motionTween.m_StartTransform = null;
			m_motionTween.m_EndTransform = null;
			m_motionTween.m_StartOffset = Vector3.zero;
			m_motionTween.m_EndY = 0.0f;
			m_motionTween.m_AdjustToEndYPosition = true;
			m_motionTween.m_CurveHeight = ((MovementBehaviour.PushHeightMax - MovementBehaviour.PushHeightMin) * pushFactor) + MovementBehaviour.PushHeightMin;
			if (!string.IsNullOrEmpty(MovementBehaviour.PushFlightCurve))
			{
				AnimationCurve curve = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetCurve(MovementBehaviour.PushFlightCurve);
				// The curve is rebuilt from its keys, so the tween gets its own curve object
				// rather than sharing the core's.
				m_motionTween.m_HeightMotionCurve = new AnimationCurve(curve.keys);
			}
			m_motionTween.m_DurationInSeconds = duration;
			m_motionTween.m_Timing = CHMotionTween.TimingTypes.Duration;
			m_motionTween.Play();
			yield return new WaitWhile(() => m_motionTween.IsPlaying);
			m_motionTween.LoadSettings(settings);
		}
		else
		{
			// Without a vertical tween it waits one frame, so the animator picks up the get-hit
			// flag before it is cleared below.
			yield return null;
			m_assetController.UpdateAnimator();
		}

		// turn off get hit anim in next update
		if (!SkipGetHitAnimation)
		{
			if (!HasPassiveSkillParameter(m_knockbackCritical ? "IgnoreGetHitAnimCritical" : "IgnoreGetHitAnim", null))
			{
				m_assetController.SetGetHit(false);
				m_assetController.UpdateAnimator();
			}
		}

		// On a heavy hit, the hit forces snap to a single axis and are locked until the knockback
		// ends.
		if (m_assetController.IsHeavyHit())
		{
			ApplyHitForces();
			m_assetController.HitForceLock = true;
		}

		// reset pig back to vertical center
		m_asset.transform.localPosition = Vector3.zero;
		GetCapsuleCollider().height = oldHeight;

		// AdjustKnockBackCoroutine has an effect only inside this window, while the movement
		// behaviour's push is still running.
		m_knockbackAdjustable = true;
		yield return new WaitWhile(() => MovementBehaviour.IsPushRunning);
		m_knockbackAdjustable = false;

		if (ArmStanceHandler != null && ArmStanceHandler.DeactivateDuringHit)
		{
			ArmStanceHandler.SetBool(true);
		}

		// reset get hit
		m_assetController.SetHitIsHeavy(false);
		m_assetController.HitForceLock = false;
		m_knockbackRunning = false;
	}

	/// <summary>
	/// Re-aims an ongoing knockback when a new impact arrives during the push window. A heavy hit
	/// keeps its locked direction.
	/// </summary>
	public IEnumerator AdjustKnockBackCoroutine(Vector3 speed)
	{
		if (!m_knockbackAdjustable)
		{
			yield break;
		}

		if (!m_assetController.IsHeavyHit())
		{
			SetImpactDirection(speed);
			if (!SkipGetHitAnimation)
			{
				if (!HasPassiveSkillParameter(m_knockbackCritical ? "IgnoreGetHitAnimCritical" : "IgnoreGetHitAnim", null))
				{
					m_assetController.SetGetHit(true);

					// The get-hit flag stays set for exactly one frame, so the animator sees the
					// trigger before it is cleared.
					yield return null;

					m_assetController.SetGetHit(false);
					m_assetController.UpdateAnimator();
				}
			}
		}
	}

	/// <summary>
	/// Snaps the animator hit forces onto the stronger axis as ±1 and zeroes the other. For
	/// example, horizontal -0.7 and vertical 0.3 give horizontal -1 and vertical 0. Equal
	/// magnitudes choose vertical, and a zero value on the chosen axis becomes -1.
	/// </summary>
	private void ApplyHitForces()
	{
		float horizontalForce = m_assetController.GetHitForce(HitForceDirectionType.Horizontal);
		float verticalForce = m_assetController.GetHitForce(HitForceDirectionType.Vertical);

		float absHorizontal = Mathf.Abs(horizontalForce);
		float absVertical = Mathf.Abs(verticalForce);

		if (absHorizontal > absVertical)
		{
			m_assetController.SetHitForce(HitForceDirectionType.Vertical, 0.0f);
			if (horizontalForce > 0f)
			{
				m_assetController.SetHitForce(HitForceDirectionType.Horizontal, 1.0f);
			}
			else
			{
				m_assetController.SetHitForce(HitForceDirectionType.Horizontal, -1.0f);
			}
		}
		else
		{
			m_assetController.SetHitForce(HitForceDirectionType.Horizontal, 0.0f);
			if (verticalForce > 0f)
			{
				m_assetController.SetHitForce(HitForceDirectionType.Vertical, 1.0f);
			}
			else
			{
				m_assetController.SetHitForce(HitForceDirectionType.Vertical, -1.0f);
			}
		}
	}

	/// <summary>
	/// Converts the world speed into the pig's local space. Each axis is scaled by 1/100 and then
	/// by 2, with the forward axis inverted. For example, local x 50 gives horizontal 1.0, and
	/// local z 50 gives vertical -1.0.
	/// </summary>
	public void SetImpactDirection(Vector3 speed)
	{
		Vector3 localSpeed = transform.InverseTransformDirection(speed);
		float horizontal = localSpeed.x / 100.0f;
		float vertical = localSpeed.z / 100.0f;
		Animator animator = m_asset.GetComponent<Animator>();

		// A knocked-out or tumbling pig gets the snapped ±1 forces instead of the proportional
		// ones.
		if (CurrentHealth <= 0f || m_assetController.IsTumbling())
		{
			ApplyHitForces();
		}
		else
		{
			m_assetController.SetHitForce(HitForceDirectionType.Horizontal, horizontal * 2.0f);
			m_assetController.SetHitForce(HitForceDirectionType.Vertical, vertical * -2.0f);
		}
	}

	public override void GetHit(BaseCharacterController attacker, float damage, Vector3 hitPoint, bool ignoreDirection = false, bool isCritical = false, bool addCombo = true)
	{
		// With ignoreDirection the hit counts as direction None, which also skips the front and
		// back impact passives.
		AttackDirectionType direction = ignoreDirection ? AttackDirectionType.None : GetIncomingAttackDirection(hitPoint);

		// For example, damage 100 with CriticalDamageFactor 1.5 gives 150. An intake modifier of
		// 0.2 adds 30 for 180 before the received-damage estimate. The modifier floor of -1 keeps
		// this from going below zero.
		float skillDamageModifier = isCritical ? damage * attacker.CriticalDamageFactor : damage;
		skillDamageModifier += skillDamageModifier * GetDamageIntakeModifier(attacker);

		damage = GetEstimatedReceivedDamage(skillDamageModifier, attacker, isCritical, direction);

		// spawn incoming rumble on pig
		TriggerPassiveSkillVFX(VFXTrigger.Impact, (skill) =>
		{
			return skill.HasDefenseModifyingEffects(attacker, isCritical, direction);
		});

		if (isCritical)
		{
			m_assetController.SetHitIsHeavy(true);
		}

		// trigger pig impact skill
		TriggerPassiveSkillsForImpact(direction, attacker);

		// Get-hit passives, popups, VFX, impact effects and behaviour stops all run only when the
		// estimated damage is positive. The base hit, ExecuteHit and the collision sound run for
		// every hit.
		if (damage > 0)
		{
			// trigger pig impact skill
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("attacker", attacker);
			TriggerPassiveSkills(isCritical ? BehaviourTriggers.GetCriticalHit : BehaviourTriggers.GetHit, MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_CurrentFlockerTeam, parameters);

			// spawn damage
			SpawnDamagePopup(isCritical ? "DamagePopup_BackAttack" : "DamagePopup_Normal", damage, transform.position - hitPoint);

			// spawn vfx
			TriggerVisualHitEffect(hitPoint, isCritical);

			// play custom impact fx
			PlayDamageIntakeImpactEffects(attacker);

			// aggro and slow down all flockers
			StopAllRealtimeBehaviours(true, true, false);
		}

		// The base call always gets isCritical false and addCombo true. The real critical and
		// combo flags go to ExecuteHit, which applies the damage.
		base.GetHit(attacker, damage, hitPoint, ignoreDirection, false, true);
		ExecuteHit(attacker, damage, isCritical, addCombo);

		HandlePigCollisionSound();

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().EnemyWasHit(isCritical);
	}

	private void TriggerPassiveSkillsForImpact(AttackDirectionType direction, BaseCharacterController attacker)
	{
		if (direction == AttackDirectionType.None) return;

		// Front maps to GetFrontImpact and Back to GetBackImpact. Any other non-None direction
		// keeps the front trigger.
		BehaviourTriggers trigger = BehaviourTriggers.GetFrontImpact;

		switch (direction)
		{
		case AttackDirectionType.Front:
			trigger = BehaviourTriggers.GetFrontImpact;
			break;
		case AttackDirectionType.Back:
			trigger = BehaviourTriggers.GetBackImpact;
			break;
		}

		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("attacker", attacker);
		TriggerPassiveSkills(trigger, MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_CurrentFlockerTeam, parameters);
	}

	private void HandlePigCollisionSound()
	{
		string soundname = "Pig_";
		switch (PigCombatant.BalancingData.SizeType)
		{
		case CharacterSizeType.SmallPig:
			soundname += "Small_GetHit";
			break;

		case CharacterSizeType.MediumPig:
			soundname += "Medium_GetHit";
			break;

		case CharacterSizeType.LargePig:
			soundname += "Large_GetHit";
			break;

		case CharacterSizeType.HugePig:
			soundname += "Huge_GetHit";
			break;
		default:

			// An unhandled size only logs an error here. The play call below still runs with the
			// name built so far.
			DebugLog.Error(GetType(), "Unhandled pig size. Cannot find sound.");
			break;
		}
		DIContainer.GetAudioManager().PlayFromAsset(soundname, gameObject);
	}

	/// <summary>
	/// Normalises the hit direction by its larger axis. For example, (-1, 0, 10) gives horizontal
	/// -0.1 and vertical 1. The horizontal value is then pushed to at least ±0.25, so -0.1 becomes
	/// -0.25, and an exact 0 becomes -0.25 or 0.25 at random.
	/// </summary>
	private void SpawnDamagePopup(string prefab, float damage, Vector3 hitDirection)
	{
		float horizontalVector = hitDirection.x;
		float verticalVector = hitDirection.z;
		float maxVector = Mathf.Max(Mathf.Abs(horizontalVector), Mathf.Abs(verticalVector));

		horizontalVector /= maxVector;
		verticalVector /= maxVector;

		if (horizontalVector == 0)
		{
			horizontalVector = UnityEngine.Random.Range(0f, 1f) > 0.5f ? -0.25f : 0.25f;
		}
		else if (horizontalVector < 0 && horizontalVector > -0.25f)
		{
			horizontalVector = -0.25f;
		}
		else if (horizontalVector > 0 && horizontalVector < 0.25f)
		{
			horizontalVector = 0.25f;
		}

		GameObject damagePopup = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(prefab) as GameObject;
		damagePopup = Instantiate(damagePopup) as GameObject;
		TMPro.TextMeshProUGUI text = damagePopup.GetComponentInChildren<TMPro.TextMeshProUGUI>();
		// The damage number is formatted by the shared battle-stats number format.
		text.text = DIContainer.NumberFormatProvider.GetBattleStatsFormat(damage);

		Animator animator = damagePopup.GetComponent<Animator>();
		animator.SetFloat("VerticalDirection", verticalVector);
		animator.SetFloat("HorizontalDirection", horizontalVector);

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().AddDamagePopup(damagePopup, m_assetController.m_AnchorCenter);
	}

	/// <summary>
	/// Can run only once. Later calls return at once because m_defeated is already set.
	/// </summary>
	public virtual void DefeatPig(BaseCharacterController attacker)
	{
		if (m_defeated)
		{
			return;
		}
		m_defeated = true;
		StopAllRealtimeBehaviours(false, true, true);
		StartCoroutine(DyingFallAfterMovement(attacker));
	}

	protected IEnumerator DyingFallAfterMovement(BaseCharacterController attacker)
	{
		// wait until pig is no longer moving (no matter which impulse is still applied!)
		while (CurrentSpeed.sqrMagnitude > 0.000001f || !AttackBehaviour.IsAttackFinished() || IsPassiveSkillExecuting())
		{
			yield return null;
		}

		// The participant is marked defeated and reported to the core before the fall animation
		// starts, so game-end checks see it.
		CombatParticipantData.Defeated = true;
		CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
		if (core != null)
		{
			core.AddDefeatedParticipant(CombatParticipantData, attacker);
			core.GameEndActions(transform, false);
			if (core is CoreGamePlayPvP)
			{
				(core as CoreGamePlayPvP).PigHasBeenDefeated((Combatant as PigCombatantData).BalancingData, CombatParticipantData);
			}
		}

		// The pig may be pushed again by the core's reactions, so it waits for stillness a second
		// time.
		while (CurrentSpeed.sqrMagnitude > 0.000001f)
		{
			yield return null;
		}

		StartCoroutine(DyingFall(attacker, true));
	}

	/// <summary>
	/// Takes the pig out without the hit path. It does not check m_defeated, passes no attacker and
	/// creates no loot, and the cleared death VFX list means PlayDeathVFX shows nothing.
	/// </summary>
	public void LeaveBattle()
	{
		m_defeated = true;
		CurrentHealth = 0;
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>() != null)
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>().PigHasBeenDefeated((Combatant as PigCombatantData).BalancingData, CombatParticipantData);
		}
		m_deathVFX.Clear();
		StartCoroutine(DyingFall(null, false));
	}

	public void ActivateSlowMoEstimation(bool activate)
	{
		if (m_SlowMotionEstimator)
		{
			m_SlowMotionEstimator.enabled = activate;
		}
	}


	public virtual IEnumerator DyingFall(BaseCharacterController attacker, bool createLoot)
	{
		Animator anim = m_assetController.m_Animator;

		// wait till movement stopped and stop it immediately
		if (m_positionCorrectionCoroutine != null)
		{
			StopCoroutine(m_positionCorrectionCoroutine);
		}

		while (m_knockbackRunning || CurrentSpeed.sqrMagnitude > 0.000001f)
		{
			yield return null;
		}

		m_assetController.UpdateSpeed(0.0f);
		m_assetController.ApplyFrameTrap = false;
		if (ArmStanceHandler != null && ArmStanceHandler.DeactivateDuringHit)
		{
			ArmStanceHandler.SetBool(false);
		}

		// The KO plays with the get-hit animation first, unless the pig skips get-hit or has the
		// matching ignore parameter for a critical or normal hit.
		bool waitForHitAnim = !SkipGetHitAnimation && !HasPassiveSkillParameter(m_knockbackCritical ? "IgnoreGetHitAnimCritical" : "IgnoreGetHitAnim", null);

		if (waitForHitAnim)
		{
			m_assetController.SetGetHit(true);
		}

		ApplyHitForces();

		m_assetController.SetKO(true);
		int layer = m_assetController.m_Animator.GetLayerIndex("Base");
		if (waitForHitAnim && m_assetController.m_Animator.GetBool("GetHit"))
		{
			StartCoroutine(DeactivateGetHit(anim, layer));
		}

		HideHealthBar();
		// Health is zeroed here even when the fall came from LeaveBattle, which had already done
		// so.
		CurrentHealth = 0;

		if (m_turnTimer != null && m_turnTimer.gameObject != null)
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().RemoveAttackTimer(m_turnTimer.gameObject);
		}

		// With the get-hit animation it waits for a state tagged KOState. Otherwise it waits until
		// the current base-layer state reaches normalizedTime 1, meaning one full play.
		if (waitForHitAnim)
		{
			while (!m_assetController.m_Animator.GetCurrentAnimatorStateInfo(layer).IsTag("KOState"))
			{
				yield return null;
			}
		}
		else
		{
			while (m_assetController.m_Animator.GetCurrentAnimatorStateInfo(layer).normalizedTime < 1f)
			{
				yield return null;
			}
		}

		if (ArmStanceHandler != null && ArmStanceHandler.DeactivateDuringKOTumble)
		{
			ArmStanceHandler.SetBool(false);
		}

		TriggerPassiveSkills(BehaviourTriggers.KO, MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_CurrentFlockerTeam, new Dictionary<string, object>());
		RemoveAllLastingVFX();

		while (CurrentSpeed.sqrMagnitude > 0.000001f)
		{
			yield return null;
		}

		// The collider is disabled before removal, so nothing collides with the dying pig during
		// the one-second delay.
		m_capsuleCollider.enabled = false;
		// DestroyPig runs on the core object, so its lifetime depends on the core rather than on
		// this pig, which it destroys at the end.
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().StartCoroutine(DestroyPig(1f, attacker, createLoot));
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().RemovePig(this);
	}

	private IEnumerator DestroyPig(float delay, BaseCharacterController attacker, bool createLoot)
	{
		yield return new WaitForSeconds(delay);

		bool ignorePowerUpDrop = HasPassiveSkillParameter("IgnorePowerUpDrop", null);

		CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
		// Loot is created only on the DefeatPig path and only when the participant has loot. A
		// loot drop handler with UseForKO moves the drop point to its anchor.
		if (createLoot && CombatParticipantData.Loot != null)
		{
			List<IInventoryItemSharedGameData> items = DIContainerLogic.LootService.GetItemsFromLoot(CombatParticipantData.Loot, false, EquipmentSource.Loot);
			if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<SpectatorManager>() != null)
			{
				MonoBehaviourRegistry.Instance.GetMonoBehaviour<SpectatorManager>().IncreasePigSpectatorCount();
			}

			CharacterLootDropHandler lootDropHandler = m_assetController.GetComponent<CharacterLootDropHandler>();
			core.CreateVisualLoot(lootDropHandler != null && lootDropHandler.UseForKO ? lootDropHandler.LootAnchor.position : transform.position, m_capsuleCollider.radius, items, ignorePowerUpDrop);
		}
		core.TriggerPigKOPassiveSkills(attacker, this);

		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("attacker", attacker);
		yield return StartCoroutine(TriggerPassiveSkillsBlocking(BehaviourTriggers.OnDeflected, core.m_CurrentFlockerTeam, parameters));
		// The attack behaviour and every passive that has a combat behaviour are aborted before
		// the object is destroyed.
		AttackBehaviour.Abort();
		foreach (var passive in PassiveCombatBehaviours.Values)
		{
			if (passive.CombatBehaviour != null)
			{
				passive.CombatBehaviour.Abort();
			}
		}
		PlayDeathVFX();
		Destroy(gameObject);
	}

	/// <summary>
	/// Clears the get-hit flag only after the animator has entered the GetHit state, so the flag is
	/// not cleared before the state change happens.
	/// </summary>
	private IEnumerator DeactivateGetHit(Animator anim, int layer)
	{
		while (!anim.GetCurrentAnimatorStateInfo(layer).IsName("GetHit"))
		{
			yield return null;
		}

		m_assetController.SetGetHit(false);
	}

	public void ExecuteHit(BaseCharacterController attacker, float damage, bool backAttack, bool addCombo = true)
	{
		// An inactive object means this pig has already been removed, so the hit is dropped.
		if (!gameObject.activeInHierarchy)
		{
			//we have been defeated by some chance
			return;
		}
		// Damage is rounded first, so health and the popup use whole numbers. For example, 12.6
		// becomes 13. The preview is shown from the health before subtraction.
		damage = Mathf.Round(damage);
		ShowHealthChangeAndApply(damage);
		CurrentHealth -= (float)damage;
		if (CurrentHealth < 0)
		{
			CurrentHealth = 0;
		}

		if (damage > 0 && addCombo)
		{
			// A hit that takes health to zero on a pig not yet defeated counts as a Kill combo
			// hit. The hit's own type, Critical or Default, is passed as the fallback.
			bool defeated = CurrentHealth <= 0 && !m_defeated;
			ComboMeter.ComboHitType hitType = backAttack ? ComboMeter.ComboHitType.Critical : ComboMeter.ComboHitType.Default;
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().AddComboHit(GetAdjustedComboHitIncrease(attacker, defeated ? ComboMeter.ComboHitType.Kill : hitType, defeated ? hitType : ComboMeter.ComboHitType.Default));
		}

		if (CurrentHealth <= 0)
		{
			DefeatPig(attacker);
		}
	}


	/// <summary>
	/// Preview only: it changes the health bar and defeat marker but never health. A pig with 50
	/// health facing an estimate of 50 counts as not surviving, because survival needs a strictly
	/// positive remainder.
	/// </summary>
	public void ShowHealthChangePreview(float damage, BaseCharacterController other, bool showDefeatMarker, Vector3 speedVectorFromAttacker, Vector3 speedVectorFromDefender, float alwaysShowLimit = 0)
	{
		// The always-show limit is applied only when a health bar exists.
		if (alwaysShowLimit > 0 && m_healthBar)
		{
			m_healthBar.SetAlwaysShowLimit(alwaysShowLimit);
		}

		// Without an opponent, the raw damage is used as the estimate.
		float estimatedDamage = other != null ? GetEstimatedDamage(damage, other, speedVectorFromAttacker, speedVectorFromDefender) : damage;

		if (m_healthBar)
		{
			m_healthBar.ShowPreviewBar(CurrentHealth, estimatedDamage);
		}
		bool survives = (CurrentHealth - estimatedDamage) > 0;
		if (showDefeatMarker && (!survives))
		{
			if (m_defeatMarker == null)
			{
				m_defeatMarker = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().AddDefeatMarker(m_assetController.m_AnchorCenter);
			}
		}
		else if (showDefeatMarker && survives && m_defeatMarker != null)
		{
			m_defeatMarker.GetComponent<Animator>().ResetTrigger("Hide");
			m_defeatMarker.GetComponent<Animator>().ResetTrigger("Show");
			m_defeatMarker.GetComponent<Animator>().SetTrigger("Hide");
			Destroy(m_defeatMarker, 0.5f);
			m_defeatMarker = null;
		}
	}


	protected virtual void InstantiatePersistentFX()
	{
		m_damagePopup = DIContainer.GetAssetProvider("AssetProviderHUDElements").GetObject("BackAttackPopup") as GameObject;
		m_backAttackPopup = DIContainer.GetAssetProvider("AssetProviderHUDElements").GetObject("BackAttackPopup") as GameObject;
	}

	/// <summary>
	/// Zero damage shows nothing. Other values are printed rounded to whole numbers by the "0"
	/// format, and critical hits also show the back-attack popup.
	/// </summary>
	public void ShowHit(float damage, bool critical)
	{
		if (damage == 0)
		{
			return;
		}

		SpawnFloatingCombatText(damage.ToString("0"), m_damagePopup, critical);

		if (critical)
		{
			SpawnBackAttackPopup(m_backAttackPopup);
		}
	}

	/// <summary>
	/// Spawns the floating combat text meant for a pig.
	/// </summary>
	/// <param name="displayText"> - The text to display.</param>
	/// <param name="prefab"> - The prefab to spawn.</param>
	/// <param name="critical"> - Whether it was a critical hit.</param>
	public void SpawnFloatingCombatText(string displayText, GameObject prefab, bool critical)
	{

		if (prefab == null)
		{
			Debug.LogError("spawning FX prefab with text: " + displayText + " is null");
			return;
		}

		// The spawned text is destroyed after two seconds. An empty displayText leaves the
		// prefab's own text.
		GameObject floatingCombatTextFx = GameObject.Instantiate(prefab) as GameObject;

		TMPro.TextMeshProUGUI[] texts = floatingCombatTextFx.GetComponentsInChildren<TMPro.TextMeshProUGUI>();

		if (MonoBehaviourRegistry.Instance == null)
		{
			return;
		}

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().AddDamagePopup(floatingCombatTextFx, this != null ? m_assetController.m_AnchorTop : transform);
		floatingCombatTextFx.transform.localEulerAngles = Vector3.zero;
		if (texts != null && !string.IsNullOrEmpty(displayText))
		{
			foreach (TMPro.TextMeshProUGUI t in texts)
			{
				t.text = displayText;
			}
		}

		Destroy(floatingCombatTextFx, 2.0f);
	}

	private void SpawnBackAttackPopup(GameObject prefab)
	{
		if (MonoBehaviourRegistry.Instance == null)
		{
			return;
		}
		GameObject display = GameObject.Instantiate(prefab) as GameObject;
		Animator animator = display.GetComponentInChildren<Animator>();
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().AddDamagePopup(display, m_assetController.transform);
		animator.SetTrigger("Show");

		Destroy(display, 2.0f);
	}

	/// <summary>
	/// Shows the health change preview and updates the health bar.
	/// </summary>
	public void ShowHealthChangeAndApply(float damage)
	{

		float estimatedDamage = damage;
		if (m_healthBar)
		{
			m_healthBar.ShowPreviewBar(CurrentHealth, estimatedDamage);
		}
		UpdateHealthbar();
	}

	public void UpdateHealthbar()
	{
		if (m_healthBar != null)
		{
			m_healthBar.UpdateHealthBar();
		}
	}

	/// <summary>
	/// Hides the health change preview and shows the actual health bar.
	/// </summary>
	public void HideHealthBar()
	{
		if (m_healthBar != null)
		{
			m_healthBar.HidePreviewBar();
		}

		if (m_defeatMarker)
		{
			m_defeatMarker.GetComponent<Animator>().SetTrigger("Hide");
			Destroy(m_defeatMarker, 0.5f);
		}
	}

	public PigHealthBarDisplay GetHealthBar()
	{
		return m_healthBar;
	}

	/// <summary>
	/// Simulates the hit with the opponent's attack behaviour. Critical status and direction both
	/// come from the attacker's speed vector rather than from a hit point, and the result then goes
	/// through the same received-damage estimate as GetHit.
	/// </summary>
	public float GetEstimatedDamage(float damage, BaseCharacterController other, Vector3 speedVectorAttacker, Vector3 speedVectorToDefender)
	{
		float dealtDamage = other.AttackBehaviour.GetEstimatedDealtDamage(damage, speedVectorAttacker, this);
		bool critical = other.AttackBehaviour.CheckIfCriticalAttack(speedVectorAttacker, this);
		AttackDirectionType direction = GetIncomingAttackDirection(speedVectorAttacker);
		float receivedDamage = GetEstimatedReceivedDamage(dealtDamage, other, critical, direction);

		return receivedDamage;
	}

	public override void UpdateTurnCounter()
	{
		base.UpdateTurnCounter();

		// When the counter reaches 1, a pig with RotateOnThreat turns over half a second toward
		// its target team. In PvP the team is chosen by which side of z = 0 the pig stands on.
		if (TurnCounter == 1)
		{
			FlockerTeam targetTeam;

			CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
			if (core is CoreGamePlayPvP)
			{
				CoreGamePlayPvP pvp = core as CoreGamePlayPvP;
				bool onPlayerSide = this.transform.position.z < 0.0f;
				targetTeam = onPlayerSide ? pvp.m_PlayerFlockerTeam : pvp.m_opponentFlockerTeam;
			}
			else
			{
				targetTeam = core.m_PlayerFlockerTeam;
			}

			if (RotateOnThreat)
			{
				Quaternion rotation = Quaternion.LookRotation((targetTeam.transform.position - transform.position).normalized);
				StartCoroutine(RotateToDirection(rotation, 0.5f, "default"));
			}
		}
	}

	public override bool IsCriticalAttack(Vector3 hitPoint, BaseCharacterController attacker)
	{
		// A ForceCritical passive parameter makes every attack on this pig critical, before the
		// base check runs.
		if (HasPassiveSkillParameter("ForceCritical", attacker))
		{
			return true;
		}

		return base.IsCriticalAttack(hitPoint, attacker);
	}

	private int GetAdjustedComboHitIncrease(BaseCharacterController attacker, ComboMeter.ComboHitType hitType, ComboMeter.ComboHitType fallbackType = ComboMeter.ComboHitType.Default)
	{
		// Without an attacker the base increase is 1. An IncreaseCombo parameter replaces a base
		// of 1 and adds to anything else. For example, base 1 with parameter 3 gives 3, and base 2
		// with parameter 3 gives 5.
		int increase = attacker != null ? attacker.GetComboHitIncrease(hitType, fallbackType) : 1;

		float parameterIncrease;
		if (TryGetSummedPassiveSkillParameter("IncreaseCombo", out parameterIncrease, attacker))
		{
			if (increase == 1)
			{
				increase = (int)parameterIncrease;
			}
			else
			{
				increase += (int)parameterIncrease;
			}
		}

		return increase;
	}

	#endregion

	#region Effects

	/// <summary>
	/// Sums every registered modifier and floors the total at -1, so damage can be cancelled but
	/// never reversed. For example, -0.8 and -0.5 sum to -1.3, which becomes -1. With no modifiers
	/// the result is 0.
	/// </summary>
	public float GetDamageIntakeModifier(BaseCharacterController attacker)
	{
		float modifer = 0.0f;
		foreach (KeyValuePair<string, Func<BaseCharacterController, float>> functionPair in m_damageIntakeModifierFunctions)
		{
			modifer += functionPair.Value(attacker);
		}

		return Mathf.Max(modifer, -1.0f);
	}

	/// <summary>
	/// Refuses a key that already exists and returns false, so a modifier cannot be replaced
	/// without removing it first.
	/// </summary>
	public bool AddDamageIntakeModifer(string key, Func<BaseCharacterController, float> modifier)
	{
		if (m_damageIntakeModifierFunctions.ContainsKey(key))
		{
			return false;
		}

		m_damageIntakeModifierFunctions.Add(key, modifier);
		return true;
	}

	public bool RemoveDamageIntakeModifier(string key)
	{
		if (!m_damageIntakeModifierFunctions.ContainsKey(key))
		{
			return false;
		}

		m_damageIntakeModifierFunctions.Remove(key);
		return true;
	}

	public bool AddDamageIntakeImpactEffect(string key, Action<BaseCharacterController, BaseCharacterController> effect)
	{
		if (m_damageIntakeImpactEffects.ContainsKey(key))
		{
			return false;
		}

		m_damageIntakeImpactEffects.Add(key, effect);
		return true;
	}

	public bool RemoveDamageIntakeImpactEffect(string key)
	{
		if (!m_damageIntakeImpactEffects.ContainsKey(key))
		{
			return false;
		}

		m_damageIntakeImpactEffects.Remove(key);
		return true;
	}

	/// <summary>
	/// An effect plays only when its modifier currently returns a non-zero value for this attacker.
	/// Its key is looked up directly in the modifier dictionary.
	/// </summary>
	public void PlayDamageIntakeImpactEffects(BaseCharacterController attacker)
	{
		foreach (KeyValuePair<string, Action<BaseCharacterController, BaseCharacterController>> impactEffect in m_damageIntakeImpactEffects)
		{
			// only play the impact effect if the appropriate modifer function is included in the full intake modifier
			if (m_damageIntakeModifierFunctions[impactEffect.Key] != null && m_damageIntakeModifierFunctions[impactEffect.Key](attacker) != 0.0f)
			{
				impactEffect.Value(this, attacker);
			}
		}
	}

	protected override void HandleCollisionSounds(RaycastHit hitInfo)
	{
		base.HandleCollisionSounds(hitInfo);
		if (m_pigCollisionSFX == null)
		{
			return;
		}
		// The SFX prefab's name is used as the audio asset name.
		DIContainer.GetAudioManager().PlayFromAsset(m_pigCollisionSFX.name, gameObject);
	}

	#endregion

	/// <summary>
	/// Does nothing for a pig that cannot be moved. A correction already running is stopped and
	/// replaced, so only one routine moves the pig at a time.
	/// </summary>
	public void CorrectPosition(float accelerationTime, float delecerationTime)
	{
		if (!IsMoveable)
		{
			return;
		}

		// cancel previous correction coroutines if still active
		if (m_positionCorrectionCoroutine != null)
		{
			StopCoroutine(m_positionCorrectionCoroutine);
		}
		else if (m_walkActive)
		{
			StopCoroutine(CorrectPositionRoutine(accelerationTime, delecerationTime));
		}

		m_positionCorrectionCoroutine = StartCoroutine(CorrectPositionRoutine(accelerationTime, delecerationTime));
	}

	private IEnumerator CorrectPositionRoutine(float accelerationTime, float delecerationTime)
	{
		// Realtime behaviours are stopped and awaited first, then restarted at the end after the
		// pig stands still again.
		yield return StartCoroutine(StopAllRealtimeBehavioursBlocking(false, false));

		m_walkActive = true;

		CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
		AnimationCurve accelerationCurve = core.GetCurve("pig_acceleration");
		AnimationCurve decelerationCurve = core.GetCurve("pig_deceleration");

		float speed = 0f;
		int collisionCount = 0;
		// With zero collisions allowed, the first detected collision ends every phase and the pig
		// stops where it is.
		int allowedCollisions = 0;

		Vector3 direction = GetCorrectionDirection(core);

		// acceleration
		float time = accelerationTime;
		while (time > 0.0f)
		{
			// Time counts down from accelerationTime to 0, so the acceleration curve is read from
			// its end back to its start.
			time = Mathf.Clamp(time - Time.deltaTime, 0, accelerationTime);
			speed = accelerationCurve.Evaluate(time) * MovementBehaviour.MaxActiveSpeed;
			// MoveSpeed goes through its setter, so a pig without health, other than a shooter, is
			// held at zero here.
			MoveSpeed = direction * speed;
			m_assetController.m_Animator.SetFloat("ActiveSpeed", Mathf.Clamp01(speed / MovementBehaviour.MaxActiveSpeed));

			RaycastHit info;
			if (CheckCollision(MoveSpeed, out info, speed * Time.fixedDeltaTime))
			{
				collisionCount++;

				if (collisionCount > allowedCollisions)
				{
					break;
				}
			}

			yield return null;
		}

		// maintain speed till valid position
		bool validPosition = core.IsValidPigPosition(this);
		// Full speed is kept until the core accepts the position, unless a collision ends the
		// walk.
		while (!validPosition && collisionCount <= allowedCollisions)
		{
			MoveSpeed = direction * MovementBehaviour.MaxActiveSpeed;
			m_assetController.m_Animator.SetFloat("ActiveSpeed", 1.0f);

			RaycastHit info;
			if (CheckCollision(MoveSpeed, out info, MovementBehaviour.MaxActiveSpeed * Time.fixedDeltaTime))
			{
				collisionCount++;

				if (collisionCount > allowedCollisions)
				{
					break;
				}
			}

			yield return null;
			validPosition = core.IsValidPigPosition(this);
		}

		// deceleration
		time = delecerationTime;
		while (time > 0f && collisionCount <= allowedCollisions)
		{
			time = Mathf.Clamp(time - Time.deltaTime, 0, delecerationTime);
			speed = decelerationCurve.Evaluate(time) * MovementBehaviour.MaxActiveSpeed;
			MoveSpeed = direction * speed;
			m_assetController.m_Animator.SetFloat("ActiveSpeed", Mathf.Clamp01(speed / MovementBehaviour.MaxActiveSpeed));

			RaycastHit info;
			if (CheckCollision(MoveSpeed, out info, speed * Time.fixedDeltaTime))
			{
				collisionCount++;

				if (collisionCount > allowedCollisions)
				{
					break;
				}
			}

			yield return null;
		}

		// Movement and the animator speed are zeroed, and the handle is cleared, so a later
		// CorrectPosition starts fresh.
		MoveSpeed = Vector3.zero;
		m_assetController.m_Animator.SetFloat("ActiveSpeed", 0);
		m_walkActive = false;

		StartAllRealtimeBehaviours();
		m_positionCorrectionCoroutine = null;
	}

	private Vector3 GetCorrectionDirection(CoreGamePlayBase core)
	{
		// Without a core, the direction points from the pig toward the world origin.
		if (core == null)
		{
			return -transform.position.normalized;
		}

		// The field is treated as -10..10 on both axes, narrowed by the required spaces and then
		// by the collider radius. For example, border space 2 and radius 0.5 give x in [-7.5,
		// 7.5]. Outside PvP, the upper z edge uses the border space rather than the player space.
		Vector2 currentBorder = new Vector2(-10 + core.RequiredBorderSpace, 10 - core.RequiredBorderSpace);
		currentBorder.x += m_capsuleCollider.radius;
		currentBorder.y -= m_capsuleCollider.radius;

		Vector2 currentPlayerBorder = new Vector2(-10 + core.RequiredPlayerSpace, 10 - (core is CoreGamePlayPvP ? core.RequiredPlayerSpace : core.RequiredBorderSpace));
		currentPlayerBorder.x += m_capsuleCollider.radius;
		currentPlayerBorder.y -= m_capsuleCollider.radius;

		Vector3 target = transform.position;
		target.x = Mathf.Clamp(target.x, currentBorder.x, currentBorder.y);
		target.z = Mathf.Clamp(target.z, currentPlayerBorder.x, currentPlayerBorder.y);

		// A pig already inside the borders gets a target equal to its position, and normalizing
		// that zero vector yields zero.
		return (target - transform.position).normalized;
	}

	private void UpdateHealthReactionStrategies(float health)
	{
		// Health becomes a percentage of the combatant's health and is passed as a string to both
		// the below and above triggers. For example, 25 of 100 passes "25".
		float healthPercent = (health / PigCombatant.Health) * 100;
		ExecuteReactionStrategies(ReactionStrategyTrigger.HealthBelow, healthPercent.ToString());
		ExecuteReactionStrategies(ReactionStrategyTrigger.HealthAbove, healthPercent.ToString());
	}

	private void PlayDeathVFX()
	{
		// The size enum value minus 100 indexes the death VFX list. A missing list or an index
		// outside it plays nothing.
		int index = (int)GetBalancing().SizeType - 100;

		if (m_deathVFX == null || index < 0 || index >= m_deathVFX.Count)
		{
			return;
		}

		GameObject vfx = GameObject.Instantiate(m_deathVFX[index], m_assetController.GetAnchor(m_deathVFXAnchor).position, Quaternion.identity) as GameObject;
		vfx.transform.localScale = Vector3.one;
	}
}
