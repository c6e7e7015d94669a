/*
 * Drives one flocker in combat. SetData binds a FlockerCombatantData and uses reflection to build
 * the default attack and movement behaviours from balancing templates. It also prepares the
 * animator and VFX state. When the turn counter reaches 0, ApplySkill builds m_behaviourCache from
 * the controller and swaps in the skill's behaviours. ReInitalizeTurnCounter, or a later positive
 * SetTurnCounter, assigns the cached behaviours back and clears the cache. Damage getters scale
 * the combatant's damage by additive modifiers and by the active team's combo boost.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;

[SelectionBase]
public class FlockerCharacterController : BaseCharacterController
{
    public FlockerCombatantData FlockerCombatant { get; set; }

    public override ICombatantData Combatant
    {
        get { return FlockerCombatant; }
    }

    public override int Level
    {
        get { return FlockerCombatant.Level; }
    }

    public FlockerBalancingData BalancingData
    {
        get { return FlockerCombatant.BalancingData; }
    }

    public override CombatSkillBalancingData SkillBalancingData
    {
        get { return FlockerCombatant.SkillBalancing; }
    }

    public CombatSkillBalancingData DefaultSkillBalancingData
    {
        get { return FlockerCombatant.DefaultSkillBalancing; }
    }

    /// <summary>
    /// Before SetData assigns a combatant, as during Awake, this falls back to 1; afterwards it is
    /// the combatant's TurnCounter.
    /// </summary>
    protected override int MaxTurnCounter
    {
        get { return FlockerCombatant != null ? FlockerCombatant.TurnCounter : 1; }
    }

    public override int TurnCounter { get; set; }

    public string ExhaustionLastingName
    {
        // Empty when no lasting exhaustion prefab is assigned; EnableExhaustionVFX passes this
        // name as the effect setting to play.
        get { return m_exhaustionLastingVFX != null ? m_exhaustionLastingVFX.name : string.Empty; }
    }

    /// <summary>
    /// Non-null only between ApplySkill and the next restore; SetTurnCounter also treats a non-null
    /// cache as meaning a skill is applied.
    /// </summary>
    private BehaviourCache m_behaviourCache;
    public Vector3 m_attackPosition;
    public Vector3 m_exhaustedPosition;
    public bool m_ResetTurnCounterNextTurn;

    [SerializeField]
    private GameObject m_exhaustionLastingVFX;
    /// <summary>
    /// Filled in by the play callback; while it is set, EnableExhaustionVFX does not spawn another
    /// exhaustion effect.
    /// </summary>
    protected Animator m_exhaustionLastingAnimator;

    private string DefaultAttackBehaviour = "flocker_normal_attack";
    private string DefaultDefenseBehaviour = "flocker_normal_defense";
    /// <summary>
    /// Balancing id that SetData looks up for the movement behaviour every flocker starts with.
    /// </summary>
    private string DefaultMovementBehaviour = "movement_flocker_default";

    public bool TurnAvailable { get; set; }

    /// <summary>
    /// Set while a forced status change (a jump back to the start position) may interrupt the
    /// motion the flocker is in.
    /// </summary>
    public bool InterruptStatusChange { get; set; }

    public override void Awake()
    {
        base.Awake();
        // Awake runs before SetData, so this uses the fallback maximum of 1; SetData sets the
        // counter again once the combatant exists.
        TurnAvailable = true;
        TurnCounter = MaxTurnCounter;
    }

    public override float ModifiedDamage
    {
        get
        {
            // Additive modifiers are summed and then applied once: damage 100 with a summed factor
            // of 0.25 gives 100 × 1.25 = 125.
            return FlockerCombatant.Damage * (1.0f + FlockerCombatant.SummedAdditiveDamageModifierFactor);
        }
    }
    public override float ModifiedHealth { get { return FlockerCombatant.Health; } }

    public override float CurrentDamage
    {
        get
        {
            float factor = 1.0f;

            // In PvP the combo boost comes from whichever team is taking its turn; otherwise the
            // player's team is used. With ModifiedDamage 125 and a boost of 1.5 the result is
            // 187.5.
            var coreGamePlayPvP = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>();
            if (coreGamePlayPvP != null)
            {
                factor = coreGamePlayPvP.m_isPlayersTurn ?
                    coreGamePlayPvP.m_PlayerFlockerTeam.ComboDamageBoost :
                    coreGamePlayPvP.m_opponentFlockerTeam.ComboDamageBoost;
            }
            else
            {
                factor = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_PlayerFlockerTeam.ComboDamageBoost;
            }

            return ModifiedDamage * factor;
        }
    }

    public bool IsLeader { get; private set; }

    public bool IsInteractable { get; set; }

    public void SetData(FlockerCombatantData data, bool isLeader)
    {
        // The combatant must be assigned first, because MaxTurnCounter, the skill getters and the
        // behaviour setup below all read it.
        FlockerCombatant = data;
        SkillOriginator = this;
        IsLeader = isLeader;

        VFXTriggerGroup = new VisualEffectTriggerGroup();

        var defaultMovementData = DIContainerBalancing.MovementBehaviourBalancingDataProvider.GetBalancingData(DefaultMovementBehaviour);
        // The class name is the behaviour namespace, then the template, then "Behaviour".
        // Type.GetType is called with throwOnError and ignoreCase set, so an unknown template
        // throws, while a difference in letter case still matches.
        MovementBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + defaultMovementData.BehaviourTemplate + "Behaviour", true, true)) as BaseMovementBehaviour;
        MovementBehaviour.Init(this, defaultMovementData);

        // Without default skill balancing the flocker gets the basic attack behaviour; the null
        // check below then decides which data Init receives.
        AttackBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + (FlockerCombatant.DefaultSkillBalancing?.TargetingBehaviour ?? "BaseAttack") + "Behaviour", true, true)) as BaseAttackBehaviour;
        if (FlockerCombatant.DefaultSkillBalancing == null)
        {
            DIContainer.Logger.Error(GetType(), "Flocker has no default skill balancing; the basic attack will have no effects!");
            // The fallback balancing gets a new empty Parameters dictionary, so the behaviour
            // receives parameters with no keys instead of a null dictionary.
            AttackBehaviour.Init(this, new CombatSkillBalancingData { Parameters = new Dictionary<string, string>() });

        }
        else
        {
            AttackBehaviour.Init(this, FlockerCombatant.DefaultSkillBalancing);
        }

        PassiveCombatBehaviours = new Dictionary<string, TimedPassiveSkill>();
        // The leader skill becomes a permanent passive only when all three conditions hold: leader
        // skills are unlocked for the player, this flocker is the leader, and leader skill
        // balancing exists.
        if (DIContainer.Player.IsLeaderSkillUnlocked(DIContainerLogic.InventoryService)
            && isLeader
            && FlockerCombatant.LeaderSkillBalancing != null)
        {
            AddPermanentPassiveSkill(FlockerCombatant.LeaderSkillBalancing.NameId, this, false, Guid.NewGuid().ToString(), true);
        }

        // Replaces the Awake fallback with the combatant's real maximum.
        TurnCounter = MaxTurnCounter;
        DisableTurnCounterVisualization = IsTurnCounterLockedByItem();
        DamageReduction = 1f;

        m_assetController.SetModel(data.DataObject as PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData, this);

        // These three animator bools are mutually exclusive, and SetRivalingBoolTrue keeps at most
        // one of them on.
        m_rivalingBoolParameters = new List<string>();
        m_rivalingBoolParameters.Add("Active");
        m_rivalingBoolParameters.Add("Exhausted");
        m_rivalingBoolParameters.Add("Aiming");

        m_turnTimer.SetTurnCounter(TurnCounter, false);
        m_Init = true;
    }

    public static bool IsTurnCounterLockedByItem()
    {
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_lock_skills") > 0;
    }

    public override void Clicked()
    {
        StartCoroutine(OnShowFlockerDetails());
    }

    private IEnumerator OnShowFlockerDetails()
    {
        // Waits one frame, then opens the details panel only if the UI root is in its base state,
        // so a click while another menu is open does nothing.
        yield return null;

        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
        if (!uiRoot.IsInBaseState())
        {
            yield break;
        }

        var flockerDetails = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerDetailsUI>();
        uiRoot.AddUiState("FlockerDetails", string.Empty, Chimera.UI.MenuAnimationTransition.None);

        flockerDetails.SetCombatData(this);
        flockerDetails.SetSubstate("Combat");
    }

    public override void UpdateTurnCounter()
    {
        // A counter already at 0 or below is left alone, so the skill is applied once when the
        // count reaches 0 and not again on later updates.
        if (TurnCounter <= 0) {
            return;
        }

        base.UpdateTurnCounter();
        if (TurnCounter == 0)
        {
            ApplySkill();
        }
    }

    public override void ReInitalizeTurnCounter()
    {
        base.ReInitalizeTurnCounter();

        // Assigns the cached behaviours back and clears the cache, so the next ApplySkill starts
        // from the restored behaviours.
        if (m_behaviourCache != null)
        {
            ResetBehaviour(m_behaviourCache);
            m_behaviourCache = null;
        }
    }

    public override void SetTurnCounter(int value)
    {
        // Raising the counter from 0 ends the applied skill: the cached behaviours return, the
        // cache is cleared and the attack effect is switched off.
        if (TurnCounter == 0 && value > 0)
        {
            if (m_behaviourCache != null)
            {
                ResetBehaviour(m_behaviourCache);
                m_behaviourCache = null;
            }

            EnableAttackEffect(false);
        }

        base.SetTurnCounter(value);

        // A counter set to 0 applies the skill only when no cache exists yet; if a cache is
        // present, the current skill behaviours stay as they are.
        if (TurnCounter == 0 && m_behaviourCache == null)
        {
            ApplySkill();
        }
    }

    public void ApplySkill()
    {
        // Returns before a cache is created, so the current behaviours stay and there is nothing
        // to restore later.
        if (SkillBalancingData == null)
        {
            DebugLog.Error("SkillBalancing is null for id " + BalancingData.CombatSkill);
            return;
        }

        // The cache is built from this controller before both behaviours are replaced, and
        // ResetBehaviour later assigns its two behaviours back.
        m_behaviourCache = new BehaviourCache(this);

        AttackBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + SkillBalancingData.TargetingBehaviour + "Behaviour", true, true)) as BaseAttackBehaviour;
        AttackBehaviour.Init(this, SkillBalancingData);

        // The skill names its movement behaviour by balancing id, and that balancing's template
        // selects the class, as in SetData.
        var movementData = DIContainerBalancing.MovementBehaviourBalancingDataProvider.GetBalancingData(SkillBalancingData.MovementBehaviour);
        MovementBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + movementData.BehaviourTemplate + "Behaviour", true, true)) as BaseMovementBehaviour;
        MovementBehaviour.Init(this, movementData);
    }

    public void ResetBehaviour(BehaviourCache cache)
    {
        if (cache == null)
        {
            return;
        }

        AttackBehaviour = cache.AttackBehaviour;
        MovementBehaviour = cache.MovementBehaviour;
    }

    public void ResetBehaviour()
    {
        // Restores from the current cache but leaves m_behaviourCache set, so SetTurnCounter still
        // treats the skill as applied.
        ResetBehaviour(m_behaviourCache);
    }

    public void SetRivalingBoolTrue(string parameter)
    {
        m_assetController.m_Animator.SetBool(parameter, true);
        // Animator.Update(0) evaluates the animator with no time step, so the new bool takes
        // effect in this frame.
        m_assetController.m_Animator.Update(0);

        // For example, "Aiming" sets Aiming true and Active and Exhausted false. A parameter
        // outside the list is set true and all three listed bools are set false.
        foreach (var p in m_rivalingBoolParameters)
        {
            if (p.Equals(parameter))
            {
                continue;
            }

            m_assetController.m_Animator.SetBool(p, false);
        }

        EnableExhaustionVFX(parameter.Equals("Exhausted"));
    }


    public void EnableExhaustionVFX(bool enabled)
    {
        // Disabling sets the Remove bool on the effect's animator and drops the reference.
        // Enabling spawns the effect only when none is held, and SetActiveExhaustionEffect later
        // receives the spawned object.
        if (!enabled && m_exhaustionLastingAnimator != null)
        {
            m_exhaustionLastingAnimator.SetBool("Remove", true);
            m_exhaustionLastingAnimator = null;
        } 
        else if (enabled && m_exhaustionLastingAnimator == null)
        {
            var playData = new VisualEffectPlayData(gameObject, new List<GameObject>(), SetActiveExhaustionEffect);
            DIContainer.GetVisualEffectPlayer().TryPlayEffectSetting(playData, ExhaustionLastingName, VFXTrigger.Start);
        }
    }

    private void SetActiveExhaustionEffect(GameObject obj)
    {
        if(obj == null)
        {
            return;
        }

        m_exhaustionLastingAnimator = obj.GetComponent<Animator>();
    }

    public override bool IsPerkApplicationAllowed(PerkApplicationType perkApplicationType)
    {
        // Color perks compare BirdType as an exact string, so ColorBonusRed applies only when
        // BirdType is "Red". AllFlockers always applies, AllPigs never does, and any other value
        // throws.
        switch (perkApplicationType)
        {
            case PerkApplicationType.ColorBonusRed:
                return this.BalancingData.BirdType == "Red";
            case PerkApplicationType.ColorBonusYellow:
                return this.BalancingData.BirdType == "Yellow";
            case PerkApplicationType.ColorBonusWhite:
                return this.BalancingData.BirdType == "White";
            case PerkApplicationType.ColorBonusBlack:
                return this.BalancingData.BirdType == "Black";
            case PerkApplicationType.ColorBonusBlue:
                return this.BalancingData.BirdType == "Blue";
            case PerkApplicationType.AllFlockers:
                return true;
            case PerkApplicationType.AllPigs:
                return false;
            default:
                throw new ArgumentOutOfRangeException("perkApplicationType");
        }
    }


    private List<string> m_rivalingBoolParameters;


    public bool CollisionWithTriggerProp(ArenaProp prop)
    {
        // Returns false only when a power-up prop meets an attack behaviour whose skill parameters
        // contain IgnorePowerUpCollection. A null prop, a prop without a PowerUp parameter, or a
        // missing attack behaviour all give true.
        if (prop == null)
        {
            return true;
        }

        if (prop.BalancingData.Parameters.ContainsKey("PowerUp"))
        {
            var success = CollectPowerUp(prop);
            return success;
        }
        else
        {
            return true;
        }
    }

    private bool CollectPowerUp(ArenaProp prop)
    {
        if (this.AttackBehaviour != null)
        {
            (this.AttackBehaviour as BaseAttackBehaviour).UpdateHitImpactPowerUp(prop, AttackEffectTriggers.ImpactProp);

            return !this.AttackBehaviour.SkillBalancing.Parameters.ContainsKey("IgnorePowerUpCollection");
        }
        return true;
    }

    public void PlayFiredSound()
    {
        // The sound id is built from size, from gender for sizes other than Small, and from
        // whether the skill is applied (TurnCounter 0). A Small flocker at 0 plays
        // "Flocker_Small_Launch_Skill"; any other size plays
        // "Flocker_<size>_<gender>_Launch_Default" while it is still counting.
        var flockerCode = "Flocker_" + FlockerCombatant.BalancingData.CharacterSize.ToString() + "_";
        if (FlockerCombatant.BalancingData.CharacterSize == CharacterSizeType.Small)
        {
            flockerCode += "Launch_";
        }
        else
        {
            flockerCode += FlockerCombatant.BalancingData.Gender + "_Launch_";
        }

        if (TurnCounter == 0)
        {
            flockerCode += "Skill";
        }
        else
        {
            flockerCode += "Default";
        }

        DIContainer.GetAudioManager().PlayFromAsset(flockerCode, gameObject);

    }
}
