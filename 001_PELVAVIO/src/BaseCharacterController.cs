/*
 * Runs one combat character in the arena. It attaches a visual asset, counts turns down to an
 * attack, moves the character each physics step through its movement behaviour with collision
 * probes, and runs passive skills, lasting effects and reaction strategies for it. SetAsset has to
 * run before the physics loop does real work, because FixedUpdate, CheckCollision and the walk and
 * jump coroutines read the asset controller, rigidbody and capsule collider it stores; FixedUpdate
 * also does nothing until m_Init is set. Passive skills live in PassiveCombatBehaviours, which
 * this class never creates, keyed by a reference guid. Their spawned effects live in m_lastingVFX
 * under keys that begin with the behaviour's Guid, so removing effects by a Guid substring links
 * the two stores. The turn counter is read and written through AttackBehaviour, and a positive
 * TurnCounterLock holds it in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Combat;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

public class BaseCharacterController : MonoBehaviour, ICollidable, IPushable
{
    /// <summary>
    /// Only this prefab's name is used: SkillEffectLastingName hands it to the visual effect player
    /// when EnableAttackEffect switches the attack effect on. The spawned object's Animator then
    /// arrives through the SetActiveSkillEffect callback and is kept in
    /// m_skillEffectLastingAnimator.
    /// </summary>
    [SerializeField]
    protected GameObject m_skillEffectLastingVFX;
    protected Animator m_skillEffectLastingAnimator;

    /// <summary>
    /// Hit effect prefabs are used only by name. TriggerVisualHitEffect takes the critical one for
    /// a critical hit when it is assigned, and falls back to this one otherwise.
    /// </summary>
    [SerializeField]
    private GameObject m_hitEffectVFX;
    [SerializeField]
    private GameObject m_criticalHitEffectVFX;
    /// <summary>
    /// The three collision sound prefabs are also used only by name. HandleCollisionSounds picks
    /// the character, object or boundary sound from what the collision probe struck.
    /// </summary>
    [SerializeField]
    private GameObject m_boundaryCollisionSFX;
    [SerializeField]
    private GameObject m_characterCollisionSFX;
    [SerializeField]
    private GameObject m_objectCollisionSFX;
    /// <summary>
    /// Maps the current active speed, as a fraction of the default flocker maximum speed, to a
    /// playback volume. For example, speed 5 against a maximum of 10 evaluates the curve at 0.5.
    /// </summary>
    [SerializeField]
    private AnimationCurve m_collisionVolumeMultiplier;
    /// <summary>
    /// Read from balancing lazily by HandleCollisionSounds; zero means it has not been fetched yet.
    /// </summary>
    private float m_maxFlockerSpeed;

    /// <summary>
    /// Set by SetAdjustLookDirectionNextFrame and consumed by the next UpdateDirection call.
    /// </summary>
    private bool m_adjustLookDirectionNextFrame;

    protected bool m_knockbackVertical = true;

    protected bool m_knockbackRunning;
    /// <summary>
    /// The next FixedUpdate that reaches the knockback step clears this request. If the character
    /// is moveable at that point, it starts either the adjustable or the plain knockback coroutine
    /// with m_knockbackSpeed; otherwise the request is dropped.
    /// </summary>
    protected bool m_knockbackInvoked;
    protected bool m_knockbackAdjustable;
    protected bool m_knockbackForced;
    protected Vector3 m_knockbackSpeed;
    protected bool m_knockbackCritical = false;

    protected float m_knockbackMaxHeight;
    protected float m_knockbackMinHeight;

    protected float m_maxPush;
    protected float m_knockbackMaxPushFactor;

    /// <summary>
    /// Built in Awake from three named layers. CheckCollision uses it as the default mask on its
    /// capsule-cast path, and GetLayermask exposes it.
    /// </summary>
    private int m_obstacleHitLayerMask;
    protected GameObject m_asset;
    protected AssetController m_assetController;
    protected CurvedMotionTween m_motionTween;

    protected bool m_walkActive;
    private Coroutine m_walkCoroutine;
    protected bool m_Init;

    /// <summary>
    /// Keys have the form "&lt;behaviour Guid&gt;:&lt;trigger name&gt;:&lt;instance id&gt;", as
    /// built by CreateLastingVFX. RemoveLastingVFX matches by substring, so a bare Guid removes
    /// every effect of one behaviour.
    /// </summary>
    private Dictionary<string, GameObject> m_lastingVFX = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holds effects spawned for VFXTrigger.MovementStarted; all of them are removed on
    /// VFXTrigger.MovementFinished.
    /// </summary>
    private List<GameObject> m_duringMovementVFX = new List<GameObject>();
    /// <summary>
    /// Holds at most one influence effect per behaviour and target; a newer one replaces and
    /// removes the older.
    /// </summary>
    private Dictionary<ICombatBehaviour, Dictionary<GameObject, GameObject>> m_influenceVFX = new Dictionary<ICombatBehaviour, Dictionary<GameObject, GameObject>>();
    /// <summary>
    /// Holds entries of the form "&lt;skill NameId&gt;:&lt;team name or null&gt;".
    /// CacheUniquePassiveSkills fills it, and ContainsPassiveSkillOfType checks it after the live
    /// skills.
    /// </summary>
    private List<string> m_uniqueSkillCache = new List<string>();

    protected PigAttackTimerDisplay m_turnTimer;
    protected List<IRealtimeBehaviour> m_realtimeBehaviours = new List<IRealtimeBehaviour>();
    /// <summary>
    /// Set by the stop methods when asked to reactivate. FixedUpdate clears it and restarts the
    /// realtime behaviours once the character stands still outside a KO state and its base animator
    /// layer is not in a transition.
    /// </summary>
    protected bool m_reactivateRealtimeBehaviours;
    public Dictionary<ComboMeter.ComboHitType, int> m_comboIncreaseValues = new Dictionary<ComboMeter.ComboHitType, int>();

    /// <summary>
    /// Built lazily on the first ExecuteReactionStrategies call and reused after that, so later
    /// changes to ReactionStrategies are not picked up.
    /// </summary>
    private List<IReactionStrategy> m_activeStrategies;

    /// <summary>
    /// The MoveSpeed and PushSpeed setters write these copies, but the getters read the movement
    /// behaviour instead.
    /// </summary>
    protected Vector3 m_moveSpeed;
    protected Vector3 m_pushSpeed;

    /// <summary>
    /// Filled by SetAsset with every collider below the capsule except the capsule itself.
    /// CheckCollision switches them off around a rigidbody sweep, and m_childColliderStates
    /// remembers how to switch them back.
    /// </summary>
    private List<UnityEngine.Collider> m_childColliders = new List<UnityEngine.Collider>();
    private Dictionary<UnityEngine.Collider, bool> m_childColliderStates = new Dictionary<UnityEngine.Collider, bool>();

    public IMovementBehaviour MovementBehaviour { get; set; }
    public ICombatBehaviour AttackBehaviour { get; set; }
    public Dictionary<string, TimedPassiveSkill> PassiveCombatBehaviours { get; set; }

    /// <summary>
    /// These virtual members return fixed defaults here (level 1, no balancing data, zero health
    /// and damage, not defeated, no combatant), which derived controllers can replace.
    /// </summary>
    public virtual int Level
    {
        get { return 1; }
    }
    
    public virtual CombatSkillBalancingData SkillBalancingData
    {
        get { return null; }
    }
    
    public virtual float ModifiedHealth
    {
        get { return 0.0f; }
    }
    
    public virtual float ModifiedDamage
    {
        get { return 0.0f; }
    }
    
    /// <summary>
    /// TryActivateSlowMotion reads this value when estimating what a hit on the pig would deal.
    /// </summary>
    public virtual float CurrentDamage
    {
        get { return ModifiedDamage; }
    }
    
    public float DamageReduction { get; set; }
    
    public virtual bool IsDefeated
    {
        get { return false; }
    }
    
    public virtual ICombatantData Combatant
    {
        get { return null; }
    }

    public BaseCharacterController SkillOriginator { get; set; }

    public string SkillEffectLastingName
    {
        get { return m_skillEffectLastingVFX != null ? m_skillEffectLastingVFX.name : string.Empty; }
    }

    /// <summary>
    /// Awake sets this to 1. ApplyForce multiplies incoming forces by it, and FixedUpdate divides
    /// the push speed by it before scaling the push animation value.
    /// </summary>
    public float PushModifier { get; set; }
    public Vector3 LastHitPosition { get; set; }
    public bool LastHitPositionIsValide { get; set; }
    public CapsuleCollider m_capsuleCollider { get; set; }
    public bool CanBeKnockedBack { get; set; }

    public bool IsWalking
    {
        get { return m_walkActive; }
    }
    
    /// <summary>
    /// Both counters come from the attack behaviour. With no attack behaviour they read as zero,
    /// and writes to TurnCounter are dropped.
    /// </summary>
    protected virtual int MaxTurnCounter
    {
        get { return AttackBehaviour != null ? AttackBehaviour.MaxTurnCounter : 0; }
    }
    
    public virtual int TurnCounter
    {
        get { return AttackBehaviour != null ? AttackBehaviour.TurnCounter : 0; }
        set
        {
            if (AttackBehaviour == null)
            {
                return;
            }
            
            AttackBehaviour.TurnCounter = value;
        }
    }
    
    /// <summary>
    /// Number of turn updates that UpdateTurnCounter spends on the lock before TurnCounter drops
    /// again. LockTurnCounter sets it, and UnlockTurnCounter or a breakable hit clears it.
    /// </summary>
    public int TurnCounterLock { get; set; }
    
    public bool IsLockBreakable { get; set; }
    
    public bool IsMoveable { get; set; }

    public CharacterJumpHandler JumpHandler { get; protected set; }

    /// <summary>
    /// Returns a constant that does not depend on any state.
    /// </summary>
    public float GetMaxSpeed()
    {
        return 100.0f;
    }

    public int GetMaxTurnCounter()
    {
        return MaxTurnCounter;
    }
    
    public List<string> OptionalParameter { get; set; }
    
    public bool DisableTurnCounterVisualization { get; set; }

    public bool HasUsedSkill { get; set; }
    public VisualEffectTriggerGroup VFXTriggerGroup { get; set; }

    /// <summary>
    /// Starts at 2 and adds the combatant's summed additive modifier, then floors the result at
    /// zero. A modifier of -0.5 gives 1.5, and -3 gives 0 rather than -1.
    /// </summary>
    public float CriticalDamageFactor
    {
        get { return Mathf.Max(0.0f, 2.0f + Combatant.SummedAdditiveCriticalDamageModifierFactor); }
    }

    public PigAttackTimerDisplay TurnTimer
    {
        get { return m_turnTimer; }
    }

    public virtual bool UseThreatAnimation
    {
        get { return true; }
    }

    public bool SkipGetHitAnimation { get; set; }

    /// <summary>
    /// Null here, which makes ExecuteReactionStrategies return at once.
    /// </summary>
    protected virtual List<ReactionStrategy> ReactionStrategies
    {
        get { return null; }
    }

    public virtual bool IsPerkApplicationAllowed(PerkApplicationType perkApplicationType)
    {
        return false;
    }

    /// <summary>
    /// Places the asset under this transform at the local origin, turned 180 degrees about Y, and
    /// caches its controller, jump handler, capsule collider and this object's motion tween. An
    /// attack timer, when given, shows the current counter and its lock state, and is registered
    /// with the combat UI above the asset's top anchor, or above this transform when that anchor is
    /// missing.
    /// </summary>
    public virtual void SetAsset(GameObject asset, GameObject attackTimer)
    {
        m_asset = asset;
        m_assetController = m_asset.GetComponent<AssetController>();
        JumpHandler = m_asset.GetComponent<CharacterJumpHandler>();

        m_asset.transform.parent = transform;
        m_asset.transform.localPosition = Vector3.zero;
        m_asset.transform.localEulerAngles = new Vector3(0, 180, 0);

        if (attackTimer)
        {
            m_turnTimer = attackTimer.GetComponent<PigAttackTimerDisplay>();
            m_turnTimer.SetTurnCounter(TurnCounter, TurnCounterLock > 0);

            CombatUI combatUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
            if (combatUI != null)
            {
                combatUI.AddAttackTimer(m_turnTimer, m_assetController.m_AnchorTop ? m_assetController.m_AnchorTop : transform);
            }
        }
        
        m_capsuleCollider = m_asset.GetComponent<CapsuleCollider>();
        m_motionTween = GetComponent<CurvedMotionTween>();
        SkipGetHitAnimation = false;

        // GetComponentsInChildren with true also returns inactive colliders and the capsule
        // itself, so the capsule is taken out of the list here. CheckCollision needs to control
        // the capsule separately.
        if (m_capsuleCollider != null)
        {
            m_childColliders = new List<UnityEngine.Collider>(m_capsuleCollider.GetComponentsInChildren<UnityEngine.Collider>(true));
            if (m_childColliders.Contains(m_capsuleCollider))
            {
                m_childColliders.Remove(m_capsuleCollider);
            }

            // The recorded states give ResetChildColliders a key for every child.
            // DisableChildColliders overwrites them with the current states before each sweep.
            m_childColliderStates = new Dictionary<UnityEngine.Collider, bool>();
            foreach (UnityEngine.Collider collider in m_childColliders)
            {
                m_childColliderStates.Add(collider, collider.enabled);
            }
        }
    }

    /// <summary>
    /// Switching off sets the effect animator's "Remove" flag and forgets it. Switching on asks the
    /// effect player to start the setting named by SkillEffectLastingName only when no animator is
    /// held. The animator is filled in later by the SetActiveSkillEffect callback, and until then
    /// it stays null.
    /// </summary>
    public virtual void EnableAttackEffect(bool flag)
    {
        if (!flag && m_skillEffectLastingAnimator != null)
        {
            m_skillEffectLastingAnimator.SetBool("Remove", true);
            m_skillEffectLastingAnimator = null;
        }
        else if (flag && m_skillEffectLastingAnimator == null)
        {
            VisualEffectPlayData data = new VisualEffectPlayData(gameObject, 
                new List<GameObject>(), SetActiveSkillEffect);
            DIContainer.GetVisualEffectPlayer().TryPlayEffectSetting(data, SkillEffectLastingName, VFXTrigger.Start, string.Empty, 0);
        }
    }

    /// <summary>
    /// Callback for the effect player. A null object leaves the stored animator unchanged.
    /// </summary>
    private void SetActiveSkillEffect(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        m_skillEffectLastingAnimator = obj.GetComponent<Animator>();
    }

    public virtual Animator GetSkillActiveEffect()
    {
        return m_skillEffectLastingAnimator;
    }

    public bool IsTurnCounterShowing()
    {
        if (m_turnTimer == null)
        {
            return false;
        }

        return m_turnTimer.IsTurnCounterShowing();
    }

    public CurvedMotionTween GetMotionTween()
    {
        return m_motionTween;
    }

    /// <summary>
    /// Flockers whose counter is zero or less do not show the timer. With showInitial the displayed
    /// value is refreshed, the threat stance and the OnThreat lasting effect follow whether the
    /// counter is 1, and the OnThreat effect is removed otherwise. Pigs switch the attack effect on
    /// at counter 1, and any held attack effect is switched off when the counter is above 1.
    /// </summary>
    public void ShowTurnCounter(bool hideAutomatically = true, bool showInitial = false)
    {
        if (m_turnTimer && !DisableTurnCounterVisualization && !(this is FlockerCharacterController && TurnCounter <= 0))
        {
            m_turnTimer.ShowTurnCounter(hideAutomatically);
        }

        if (showInitial)
        {
            m_turnTimer.SetTurnCounter(TurnCounter, false);
            if (UseThreatAnimation)
            {
                GetAssetController().SetThreatStance(TurnCounter == 1, 0f, 0.2f);
            }

            if (TurnCounter == 1)
            {
                CreateLastingVFX(AttackBehaviour, "OnThreat");
            }
            else
            {
                // Only this behaviour's threat effect matches, because the key holds the behaviour
                // Guid followed by the trigger name.
                RemoveLastingVFX(AttackBehaviour.Guid + ":OnThreat");
            }
        }

        if (this is PigCharacterController && TurnCounter == 1)
        {
            EnableAttackEffect(true);
        }
        else if (m_skillEffectLastingAnimator != null && TurnCounter > 1)
        {
            EnableAttackEffect(false);
        }
    }

    /// <summary>
    /// Does nothing when the counter has reached zero or a passive skill marks the character as
    /// stunned. A pending lock is used up before the counter drops. For example, counter 3 with
    /// lock 1 leaves the counter at 3 and the lock at 0, and the next call brings the counter to 2.
    /// Threat stance, OnThreat effect and timer display follow afterwards.
    /// </summary>
    public virtual void UpdateTurnCounter()
    {
        if (TurnCounter <= 0 || HasPassiveSkillParameter("Stunned", null))
        {
            return;
        }

        // Taken before the lock is decremented, so the timer still shows the lock for the turn
        // that used it up.
        bool wasLocked = TurnCounterLock > 0;
        if (TurnCounterLock > 0)
        {
            TurnCounterLock--;
        }
        else
        {
            // The counter is clamped so it never goes below zero.
            TurnCounter = Mathf.Max(TurnCounter - 1, 0);
        }
        
        if (UseThreatAnimation)
        {
            GetAssetController().SetThreatStance(TurnCounter == 1, 0f, 0.2f);
        }

        if (TurnCounter == 1)
        {
            CreateLastingVFX(AttackBehaviour, "OnThreat");
        }

        if (m_turnTimer)
        {
            m_turnTimer.SetTurnCounter(TurnCounter, wasLocked);
        }
    }

    /// <summary>
    /// The timer is advanced only while turns remain, unless force is set. Pigs that have reached 1
    /// switch their attack effect on.
    /// </summary>
    public void UpdateTurnCounterOnTurnSwitched(bool force = false)
    {
        if (TurnCounter > 0 || force)
        {
            m_turnTimer.UpdateTurnCounter();
        }

        if (this is PigCharacterController && TurnCounter == 1)
        {
            EnableAttackEffect(true);
        }
    }

    /// <summary>
    /// Brings the attack effect, threat stance and OnThreat effect in line with the current counter
    /// without changing it.
    /// </summary>
    public void UpdateTurnCounterEffects()
    {
        if (this is PigCharacterController)
        {
            EnableAttackEffect(TurnCounter == 1);
        }

        if (UseThreatAnimation)
        {
            GetAssetController().SetThreatStance(TurnCounter == 1, 0f, 0.2f);
        }

        if (TurnCounter == 1)
        {
            CreateLastingVFX(AttackBehaviour, "OnThreat");
        }
    }

    /// <summary>
    /// Shows the timer only while turns remain, and switches the pig attack effect on at counter 1.
    /// </summary>
    public void ShowUpdateTurnCounter()
    {
        if (TurnCounter > 0)
        {
            m_turnTimer.ShowTurnCounter();
        }

        if (this is PigCharacterController && TurnCounter == 1)
        {
            EnableAttackEffect(true);
        }
    }

    /// <summary>
    /// Sets the counter back to the attack behaviour's maximum, clears HasUsedSkill, refreshes the
    /// timer and switches the attack effect off.
    /// </summary>
    public virtual void ReInitalizeTurnCounter()
    {
        HasUsedSkill = false;
        TurnCounter = MaxTurnCounter;
        if (m_turnTimer != null)
        {
            m_turnTimer.SetTurnCounter(TurnCounter, TurnCounterLock > 0);
        }

        EnableAttackEffect(false);
    }

    /// <summary>
    /// Hides the timer if there is one. The attack effect is switched off for pigs, and for any
    /// character that still has turns left.
    /// </summary>
    public void HideTurnCounter(bool fast = false)
    {
        if (m_turnTimer != null)
        {
            m_turnTimer.Hide(fast);
        }

        if (this is PigCharacterController || TurnCounter > 0)
        {
            EnableAttackEffect(false);
        }
    }

    /// <summary>
    /// SetTurnCounter changes the real counter, while SetVisualTurnCounter changes only what the
    /// timer shows.
    /// </summary>
    public virtual void SetTurnCounter(int value)
    {
        TurnCounter = value;
        if (m_turnTimer)
        {
            m_turnTimer.SetTurnCounter(TurnCounter, TurnCounterLock > 0);
        }
    }

    public virtual void SetVisualTurnCounter(int value)
    {
        if (m_turnTimer)
        {
            m_turnTimer.SetTurnCounter(value, TurnCounterLock > 0);
        }
    }

    /// <summary>
    /// Besides the turn count, the lock decides whether the character may move (FixedUpdate, Walk
    /// and UpdateDirection check IsMoveable) and whether a hit breaks the lock in GetHit.
    /// </summary>
    public virtual void LockTurnCounter(int turns, bool moveable, bool breakable)
    {
        TurnCounterLock = turns;
        IsMoveable = moveable;
        IsLockBreakable = breakable;
        if (m_turnTimer)
        {
            m_turnTimer.SetTurnCounter(TurnCounter, TurnCounterLock > 0);
        }
    }

    /// <summary>
    /// Also called from Awake, so every character starts moveable, with no lock, and breakable.
    /// </summary>
    public virtual void UnlockTurnCounter()
    {
        TurnCounterLock = 0;
        IsMoveable = true;
        IsLockBreakable = true;
    }

    /// <summary>
    /// True only at exactly zero.
    /// </summary>
    public bool IsReadyForAttack()
    {
        return TurnCounter == 0;
    }

    public AssetController GetAssetController()
    {
        return m_assetController;
    }

    public CapsuleCollider GetCapsuleCollider()
    {
        return m_capsuleCollider;
    }

    public void SetAdjustLookDirectionNextFrame()
    {
        m_adjustLookDirectionNextFrame = true;
    }

    /// <summary>
    /// Turns the transform to face along the current speed, but only when requested or forced and
    /// only while the character is moveable. The request is cleared even when the character is not
    /// moveable.
    /// </summary>
    public void UpdateDirection(bool force = false)
    {
        if (m_adjustLookDirectionNextFrame || force)
        {
            m_adjustLookDirectionNextFrame = false;
            if (IsMoveable)
            {
                transform.LookAt(transform.position + CurrentSpeed);
            }
        }
    }

    /// <summary>
    /// The base reaction to a hit only breaks a breakable lock; damage handling belongs to
    /// overriding controllers.
    /// </summary>
    public virtual void GetHit(BaseCharacterController attacker, float damage, Vector3 hitPoint, bool ignoreDirection = false, bool isCritical = false, bool addCombo = true)
    {
        if (TurnCounterLock > 0 && IsLockBreakable)
        {
            UnlockTurnCounter();
        }
    }

    /// <summary>
    /// Both speed setters write the local copy and forward it to MovementBehaviour, so they require
    /// a movement behaviour.
    /// </summary>
    public virtual Vector3 MoveSpeed
    {
        get { return MovementBehaviour.ActiveSpeed; }
        set
        {
            m_moveSpeed = value;
            MovementBehaviour.ActiveSpeed = m_moveSpeed;
        }
    }

    public virtual Vector3 PushSpeed
    {
        get { return MovementBehaviour.PushSpeed; }
        set
        {
            m_pushSpeed = value;
            MovementBehaviour.PushSpeed = m_pushSpeed;
        }
    }

    /// <summary>
    /// Unlike MoveSpeed and PushSpeed, this getter tolerates a missing movement behaviour and
    /// returns zero.
    /// </summary>
    public Vector3 CurrentSpeed
    {
        get
        {
            if (MovementBehaviour != null)
            {
                return MovementBehaviour.CurrentSpeed;
            }
            return Vector3.zero;
        }
    }

    public Vector3 StartPos { get; set; }

    public virtual void Awake()
    {
        //Set Layer-Mask
        m_obstacleHitLayerMask = 1 << LayerMask.NameToLayer("Interactables");
        // The mask combines the Interactables, ArenaBorders and ArenaSpectators layers, one bit
        // per layer index.
        m_obstacleHitLayerMask = m_obstacleHitLayerMask | 1 << LayerMask.NameToLayer("ArenaBorders");
        m_obstacleHitLayerMask = m_obstacleHitLayerMask | 1 << LayerMask.NameToLayer("ArenaSpectators");
        PushModifier = 1;
        UnlockTurnCounter();
    }

    /// <summary>
    /// The base knockback coroutines only wait one frame; FixedUpdate starts one of them when a
    /// knockback is requested.
    /// </summary>
    public virtual IEnumerator KnockBackCoroutine(Vector3 speed)
    {
        yield return null;
    }

    public virtual IEnumerator AdjustKnockBackCoroutine(Vector3 speed)
    {
        yield return null;
    }

    /// <summary>
    /// Each physics step runs, in order: realtime behaviour reactivation, the frame trap freeze,
    /// any pending knockback, the stop and immobile checks, a collision probe for this step's
    /// travel, then either collision handling or a move or push, slow motion estimation, and the
    /// animator speed values. Several steps return early, which skips everything after them.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (!m_Init)
        {
            return;
        }

        if (m_reactivateRealtimeBehaviours)
        {
            Vector3 currentSpeed = MovementBehaviour.CurrentSpeed;
            // A squared threshold of 0.000001 equals a speed magnitude of 0.001.
            bool speedIsZero = currentSpeed.sqrMagnitude <= 0.000001f;
            if (speedIsZero)
            {
                int layerIndex = GetAssetController().m_Animator.GetLayerIndex("Base");
                AnimatorStateInfo baseLayerState = GetAssetController().m_Animator.GetCurrentAnimatorStateInfo(layerIndex);
                // Behaviours restart only when the base layer is neither tagged KOState nor in a
                // transition; until then the flag stays set and the check repeats on later steps.
                if (!baseLayerState.IsTag("KOState") && !GetAssetController().m_Animator.IsInTransition(layerIndex))
                {
                    m_reactivateRealtimeBehaviours = false;
                    if (!IsDefeated)
                    {
                        StartAllRealtimeBehaviours();
                    }
                }
            }
        }

        if (m_assetController != null)
        {
            // The animator is paused for as long as a frame trap applies. While time is left on
            // the trap, the step returns here, so the character keeps still. Once the time runs
            // out, the trap flag is cleared, the animator runs again, and the rest of the step
            // continues.
            m_assetController.EnableAnimator(!m_assetController.ApplyFrameTrap);
        }

        if (m_assetController.ApplyFrameTrap)
        {
            m_assetController.FrameTrapTimeLeft -= Time.fixedDeltaTime;
            if (m_assetController.FrameTrapTimeLeft <= 0.0f)
            {
                m_assetController.ApplyFrameTrap = false;
                m_assetController.EnableAnimator(!m_assetController.ApplyFrameTrap);
            }
            else
            {
                return;
            }
        }

        if (m_knockbackInvoked)
        {
            if (IsMoveable)
            {
                if (m_knockbackAdjustable)
                {
                    StartCoroutine(AdjustKnockBackCoroutine(m_knockbackSpeed));
                }
                else
                {
                    StartCoroutine(KnockBackCoroutine(m_knockbackSpeed));
                }
            }

            m_knockbackInvoked = false;
        }

        // A stopped character only resets both animation values to zero.
        if (CurrentSpeed.magnitude <= 0)
        {
            m_assetController.UpdateSpeed(0);
            m_assetController.UpdatePushBack(0);
            return;
        }

        if (!IsMoveable)
        {
            // An immobile character has both speeds zeroed, so any motion stops on the next step.
            MoveSpeed = PushSpeed = Vector3.zero;
            return;
        }

        RaycastHit hitInfo;
        float speedMagnitude = CurrentSpeed.magnitude;
        // The probe reaches exactly as far as this step will travel. For example, speed 10 with a
        // fixed step of 0.02 seconds probes 0.2 units ahead.
        bool collisionDetected = CheckCollision(CurrentSpeed, out hitInfo, speedMagnitude * Time.fixedDeltaTime);
        if (collisionDetected)
        {
            // A walk that hits something stops at once, with no collision sounds and no collision
            // handling; the realtime behaviours the walk stopped start again, as at the walk's end.
            if (m_walkActive)
            {
                StopCoroutine(m_walkCoroutine);
                m_walkActive = false;
                MoveSpeed = Vector3.zero;
                StartAllRealtimeBehaviours();
                return;
            }

            // Outside a walk, a hit plays the matching collision sound and passes the hit to the
            // attack behaviour instead of moving this step.
            HandleCollisionSounds(hitInfo);
            AttackBehaviour.UpdateCollision(new RaycastHitInfo(hitInfo));
        }
        else
        {
            // Push motion takes over from normal movement while a push runs, unless the movement
            // behaviour ignores pushes.
            if (!MovementBehaviour.IsPushRunning || MovementBehaviour.IgnorePush)
            {
                MovementBehaviour.Move(Time.fixedDeltaTime);
            }
            else
            {
                MovementBehaviour.Push(Time.fixedDeltaTime);
            }
        }
        
        TryActivateSlowMotion();

        MovementBehaviour.UpdateCharacterSpeed();

        if (MovementBehaviour != null && MovementBehaviour.BehaviourBalancing != null)
        {
            // The move value is the speed as a fraction of the balancing's active maximum. The
            // push value divides out PushModifier first, so with a push speed of 6, a modifier of
            // 2 and m_maxPush 3 the value is 1.
            m_assetController.UpdateSpeed(MoveSpeed.magnitude / MovementBehaviour.BehaviourBalancing.ActiveMaxSpeed);
            m_assetController.UpdatePushBack((PushSpeed.magnitude / PushModifier) / m_maxPush);
        }

        // Flockers turn to face their movement on every step that gets this far.
        if (this is FlockerCharacterController)
        {
            UpdateDirection(true);
        }
    }

    /// <summary>
    /// Plays sounds only for flockers and pigs. A flocker or pig among the struck collider's
    /// parents counts as a character hit, and an ArenaProp on the collider itself counts as an
    /// object hit. Anything else counts as a boundary. If the matching sound prefab is unset, the
    /// method returns silently.
    /// </summary>
    protected virtual void HandleCollisionSounds(RaycastHit hitInfo)
    {
        if (m_maxFlockerSpeed == 0.0f)
        {
            m_maxFlockerSpeed = DIContainerBalancing.MovementBehaviourBalancingDataProvider.GetBalancingData("movement_flocker_default").ActiveMaxSpeed;
        }

        float volume = m_collisionVolumeMultiplier.Evaluate(MovementBehaviour.ActiveSpeed.magnitude / m_maxFlockerSpeed);

        if (this is FlockerCharacterController || this is PigCharacterController)
        {
            FlockerCharacterController flocker = hitInfo.collider.transform.GetComponentInParent<FlockerCharacterController>();
            PigCharacterController pig = hitInfo.collider.transform.GetComponentInParent<PigCharacterController>();
            ArenaProp prop = hitInfo.collider.transform.GetComponent<ArenaProp>();
            if (flocker || pig)
            {
                if (m_characterCollisionSFX == null)
                {
                    return;
                }

                DIContainer.GetAudioManager().PlayFromAsset(m_characterCollisionSFX.name, gameObject, volume);
            }
            else if (prop)
            {
                if (m_objectCollisionSFX == null)
                {
                    return;
                }

                DIContainer.GetAudioManager().PlayFromAsset(m_objectCollisionSFX.name, gameObject, volume);
            }
            else
            {
                if (m_boundaryCollisionSFX == null)
                {
                    return;
                }

                DIContainer.GetAudioManager().PlayFromAsset(m_boundaryCollisionSFX.name, gameObject, volume);
            }
        }
    }

    /// <summary>
    /// Clears the attack state and destroys the timer object, which lives outside this character's
    /// hierarchy in the combat UI.
    /// </summary>
    void OnDestroy()
    {
        if (AttackBehaviour != null)
        {
            AttackBehaviour.CleanUpAttackState(true, true);
        }

        DestroyTurnTimer();
    }

    public void DestroyTurnTimer()
    {
        if (m_turnTimer != null)
        {
            Destroy(m_turnTimer.gameObject);
        }
    }

    /// <summary>
    /// Looks ahead along MoveSpeed as far as the pig's estimator radius. When the probe hits the
    /// pig the gameplay core returns (found on the hit transform or one of its parents),
    /// slow-motion estimation is switched on if the estimated damage from this character would be
    /// at least the pig's current health. Any other hit leaves the estimation untouched.
    /// </summary>
    private void TryActivateSlowMotion()
    {
        if (MonoBehaviourRegistry.Instance != null && 
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() != null && 
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().IsOnePigAlive())
        {
            PigCharacterController pig = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetAlivePig();
            if (pig != null)
            {
                RaycastHit hitInfo;
                if (CheckCollision(MoveSpeed, out hitInfo, pig.SlowMotionEstimatorRadius))
                {
                    BaseCharacterController target = hitInfo.transform.GetComponent<BaseCharacterController>();
                    if (target == null)
                    {
                        target = hitInfo.transform.GetComponentInParent<BaseCharacterController>();
                        if (target == null)
                        {
                            return;
                        }
                    }

                    if (target != pig)
                    {
                        return;
                    }

                    float estimatedDamage = pig.GetEstimatedDamage(CurrentDamage, this, transform.position, pig.transform.position);
                    pig.ActivateSlowMoEstimation(pig.CurrentHealth <= estimatedDamage);
                }
            }
        }
    }

    /// <summary>
    /// Uses one of two probes. If the asset has a Rigidbody and no mask is given, the rigidbody
    /// itself is swept. Otherwise a capsule shaped like the collider is cast forward in small steps
    /// against the given mask, or against the obstacle mask when none is given. Only the direction
    /// of speed matters, because dist sets how far to look.
    /// </summary>
    public bool CheckCollision(Vector3 speed, out RaycastHit hitInfo, float dist, int layermask = -1, float distanceStep = 0.01f)
    {
        bool collisionDetected = false;
        float moveDistance = 0;

        Rigidbody characterBody = m_asset.GetComponent<Rigidbody>();
        if (characterBody != null && layermask < 0)
        {
            // These layer-pair ignores change the global physics matrix for the sweep. They are
            // set back to false in reverse order right after it.
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Interactables"), 
                LayerMask.NameToLayer("Rubble"), true);
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Interactables"),
                LayerMask.NameToLayer("ArenaSpectators"), true);
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Interactables"),
                LayerMask.NameToLayer("LogicTrigger"), true);
            bool collider = m_capsuleCollider.enabled;
            if (!(this is FlockerCharacterController))
            {
                // Since the PlayerTakeoverBehaviour makes player-controlled AI pigs sweep test with the 
                // enabled collider under some circumstances, it isn't possible to disable the collider
                // for those cases. In addition, AI pigs should be able to sweep test them as well from time 
                // to time when they're stunned or falling as well.
                m_capsuleCollider.enabled = true;
            }
            // A rigidbody sweep tests all colliders attached to the body, so the child colliders
            // are switched off to leave only the capsule in the test.
            DisableChildColliders();
            collisionDetected = characterBody.SweepTest(speed.normalized, out hitInfo, dist);
            m_capsuleCollider.enabled = collider;
            ResetChildColliders();
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Interactables"), 
                LayerMask.NameToLayer("LogicTrigger"), false);
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Interactables"),
                LayerMask.NameToLayer("ArenaSpectators"), false);
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Interactables"), 
                LayerMask.NameToLayer("Rubble"), false);
        }
        else
        {
            if (layermask < 0)
		    {
			    layermask = m_obstacleHitLayerMask;
            }

            // The cast length grows by distanceStep each pass and is capped at dist, and the loop
            // stops at the first hit. For dist 0.035 and step 0.01 it casts 0.01, 0.02, 0.03 and
            // then 0.035. A dist of zero still makes one cast of length zero.
            do
            {
                moveDistance += distanceStep;
                if (moveDistance > dist)
                {
                    moveDistance = dist;
                }

                // The capsule's end points sit height minus radius below and above its centre. The
                // cast radius is the collider radius plus 0.001, scaled by the transform's X
                // scale.
                Vector3 point1 = m_capsuleCollider.transform.position + m_capsuleCollider.center - new Vector3(0, m_capsuleCollider.height - m_capsuleCollider.radius, 0);
                Vector3 point2 = m_capsuleCollider.transform.position + m_capsuleCollider.center + new Vector3(0, m_capsuleCollider.height - m_capsuleCollider.radius, 0);

                collisionDetected = Physics.CapsuleCast(point1, point2, (m_capsuleCollider.radius + 0.001f) * transform.localScale.x, speed.normalized, out hitInfo, moveDistance, layermask);

                if (collisionDetected)
                {
                    break;
                }
            }
            while (moveDistance < dist);
        }

        return collisionDetected;
    }

    /// <summary>
    /// The states are recorded right before disabling, so ResetChildColliders puts back whatever
    /// each child had at that moment.
    /// </summary>
    private void DisableChildColliders()
    {
        foreach (UnityEngine.Collider collider in m_childColliders)
        {
            m_childColliderStates[collider] = collider.enabled;
            collider.enabled = false;
        }
    }

    private void ResetChildColliders()
    {
        foreach (UnityEngine.Collider collider in m_childColliders)
        {
            collider.enabled = m_childColliderStates[collider];
        }
    }

    internal float GetRadius()
    {
        return m_capsuleCollider.radius;
    }

    /// <summary>
    /// Ignored while the character is not moveable. A walk already in progress is stopped and
    /// replaced, so only one walk coroutine runs at a time.
    /// </summary>
    public void Walk(Vector3 direction, float speed, float duration, float accelerationDuration)
    {
        if (!IsMoveable)
        {
            return;
        }

        if (m_walkActive)
        {
            StopCoroutine(m_walkCoroutine);
        }

        m_walkCoroutine = StartCoroutine(WalkRoutine(direction, speed, duration, accelerationDuration));
    }

    /// <summary>
    /// The character walks in three phases after waiting for all realtime behaviours to stop. First
    /// it accelerates along the acceleration curve, then it holds its speed, then it decelerates,
    /// and finally it stops and restarts the behaviours. For duration 5 and acceleration time 1,
    /// speeding up ends after about 1 second with 4 left, holding lasts until 1 second remains, and
    /// slowing down takes at most that last second.
    /// </summary>
    private IEnumerator WalkRoutine(Vector3 direction, float speed, float duration, float accelerationTime)
    {
        yield return StartCoroutine(StopAllRealtimeBehavioursBlocking());

        m_walkActive = true;

        CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        AnimationCurve accelerationCurve = core.GetCurve("pig_acceleration");
        AnimationCurve decelerationCurve = core.GetCurve("pig_deceleration");
        
        float timer = 0;
        float startDuration = duration;

        // Setting a unit vector first gives each later step a direction to scale through
        // MoveSpeed.normalized.
        MoveSpeed = direction.normalized;
        while (true)
        {
            yield return new WaitForFixedUpdate();

            // The timer goes from 0 to 1 over accelerationTime seconds; with an acceleration time
            // of 0.5 it gains twice the fixed step each pass.
            timer += Time.fixedDeltaTime * (1 / accelerationTime);

            timer = timer > 1 ? 1.0f : timer;

            duration -= Time.fixedDeltaTime;

            float currentSpeed = accelerationCurve.Evaluate(timer) * speed;
            MoveSpeed = MoveSpeed.normalized * currentSpeed;
            m_assetController.m_Animator.SetFloat("ActiveSpeed", Mathf.Clamp01(currentSpeed / MovementBehaviour.MaxActiveSpeed));
            // Acceleration also ends once half of the duration is used up, so short walks do not
            // spend their whole time speeding up.
            if (timer >= 1 || duration <= startDuration / 2)
            {
                break;
            }
        }

        while (true)
        {
            yield return new WaitForFixedUpdate();
            
            duration -= Time.fixedDeltaTime;
            m_assetController.m_Animator.SetFloat("ActiveSpeed", Mathf.Clamp01(MoveSpeed.magnitude / MovementBehaviour.MaxActiveSpeed));
            // The hold phase ends with one second left, and that second is given to deceleration.
            if (duration <= 1)
            {
                break;
            }
        }

        timer = 0;

        while (true)
        {
            yield return new WaitForFixedUpdate();

            timer += Time.fixedDeltaTime * (1 / accelerationTime);

            timer = timer > 1 ? 1.0f : timer;

            duration -= Time.fixedDeltaTime;

            float currentSpeed = decelerationCurve.Evaluate(timer) * speed;
            MoveSpeed = MoveSpeed.normalized * currentSpeed;
            m_assetController.m_Animator.SetFloat("ActiveSpeed", Mathf.Clamp01(currentSpeed / MovementBehaviour.MaxActiveSpeed));
            if (timer >= 1 || duration <= 0)
            {
                break;
            }
        }

        MoveSpeed = Vector3.zero;
        m_assetController.m_Animator.SetFloat("ActiveSpeed", 0);
        m_walkActive = false;
        StartAllRealtimeBehaviours();
    }

    public virtual IEnumerator Attack(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters = null)
    {
        // The threat effect is cleared before the attack runs, because the threatened attack is
        // now taking place.
        RemoveLastingVFX(AttackBehaviour.Guid + ":OnThreat");
        yield return StartCoroutine(AttackBehaviour.Execute(speed, lastAttackInTurn, parameters));
    }

    public virtual void Clicked()
    {
    }

    /// <summary>
    /// Without passive skills the damage is returned unchanged. Otherwise a multiplier starting at
    /// 1 is passed through every effect of every passive behaviour, and each effect returns the
    /// next value. For example, if one effect turns 1 into 0.5 and the next turns 0.5 into 0.75,
    /// damage 100 becomes 75.
    /// </summary>
    public float GetEstimatedReceivedDamage(float damage, BaseCharacterController attacker, bool isCritical, AttackDirectionType direction)
    {
        if (PassiveCombatBehaviours == null || PassiveCombatBehaviours.Count <= 0)
        {
            return damage;
        }

        float damageMultiplier = 1.0f;
        // The values are copied into a list before iterating.
        List<TimedPassiveSkill> skills = new List<TimedPassiveSkill>(PassiveCombatBehaviours.Values);
        foreach (TimedPassiveSkill skill in skills)
        {
            if (skill.CombatBehaviour == null)
            {
                continue;
            }

            foreach (IAttackEffect attackEffect in skill.CombatBehaviour.Effects)
            {
                damageMultiplier = attackEffect.GetDefensiveDamageModifier(damageMultiplier, attacker, isCritical, direction);
            }
        }

        return damage * damageMultiplier;
    }

    public virtual bool IsCriticalAttack(Vector3 hitPoint, BaseCharacterController attacker)
    {
        return GetIncomingAttackDirection(hitPoint) == AttackDirectionType.Back;
    }

    /// <summary>
    /// Measures the angle between the vector from the hit point to this character and the
    /// character's forward direction. A hit point straight behind gives that vector the forward
    /// direction, so the angle is 0 and counts as Back; a hit point straight ahead gives 180 and
    /// counts as Front. Anything under 80 degrees counts as Back.
    /// </summary>
    public AttackDirectionType GetIncomingAttackDirection(Vector3 hitPoint)
    {
        float angle = Vector3.Angle(transform.position - hitPoint, transform.forward);

        return angle < 80.0f ? AttackDirectionType.Back : AttackDirectionType.Front;
    }

    /// <summary>
    /// Special skills use the combatant's skill level, and every other type is level 1.
    /// </summary>
    public int GetSkillLevel(CombatSkillBalancingData skill)
    {
        if (skill.Type == SkillTypes.Special)
        {
            return Combatant.SkillLevel;
        }

        return 1;
    }

    /// <summary>
    /// Does nothing without an asset controller or while SkipGetHitAnimation is set.
    /// </summary>
    public virtual void PlayGetHit()
    {
        if (m_assetController == null || SkipGetHitAnimation)
        {
            return;
        }

        m_assetController.PlayGetHit();
    }

    public void AddRealtimeBehaviour(string behaviourName, Dictionary<string, string> behaviourParameters)
    {
        Type type = Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + behaviourName + "RealtimeBehaviour");
        // The type name is built as "PELVAVIO.Combat.CharacterBehaviour.<name>RealtimeBehaviour". It is
        // skipped when the type is unknown or the component already exists, so each behaviour type
        // is added at most once.
        if (type == null || base.gameObject.GetComponent(type) != null)
        {
            return;
        }

        // The new behaviour starts at once and is also tracked, so the start and stop methods
        // below reach it.
        BaseRealtimeBehaviour behaviour = base.gameObject.AddComponent(type) as BaseRealtimeBehaviour;
        behaviour.SetParameters(behaviourParameters);
        behaviour.StartExecution();
        m_realtimeBehaviours.Add(behaviour);
    }

    /// <summary>
    /// These loops run backwards so that removing a null entry does not skip the element after it.
    /// </summary>
    public void StartAllRealtimeBehaviours()
    {
        for (int i = m_realtimeBehaviours.Count - 1; i >= 0; i--)
        {
            if (m_realtimeBehaviours[i] == null)
            {
                m_realtimeBehaviours.RemoveAt(i);
                continue;
            }

            m_realtimeBehaviours[i].StartExecution();
        }
    }

    public void StopAllRealtimeBehaviours(bool reactivate = false, bool cleanup = false, bool forced = false)
    {
        for (int i = m_realtimeBehaviours.Count - 1; i >= 0; i--)
        {
            if (m_realtimeBehaviours[i] == null)
            {
                m_realtimeBehaviours.RemoveAt(i);
                continue;
            }

            m_realtimeBehaviours[i].StopExecution(cleanup, forced);
        }

        // Only sets the reactivation flag; FixedUpdate does the restart later, once the character
        // is standing still.
        if (reactivate)
        {
            m_reactivateRealtimeBehaviours = true;
        }
    }

    /// <summary>
    /// Waits for each behaviour's blocking stop before moving on to the next, so they stop one
    /// after another. WalkRoutine relies on this before it sets its speed.
    /// </summary>
    public IEnumerator StopAllRealtimeBehavioursBlocking(bool reactivate = false, bool forced = false)
    {
        for (int i = m_realtimeBehaviours.Count - 1; i >= 0; i--)
        {
            if (m_realtimeBehaviours[i] == null)
            {
                m_realtimeBehaviours.RemoveAt(i);
                continue;
            }

            yield return StartCoroutine(m_realtimeBehaviours[i].StopExecutionBlocking(forced));
        }

        if (reactivate)
        {
            m_reactivateRealtimeBehaviours = true;
        }
    }

    /// <summary>
    /// Each skill is added as a permanent, unconstrained passive under a fresh random guid, with
    /// this character as originator.
    /// </summary>
    public void RegisterPassiveSkills(List<string> list)
    {
        foreach (string skill in list)
        {
            AddPermanentPassiveSkill(skill, this, false, Guid.NewGuid().ToString());
        }
    }

    /// <summary>
    /// The call is skipped when the reference guid is already used, when the skill name has no
    /// balancing, or when a "Unique" skill of the same type is already present. The behaviour type
    /// is found by name as TargetingBehaviour plus "Behaviour", ignoring case. Because throwOnError
    /// is true, an unknown name raises an exception instead of returning null.
    /// </summary>
    public void AddPermanentPassiveSkill(string skillName, BaseCharacterController originator, bool constrain, string referenceGuid, bool registerInCombatant = true)
    {
        if (PassiveCombatBehaviours.ContainsKey(referenceGuid))
        {
            return;
        }

        CombatSkillBalancingData skillBalancing;
        if (!DIContainerBalancing.CombatSkillBalancingDataProvider.TryGetBalancingData(skillName, out skillBalancing))
        {
            return;
        }

        if (skillBalancing.Parameters.ContainsKey("Unique") && ContainsPassiveSkillOfType(skillBalancing, originator))
        {
            return;
        }

        if (registerInCombatant)
        {
            Combatant.RegisterSpecialSkill(DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(skillName));
        }

        ICombatBehaviour combatBehaviour = null;
        combatBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + skillBalancing.TargetingBehaviour + "Behaviour", true, true)) as ICombatBehaviour;
        combatBehaviour.Init(this, skillBalancing);
        // The originator's SkillOriginator is stored, not the originator itself, so the skill is
        // credited to whoever the originator names.
        PassiveCombatBehaviours.Add(referenceGuid, new TimedPassiveSkill(combatBehaviour, originator.SkillOriginator, constrain));
        CreateLastingVFX(combatBehaviour, "OnAdd");

        TriggerPassiveSkillOnAdd(referenceGuid);
    }

    /// <summary>
    /// A zero duration is ignored. Existing keys are re-added only for "Refresh" skills or when an
    /// extension is given. A "Unique" skill that already exists is refreshed, extended or dropped
    /// instead of being duplicated.
    /// </summary>
    public void AddTimedPassiveSkill(string skillName, BaseCharacterController originator, bool constrain,
        int duration, List<BehaviourTriggers> countdownTriggers, string referenceGuid, int extend = 0)
    {
        if (duration == 0)
        {
            return;
        }

        CombatSkillBalancingData skillBalancing;
        if (!DIContainerBalancing.CombatSkillBalancingDataProvider.TryGetBalancingData(skillName, out skillBalancing))
        {
            return;
        }

        // "Refresh" passives refresh on re-activation
        bool refreshable = skillBalancing.Parameters.ContainsKey("Refresh");
        if (PassiveCombatBehaviours.ContainsKey(referenceGuid) && !refreshable && extend <= 0)
        {
            return;
        }

        // "Unique" passives extend their currently present ‘alter-ego’ on re-activation
        if (skillBalancing.Parameters.ContainsKey("Unique") && ContainsPassiveSkillOfType(skillBalancing, originator))
        {
            if (refreshable)
            {
                RefreshTimedPassiveSkill(referenceGuid);
                return;
            }
            else if (extend > 0 && 
                (countdownTriggers.Contains(BehaviourTriggers.EndOfTurn) && AttackBehaviour.IsAttackFinished()) == false)
            {
                string key = GetKeyOfPassiveSkillOfType(skillBalancing, originator);
                if (!string.IsNullOrEmpty(key))
                {
                    ExtendTimedPassiveSkill(key, extend);
                    return;
                }
            }
            else
            {
                return;
            }
        }

        // With an extension and an EndOfTurn countdown while the attack is still running, the new
        // skill gets one extra turn; for example, duration 2 becomes 3.
        if (extend > 0 && countdownTriggers.Contains(BehaviourTriggers.EndOfTurn) && !AttackBehaviour.IsAttackFinished())
        {
            ++duration;
        }

        ICombatBehaviour combatBehaviour = null;
        combatBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + skillBalancing.TargetingBehaviour + "Behaviour", true, true)) as ICombatBehaviour;
        combatBehaviour.Init(this, skillBalancing);
        PassiveCombatBehaviours.Add(referenceGuid, new TimedPassiveSkill(combatBehaviour, originator.SkillOriginator, constrain, duration, countdownTriggers));
        CreateLastingVFX(combatBehaviour, "OnAdd");
        TriggerPassiveSkillOnAdd(referenceGuid);
    }

    /// <summary>
    /// Refreshes only when the existing skill's behaviour has finished executing. A copy replaces
    /// the old entry, and every lasting effect key holding the old behaviour Guid is rewritten to
    /// the copy's Guid, so later removal by the new Guid still finds those effects.
    /// </summary>
    private void RefreshTimedPassiveSkill(string referenceGuid)
    {
        if (!PassiveCombatBehaviours.ContainsKey(referenceGuid))
        {
            return;
        }

        if (!PassiveCombatBehaviours[referenceGuid].CombatBehaviour.IsAttackFinished())
        {
            return;
        }

        // Refresh Turn Counter and executions count
        TimedPassiveSkill skill = PassiveCombatBehaviours[referenceGuid];
        TimedPassiveSkill refreshed = skill.CreateCopy();

        // Exchange lasting VFX references for the refreshed instance as well
        List<string> lastingKeys = new List<string>(m_lastingVFX.Keys);
        for (int i = lastingKeys.Count - 1; i >= 0; i--)
        {
            if (!lastingKeys[i].Contains(skill.CombatBehaviour.Guid))
            {
                continue;
            }

            string newKey = lastingKeys[i].Replace(skill.CombatBehaviour.Guid, refreshed.CombatBehaviour.Guid);
            m_lastingVFX.Add(newKey, m_lastingVFX[lastingKeys[i]]);
            m_lastingVFX.Remove(lastingKeys[i]);
        }

        PassiveCombatBehaviours[referenceGuid] = refreshed;
    }

    /// <summary>
    /// Extensions of zero or less, and unknown keys, are ignored.
    /// </summary>
    private void ExtendTimedPassiveSkill(string referenceGuid, int extension)
    {
        if (!PassiveCombatBehaviours.ContainsKey(referenceGuid) || extension <= 0)
        {
            return;
        }

        PassiveCombatBehaviours[referenceGuid].IncreaseRemainingDuration(extension);
    }

    /// <summary>
    /// A skill that can run on OnAdd is started as a coroutine on the gameplay core rather than on
    /// this character, so it does not depend on this object's coroutines. Its duration is then
    /// updated with the executed flag set.
    /// </summary>
    private void TriggerPassiveSkillOnAdd(string key)
    {
        if (!PassiveCombatBehaviours.ContainsKey(key))
        {
            return;
        }

        TimedPassiveSkill skill = PassiveCombatBehaviours[key];
        if (skill == null || skill.CombatBehaviour == null)
        {
            return;
        }
        
        bool terminated = false;
        if(skill.CanExecute(BehaviourTriggers.OnAdd, null, new Dictionary<string, object>()))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().StartCoroutine(ExecutePassiveSkill(BehaviourTriggers.OnAdd, skill, new Dictionary<string, object>()));
            terminated = true;
        }

        UpdatePassiveSkillDuration(key, skill, BehaviourTriggers.OnAdd, null, terminated);
    }
    
    /// <summary>
    /// Matches on the skill's NameId. When the originator is a flocker, only skills constrained to
    /// that flocker's team count. If no live skill matches, the unique skill cache is checked with
    /// the same NameId and team name, or with "null" when there is no team.
    /// </summary>
    public bool ContainsPassiveSkillOfType(CombatSkillBalancingData skillBalancing, BaseCharacterController originator)
    {
        FlockerTeam team = null;
        if (originator != null && originator is FlockerCharacterController)
        {
            team = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(originator as FlockerCharacterController);
        }

        foreach (TimedPassiveSkill skill in PassiveCombatBehaviours.Values)
        {
            if (!skill.CombatBehaviour.SkillBalancing.NameId.Equals(skillBalancing.NameId))
            {
                continue;
            }

            if (team != null && !skill.IsConstrained(team))
            {
                continue;
            }

            return true;
        }

        // If by any chance the passive isn't added yet but process as active right now
        foreach (string entry in m_uniqueSkillCache)
        {
            if (!entry.Equals(skillBalancing.NameId + ":" + (team == null ? "null" : team.name)))
            {
                continue;
            }

            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Uses the same matching as ContainsPassiveSkillOfType but returns the first matching key, and
    /// does not consult the cache. Returns null when nothing matches.
    /// </summary>
    private string GetKeyOfPassiveSkillOfType(CombatSkillBalancingData skillBalancing, BaseCharacterController originator)
    {
        FlockerTeam team = null;
        if (originator != null && originator is FlockerCharacterController)
        {
            team = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(originator as FlockerCharacterController);
        }

        foreach (KeyValuePair<string, TimedPassiveSkill> entry in PassiveCombatBehaviours)
        {
            if (!entry.Value.CombatBehaviour.SkillBalancing.NameId.Equals(skillBalancing.NameId))
            {
                continue;
            }

            if (team != null && !entry.Value.IsConstrained(team))
            {
                continue;
            }

            return entry.Key;
        }

        return null;
    }

    /// <summary>
    /// Rebuilds the cache from the current passives, keeping one entry per "Unique" NameId and
    /// originating team. Until ClearUniquePassiveSkillCache runs, those skills still count as
    /// present even after their entries leave PassiveCombatBehaviours.
    /// </summary>
    public void CacheUniquePassiveSkills()
    {
        CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        FlockerTeam team = null;
        string key = string.Empty;

        m_uniqueSkillCache.Clear();

        foreach (TimedPassiveSkill skill in PassiveCombatBehaviours.Values)
        {
            team = skill.GetOriginatingTeam(core);
            key = skill.CombatBehaviour.SkillBalancing.NameId + ":" + (team != null ? team.name : "null");
            if (!skill.CombatBehaviour.SkillBalancing.Parameters.ContainsKey("Unique") || m_uniqueSkillCache.Contains(key))
            {
                continue;
            }

            m_uniqueSkillCache.Add(key);
        }
    }

    public void ClearUniquePassiveSkillCache()
    {
        m_uniqueSkillCache.Clear();
    }

    public void RemovePassiveSkill(string referenceGuid)
    {
        if (string.IsNullOrEmpty(referenceGuid) || !PassiveCombatBehaviours.ContainsKey(referenceGuid))
        {
            return;
        }

        // Removal by the bare behaviour Guid takes its OnAdd, OnThreat and OnExecution effects
        // together.
        RemoveLastingVFX(PassiveCombatBehaviours[referenceGuid].CombatBehaviour.Guid);
        PassiveCombatBehaviours.Remove(referenceGuid);
    }

    /// <remarks>This method is an exception as a passive skill removing method. It will also remove
    /// equally typed, but still applied passive skill effects, including those applied by temporary
    /// trap objects by other characters (e.g. "CurseIntervall"). For exception purpose only!</remarks>
    public void RemoveAllPassiveSkillsOfType(string type)
    {
        if (string.IsNullOrEmpty(type))
        {
            return;
        }

        List<string> keys = new List<string>(PassiveCombatBehaviours.Keys);
        for (int i = keys.Count - 1; i >= 0; i--)
        {
            // The type is lowercased before comparing, so only NameIds written in lowercase can
            // match.
            if (!PassiveCombatBehaviours[keys[i]].CombatBehaviour.SkillBalancing.NameId.Equals(type.ToLower()))
            {
                continue;
            }

            RemoveLastingVFX(PassiveCombatBehaviours[keys[i]].CombatBehaviour.Guid);
            PassiveCombatBehaviours.Remove(keys[i]);
        }
    }

    /// <summary>
    /// Advances the turn counter of each passive that may run for the given team. Skills marked
    /// StunAffected are skipped while the character is stunned. Durations are not touched here.
    /// </summary>
    public void UpdatePassiveSkillTimers(FlockerTeam currentTeam)
    {
        if (PassiveCombatBehaviours == null || PassiveCombatBehaviours.Count <= 0)
        {
            return;
        }

        foreach (KeyValuePair<string, TimedPassiveSkill> entry in PassiveCombatBehaviours)
        {
            if (entry.Value == null || entry.Value.CombatBehaviour == null)
            {
                continue;
            }

            if (!entry.Value.CanExecuteForTeam(currentTeam))
            {
                continue;
            }

            if (HasPassiveSkillParameter("Stunned", null) && entry.Value.HasSkillParameter("StunAffected", null))
            {
                continue;
            }

            entry.Value.CombatBehaviour.UpdateTurnCounter();
        }
    }

    /// <summary>
    /// Only passive-type skills with a positive Timer are changed, and the counter is floored at
    /// zero. From 2, an amount of -1 gives 1 and creates the OnThreat effect, while -5 gives 0 and
    /// removes it.
    /// </summary>
    public void IncreasePassiveSkillTimers(int amount)
    {
        if (PassiveCombatBehaviours == null || PassiveCombatBehaviours.Count <= 0)
        {
            return;
        }

        foreach (KeyValuePair<string, TimedPassiveSkill> entry in PassiveCombatBehaviours)
        {
            if (entry.Value.CombatBehaviour == null || entry.Value.CombatBehaviour.SkillBalancing.Timer <= 0 ||
                entry.Value.CombatBehaviour.SkillBalancing.Type != SkillTypes.Passive)
            {
                continue;
            }

            entry.Value.CombatBehaviour.TurnCounter = Mathf.Max(entry.Value.CombatBehaviour.TurnCounter + amount, 0);
            if (entry.Value.CombatBehaviour.TurnCounter == 1)
            {
                CreateLastingVFX(entry.Value.CombatBehaviour, "OnThreat");
            }
            else
            {
                RemoveLastingVFX(entry.Value.CombatBehaviour.Guid + ":OnThreat");
            }
        }
    }

    /// <summary>
    /// Each runnable skill starts as a coroutine on the gameplay core without waiting, and its
    /// duration is updated at once. A snapshot of the keys is used because a duration update can
    /// remove the entry. The stun check is made once, before the loop.
    /// </summary>
    public void TriggerPassiveSkills(BehaviourTriggers trigger, FlockerTeam currentTeam, Dictionary<string, object> parameters)
    {
        if (PassiveCombatBehaviours == null || PassiveCombatBehaviours.Count <= 0)
        {
            return;
        }

        bool stunned = HasPassiveSkillParameter("Stunned", null);
        bool terminated = false;
        TimedPassiveSkill entry = null;
        List<string> keys = new List<string>(PassiveCombatBehaviours.Keys);
        for (int i = keys.Count - 1; i >= 0; i--)
        {
            entry = PassiveCombatBehaviours[keys[i]];
            // The && binds tighter than ||, so StunAffected skills are skipped only while stunned.
            if (entry == null || stunned && entry.HasSkillParameter("StunAffected", null))
            {
                continue;
            }

            terminated = false;
            if (entry.CanExecute(trigger, currentTeam, parameters))
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().StartCoroutine(
                    ExecutePassiveSkill(trigger, entry, parameters));
                terminated = true;
            }

            UpdatePassiveSkillDuration(keys[i], entry, trigger, currentTeam, terminated);
        }
    }

    /// <summary>
    /// Same as TriggerPassiveSkills, but each execution finishes before that skill's duration is
    /// updated and the next skill is checked.
    /// </summary>
    public IEnumerator TriggerPassiveSkillsBlocking(BehaviourTriggers trigger, FlockerTeam currentTeam, Dictionary<string, object> parameters)
    {
        if (PassiveCombatBehaviours == null || PassiveCombatBehaviours.Count <= 0)
        {
            yield break;
        }

        bool stunned = HasPassiveSkillParameter("Stunned", null);
        bool terminated = false;
        TimedPassiveSkill entry = null;
        List<string> keys = new List<string>(PassiveCombatBehaviours.Keys);
        for (int i = keys.Count - 1; i >= 0; i--)
        {
            entry = PassiveCombatBehaviours[keys[i]];
            if (entry == null || stunned && entry.HasSkillParameter("StunAffected", null))
            {
                continue;
            }

            terminated = false;
            if (entry.CanExecute(trigger, currentTeam, parameters))
            {
                yield return MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().StartCoroutine(
                    ExecutePassiveSkill(trigger, entry, parameters));
                terminated = true;
            }

            UpdatePassiveSkillDuration(keys[i], entry, trigger, currentTeam, terminated);
        }
    }

    /// <summary>
    /// The parameters are copied, so the caller's dictionary is left unchanged and each execution
    /// gets its own originator and trigger entries. After the behaviour finishes,
    /// FinishPassiveSkillExecution clears the threat and execution effects, advances the skill's
    /// counter and counts the execution.
    /// </summary>
    private IEnumerator ExecutePassiveSkill(BehaviourTriggers trigger, TimedPassiveSkill skill, Dictionary<string, object> parameters)
    {
        PreparePassiveSkillExecution(skill);
        Dictionary<string, object> paramCopy = new Dictionary<string, object>(parameters);
        paramCopy["originator"] = skill.Originator.SkillOriginator;
        paramCopy["behaviourtrigger"] = trigger;
        yield return MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().
            StartCoroutine(skill.CombatBehaviour.Execute(CurrentSpeed, false, paramCopy));
        FinishPassiveSkillExecution(skill);
    }

    private void PreparePassiveSkillExecution(TimedPassiveSkill skill)
    {
        CreateLastingVFX(skill.CombatBehaviour, "OnExecution");
    }

    private void FinishPassiveSkillExecution(TimedPassiveSkill skill)
    {
        RemoveLastingVFX(skill.CombatBehaviour.Guid + ":OnThreat");
        RemoveLastingVFX(skill.CombatBehaviour.Guid + ":OnExecution");
        skill.CombatBehaviour.UpdateTurnCounter();
        skill.IncreaseExecutionCount(1);
    }

    /// <summary>
    /// Returns true when the skill expired and was removed. A skill expires either because the
    /// trigger ends its duration, or because it just ran and the WhileTerminating update ends it.
    /// Expiry removes only the OnAdd effect. On BeginningOfTurn, a counter of 1 adds the OnThreat
    /// effect.
    /// </summary>
    private bool UpdatePassiveSkillDuration(string referenceGuid, TimedPassiveSkill skill, BehaviourTriggers trigger, 
        FlockerTeam currentTeam, bool executed)
    {
        if (!skill.CanExecuteForTeam(currentTeam))
        {
            return false;
        }

        skill.TryToResetExecutionCount(trigger);
        if (skill.UpdateDuration(trigger) || (executed && skill.UpdateDuration(BehaviourTriggers.WhileTerminating)))
        {
            RemoveLastingVFX(skill.CombatBehaviour.Guid + ":OnAdd");
            PassiveCombatBehaviours.Remove(referenceGuid);
            return true;
        }

        if (trigger == BehaviourTriggers.BeginningOfTurn && skill.CombatBehaviour.TurnCounter == 1)
        {
            CreateLastingVFX(skill.CombatBehaviour, "OnThreat");
        }

        return false;
    }
    
    /// <summary>
    /// Spawns an effect only when the skill names a visual effect asset and its "LastingVFX"
    /// parameter equals the given trigger name. Each spawned object is stored under the behaviour
    /// Guid, trigger name and object instance id, so several objects of one trigger get separate
    /// keys.
    /// </summary>
    public void CreateLastingVFX(ICombatBehaviour behaviour, string name)
    {
        if (string.IsNullOrEmpty(behaviour.SkillBalancing.VisualEffectAssetId))
        {
            return;
        }

        string triggerName = string.Empty;
        if (!behaviour.SkillBalancing.Parameters.TryGetValue("LastingVFX", out triggerName) || 
            !triggerName.Equals(name))
        {
            return;
        }

        VisualEffectPlayData data = new VisualEffectPlayData(gameObject, new List<GameObject>(), (GameObject obj) =>
        {
            m_lastingVFX.Add(behaviour.Guid + ":" + name + ":" + obj.GetInstanceID(), obj);
        });
        data.AdditionalParameters = behaviour.GetVFXParameters();
        TriggerVisualEffectForGuid(behaviour.Guid, data, VFXTrigger.LastingEffect);
    }

    /// <summary>
    /// Every key containing the identifier is removed. Objects with an Animator get the "Remove"
    /// trigger to play out, and others are destroyed at once. A snapshot of the keys allows removal
    /// while iterating.
    /// </summary>
    public void RemoveLastingVFX(string identifier)
    {
        List<string> keys = new List<string>(m_lastingVFX.Keys);
        for (int i = keys.Count - 1; i >= 0; i--)
        {
            if (!keys[i].Contains(identifier))
            {
                continue;
            }

            if (m_lastingVFX[keys[i]] != null)
            {
                Animator animator = m_lastingVFX[keys[i]].GetComponent<Animator>();
                if (animator != null)
                {
                    animator.SetTrigger("Remove");
                }
                else
                {
                    Destroy(m_lastingVFX[keys[i]]);
                }
            }
            m_lastingVFX.Remove(keys[i]);
        }
    }

    /// <summary>
    /// Uses the same removal rule as RemoveLastingVFX, applied to every entry before the map is
    /// cleared.
    /// </summary>
    public void RemoveAllLastingVFX()
    {
        foreach (KeyValuePair<string, GameObject> entry in m_lastingVFX)
        {
            if (entry.Value != null)
            {
                Animator animator = entry.Value.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.SetTrigger("Remove");
                }
                else
                {
                    Destroy(entry.Value);
                }
            }
        }

        m_lastingVFX.Clear();
    }

    /// <summary>
    /// When the originator is a flocker, skill parameters are read for that flocker's team;
    /// otherwise no team is passed.
    /// </summary>
    public bool HasPassiveSkillParameter(string parameter, BaseCharacterController originator)
    {
        FlockerTeam team = null;
        if (originator != null && originator is FlockerCharacterController)
        {
            team = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(originator as FlockerCharacterController);
        }

        string value = string.Empty;
        foreach (TimedPassiveSkill skill in PassiveCombatBehaviours.Values)
        {
            if (!skill.TryGetSkillParameter(parameter, out value, team))
            {
                continue;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds every parameter value that parses as a float. Values "0.2" and "0.3" give 0.5 and
    /// return true. Unparseable values are skipped, and if none parse, the result stays 0 and false
    /// is returned.
    /// </summary>
    public bool TryGetSummedPassiveSkillParameter(string parameter, out float result, BaseCharacterController originator)
    {
        FlockerTeam team = null;
        if (originator != null && originator is FlockerCharacterController)
        {
            team = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(originator as FlockerCharacterController);
        }

        result = 0.0f;
        float summand = 0.0f;
        string summandValue = string.Empty;
        bool found = false;
        foreach (TimedPassiveSkill skill in PassiveCombatBehaviours.Values)
        {
            if (!skill.TryGetSkillParameter(parameter, out summandValue, team) || !float.TryParse(summandValue, out summand))
            {
                continue;
            }

            result += summand;
            found = true;
        }

        return found;
    }

    /// <summary>
    /// The condition decides per skill whether its behaviour's effect for this trigger plays.
    /// </summary>
    public void TriggerPassiveSkillVFX(VFXTrigger trigger, Func<TimedPassiveSkill, bool> condition)
    {
        foreach (TimedPassiveSkill skill in PassiveCombatBehaviours.Values)
        {
            if (!condition.Invoke(skill))
            {
                continue;
            }

            TriggerVisualEffect(trigger, skill.CombatBehaviour);
        }
    }

    /// <summary>
    /// True while any passive behaviour reports that its attack has not finished.
    /// </summary>
    public bool IsPassiveSkillExecuting()
    {
        foreach (TimedPassiveSkill skill in PassiveCombatBehaviours.Values)
        {
            if (skill == null || skill.CombatBehaviour == null || skill.CombatBehaviour.IsAttackFinished())
            {
                continue;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Turns toward the destination first, then moves at the speed handler's current speed for
    /// distance divided by speed seconds. Six units at speed 3 take 2 seconds. Without a speed
    /// handler or settings the character only turns. The callback runs in both cases.
    /// </summary>
    public IEnumerator WalkToPosition(Vector3 destination, float turnDuration, Action callback)
    {
        yield return StartCoroutine(RotateToDirection(Quaternion.LookRotation((destination - transform.position).normalized), turnDuration));
        CharacterSpeedHandler handler = m_assetController.GetComponent<CharacterSpeedHandler>();
        if (handler != null && handler.CurrentSettings != null)
        {
            Vector3 direction = (destination - transform.position).normalized;
            float duration = (destination - transform.position).magnitude / handler.CurrentSettings.m_Speed;
            while (duration > 0)
            {
                yield return new WaitForFixedUpdate();
                duration -= Time.fixedDeltaTime;
                MoveSpeed = direction.normalized * handler.CurrentSettings.m_Speed;
                m_assetController.UpdateSpeed(MoveSpeed.magnitude / MovementBehaviour.MaxActiveSpeed);
            }

            MoveSpeed = Vector3.zero;
            m_assetController.UpdateSpeed(0f);
        }

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Missing settings are logged as an error and end the coroutine; otherwise every field is
    /// forwarded to the full overload.
    /// </summary>
    public IEnumerator JumpToPosition(Vector3 targetPos, JumpSettings settings, bool allowOverride = false)
    {
        if (settings == null)
        {
            DIContainer.Logger.Error(GetType(), "Unable to jump to " + targetPos + 
                " because invalid jump settings where provided!");
            yield break;
        }

        yield return StartCoroutine(JumpToPosition(targetPos, settings.m_MotionCurve, settings.m_Height,
            settings.m_HeightCurve, settings.m_TimingType, settings.m_TimingValue, settings.m_JumpAnimation,
            settings.m_LandAnimation, settings.m_LandAnimationOffset, allowOverride));
    }

    /// <summary>
    /// Reuses the tween's current motion and height curves with the "Jump" and "Land" animation
    /// triggers.
    /// </summary>
    public IEnumerator JumpToPosition(Vector3 targetPos, float height, CHMotionTween.TimingTypes timingType,
        float timingValue, float animationOffset = 0.1f)
    {
        yield return StartCoroutine(JumpToPosition(targetPos, m_motionTween.m_AnimationCurve, height, m_motionTween.m_HeightMotionCurve,
            timingType, timingValue, "Jump", "Land", animationOffset));
    }

    /// <summary>
    /// The jump is refused with a warning when there is no tween, when the target is already
    /// reached, or when another motion is running; with allowOverride, a running motion is stopped
    /// instead. The tween's previous settings are saved and loaded back at the end. During the
    /// flight the capsule is switched off and the rigidbody made kinematic, and both are put back
    /// after landing.
    /// </summary>
    public virtual IEnumerator JumpToPosition(Vector3 targetPos, AnimationCurve motionCurve, float height,
            AnimationCurve heightCurve, CHMotionTween.TimingTypes timingType, float timingValue,
            string jumpAnimation, string landAnimation, float animationOffset = 0.1f, bool allowOverride = false)
    {
        if (m_motionTween == null)
        {
            m_motionTween = GetComponent<CurvedMotionTween>();
        }

        if (m_motionTween == null || m_motionTween.IsPlaying || transform.position == targetPos)
        {
            if (m_motionTween != null && m_motionTween.IsPlaying && allowOverride)
            {
                m_motionTween.Stop();
            }
            else
            {
                string error = name + ": Unable to jump to '" + targetPos + "' because " +
                                        (transform.position == targetPos ? "the position has already been reached!" :
                                        (m_motionTween == null ? "the motion tween is null!" : "another motion is currently running!"));
                DIContainer.Logger.Warn(GetType(), error);
                yield break;
            }
        }

        MotionTweenSettings previousSettings = m_motionTween.GetSettings();

        // Waits at least one frame, and longer until the gameplay core exists.
        do
        {
            yield return null;
        }
        while (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() == null);

        m_motionTween.m_AnimationCurve = motionCurve;
        m_motionTween.m_Timing = timingType;
        m_motionTween.m_DurationInSeconds = timingValue;
        m_motionTween.m_SpeedInUnitsSecond = timingValue;
        m_motionTween.m_UseLocalPosition = true;
        m_motionTween.m_StartTransform = null;
        m_motionTween.m_StartOffset = Vector3.zero;
        m_motionTween.m_EndTransform = null;
        // The end point is an offset from the current position, with no start or end transform, so
        // the tween moves from here to the target.
        m_motionTween.m_EndOffset = targetPos - transform.position;
        m_motionTween.m_CurveHeight = height;
        m_motionTween.m_HeightMotionCurve = heightCurve;

        if (!string.IsNullOrEmpty(jumpAnimation))
        {
            m_assetController.m_Animator.SetTrigger(jumpAnimation);
        }

        bool colliderEnabled = m_capsuleCollider.enabled;
        m_capsuleCollider.enabled = false;
        Rigidbody rbody = m_assetController.GetComponent<Rigidbody>();
        bool rbodyEnabled = rbody.isKinematic;
        rbody.isKinematic = true;

        m_motionTween.Play();

        bool landTriggered = false;
        while (m_motionTween.IsPlaying)
        {
            yield return null;

            // The land trigger fires once the remaining time is no more than animationOffset. With
            // a 1 second tween and offset 0.1 it fires at 0.9 seconds.
            if (m_motionTween.ProgressInTime * m_motionTween.Duration >= m_motionTween.Duration - animationOffset
                && !landTriggered && !string.IsNullOrEmpty(landAnimation))
            {
                m_assetController.m_Animator.SetTrigger(landAnimation);
                landTriggered = true;
            }
        }

        // The position snaps to the target after the tween stops, so the character ends exactly
        // there.
        transform.position = targetPos;
        m_capsuleCollider.enabled = colliderEnabled;
        rbody.isKinematic = rbodyEnabled;

        m_motionTween.LoadSettings(previousSettings);
    }

    /// <summary>
    /// Blends from the start rotation with Slerp, shaped by a curve the gameplay core looks up by
    /// id, over duration seconds of frame time. The final rotation is then set exactly. A zero
    /// duration reaches the end in one frame when frame time is positive.
    /// </summary>
    public IEnumerator RotateToDirection(Quaternion targetRot, float duration = 0.2f, string curveId = "default")
    {
        AnimationCurve curve = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetCurve(curveId);
        Quaternion startRot = transform.rotation;
        float timer = 0;
        do
        {
            timer += Time.deltaTime * (1 / duration);
            timer = Mathf.Min(timer, 1.0f);
            transform.rotation = Quaternion.Slerp(startRot, targetRot, curve.Evaluate(timer));
            yield return null;
        }
        while (timer < 1.0f);

        transform.rotation = targetRot;
    }

    /// <summary>
    /// Same as RotateToDirection, but works on the local rotation.
    /// </summary>
    public IEnumerator RotateToLocalDirection(Quaternion targetRot, float duration = 0.2f, string curveId = "default")
    {
        AnimationCurve curve = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetCurve(curveId);
        Quaternion startRot = transform.localRotation;
        float timer = 0;
        do
        {
            timer += Time.deltaTime * (1 / duration);
            timer = Mathf.Min(timer, 1.0f);
            transform.localRotation = Quaternion.Slerp(startRot, targetRot, curve.Evaluate(timer));
            yield return null;
        }
        while (timer < 1.0f);

        transform.localRotation = targetRot;
    }

    /// <summary>
    /// Frame traps are blocked while circling, and the previous setting is put back at the end.
    /// Each frame the push speed is steered horizontally toward a point offset units from the
    /// centre, turned 120 degrees about the up axis in the chosen direction. After duration the
    /// push is cut to 30 percent, and the coroutine ends once PushSpeed falls to 0.1 or below.
    /// </summary>
    public IEnumerator CircleAround(Vector3 center, bool clockwise, float offset, float speed, float duration = 1.0f)
    {
        bool frameTrap = m_assetController.IsFrameTrapNotAllowed;
        m_assetController.IsFrameTrapNotAllowed = true;

        Vector3 target = center + (Quaternion.AngleAxis(clockwise ? -90f : 90f, Vector3.up) * (center - transform.position).normalized) * offset;
        Vector3 direction = (target - transform.position).normalized;
        float timer = duration;

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            target = center + (Quaternion.AngleAxis(clockwise ? -120f : 120f, Vector3.up) * (center - transform.position).normalized) * offset;

            // Steering pauses when the character is within 0.1 units of the centre, leaving the
            // last push speed in place.
            if ((center - transform.position).magnitude > 0.1f)
            {
                direction = target - transform.position;
                direction.y = 0;
                direction.Normalize();

                PushSpeed = direction * speed;
            }

            yield return null;
        }

        PushSpeed = PushSpeed * 0.3f;

        while (PushSpeed.magnitude > 0.1f)
        {
            yield return null;
        }

        m_assetController.IsFrameTrapNotAllowed = frameTrap;
    }

    public IEnumerator SpreadDamageOverTimeSpan(BaseCharacterController attacker, float totalDamage, float duration, float intervall)
    {
        int hits = 0;
        // This is the number of intervals that fit, rounded down, each hit dealing
        // totalDamage / totalHits. For example, duration 1 with interval 0.25 gives 4 hits of one
        // quarter each.
        int totalHits = (int)(duration / intervall);

        // The timer starts at zero, so the first hit lands on the first frame, and later hits
        // follow every interval. If the interval is longer than the duration, there are no hits. A
        // single combo hit is added up front, not one per hit.
        float intervallTimer = 0;


        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().AddComboHit(this, ComboMeter.ComboHitType.Default, ComboMeter.ComboHitType.Default);
        while (hits < totalHits)
        {
            intervallTimer -= Time.deltaTime;

            if (intervallTimer <= 0)
            {
                intervallTimer = intervall;
                GetHit(attacker, totalDamage / totalHits, Vector3.zero, false, false, true);
                ++hits;
            }

            yield return null;
        }
    }

    /// <summary>
    /// The three convenience overloads build play data for this object with no callback and pass it
    /// to the main TriggerVisualEffect.
    /// </summary>
    public void TriggerVisualEffect(VFXTrigger trigger, ICombatBehaviour source)
    {
        VisualEffectPlayData data = new VisualEffectPlayData(gameObject, new List<GameObject>(), null);
        TriggerVisualEffect(data, trigger, source);
    }

    public void TriggerVisualEffect(VFXTrigger trigger, List<GameObject> targets, Dictionary<GameObject, Vector3> collisionPoints, ICombatBehaviour source)
    {
        VisualEffectPlayData data = new VisualEffectPlayData(gameObject, targets, null);
        data.CollisionPoints = collisionPoints;
        TriggerVisualEffect(data, trigger, source);
    }

    public void TriggerVisualEffect(VFXTrigger trigger, Vector3 movementTarget, ICombatBehaviour source)
    {
        VisualEffectPlayData data = new VisualEffectPlayData(gameObject, null, null);
        data.MovementTarget = movementTarget;
        TriggerVisualEffect(data, trigger, source);
    }

    /// <summary>
    /// Fills in empty targets and the source's effect parameters. The first impact and the first KO
    /// of the attack behaviour also play their First variants, and their flags are cleared so later
    /// ones do not. Impacts additionally play CharacterImpact for the targets that carry a
    /// character controller, with their collision points. The requested trigger always plays last.
    /// </summary>
    public void TriggerVisualEffect(VisualEffectPlayData data, VFXTrigger trigger, ICombatBehaviour source, string triggerName = "")
    {
        if (data.Targets == null)
        {
            data.Targets = new List<GameObject>();
        }

        if (source != null)
        {
            data.AdditionalParameters = source.GetVFXParameters();
        }

        if (trigger == VFXTrigger.Impact && AttackBehaviour.FirstVFXImpact)
        {
            VFXTriggerGroup.Trigger(source, data, VFXTrigger.FirstImpact, triggerName, 0);
            AttackBehaviour.FirstVFXImpact = false;
        }

        if (trigger == VFXTrigger.KO && AttackBehaviour.FirstVFXKnockOut)
        {
            VFXTriggerGroup.Trigger(source, data, VFXTrigger.FirstKO, triggerName, 0);
            AttackBehaviour.FirstVFXKnockOut = false;
        }

        HandleDuringMovementVFX(source, data, trigger);

        if (trigger == VFXTrigger.Impact)
        {
            List<GameObject> filteredTargets = new List<GameObject>();
            Dictionary<GameObject, Vector3> collisionPoints = new Dictionary<GameObject, Vector3>();
            foreach (GameObject target in data.Targets)
            {
                if (target.GetComponent<BaseCharacterController>() == null)
                {
                    continue;
                }

                filteredTargets.Add(target);
                // Duplicate targets keep their first collision point, and targets without one go
                // into the list with no point.
                if (!data.CollisionPoints.ContainsKey(target) || collisionPoints.ContainsKey(target))
                {
                    continue;
                }

                collisionPoints.Add(target, data.CollisionPoints[target]);
            }

            VisualEffectPlayData charData = new VisualEffectPlayData(data.Invoker, filteredTargets, data.Callback);
            charData.CollisionPoints = collisionPoints;
            charData.MovementTarget = data.MovementTarget;
            VFXTriggerGroup.Trigger(source, charData, VFXTrigger.CharacterImpact, triggerName, 0);
        }

        VFXTriggerGroup.Trigger(source, data, trigger, triggerName, 0);
    }

    /// <summary>
    /// On MovementStarted, DuringMovement effects are played with a copy of the data whose callback
    /// records each spawned object and then calls the original callback. On MovementFinished every
    /// recorded effect is removed and the list emptied.
    /// </summary>
    private void HandleDuringMovementVFX(ICombatBehaviour behaviour, VisualEffectPlayData data, VFXTrigger trigger)
    {
        if (trigger == VFXTrigger.MovementStarted)
        {
            VisualEffectPlayData sandboxData = new VisualEffectPlayData(data);
            sandboxData.Callback = (GameObject obj) => { if (obj != null) { m_duringMovementVFX.Add(obj); } if (data.Callback != null) { data.Callback(obj); } };
            VFXTriggerGroup.Trigger(behaviour.Guid, sandboxData, VFXTrigger.DuringMovement, string.Empty);
        }
        else if (trigger == VFXTrigger.MovementFinished)
        {
            for (int i = m_duringMovementVFX.Count - 1; i >= 0; i--)
            {
                if (m_duringMovementVFX[i] == null)
                {
                    continue;
                }

                DestroyVFX(m_duringMovementVFX[i]);
            }

            m_duringMovementVFX.Clear();
        }
    }

    /// <summary>
    /// Objects with an Animator get the "Remove" trigger to play out, and others are destroyed at
    /// once.
    /// </summary>
    private void DestroyVFX(GameObject vfx)
    {
        if (vfx == null)
        {
            return;
        }

        Animator animator = vfx.GetComponent<Animator>();
        if (animator == null)
        {
            Destroy(vfx);
        }
        else
        {
            animator.SetTrigger("Remove");
        }
    }

    /// <summary>
    /// Keeps one effect per behaviour and target. When a new effect arrives for a pair that already
    /// has one, the old one is removed through DestroyVFX before the new one takes its place.
    /// </summary>
    public void TriggerInfluenceTargetVFX(ICombatBehaviour behaviour, GameObject target)
    {
        if (behaviour == null)
        {
            DIContainer.Logger.Error(GetType(), "Trying to trigger influence VFX for behaviour that is null!");
            return;
        }

        VisualEffectPlayData data = new VisualEffectPlayData(gameObject, new List<GameObject>() { target }, (GameObject obj) =>
        {
            if (m_influenceVFX.ContainsKey(behaviour))
            {
                if (m_influenceVFX[behaviour].ContainsKey(target))
                {
                    DestroyVFX(m_influenceVFX[behaviour][target]);
                    m_influenceVFX[behaviour][target] = obj;
                }
                else
                {
                    m_influenceVFX[behaviour].Add(target, obj);
                }
            }
            else
            {
                m_influenceVFX.Add(behaviour, new Dictionary<GameObject,GameObject>());
                m_influenceVFX[behaviour].Add(target, obj);
            }
        });
        data.AdditionalParameters = behaviour.GetVFXParameters();
        VFXTriggerGroup.Trigger(behaviour.Guid, data, VFXTrigger.WhileTargetInfluenced, string.Empty);
    }

    /// <summary>
    /// Removes the effect but leaves its map entry, which only the next trigger for the same pair
    /// replaces.
    /// </summary>
    public void RemoveInfluenceVFXForTarget(ICombatBehaviour behaviour, GameObject target)
    {
        if (!m_influenceVFX.ContainsKey(behaviour) || !m_influenceVFX[behaviour].ContainsKey(target))
        {
            return;
        }

        DestroyVFX(m_influenceVFX[behaviour][target]);
    }

    public void TriggerVisualEffectForGuid(string guid, VisualEffectPlayData data, VFXTrigger trigger)
    {
        VFXTriggerGroup.Trigger(guid, data, trigger, string.Empty);
    }

    /// <summary>
    /// A critical hit uses the critical prefab when it is set and falls back to the normal one
    /// otherwise. If neither is set, nothing plays. The effect targets this object, with the hit
    /// point as its collision point.
    /// </summary>
    public void TriggerVisualHitEffect(Vector3 hitPoint, bool isCritical)
    {
        string effect = string.Empty;
        if (isCritical && m_criticalHitEffectVFX != null)
        {
            effect = m_criticalHitEffectVFX.name;
        }
        else if (m_hitEffectVFX != null)
        {
            effect = m_hitEffectVFX.name;
        }
        else
        {
            return;
        }

        VisualEffectPlayData data = new VisualEffectPlayData(gameObject, new List<GameObject>() { gameObject }, null);
        data.CollisionPoints.Add(gameObject, hitPoint);
        VFXTriggerGroup.GetPlayer().TryPlayEffectSetting(data, effect, VFXTrigger.Impact, string.Empty);
    }

    internal int GetLayermask()
    {
        return m_obstacleHitLayerMask;
    }

    public Transform Root { get { return transform; } }

    /// <summary>
    /// PushModifier scales the force; a force of 4 with a modifier of 0.5 gives a push speed of 2.
    /// </summary>
    public void ApplyForce(Vector3 force)
    {
        PushSpeed = force * PushModifier;
    }

    /// <summary>
    /// Keeps the current push magnitude only when direction is a unit vector, because the result is
    /// direction times that magnitude.
    /// </summary>
    public void UpdateForceDirection(Vector3 direction)
    {
        PushSpeed = direction * PushSpeed.magnitude;
    }

    public void TriggerPushAnimation(string trigger)
    {
        m_assetController.SetTrigger(trigger);
    }

    public float GetColliderRadius()
    {
        return m_capsuleCollider != null ? m_capsuleCollider.radius : 0;
    }

    /// <summary>
    /// Takes the value stored for the hit type, otherwise the value for the fallback type,
    /// otherwise 1. A positive passive bonus replaces a plain 1 and is added to anything else. So
    /// increase 1 with bonus 2 gives 2, increase 3 with bonus 2 gives 5, and bonus 0 leaves the
    /// increase as it is.
    /// </summary>
    public int GetComboHitIncrease(ComboMeter.ComboHitType hitType, ComboMeter.ComboHitType fallbackType = ComboMeter.ComboHitType.Default)
    {
        int increase = 1;
        if (m_comboIncreaseValues.ContainsKey(hitType))
        {
            increase = m_comboIncreaseValues[hitType];
        }
        else if (hitType != fallbackType && m_comboIncreaseValues.ContainsKey(fallbackType))
        {
            increase = m_comboIncreaseValues[fallbackType];
        }

        int bonus = GetPassiveComboBonus();
        return bonus > 0 && increase == 1 ? bonus : increase + bonus;
    }

    public void SetComboHitIncrease(ComboMeter.ComboHitType hitType, int increasePerHit)
    {
        if (m_comboIncreaseValues.ContainsKey(hitType))
        {
            m_comboIncreaseValues[hitType] = increasePerHit;
        }
        else
        {
            m_comboIncreaseValues.Add(hitType, increasePerHit);
        }
    }

    /// <summary>
    /// Stores the other character's resolved increase for every hit type, with that character's
    /// passive bonus already included.
    /// </summary>
    public void CopyComboHitIncrease(BaseCharacterController original)
    {
        ClearComboHitIncrease();

        ComboMeter.ComboHitType[] typeValues = (ComboMeter.ComboHitType[])Enum.GetValues(typeof(ComboMeter.ComboHitType));
        foreach (ComboMeter.ComboHitType type in typeValues)
        {
            SetComboHitIncrease(type, original.GetComboHitIncrease(type, ComboMeter.ComboHitType.Default));
        }
    }

    public void ClearComboHitIncrease()
    {
        m_comboIncreaseValues.Clear();
    }

    /// <summary>
    /// Sums integer "PassiveComboBonus" values from all passives, read for this flocker's team when
    /// it is one, and adds the attack skill's own value. Values that do not parse are skipped.
    /// </summary>
    private int GetPassiveComboBonus()
    {
        FlockerTeam team = null;
        if (this is FlockerCharacterController)
        {
            team = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(this as FlockerCharacterController);
        }

        int bonus = 0;
        int bonusAdd = 0;
        string bonusString = string.Empty;
        foreach (TimedPassiveSkill skill in PassiveCombatBehaviours.Values)
        {
            if (!skill.TryGetSkillParameter("PassiveComboBonus", out bonusString, team) || !int.TryParse(bonusString, out bonusAdd))
            {
                continue;
            }

            bonus += bonusAdd;
        }

        if (AttackBehaviour.SkillBalancing.Parameters.ContainsKey("PassiveComboBonus") && int.TryParse(AttackBehaviour.SkillBalancing.Parameters["PassiveComboBonus"], out bonusAdd))
        {
            bonus += bonusAdd;
        }

        return bonus;
    }

    /// <summary>
    /// On first use, a strategy is created for each configured entry by reflection from its Type
    /// plus "ReactionStrategy", ignoring case; an unknown name throws because throwOnError is true.
    /// After that, every strategy whose start or stop trigger equals the given trigger runs with
    /// the given value.
    /// </summary>
    public virtual void ExecuteReactionStrategies(ReactionStrategyTrigger trigger, string value) 
    {
        if (ReactionStrategies == null)
        {
            return;
        }
        
        if (m_activeStrategies == null)
        {
            m_activeStrategies = new List<IReactionStrategy>();
            foreach (ReactionStrategy skill in ReactionStrategies)
            {
                if (skill == null)
                {
                    continue;
                }

                IReactionStrategy behaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + skill.Type + "ReactionStrategy", true, true)) as IReactionStrategy;
                if (behaviour == null)
                {
                    continue;
                }

                behaviour.Init(skill, this);
                m_activeStrategies.Add(behaviour);
            }
        }

        for (int i = m_activeStrategies.Count - 1; i >= 0; i--)
        {
            if (m_activeStrategies[i] == null || !CanReactionStrategyExecute(trigger, m_activeStrategies[i].StrategyData))
            {
                continue;
            }

            m_activeStrategies[i].Execute(trigger, value);
        }
    }

    protected bool CanReactionStrategyExecute(ReactionStrategyTrigger trigger, ReactionStrategy strategy)
    {
        return trigger == strategy.StartTrigger || trigger == strategy.StopTrigger;
    }

    public List<IReactionStrategy> GetReactionStrategies()
    {
        return m_activeStrategies;
    }

    /// <summary>
    /// False when the object has no TagHandler.
    /// </summary>
    public bool HasTag(string tag)
    {
        TagHandler handler = GetComponent<TagHandler>();
        return handler != null && handler.HasTag(tag);
    }

    /// <summary>
    /// Uses the same "Stunned" parameter check that pauses the turn counter and StunAffected
    /// passives.
    /// </summary>
    public bool IsIncapacitated()
    {
        return HasPassiveSkillParameter("Stunned", null);
    }
}
