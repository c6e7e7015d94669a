/*
 * Runs an object placed in a combat arena that can be hit, pushed or destroyed. Init reads the
 * balancing data to pick a health mode, read optional parameters and build four effect lists by
 * reflection. Physics trigger callbacks then feed Hit and Stay: Hit filters hitters per physics
 * step, runs the hit effects through ExecuteHit and lowers health, and ReduceHealth calls Destroy
 * once health reaches zero. A coroutine that runs after each physics step rolls the entered and
 * staying lists into the previous-step list, which both blocks repeated hits and detects objects
 * that left. Turn logic runs through ExecuteAttack and EndTurn, and most steps also play visual
 * effects through VFXTriggerGroup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Combat;
using PELVAVIO.Combat.ArenaProps;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using TMPro;
using UnityEngine;

[SelectionBase]
public class ArenaProp : MonoBehaviour, ICollidable, IPushable
{
    #region Private Variables
    private PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData m_balancing;
    private CombatParticipantSharedDataObject m_participant;

    public Transform m_AnchorCenter;
    public Transform m_AnchorTop;
    public Transform m_AnchorProjectile;

    private Animator m_animator;
    private Collider m_collider;

    /// <summary>
    /// Effect lists filled in Init: hit effects come from RecieveHitEffects, turn effects from
    /// TurnEffects, destroy effects from DeathEffects and moving effects from DealHitEffects. A key
    /// that fails to load is left out, so a list can be shorter than its source dictionary.
    /// </summary>
    private List<IArenaPropEffect> m_hitEffectList = new List<IArenaPropEffect>();
    private List<IArenaPropEffect> m_turnEffectList = new List<IArenaPropEffect>();
    private List<IArenaPropEffect> m_destroyEffectList = new List<IArenaPropEffect>();
    private List<IArenaPropEffect> m_movingEffectList = new List<IArenaPropEffect>();
    private List<ArenaPropTile> m_connectedTiles = new List<ArenaPropTile>();

    private ArenaPropFacing m_facingComponent;
    private ArenaPropMoveable m_moveableComponent;
    private ArenaPropCustomDirectionVector m_customDirection;
    private PELVAVIO.Combat.ArenaProps.ArenaPropEffectLink m_effectLink;

    private float m_currentHealth;
    private float m_maxHealth;

    /// <summary>
    /// Set by the first TriggerDestroyEffects call, so death effects play only once even though
    /// both Destroy and OnDestroy call it.
    /// </summary>
    private bool m_destroyEffectTriggered = false;
    /// <summary>
    /// Controls whether MovingHit may still play the FirstImpact visual effect.
    /// TriggerVFXForTargets clears it and EndTurn sets it again, so FirstImpact plays at most once
    /// per turn from moving hits.
    /// </summary>
    private bool m_firstImpact = true;

    private ArenaPropVFXHandler m_propVFXSetting;

    private PigHealthBarDisplay m_healthBar;

    protected List<IRealtimeBehaviour> m_realtimeBehaviours = new List<IRealtimeBehaviour>();

    /// <summary>
    /// Objects that hit the prop during the current physics step. LateFixedUpdate moves them into
    /// m_lastFrameCharacters, and Hit ignores anything found in either list unless the hit is
    /// forced.
    /// </summary>
    private List<GameObject> m_enteredCharacters = new List<GameObject>();
    private List<GameObject> m_lastFrameCharacters = new List<GameObject>();

    /// <summary>
    /// Objects reported by OnTriggerStay during the current step. The snapshot kept in
    /// m_lastStayingCharacters is what EndTurn hits with the turn effects.
    /// </summary>
    private List<GameObject> m_stayingCharacters = new List<GameObject>();
    private List<GameObject> m_lastStayingCharacters = new List<GameObject>();
    #endregion Private Variables

    #region Optional Parameters
    /// <summary>
    /// Damage this prop deals to another prop in hit-point mode; Hit reads it from the hitting prop
    /// through ArenaPropDamage.
    /// </summary>
    private float m_arenaPropDamage = 1f;
    /// <summary>
    /// True when health counts hits (HitPoints) and false when it counts scaled damage amounts
    /// (Health); Init decides which.
    /// </summary>
    private bool m_receiveDamageInHits = true;

    /// <summary>
    /// Timed effects that EndTurn updates. AddLastingEffect keeps at most one effect per
    /// identifier.
    /// </summary>
    private List<ArenaPropLastingEffect> m_lastingEffects = new List<ArenaPropLastingEffect>();

    /// <summary>
    /// When not empty, ExecuteHit and MovingHit react only to a matching element or tag.
    /// </summary>
    private string m_activationTag = string.Empty;
    #endregion Optional Parameters

    /// <summary>
    /// Must run before the prop is used, since every later method reads m_balancing and
    /// m_participant. Without HitPoints or Health in RecieveHitEffects the prop stays invulnerable
    /// with health 1.
    /// </summary>
    public void Init(ArenaPropBalancingData balancing, CombatParticipantSharedDataObject participantData, int forcedTeamPower, int difficulty, GameObject creator = null)
    {
        m_balancing = balancing;
        m_participant = participantData;
        TeamPower = forcedTeamPower;
        Difficulty = difficulty;
        Creator = creator;
        VFXTriggerGroup = new VisualEffectTriggerGroup();

        m_propVFXSetting = GetComponent<ArenaPropVFXHandler>();

        m_animator = GetComponent<Animator>();

        // Defaults first, so that balancing entries read below can override them.
        SkipDestructionCleanUp = false;
        Invulnerable = true;
        m_currentHealth = 1f;
        m_maxHealth = m_currentHealth;

        Inactive = false;

        if (m_balancing.Parameters != null)
        {
            foreach (KeyValuePair<string, string> item in m_balancing.Parameters)
            {
                switch (item.Key)
                {
                    case "PropDamage":
                        // If the text does not parse, TryParse writes 0 into the field, so such a
                        // prop deals no damage to other props.
                        float.TryParse(item.Value, out m_arenaPropDamage);
                        break;
                    
                    case "ActivationTag":
                        m_activationTag = item.Value;
                        break;
                }
            }
        }

        if (m_balancing.RecieveHitEffects != null)
        {
            foreach (KeyValuePair<string, float> item in m_balancing.RecieveHitEffects)
            {
                // MaxHealth is set before CurrentHealth because the CurrentHealth setter clamps to
                // the maximum. For example, HitPoints 3 gives a maximum of 3 and a current value
                // of 3. If both HitPoints and Health are present, the one enumerated later decides
                // the mode.
                if (item.Key.Equals("HitPoints"))
                {
                    MaxHealth = item.Value;
                    CurrentHealth = MaxHealth;
                    Invulnerable = false;
                    m_receiveDamageInHits = true;
                }
                else if (item.Key.Equals("Health"))
                {
                    // The Health value is scaled by team power, and only this mode gets a health
                    // bar.
                    MaxHealth = GetScaledHealth(item.Value, TeamPower, m_participant.Level, Difficulty);
                    CurrentHealth = MaxHealth;
                    Invulnerable = false;
                    m_receiveDamageInHits = false;
                    CreateHealthbar();
                }
                else
                {
                    try
                    {
                        // The key is turned into a class name. For example, "Push" becomes
                        // "PELVAVIO.Combat.ArenaProps.PushArenaPropEffect", with case ignored. If the
                        // type is missing, GetType throws and the effect is only logged and
                        // skipped.
                        var effect = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.ArenaProps." + item.Key + "ArenaPropEffect", true, true)) as IArenaPropEffect;
                        effect.Init(this, item.Value, participantData.Level);
                        m_hitEffectList.Add(effect);
                    }
                    catch (Exception e)
                    {
                        DIContainer.Logger.Error("[" + GetType() + "] Creation of effect '" + item.Key + "' failed", e);
                    }
                }
            }
        }

        // Built the same way as the hit effects, through LoadEffects, and initialised with the
        // participant level.
        m_turnEffectList.AddRange(LoadEffects(m_balancing.TurnEffects, participantData.Level));
        m_destroyEffectList.AddRange(LoadEffects(m_balancing.DeathEffects, participantData.Level));
        m_movingEffectList.AddRange(LoadEffects(m_balancing.DealHitEffects, participantData.Level));

        m_facingComponent = gameObject.GetComponent<ArenaPropFacing>();
        m_moveableComponent = gameObject.GetComponent<ArenaPropMoveable>();
        m_customDirection = gameObject.GetComponent<ArenaPropCustomDirectionVector>();
        m_collider = gameObject.GetComponent<Collider>();

        // Every BaseRealtimeBehaviour on the object receives its parameters before it is started.
        m_realtimeBehaviours = new List<IRealtimeBehaviour>(GetComponents<BaseRealtimeBehaviour>());
        SetRealtimeBehaviourParameters();
        StartRealtimeBehaviours();

        if (m_animator != null) {
            m_animator.Play("Spawn");
        }
    }

    /// <summary>
    /// Reads the TeamPower property rather than the teamPower argument. When it is 0 or less, the
    /// property is filled in from story progression data by difficulty (1 normal, 2 hard, 3 insane,
    /// anything else normal), and later calls reuse that value. With TeamPower 600, base 400 and
    /// factor 0.05, the multiplier is (200 * 0.05) / 100 = 0.1, so a base health of 100 becomes
    /// 110.
    /// </summary>
    private float GetScaledHealth(float baseHealth, int teamPower, int level, int difficulty)
    {
        if (TeamPower <= 0)
        {
            PigProgressionBalancingData pigProgressionBalancing = BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "StoryProgression", level, DIContainer.Logger);
            switch (difficulty)
            {
                case 1:
                    TeamPower = pigProgressionBalancing.PigTeamPowerNormal;
                    break;
                case 2:
                    TeamPower = pigProgressionBalancing.PigTeamPowerHard;
                    break;
                case 3:
                    TeamPower = pigProgressionBalancing.PigTeamPowerInsane;
                    break;
                default:
                    TeamPower = pigProgressionBalancing.PigTeamPowerNormal;
                    break;
            }
        }

        // A missing global value counts as 0. A factor of 0 leaves health unscaled, and a base of
        // 0 measures team power from zero.
        float healthPercentPer100TP = 0;
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("pig_per_teampower_health_factor", out healthPercentPer100TP))
            healthPercentPer100TP = 0;

        int basePigTeamPower = 0;
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("pig_base_teampower", out basePigTeamPower))
            basePigTeamPower = 0;

        float scaledHealth = baseHealth;
        // Clamped at 0, so a team power below the base never lowers health below the base value.
        float healthMultiplier = Mathf.Max(0f, (((TeamPower - basePigTeamPower) * healthPercentPer100TP) / 100.0f));
        scaledHealth = scaledHealth + (scaledHealth * healthMultiplier);

        return scaledHealth;
    }

    /// <summary>
    /// Uses the same formula as GetScaledHealth but with the damage factor. It also writes
    /// TeamPower when that is not yet positive.
    /// </summary>
    public float GetScaledDamage(float baseDamage, int teamPower, int level, int difficulty)
    {
        if (TeamPower <= 0)
        {
            PigProgressionBalancingData pigProgressionBalancing = BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "StoryProgression", level, DIContainer.Logger);
            switch (difficulty)
            {
                case 1:
                    TeamPower = pigProgressionBalancing.PigTeamPowerNormal;
                    break;
                case 2:
                    TeamPower = pigProgressionBalancing.PigTeamPowerHard;
                    break;
                case 3:
                    TeamPower = pigProgressionBalancing.PigTeamPowerInsane;
                    break;
                default:
                    TeamPower = pigProgressionBalancing.PigTeamPowerNormal;
                    break;
            }
        }

        float damagePercentPer100TP = 0;
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("pig_per_teampower_damage_factor", out damagePercentPer100TP))
            damagePercentPer100TP = 0;

        int basePigTeamPower = 0;
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("pig_base_teampower", out basePigTeamPower))
            basePigTeamPower = 0;

        float scaledDamage = baseDamage;
        float damageMultiplier = Mathf.Max(0f, (((TeamPower - basePigTeamPower) * damagePercentPer100TP) / 100.0f));
        scaledDamage = scaledDamage + (scaledDamage * damageMultiplier);

        return scaledDamage;
    }

    /// <summary>
    /// Uses the team power, level and difficulty stored by Init.
    /// </summary>
    public float GetScaledDamage(float baseDamage) {
        return GetScaledDamage(baseDamage, TeamPower, m_participant.Level, Difficulty);
    }

    /// <summary>
    /// Each key is turned into a class name the same way as for hit effects. Failures are logged
    /// and skipped, so the result can be empty but is never null.
    /// </summary>
    private List<IArenaPropEffect> LoadEffects(Dictionary<string, float> effects, int level)
    {
        List<IArenaPropEffect> result = new List<IArenaPropEffect>();
        if (effects != null)
        {
            foreach (KeyValuePair<string, float> item in effects)
            {
                try
                {
                    var effect = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.ArenaProps." + item.Key + "ArenaPropEffect", true, true)) as IArenaPropEffect;
                    effect.Init(this, item.Value, level);
                    result.Add(effect);
                }
                catch (Exception e)
                {
                    DIContainer.Logger.Error("[" + GetType() + "] Creation of effect '" + item.Key + "' failed", e);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Anchors are set on the component. An anchor value with no case returns the prop's own
    /// transform.
    /// </summary>
    public Transform GetAnchor(AssetControllerAnchor anchor)
    {
        switch (anchor)
        {
            case AssetControllerAnchor.AnchorCenter:
                {
                    return m_AnchorCenter;
                }
            case AssetControllerAnchor.AnchorTop:
                {
                    return m_AnchorTop;
                }
            case AssetControllerAnchor.AnchorProjectile:
                {
                    return m_AnchorProjectile;
                }
            default:
                {
                    return transform;
                }
        }
    }

    /// <summary>
    /// Loads the HUD prefab, starts the bar at the current health and registers it with CombatUI so
    /// it follows this transform. On a missing prefab or component it logs and returns, leaving
    /// m_healthBar null.
    /// </summary>
    private void CreateHealthbar()
    {
        GameObject hudPrefab = DIContainer.GetAssetProvider("AssetProviderHUDElements").GetObject("PigHealthBar") as GameObject;

        if (hudPrefab == null)
        {
            DIContainer.Logger.Error(GetType(), "Unable to load resource 'PigHealthBar' from 'AssetProviderHUDElements'");
            return;
        }

        GameObject go = Instantiate(hudPrefab);
        m_healthBar = go.GetComponent<PigHealthBarDisplay>();

        if (m_healthBar == null)
        {
            DIContainer.Logger.Error(GetType(), "Object " + go.name + " does not contain a PigHealthBarDisplay component; prop " + name + " will not have a healthbar.");
            return;
        }

        m_healthBar.Init(m_currentHealth);

        var combatUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
        if (combatUI != null)
        {
            combatUI.AddPigHealthBar(m_healthBar, transform);
        }
    }

    /// <summary>
    /// Shows a preview of the given damage without changing health; it does nothing when no health
    /// bar exists.
    /// </summary>
    public void ShowHealthbar(float damage)
    {
        if (m_healthBar == null)
            return;

        m_healthBar.ShowPreviewBar(m_currentHealth, damage);
    }

    public void HideHealthbar()
    {
        if (m_healthBar == null)
            return;

        m_healthBar.HidePreviewBar();
    }

    /// <summary>
    /// Must run after Init, since it uses the animator found there. Contains checks for the exact
    /// element "off" in the list.
    /// </summary>
    public void LateInit()
    {
        if (OptionalParameter != null && OptionalParameter.Contains("off"))
        {
            m_animator.SetTrigger("ChangeInitialState");
        }
    }

    public Animator GetAnimator()
    {
        return m_animator;
    }

    public PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData GetBalancing()
    {
        return m_balancing;
    }

    /// <summary>
    /// Also runs when the object is destroyed by other code, which is why it repeats the defeat
    /// bookkeeping unless SkipDestructionCleanUp is set. Destroy effects only play while the game
    /// is not finished, and the flag in TriggerDestroyEffects stops a second play after Destroy has
    /// already run them.
    /// </summary>
    public void OnDestroy()
    {
        CoreGamePlayBase core = null;
        if (!SkipDestructionCleanUp)
        {
            if (ParticipantData != null)
            {
                ParticipantData.Defeated = true;
            }

            if (MonoBehaviourRegistry.Instance != null)
            {
                core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
                if (core && !core.IsGameFinished)
                {
                    TriggerDestroyEffects();
                }
            }
        }

        // Effects are cleaned up in every case, including when SkipDestructionCleanUp is set.
        CleanupEffects();

        if (!SkipDestructionCleanUp && core != null)
        {
            core.RemoveProp(this);
            core.AddDefeatedParticipant(ParticipantData, null);
        }

        if (m_healthBar != null && MonoBehaviourRegistry.Instance != null)
        {
            CombatUI combatUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
            if (combatUI != null)
            {
                combatUI.RemoveHealthBar(m_healthBar.gameObject);
            }
        }
    }

    /// <summary>
    /// Plays the death visual effect, runs each destroy effect with no target and then plays impact
    /// visual effects for the targets those effects recorded.
    /// </summary>
    private void TriggerDestroyEffects()
    {
        if (m_destroyEffectTriggered)
            return;

        m_destroyEffectTriggered = true;

        if (m_propVFXSetting != null)
        {
            VFXTriggerGroup.SetEffect("main", m_propVFXSetting.GetDeathEffect());
        }

        VisualEffectPlayData data = new VisualEffectPlayData(gameObject, null);
        data.AdditionalParameters = GetVFXParameters();

        if (VFXTriggerGroup != null)
        {
            VFXTriggerGroup.Trigger("main", data, VFXTrigger.Start);
        }

        foreach (IArenaPropEffect effect in m_destroyEffectList)
        {
            effect.Hit(null);
        }

        TriggerVFXForTargets(m_destroyEffectList, VFXTrigger.Impact);
    }

    private void CleanupEffects()
    {
        foreach (IArenaPropEffect effect in m_hitEffectList)
        {
            effect.Cleanup();
        }

        foreach (IArenaPropEffect effect in m_turnEffectList)
        {
            effect.Cleanup();
        }

        foreach (IArenaPropEffect effect in m_destroyEffectList)
        {
            effect.Cleanup();
        }

        foreach (IArenaPropEffect effect in m_movingEffectList)
        {
            effect.Cleanup();
        }
    }

    /// <summary>
    /// A prop whose own collider is solid ignores trigger entries; only a trigger collider, or no
    /// collider found in Init, passes. In hit-point mode the hit is worth 1; otherwise 0 is passed
    /// on.
    /// </summary>
    public void OnTriggerEnter(Collider collider)
    {
        if (m_collider != null && !m_collider.isTrigger)
        {
            return;
        }

        GameObject other = collider.gameObject;

        // check for both arena prop and character
        if (other.GetComponent<ArenaProp>() == null && other.GetComponent<BaseCharacterController>() == null)
        {
            // Assumes the collider belongs to a child of the real object and uses its parent.
            other = other.transform.parent.gameObject;
        }

        bool hit = true;
        FlockerCharacterController flocker = other.GetComponent<FlockerCharacterController>();
        if (flocker != null)
        {
            // A flocker may refuse the collision, in which case no hit happens.
            hit = flocker.CollisionWithTriggerProp(this);
        }

        if (hit)
        {
            Hit(other, m_receiveDamageInHits ? 1 : 0, string.Empty, false);
        }
    }

    /// <summary>
    /// True while something entered or stayed during the current physics step; both lists are
    /// cleared after each step.
    /// </summary>
    public bool IsArenaPropOccupied()
    {
        return m_enteredCharacters.Count > 0 || m_stayingCharacters.Count > 0;
    }

    public void OnTriggerStay(Collider collider)
    {
        GameObject other = collider.gameObject;

        // check for both arena prop and character
        if (other.GetComponent<ArenaProp>() == null && other.GetComponent<BaseCharacterController>() == null)
        {
            other = other.transform.parent.gameObject;
        }

        Stay(other);
    }

    /// <summary>
    /// Runs when this prop is moving and touches obj, and only if props may activate it and obj has
    /// the activation tag. Passing m_firstImpact means the FirstImpact visual effect plays at most
    /// once per turn from these hits.
    /// </summary>
    public void MovingHit(GameObject obj)
    {
        if (!m_balancing.PropActivation)
        {
            return;
        }

        if (!string.IsNullOrEmpty(m_activationTag))
        {
            TagHandler tagHandler = obj.GetComponent<TagHandler>();
            if (tagHandler == null || !tagHandler.HasTag(m_activationTag))
            {
                return;
            }
        }

        if (m_propVFXSetting != null)
        {
            VFXTriggerGroup.SetEffect("main", m_propVFXSetting.GetDealHitEffect());
        }

        VisualEffectPlayData data = new VisualEffectPlayData(gameObject, null);
        data.AdditionalParameters = GetVFXParameters();

        VFXTriggerGroup.Trigger("main", data, VFXTrigger.Start);

        foreach (IArenaPropEffect effect in m_movingEffectList)
        {
            effect.Hit(obj);
        }

        TriggerVFXForTargets(m_movingEffectList, VFXTrigger.Impact, string.Empty, m_firstImpact);
    }

    public void Hit(GameObject obj)
    {
        Hit(obj, 1f, string.Empty);
    }

    /// <summary>
    /// In hit-point mode a damage of 0 becomes 1, so every counted hit removes one point.
    /// </summary>
    public void Hit(GameObject obj, float damage, string element)
    {
        if (damage == 0f && m_receiveDamageInHits)
        {
            damage = 1f;
        }

        Hit(obj, damage, element, false);
    }

    /// <summary>
    /// OnCollision is raised before any filter, even for hits that are ignored. A forced hit skips
    /// the validity, duplicate, previous-step and Inactive checks.
    /// </summary>
    public void Hit(GameObject obj, float damage, string element, bool forced, bool forceCritical = false, bool forceMultiHits = false)
    {
        if (OnCollision != null)
        {
            OnCollision();
        }

        if (!forced && !IsValidCharacter(obj))
        {
            return;
        }

        if (!forced && m_enteredCharacters.Contains(obj))
        {
            return;
        }

        // Added before the previous-step check, so an object that keeps touching stays in the
        // lists and LateFixedUpdate does not report it as leaving.
        m_enteredCharacters.Add(obj);

        // An object that already touched the prop in the previous physics step does not hit again,
        // so contact only counts on entry.
        if (!forced && m_lastFrameCharacters.Contains(obj))
        {
            return;
        }

        if (!forced && Inactive)
        {
            return;
        }

        if (OnHit != null)
        {
            OnHit(obj.transform.position);
        }

        TrySetSpeed(obj);

        // The prop's own object does not run hit effects, but it can still take damage below.
        if (obj != gameObject)
        {
            ExecuteHit(obj, element);
        }

        if (forced || !Invulnerable)
        {
            if (m_animator != null)
            {
                m_animator.SetTrigger("TakeDamage");
            }

            // In hit-point mode the passed damage is replaced: another prop deals its
            // ArenaPropDamage, and a character deals 1 unless forceMultiHits keeps the passed
            // value.
            if (m_receiveDamageInHits)
            {
                ArenaProp otherProp = obj.GetComponent<ArenaProp>();
                BaseCharacterController character = obj.GetComponent<BaseCharacterController>();
                if (otherProp != null)
                {
                    damage = otherProp.ArenaPropDamage;
                }
                else if (!forceMultiHits && character != null)
                {
                    damage = 1f;
                }
            }
            else
            {
                // In health mode a critical hit doubles the damage; for example 12 becomes 24, and
                // the popup shows 24.
                bool critical = forceCritical || IsCriticalAttack(obj.transform);
                if (critical)
                {
                    damage *= 2f;
                }

                SpawnDamagePopup(critical ? "DamagePopup_BackAttack" : "DamagePopup_Normal", damage, transform.position);
            }

            if (damage != 0f)
            {
                ReduceHealth(damage);
            }
        }
    }

    /// <summary>
    /// Records obj once per physics step and tells each hit effect. Unlike Hit, it does not check
    /// Inactive.
    /// </summary>
    public void Stay(GameObject obj)
    {
        if (!IsValidCharacter(obj))
        {
            return;
        }

        if (m_stayingCharacters.Contains(obj))
        {
            return;
        }

        m_stayingCharacters.Add(obj);

        if (OnStay != null)
        {
            OnStay();
        }

        foreach (IArenaPropEffect effect in m_hitEffectList)
        {
            effect.Stay(obj);
        }
    }

    /// <summary>
    /// Called from LateFixedUpdate for objects that touched the prop in the previous step but not
    /// in this one.
    /// </summary>
    public void Leave(GameObject character)
    {
        if (!IsValidCharacter(character))
        {
            return;
        }

        if (OnLeave != null)
        {
            OnLeave();
        }

        foreach (IArenaPropEffect effect in m_hitEffectList)
        {
            effect.Leave(character);
        }
    }

    public void RemoveArenaProp()
    {
    }

    /// <summary>
    /// An object must pass each rule for every component it has. An object with none of these
    /// components is accepted whenever balancing exists.
    /// </summary>
    public bool IsValidCharacter(GameObject obj)
    {
        if (obj == null || m_balancing == null)
        {
            return false;
        }

        if ((obj.GetComponent<FlockerCharacterController>() != null) &&
            !m_balancing.FlockerActivation)
        {
            return false;
        }

        if ((obj.GetComponent<PigCharacterController>() != null) &&
            !m_balancing.PigActivation)
        {
            return false;
        }

        if ((obj.GetComponent<ArenaProp>() != null) &&
            !m_balancing.PropActivation)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// When Parameters is null the result is an empty string; when only the key is missing,
    /// TryGetValue leaves null in the result.
    /// </summary>
    public string GetParameter(string p)
    {
        string result = string.Empty;
        if (m_balancing.Parameters == null || !m_balancing.Parameters.TryGetValue(p, out result))
        {
            Debug.LogError("could not get parameter " + p + " from balancing");
        }
        return result;
    }

    /// <summary>
    /// OnHit receives the hitting object's world position.
    /// </summary>
    public delegate void ActionWithVector3(Vector3 hitPositionWS);

    public event Action OnCollision;
    public event ActionWithVector3 OnHit;
    public event Action OnStay;
    public event Action OnLeave;
    public event Action OnDestruction;
    public event Action OnProjectileSpawn;
    public event Action OnProjectileStart;
    public event Action<float> HealthChanged;
    public event Action<int> OnTurnCounterChanged;

    #region Coroutine
    private void OnEnable()
    {
        StartCoroutine(LateFixedUpdateCoroutine());
    }

    /// <summary>
    /// Waits for the end of each physics step, after the trigger callbacks, and then rolls the
    /// lists. The loop ends once the component is disabled, and OnEnable starts a new one when it
    /// is enabled again.
    /// </summary>
    private IEnumerator LateFixedUpdateCoroutine()
    {
        while (enabled)
        {
            yield return new WaitForFixedUpdate();
            LateFixedUpdate();
        }
    }

    /// <summary>
    /// Objects from the previous step that neither entered nor stayed in this one get Leave. The
    /// previous-step list is then rebuilt from this step's entered and staying objects, skipping
    /// nulls, and m_lastStayingCharacters keeps a copy of the staying ones for EndTurn.
    /// </summary>
    public void LateFixedUpdate()
    {
        foreach (GameObject lastEnteredCharacter in m_lastFrameCharacters)
        {
            if (m_enteredCharacters.Contains(lastEnteredCharacter) || m_stayingCharacters.Contains(lastEnteredCharacter))
            {
                continue;
            }

            Leave(lastEnteredCharacter.gameObject);
        }
        m_lastFrameCharacters.Clear();

        foreach (GameObject enteredCharacter in m_enteredCharacters)
        {
            if (enteredCharacter == null)
            {
                continue;
            }

            m_lastFrameCharacters.Add(enteredCharacter);
        }
        m_enteredCharacters.Clear();

        m_lastStayingCharacters.Clear();
        foreach (GameObject stayingCharacter in m_stayingCharacters)
        {
            if (stayingCharacter == null)
            {
                continue;
            }

            if (!m_lastStayingCharacters.Contains(stayingCharacter))
            {
                m_lastStayingCharacters.Add(stayingCharacter);
            }

            if (!m_lastFrameCharacters.Contains(stayingCharacter)) {
                m_lastFrameCharacters.Add(stayingCharacter);
            }
        }
        m_stayingCharacters.Clear();
    }
    #endregion Coroutine

    /// <summary>
    /// Ignored while the prop is inactive or invulnerable. Otherwise health is set to 0 so that the
    /// check in Destroy passes.
    /// </summary>
    public void DestroyInstantly(BaseCharacterController character)
    {
        if (Inactive)
        {
            return;
        }

        if (!Invulnerable)
        {
            m_currentHealth = 0f;
            Destroy();
        }
    }

    #region Props
    public PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData BalancingData
    {
        get
        {
            return m_balancing;
        }
    }

    public bool Inactive
    {
        get;
        private set;
    }

    public CombatParticipantSharedDataObject ParticipantData
    {
        get
        {
            return m_participant;
        }
    }

    public bool Invulnerable
    {
        get;
        private set;
    }

    public List<string> OptionalParameter
    {
        get;
        set;
    }

    /// <summary>
    /// The setter only raises the value: from 2, setting 1 leaves 2 and setting 3 gives 3.
    /// </summary>
    public float ArenaPropDamage
    {
        get
        {
            return m_arenaPropDamage;
        }
        set
        {
            if (m_arenaPropDamage < value)
                m_arenaPropDamage = value;
        }
    }

    /// <summary>
    /// Starts false, since Init sets health to at least 1.
    /// </summary>
    public bool IsDestroyed
    {
        get
        {
            return m_currentHealth <= 0;
        }
    }

    public bool IsMoveable
    {
        get
        {
            return (m_moveableComponent != null);
        }
    }

    public float CurrentHealth
    {
        get
        {
            return m_currentHealth;
        }
        
        set
        {
            // Health is kept between 0 and MaxHealth. ReduceHealth writes the field directly and
            // bypasses this clamp, so damage can go below 0; Heal caps its amount at the maximum.
            m_currentHealth = Mathf.Clamp(value, 0, m_maxHealth);
        }
    }

    public float MaxHealth
    {
        get
        {
            return m_maxHealth;
        }
        
        private set
        {
            m_maxHealth = Mathf.Max(value, 0);
        }
    }

    public int Level
    {
        get
        {
            // Falls back to 1 when there is no participant.
            return this.m_participant != null ? this.m_participant.Level : 1;
        }
    }

    public GameObject Creator
    {
        get;
        private set;
    }

    public VisualEffectTriggerGroup VFXTriggerGroup
    {
        get;
        private set;
    }

    public bool UsesHitPoints
    {
        get
        {
            return m_receiveDamageInHits;
        }
    }

    public bool SkipDestructionCleanUp
    {
        get;
        set;
    }

    public int TeamPower
    {
        get;
        private set;
    }

    public int Difficulty
    {
        get;
        private set;
    }

    public bool IsPowerUp
    {
        get
        {
            // Only the presence of the "PowerUp" key counts; its value is not read.
            return (BalancingData != null && BalancingData.Parameters != null && BalancingData.Parameters.ContainsKey("PowerUp"));
        }
    }

    /// <summary>
    /// Returns the type of the first power-up hit effect, or None when there is none.
    /// </summary>
    public PowerUpType GetPowerUpType()
    {
        for (int i = 0; i < m_hitEffectList.Count; ++i)
        {
            if (m_hitEffectList[i] is PowerUpArenaPropEffect)
                return (m_hitEffectList[i] as PowerUpArenaPropEffect).GetPowerUpType();
        }

        return PowerUpType.None;
    }
    #endregion Props

    /// <summary>
    /// Only props in health mode can be healed. The amount is capped at the missing health: with 30
    /// of 50 and an amount of 40, ReduceHealth(-20) brings health to 50.
    /// </summary>
    public void Heal(float amount)
    {
        if (UsesHitPoints)
        {
            DIContainer.Logger.Warn(GetType(), name + " is not using health and cannot be healed.");
            return;
        }

        if (amount <= 0) {
            DIContainer.Logger.Log(GetType(), name + ": Invalid healing amount, ignoring: " + amount);
            return;
        }

        ReduceHealth(-Mathf.Min(amount, m_maxHealth - m_currentHealth));
    }

    /// <summary>
    /// A facing component decides when present. Otherwise the hit is critical when the direction
    /// from the prop to the attacker is less than 80 degrees from the prop's forward, so an
    /// attacker straight ahead (0 degrees) counts and one straight behind (180 degrees) does not.
    /// </summary>
    public bool IsCriticalAttack(Transform attacker)
    {
        if (m_facingComponent != null)
        {
            return m_facingComponent.IsCriticalAttack(attacker);
        }

        return Vector3.Angle((attacker.position - transform.position), transform.forward) < 80f;
    }

    /// <summary>
    /// Copies the hitter's speed into this prop when it can move: a character's MoveSpeed takes
    /// precedence over another moveable prop's speed.
    /// </summary>
    private void TrySetSpeed(GameObject obj)
    {
        if (m_moveableComponent != null)
        {
            BaseCharacterController controller = obj.GetComponent<BaseCharacterController>();

            if (controller != null)
            {
                m_moveableComponent.SetSpeed(controller.MoveSpeed);
            }
            else
            {
                ArenaPropMoveable moveable = obj.GetComponent<ArenaPropMoveable>();
                if (moveable != null)
                {
                    m_moveableComponent.SetSpeed(moveable.GetSpeed());
                }
            }
        }
    }

    /// <summary>
    /// Sets the speed rather than adding to it; it does nothing for props that cannot move.
    /// </summary>
    public void TrySetSpeed(Vector3 speed)
    {
        if (m_moveableComponent == null)
        {
            return;
        }
        m_moveableComponent.SetSpeed(speed);
    }

    public Vector3 GetSpeed()
    {
        if (m_moveableComponent == null)
        {
            return Vector3.zero;
        }

        return m_moveableComponent.GetSpeed();
    }

    /// <summary>
    /// Damage can be negative, which is how Heal adds health. The preview is shown only while the
    /// prop survives the hit, and HealthChanged gets the new value before Destroy runs at 0 or
    /// below.
    /// </summary>
    public void ReduceHealth(float damage)
    {
        if (m_healthBar != null && m_currentHealth - damage > 0f)
        {
            m_healthBar.ShowPreviewBar(m_currentHealth, damage);
            m_healthBar.UpdateHealthBar();
        }
        
        m_currentHealth -= damage;

        if (HealthChanged != null)
        {
            HealthChanged(m_currentHealth);
        }

        if (m_currentHealth <= 0)
        {
            Destroy();
        }
    }

    /// <summary>
    /// Hit passes the prop's world position as hitDirection. The x and z parts are divided by the
    /// larger of their absolute values, so the larger one becomes ±1: (0.1, y, 0.8) gives x 0.125
    /// and z 1, and x is then pushed out to 0.25.
    /// </summary>
    private void SpawnDamagePopup(string prefab, float damage, Vector3 hitDirection)
    {
        float dirX = hitDirection.x;
        float dirZ = hitDirection.z;

        float norm = Mathf.Max(Mathf.Abs(dirX), Mathf.Abs(dirZ));

        dirX = hitDirection.x / norm;
        dirZ = hitDirection.z / norm;

        // snap
        if (dirX == 0f)
        {
            // An x of exactly 0 gets a random side, so the popup never moves straight up or down.
            dirX = UnityEngine.Random.Range(0f, 1f) > 0.5f ? -0.25f : 0.25f;
        }
        else if (dirX < 0f)
        {
            if (dirX > -0.25f)
            {
                dirX = -0.25f;
            }
        }
        else if (dirX > 0f)
        {
            if (dirX < 0.25f)
            {
                dirX = 0.25f;
            }
        }

        GameObject go = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(prefab) as GameObject;
        go = Instantiate(go);

        TextMeshProUGUI textField = go.GetComponentInChildren<TextMeshProUGUI>();
        textField.text = DIContainer.NumberFormatProvider.GetBattleStatsFormat(damage);
        
        Animator anim = go.GetComponent<Animator>();
        anim.SetFloat("VerticalDirection", dirZ);
        anim.SetFloat("HorizontalDirection", dirX);

        // The popup is attached to the center anchor, or to the prop itself when no anchor is set.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().AddDamagePopup(go, (m_AnchorCenter != null ? m_AnchorCenter : transform));
    }

    /// <summary>
    /// Does nothing while health is above 0. Otherwise it stops behaviours, stops movement, marks
    /// the participant defeated, tells the core, disables all colliders so no further hits arrive,
    /// and runs destroy effects and tile removal.
    /// </summary>
    public void Destroy()
    {
        if (m_currentHealth <= 0)
        {
            StopRealtimeBehaviours(true, true);
            TrySetSpeed(Vector3.zero);
            ParticipantData.Defeated = true;

            CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            if (core)
            {
                core.AddDefeatedParticipant(ParticipantData, null);
                core.ArenaPropWasDestroyed();
            }

            //explode the pig
            if (OnDestruction != null)
            {
                OnDestruction();
            }

            if (m_healthBar != null) {
                m_healthBar.HidePreviewBar();
            }
            SetColliderEnabled(false);

            TriggerDestroyEffects();
            DestroyTiles();

            // Props whose animator has a "Remove" trigger leave removal to the animation. Other
            // props are hidden and destroyed after two seconds, which in turn runs OnDestroy.
            if (m_animator != null && m_animator.enabled && AnimatorHasParameter("Remove"))
            {
                m_animator.SetTrigger("Remove");
            }
            else
            {
                SetRendererEnabled(false);
                Destroy(gameObject, 2f);
            }
        }
    }

    private void SetRendererEnabled(bool flag)
    {
        Renderer[] rendererComponents = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer rendererComponent in rendererComponents)
        {
            rendererComponent.enabled = flag;
        }
    }

    private void SetColliderEnabled(bool flag)
    {
        Collider[] colliderComponents = gameObject.GetComponentsInChildren<Collider>();
        foreach (Collider colliderComponent in colliderComponents)
        {
            colliderComponent.enabled = flag;
        }
    }

    /// <summary>
    /// With an activation tag set, a non-empty element must match it ignoring case; otherwise the
    /// hitter needs the tag on its TagHandler. Passing the check plays the receive-hit visual
    /// effect aimed at other, runs every hit effect on it and plays impact effects.
    /// </summary>
    public void ExecuteHit(GameObject other, string element)
    {
        if (!string.IsNullOrEmpty(m_activationTag))
        {
            if (!string.IsNullOrEmpty(element))
            {
                if (!m_activationTag.ToLower().Equals(element.ToLower())) {
                    return;
                }
            }
            else
            {
                TagHandler tagHandler = other.GetComponent<TagHandler>();
                if (tagHandler == null || !tagHandler.HasTag(m_activationTag))
                {
                    return;
                }
            }
        }

        if (m_propVFXSetting != null)
        {
            VFXTriggerGroup.SetEffect("main", m_propVFXSetting.GetReceiveHitEffect());
        }

        List<GameObject> targets = new List<GameObject>();
        targets.Add(other);

        VisualEffectPlayData data = new VisualEffectPlayData(gameObject, targets);
        data.AdditionalParameters = GetVFXParameters();

        VFXTriggerGroup.Trigger("main", data, VFXTrigger.Start);

        foreach (IArenaPropEffect effect in m_hitEffectList)
        {
            effect.Hit(other);
        }

        TriggerVFXForTargets(m_hitEffectList, VFXTrigger.Impact);
    }

    /// <summary>
    /// Coroutine for the prop's turn. Behaviours are stopped with cleanup but not forced, each turn
    /// effect's Attack runs one after another on the core's coroutine runner, and behaviours
    /// restart only after every turn effect reports it is finished.
    /// </summary>
    public IEnumerator ExecuteAttack()
    {
        StopRealtimeBehaviours(true, false);

        if (m_propVFXSetting != null)
        {
            VFXTriggerGroup.SetEffect("main", m_propVFXSetting.GetTurnEndEffect());
        }

        CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        foreach (IArenaPropEffect effect in m_turnEffectList)
        {
            yield return core.StartCoroutine(effect.Attack());
        }

        yield return new WaitWhile(() =>
        {
            return !IsAttackFinished();
        });

        StartRealtimeBehaviours();

        yield break;
    }

    /// <summary>
    /// True when every turn effect is finished, which includes an empty list.
    /// </summary>
    public bool IsAttackFinished()
    {
        foreach (IArenaPropEffect effect in m_turnEffectList)
        {
            if (effect.IsAttackFinished())
            {
                continue;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// The order matters: hit effects end their turn first, then turn effects hit every object that
    /// stayed during the last physics step, then those turn effects end their turn. Lasting effects
    /// are walked backwards so that entries whose Update returns true can be removed during the
    /// loop.
    /// </summary>
    public void EndTurn()
    {
        if (m_propVFXSetting != null)
        {
            VFXTriggerGroup.SetEffect("main", m_propVFXSetting.GetTurnEndEffect());
        }

        VisualEffectPlayData data = new VisualEffectPlayData(gameObject, null);
        data.AdditionalParameters = GetVFXParameters();

        VFXTriggerGroup.Trigger("main", data, VFXTrigger.Start);

        foreach (IArenaPropEffect effect in m_hitEffectList)
        {
            effect.TurnEnd();
        }

        foreach (IArenaPropEffect effect in m_turnEffectList)
        {
            foreach (GameObject obj in m_lastStayingCharacters)
            {
                effect.Hit(obj);
            }
        }

        TriggerVFXForTargets(m_turnEffectList, VFXTrigger.Impact);

        foreach (IArenaPropEffect effect in m_turnEffectList)
        {
            effect.TurnEnd();
        }

        for (int i = m_lastingEffects.Count - 1; i >= 0; i--)
        {
            if (!m_lastingEffects[i].Update())
            {
                continue;
            }
            m_lastingEffects.RemoveAt(i);
        }

        if (m_healthBar != null) {
            m_healthBar.HidePreviewBar();
        }

        // Lets the next MovingHit play its FirstImpact effect again.
        m_firstImpact = true;
    }

    private bool AnimatorHasParameter(string parameter)
    {
        if (m_animator == null)
        {
            return false;
        }

        for (int i = 0; i < m_animator.parameters.Length; i++)
        {
            if (m_animator.parameters[i].name == parameter)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike Deactivate, the timed version leaves realtime behaviours running; it only blocks hits
    /// and disables the main collider for the given number of seconds.
    /// </summary>
    public void DeactivateForTimeIntervall(float timeIntervall)
    {
        StartCoroutine("TimedDeactivation",timeIntervall);
    }

    IEnumerator TimedDeactivation(float timeIntervall)
    {
        Inactive = true;
        if (m_collider != null)
        {
            m_collider.enabled = false;
        }
        yield return new WaitForSeconds(timeIntervall);
        Inactive = false;
        if (m_collider != null)
        {
            m_collider.enabled = true;

        }
    }

    /// <summary>
    /// Blocks unforced hits, disables the main collider and stops behaviours with cleanup and
    /// force. Activate reverses all three.
    /// </summary>
    public void Deactivate()
    {
        Inactive = true;
        if (m_collider != null)
        {
            m_collider.enabled = false;
        }
        StopRealtimeBehaviours(true, true);
    }

    public void Activate()
    {
        Inactive = false;
        if (m_collider != null)
        {
            m_collider.enabled = true;
        }
        StartRealtimeBehaviours();
    }

    /// <summary>
    /// Uses the custom direction object's forward when that component exists.
    /// </summary>
    public Vector3 GetForwardVector()
    {
        if (m_customDirection != null)
        {
            return m_customDirection.m_directionObject.forward;
        }

        return transform.forward;
    }

    /// <summary>
    /// Collects the last targets of all given effects, keeping only the first entry for each
    /// object, so the earlier effect's collision point and delay win. For Impact, the first target
    /// also gets FirstImpact when firstImpact is true, and character targets also get
    /// CharacterImpact; every target then gets the trigger itself, so one character can receive
    /// three triggers.
    /// </summary>
    public void TriggerVFXForTargets(List<IArenaPropEffect> effects, VFXTrigger trigger, string triggerName = "", bool firstImpact = true)
    {
        List<GameObject> handledTargets = new List<GameObject>();
        List<ArenaPropEffectTarget> targets = new List<ArenaPropEffectTarget>();

        List<ArenaPropEffectTarget> effectTargets = null;

        foreach (IArenaPropEffect effect in effects)
        {
            effectTargets = effect.GetLastTargets();
            foreach (ArenaPropEffectTarget t in effectTargets)
            {
                if (handledTargets.Contains(t.m_Object))
                {
                    continue;
                }

                targets.Add(t);
                handledTargets.Add(t.m_Object);
            }
        }

        handledTargets.Clear();

        Dictionary<string, object> parameters = GetVFXParameters();

        if (trigger == VFXTrigger.Impact &&
            firstImpact &&
            targets.Count > 0)
        {
            VisualEffectPlayData data = new VisualEffectPlayData(gameObject, new List<GameObject> { targets[0].m_Object })
            {
                CollisionPoints = new Dictionary<GameObject, Vector3>
                    {
                        { targets[0].m_Object, targets[0].m_CollisionPoint }
                    }
            };
            data.AdditionalParameters = parameters;

            VFXTriggerGroup.Trigger("main", data, VFXTrigger.FirstImpact, triggerName, targets[0].m_Delay);

            // Only MovingHit passes the field in, so the other callers always play FirstImpact and
            // still clear the field.
            m_firstImpact = false;
        }

        if (trigger == VFXTrigger.Impact)
        {
            foreach (ArenaPropEffectTarget t in targets)
            {
                if (t == null ||
                    t.m_Object == null ||
                    t.m_Object.GetComponent<BaseCharacterController>() == null)
                {
                    continue;
                }

                VisualEffectPlayData data = new VisualEffectPlayData(gameObject, new List<GameObject> { t.m_Object })
                {
                    CollisionPoints = new Dictionary<GameObject, Vector3>
                        {
                            { t.m_Object, t.m_CollisionPoint }
                        }
                };
                data.AdditionalParameters = parameters;

                VFXTriggerGroup.Trigger("main", data, VFXTrigger.CharacterImpact, triggerName, t.m_Delay);
            }
        }

        foreach (ArenaPropEffectTarget t in targets)
        {
            VisualEffectPlayData data = new VisualEffectPlayData(gameObject, new List<GameObject> { t.m_Object })
            {
                CollisionPoints = new Dictionary<GameObject, Vector3>
                    {
                        { t.m_Object, t.m_CollisionPoint }
                    }
            };

            data.AdditionalParameters = parameters;

            VFXTriggerGroup.Trigger("main", data, trigger, triggerName, t.m_Delay);
        }
    }

    /// <summary>
    /// Returns the remaining turns of the first DestroySelf turn effect, or 0 when there is none;
    /// the setter updates every such effect.
    /// </summary>
    public int GetDestructionCounter()
    {
        for (int i = 0; i < m_turnEffectList.Count; ++i)
        {
            if (m_turnEffectList[i] is DestroySelfArenaPropEffect)
                return (m_turnEffectList[i] as DestroySelfArenaPropEffect).GetRemainingTurns();
        }

        return 0;
    }

    public void SetDestructionCounter(int counter)
    {
        for (int i = 0; i < m_turnEffectList.Count; ++i)
        {
            if (m_turnEffectList[i] is DestroySelfArenaPropEffect)
                (m_turnEffectList[i] as DestroySelfArenaPropEffect).SetRemainingTurns(counter);
        }
    }

    /// <summary>
    /// Only raises OnTurnCounterChanged; it stores nothing.
    /// </summary>
    public void SetTurnCounter(int counter)
    {
        if (OnTurnCounterChanged != null)
        {
            OnTurnCounterChanged(counter);
        }
    }

    /// <summary>
    /// Returns a new dictionary each time. It holds "damageradius" only when DamageRadius exists
    /// and parses as a float, and is empty otherwise.
    /// </summary>
    public Dictionary<string, object> GetVFXParameters()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        string radius = string.Empty;
        float radiusF = 0f;
        if (BalancingData != null &&
            BalancingData.Parameters != null &&
            BalancingData.Parameters.TryGetValue("DamageRadius", out radius) &&
            float.TryParse(radius, out radiusF))
        {
            parameters.Add("damageradius", radiusF);
        }

        return parameters;
    }

    public void ProjectileSpawn()
    {
        if (OnProjectileSpawn != null)
        {
            OnProjectileSpawn();
        }
    }

    public void ProjectileStart()
    {
        if (OnProjectileStart != null)
        {
            OnProjectileStart();
        }
    }

    /// <summary>
    /// With link set and a link present, the effect goes to the shared link instead of this prop. A
    /// second effect with an existing identifier is dropped, so the first one keeps its remaining
    /// duration.
    /// </summary>
    public void AddLastingEffect(string identifier, int duration, Action<ArenaProp> update, Action<ArenaProp> end, bool link, string lastingVFX = "")
    {
        if (link && m_effectLink != null)
        {
            m_effectLink.AddLastingEffect(identifier, duration, update, end, lastingVFX);
            return;
        }

        foreach (ArenaPropLastingEffect effect in m_lastingEffects)
        {
            if (!effect.Identifier.Equals(identifier))
            {
                continue;
            }

            // cancel if already exists
            return;
        }

        m_lastingEffects.Add(new ArenaPropLastingEffect(this, identifier, duration, update, end, lastingVFX));
    }

    /// <summary>
    /// Unlinks from the old link before joining the new one; passing null only unlinks.
    /// </summary>
    public void SetEffectLink(ArenaPropEffectLink link)
    {
        if (m_effectLink != null)
        {
            m_effectLink.Unlink(this);
        }

        m_effectLink = link;
        if (m_effectLink != null)
        {
            m_effectLink.Link(this);
        }
    }

    /// <summary>
    /// Only the first DestroySelf turn effect advances, by amount turns. For example, with amount 3
    /// and a prop destroyed on the second step, the loop stops after two.
    /// </summary>
    public void ReduceTurnCounter(int amount)
    {
        foreach (IArenaPropEffect effect in m_turnEffectList)
        {
            if (!(effect is DestroySelfArenaPropEffect))
            {
                continue;
            }

            for (int i = 0; i < amount; i++)
            {
                effect.TurnEnd();

                // break the loop if prop is destroyed
                if (m_currentHealth <= 0)
                {
                    break;
                }
            }

            break;
        }
    }

    /// <summary>
    /// True if any effect in any of the four lists reports blocking.
    /// </summary>
    public bool IsBlocking()
    {
        foreach (IArenaPropEffect effect in m_hitEffectList)
        {
            if (effect.IsBlocking())
            {
                return true;
            }
        }

        foreach (IArenaPropEffect effect in m_turnEffectList)
        {
            if (effect.IsBlocking())
            {
                return true;
            }
        }

        foreach (IArenaPropEffect effect in m_destroyEffectList)
        {
            if (effect.IsBlocking())
            {
                return true;
            }
        }

        foreach (IArenaPropEffect effect in m_movingEffectList)
        {
            if (effect.IsBlocking())
            {
                return true;
            }
        }

        return false;
    }

    public void SetMoveable(ArenaPropMoveable moveable)
    {
        m_moveableComponent = moveable;
    }

    /// <summary>
    /// Adding a tile twice or removing one that is absent changes nothing; DestroyTiles later
    /// destroys every tile still listed.
    /// </summary>
    public void AddTile(ArenaPropTile tile)
    {
        if (m_connectedTiles.Contains(tile))
            return;

        m_connectedTiles.Add(tile);
    }

    public void RemoveTile(ArenaPropTile tile)
    {
        if (!m_connectedTiles.Contains(tile))
            return;

        m_connectedTiles.Remove(tile);
    }

    protected void SetTileAnimationTrigger(string trigger)
    {
        foreach (ArenaPropTile connectedTile in m_connectedTiles)
        {
            if (connectedTile == null)
            {
                continue;
            }

            connectedTile.SetAnimatorTrigger(trigger);
        }
    }

    protected void DestroyTiles()
    {
        foreach (ArenaPropTile connectedTile in m_connectedTiles)
        {
            if (connectedTile == null)
            {
                continue;
            }

            connectedTile.Destroy();
        }
    }

    public void AddDecelerationModifier(string key, float modifier)
    {
        if (m_moveableComponent == null)
        {
            return;
        }
        m_moveableComponent.AddDecelerationModifier(key, modifier);
    }

    public void RemoveDecelerationModifier(string key)
    {
        if (m_moveableComponent == null)
        {
            return;
        }
        m_moveableComponent.RemoveDecelerationModifier(key);
    }

    /// <summary>
    /// In hit-point mode the remaining hits are the current health truncated to a whole number.
    /// Otherwise it rounds up: 25 health at 10 damage needs 3 hits. A damage of 0 is not caught
    /// here.
    /// </summary>
    public int GetNecessaryHitsToKill(float damage)
    {
        if (m_receiveDamageInHits)
        {
            return (int) CurrentHealth;
        }

        return Mathf.CeilToInt(CurrentHealth / damage);
    }

    protected void SetRealtimeBehaviourParameters()
    {
        Dictionary<string, string> parameters = GetRealtimeBehaviourParameters();

        foreach (IRealtimeBehaviour rtb in m_realtimeBehaviours)
        {
            rtb.SetParameters(parameters);
        }
    }

    protected Dictionary<string, string> GetRealtimeBehaviourParameters()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();

        // Keys prefixed with "BehaviourParam:" are handed to the behaviours without the prefix.
        // Null Parameters give an empty dictionary.
        if (m_balancing.Parameters == null)
        {
            return parameters;
        }

        foreach (var kvp in m_balancing.Parameters)
        {
            if (!kvp.Key.StartsWith("BehaviourParam:"))
            {
                continue;
            }

            // For example, "BehaviourParam:Speed" with value "2" is passed on as "Speed" with
            // value "2".
            parameters.Add(kvp.Key.Replace("BehaviourParam:", string.Empty), kvp.Value);
        }

        return parameters;
    }

    protected void StartRealtimeBehaviours()
    {
        foreach (IRealtimeBehaviour rtb in m_realtimeBehaviours)
        {
            rtb.StartExecution();
        }
    }

    /// <summary>
    /// Both flags are passed unchanged to every behaviour.
    /// </summary>
    protected void StopRealtimeBehaviours(bool cleanup, bool forced) {
        foreach (IRealtimeBehaviour rtb in m_realtimeBehaviours)
        {
            rtb.StopExecution(cleanup, forced);
        }
    }

    #region ICollidable
    public Transform Root
    {
        get
        {
            return transform;
        }
    }

    public Vector3 CurrentSpeed
    {
        get
        {
            return this.m_moveableComponent != null ? this.m_moveableComponent.GetSpeed() : Vector3.zero;
        }
    }

    /// <summary>
    /// The force replaces the current speed rather than adding to it.
    /// </summary>
    public void ApplyForce(Vector3 force)
    {
        TrySetSpeed(force);
    }

    /// <summary>
    /// Keeps the current speed's size and changes its direction: a speed of size 3 and direction
    /// (1, 0, 0) give (3, 0, 0).
    /// </summary>
    public void UpdateForceDirection(Vector3 direction)
    {
        TrySetSpeed(direction * GetSpeed().magnitude);
    }

    public void TriggerPushAnimation(string trigger)
    {
    }

    public float GetColliderRadius()
    {
        return GetColliderRadius(true);
    }

    /// <summary>
    /// Uses the collider's own radius or size, without the transform's scale. A box of size x 4 and
    /// z 2 gives 2 for the longer side and 1 for the shorter. Other collider types, and no
    /// collider, give 0.
    /// </summary>
    public float GetColliderRadius(bool useLongerBoxSide)
    {
        if (m_collider == null)
        {
            return 0f;
        }

        if (m_collider is CapsuleCollider)
        {
            return (m_collider as CapsuleCollider).radius;
        }

        if (m_collider is SphereCollider)
        {
            return (m_collider as SphereCollider).radius;
        }

        if (m_collider is BoxCollider)
        {
            BoxCollider box = m_collider as BoxCollider;

            return useLongerBoxSide ? (box.size.x > box.size.z ? box.size.x : box.size.z) / 2f : (box.size.x < box.size.z ? box.size.x : box.size.z) / 2f;
        }

        return 0f;
    }

    public Collider GetCollider()
    {
        return m_collider;
    }

    #endregion ICollidable
}
