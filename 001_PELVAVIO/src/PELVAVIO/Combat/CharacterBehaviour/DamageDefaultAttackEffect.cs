/*
 * Turns a skill's configured damage percentages into hits on whatever the target object turns out
 * to be: a pig, a spectator, a flocker team, a single flocker or an arena prop. Init reads the
 * percentages from the effect's and the skill's parameters, divides them by 100, scales them by a
 * per-level list from the global gameplay values, and registers them on the skill as damage
 * modifiers; Finish calls the skill's reset. Trigger checks the trigger and pulls the target from
 * the parameter dictionary. For one hit it can swap in amplified modifiers, then hands off to
 * AffectTarget, which picks an UpdateHitImpact method by the first matching component. Damage
 * estimates read the skill's front or back modifier, so Init must run before any hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    ///     Adjust damage based on skill damage percentage + on-hit reactions (hit react, pvp team...)
    /// </summary>
    public class DamageDefaultAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Core gameplay object looked up at the end of Init; its current flocker team is passed
        /// with every passive-skill trigger fired by the hit handlers.
        /// </summary>
        private CoreGamePlayBase m_coreGame;
        /// <summary>
        /// Fraction of the attacker's damage used for a normal hit. Inside Init it briefly holds a
        /// percent value, before being divided by 100 and scaled.
        /// </summary>
        private float m_damagePercentage = 1f;
        /// <summary>
        /// Fraction used for back or critical hits; when no critical value is configured it falls
        /// back to the normal percentage.
        /// </summary>
        private float m_backDamagePercentage = 1f;
        /// <summary>
        /// Hit count passed to props that use hit points, in place of the damage estimate; defaults
        /// to 1.
        /// </summary>
        private float m_propDamageInHits = 1f;
        /// <summary>
        /// When set, UpdateHitImpactPlayer shows the hit visual on every flocker of the player team
        /// instead of only the struck one.
        /// </summary>
        private bool m_vfxOnWholeTeam = false;
        /// <summary>
        /// Element name handed to props on hit; empty when not configured.
        /// </summary>
        private string m_attackElement = string.Empty;
        /// <summary>
        /// When set, GetAttacker takes the originator from the trigger parameters as the attacker
        /// instead of the owning character.
        /// </summary>
        private bool m_preferOriginator;

        public float DamagePercentage
        {
            get { return m_damagePercentage; }
            protected set { m_damagePercentage = value; }
        }

        public float BackDamagePercentage
        {
            get { return m_backDamagePercentage; }
            protected set { m_backDamagePercentage = value; }
        }

        public float PropDamageInHits
        {
            get { return m_propDamageInHits; }
            protected set { m_propDamageInHits = value; }
        }

        /// <summary>
        /// Set from the ForceCritical flag. It makes every pig hit critical and makes
        /// GetEstimatedDamage use the back modifier.
        /// </summary>
        public bool ForceCritical { get; protected set; }

        /// <summary>
        /// Amplified normal (x) and critical (y) fractions applied during one Trigger call, kept so
        /// that exactly the same pair can be removed afterwards.
        /// </summary>
        private Vector2 m_amplifiedModifers = Vector2.zero;


        /// <summary>
        /// Adds display strings for normal and back damage from the first available source: the
        /// passed controller, then the owning character, then the raw combatant data. The back
        /// value is doubled for display, so ModifiedDamage 200, both fractions 0.5 and
        /// DamageReduction 1 give 100 and 200. The combatant branch leaves out DamageReduction.
        /// With no source, neither tag is added. Tags go in through Dictionary.Add, so a key that
        /// is already present throws.
        /// </summary>
        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags,
            BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            // The flag appends a suffix to both keys, so the two variants of each tag use distinct
            // keys.
            string dmgTag = "{damage}" + (obfuscate ? "_OBFUSCATE" : string.Empty);
            string critDmgTag = "{damage_back}" + (obfuscate ? "_OBFUSCATE" : string.Empty);
            if (controller != null)
            {
                tags.Add(dmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(controller.ModifiedDamage *
                                                                                       DamagePercentage *
                                                                                       controller.DamageReduction));
                tags.Add(critDmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(controller.ModifiedDamage *
                                                                                           BackDamagePercentage *
                                                                                           controller.DamageReduction * 2f));
            }
            else if (Character != null)
            {
                tags.Add(dmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(Character.ModifiedDamage *
                                                                                       DamagePercentage *
                                                                                       Character.DamageReduction));
                tags.Add(critDmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(Character.ModifiedDamage *
                                                                                           BackDamagePercentage *
                                                                                           Character.DamageReduction * 2f));
            }
            else if (combatant != null)
            {
                tags.Add(dmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(combatant.Damage *
                                                                                       DamagePercentage));
                tags.Add(critDmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(combatant.Damage *
                                                                                           BackDamagePercentage * 2f));
            }

            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        /// <summary>
        /// Order matters here. The percentages are divided by 100 before scaling, and scaling
        /// finishes before they are registered on the skill and as amplifiable values, because
        /// those consumers receive the final fractions.
        /// </summary>
        public override void Init(int index, BaseCharacterController characterController,
            CombatSkillBalancingData skillBalancing,
            AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            //Damage percentages
            if (
                !TryGetFloatFromParameters("DamageInPercent", out m_damagePercentage, balancingData.Parameters,
                    skillBalancing.Parameters))
            {
                // With no override in the parameters, the skill's own DamageInPercent is used.
                m_damagePercentage = skillBalancing.DamageInPercent;
            }

            if (
                !TryGetFloatFromParameters("DamageInPercentCritical", out m_backDamagePercentage, balancingData.Parameters,
                    skillBalancing.Parameters))
            {
                // Critical defaults to the normal percent while it is still undivided, so both
                // values are divided below exactly once.
                m_backDamagePercentage = m_damagePercentage;
            }

            // Example: a configured 150 becomes 1.5.
            DamagePercentage = DamagePercentage/100f;
            BackDamagePercentage = BackDamagePercentage/100f;

            float scale = 1;
            List<float> scales;
            // Per-level scale from the global list: level 2 takes element 1, and a level beyond
            // the list length takes the last entry. With the list [1, 1.2, 1.5] and level 5, the
            // scale is 1.5. An absent or empty list leaves the scale at 1.
            if (DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloatList("flocker_skilldamage_scale",
                out scales) && scales != null && scales.Count > 0)
            {
                if (scales.Count < skillLevel)
                    scale = scales[scales.Count - 1]; //take highest
                else
                    scale = scales[skillLevel - 1];
            }
            // Example: 1.5 with scale 1.2 gives 1.8 for the normal fraction; the critical one is
            // scaled the same way.
            DamagePercentage = DamagePercentage*scale;
            BackDamagePercentage = BackDamagePercentage*scale;

            // A level-specific key such as PropDamage_3 wins over the plain PropDamage key. If
            // neither lookup succeeds, the hit count is 1.
            if (
                !TryGetFloatFromParameters("PropDamage_" + skillLevel, out m_propDamageInHits, balancingData.Parameters,
                    skillBalancing.Parameters) &&
                !TryGetFloatFromParameters("PropDamage", out m_propDamageInHits, balancingData.Parameters,
                    skillBalancing.Parameters))
            {
                m_propDamageInHits = 1f;
            }

            if (!TryGetStringFromParameters("AttackElement", out m_attackElement, balancingData.Parameters,
                    skillBalancing.Parameters))
            {
                m_attackElement = string.Empty;
            }

            ForceCritical = GetFlagFromParameters("ForceCritical", balancingData.Parameters, skillBalancing.Parameters);
            m_preferOriginator = GetFlagFromParameters("PreferOriginator", balancingData.Parameters,
                skillBalancing.Parameters);

            m_vfxOnWholeTeam = GetFlagFromParameters("ShowVFXOnWholeTeam", balancingData.Parameters,
                skillBalancing.Parameters);

            // Registers the final fractions on the skill. Finish calls the matching reset, and
            // Trigger swaps them for amplified values during a single hit.
            if (Skill != null)
            {
                Skill.AddDamageEffectModifiers(DamagePercentage, BackDamagePercentage);
            }

            // Exposes the fractions under the same keys that Trigger and AffectTarget later read
            // back through GetAmplifiedValue.
            AddAmplifyableValue("DamageInPercent", DamagePercentage);
            AddAmplifyableValue("DamageInPercentCritical", BackDamagePercentage);

            // Resolved last; the hit handlers read its current flocker team when they fire passive
            // skills, so a hit must not be processed before Init has run.
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        }


        /// <summary>
        /// Runs the base teardown, then calls the skill's reset of damage modifiers, the
        /// counterpart of the add at the end of Init.
        /// </summary>
        public override void Finish()
        {
            base.Finish();

            //remove value modifiers
            if (Skill != null)
            {
                Skill.ResetDamageEffectModifiers();
            }
        }

        /// <summary>
        /// Returns false with no effect when the trigger does not match or when the parameters hold
        /// no GameObject under target. Otherwise it returns whatever AffectTarget returns.
        /// </summary>
        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            object val = null;

            if (!parameters.TryGetValue("target", out val))
                return false;

            GameObject goTarget = val as GameObject;
            if (goTarget == null)
                return false;

            // When amplification is requested, the base fractions are removed from the skill and
            // the amplified ones are added. A key missing from the amplified list keeps its base
            // value. Damage computed during AffectTarget through the skill's modifiers therefore
            // sees the amplified values.
            if (parameters.ContainsKey("AmplificationModifier"))
            {
                Skill.RemoveDamageEffectModifiers(DamagePercentage, BackDamagePercentage);

                List<string> amplifiedValues = GetAmplifiedValueList(parameters);
                m_amplifiedModifers = new Vector2(
                    amplifiedValues.Contains("DamageInPercent") ? GetAmplifiedValue("DamageInPercent", parameters) : DamagePercentage,
                    amplifiedValues.Contains("DamageInPercentCritical") ? GetAmplifiedValue("DamageInPercentCritical", parameters) : BackDamagePercentage);

                Skill.AddDamageEffectModifiers(m_amplifiedModifers.x, m_amplifiedModifers.y);
            }

            bool result = AffectTarget(goTarget, parameters);

            // Restores the base fractions by removing exactly the amplified pair stored in the
            // field, so the skill's modifiers end up where they started.
            if (parameters.ContainsKey("AmplificationModifier"))
            {
                Skill.RemoveDamageEffectModifiers(m_amplifiedModifers.x, m_amplifiedModifers.y);
                Skill.AddDamageEffectModifiers(DamagePercentage, BackDamagePercentage);
            }

            return result;
        }

        /// <summary>
        /// Tries the target kinds in this order: pig, spectator, flocker team, flocker, prop. Pig,
        /// spectator and flocker return true once handled. The flocker-team branch does not return,
        /// so the same object is then also checked for a flocker and a prop. A prop hit ends in
        /// false. The hitpoint parameter is cast to Vector3 for most kinds but to RaycastHit for
        /// flockers, so the caller must supply the matching type or the cast throws.
        /// </summary>
        protected virtual bool AffectTarget(GameObject goTarget, Dictionary<string, object> parameters)
        {
            object val;
            BaseCharacterController attacker = GetAttacker(parameters);

            PigCharacterController pig = goTarget.GetComponent<PigCharacterController>();
            if (pig != null)
            {
                Vector3 hitpoint = Vector3.zero;
                // Without a hit point, the pig's own position is used.
                if (!parameters.TryGetValue("hitpoint", out val))
                {
                    hitpoint = pig.transform.position;
                }
                else
                {
                    hitpoint = (Vector3) val;
                }

                UpdateHitImpactPig(attacker, pig, hitpoint);
                return true;
            }

            Spectator spectator = goTarget.GetComponent<Spectator>();
            if (spectator != null)
            {
                Vector3 hitpoint = Vector3.zero;
                if (!parameters.TryGetValue("hitpoint", out val))
                {
                    hitpoint = spectator.transform.position;
                }
                else
                {
                    hitpoint = (Vector3) val;
                }

                UpdateHitImpactSpectator(attacker, spectator, hitpoint);
                return true;
            }

            FlockerCharacterController flocker = null;
            FlockerTeam pvpTeam = goTarget.GetComponent<FlockerTeam>();
            // Team damage comes from the damage parameter (0 when absent), not from the attacker.
            // It is scaled by the possibly amplified normal fraction and the attacker's
            // DamageReduction: damage 100, fraction 1.5 and reduction 0.8 give 120.
            if (pvpTeam != null)
            {
                float damage = 0f;
                if (parameters.TryGetValue("damage", out val))
                {
                    damage = (float) val;
                }

                if (!parameters.TryGetValue("flocker", out val))
                {
                    flocker = null;
                }
                else
                {
                    flocker = val as FlockerCharacterController;
                }
                
                Vector3 hitpointFlockerTeam = Vector3.zero;
                // The hit point falls back to the struck flocker's position if one was passed,
                // otherwise to the team's position.
                if (!parameters.TryGetValue("hitpoint", out val))
                {
                    if (flocker != null)
                    {
                        hitpointFlockerTeam = flocker.transform.position;
                    }
                    else
                    {
                        hitpointFlockerTeam = pvpTeam.transform.position;
                    }
                }
                else
                {
                    hitpointFlockerTeam = (Vector3) val;
                }

                // Opponent teams go through the PvP handler; any other team goes through
                // UpdateHitImpactPlayer, which hits the player team fetched from the core game.
                if (pvpTeam.m_IsOpponent)
                {
                    UpdateHitImpactPvP(pvpTeam, damage * GetAmplifiedValue("DamageInPercent", parameters) * attacker.DamageReduction, hitpointFlockerTeam);
                }
                else
                {
                    UpdateHitImpactPlayer(damage * GetAmplifiedValue("DamageInPercent", parameters) * attacker.DamageReduction, false, flocker, hitpointFlockerTeam);
                }
            }

            // Reached after a flocker-team hit as well, since that branch does not return.
            flocker = goTarget.GetComponent<FlockerCharacterController>();
            if (flocker != null)
            {
                // A RaycastHit is built from the flocker's position when no hitpoint is given.
                RaycastHit hitInfo;
                if (!parameters.TryGetValue("hitpoint", out val))
                {
                    hitInfo = new RaycastHit();
                    hitInfo.point = flocker.transform.position;
                }
                else
                {
                    hitInfo = (RaycastHit) val;
                }

                UpdateHitImpactFlocker(attacker, flocker, hitInfo);
                return true;
            }

            ArenaProp prop = goTarget.GetComponent<ArenaProp>();
            if (prop != null)
            {
                Vector3 hitpoint = Vector3.zero;
                if (!parameters.TryGetValue("hitpoint", out val))
                {
                    hitpoint = prop.transform.position;
                }
                else
                {
                    hitpoint = (Vector3) val;
                }

                UpdateHitImpactProp(attacker, prop, hitpoint);
            }
            return false;
        }


        /// <summary>
        /// Returns the originator from the parameters only when PreferOriginator is set and that
        /// entry is a BaseCharacterController. Otherwise it returns the owning Character, which may
        /// itself be null.
        /// </summary>
        protected BaseCharacterController GetAttacker(Dictionary<string, object> parameters)
        {
            BaseCharacterController result = null;
            if (m_preferOriginator)
            {
                object originator = null;
                if (parameters.TryGetValue("originator", out originator))
                {
                    result = originator as BaseCharacterController;
                }
            }

            if (result == null)
            {
                result = Character; //instigates the trigger
            }
            return result;
        }

        /// <summary>
        /// Pushes without dealing damage. The flocker is pushed horizontally away from the hit
        /// point at the attacker's current move speed, times its own push modifier. The method
        /// returns early when the owning Character is null. If the hit point equals the flocker's
        /// position, the normalized direction is zero and no push results.
        /// </summary>
        protected virtual void UpdateHitImpactFlocker(BaseCharacterController attacker,
            FlockerCharacterController otherCharacter, RaycastHit hitInfo)
        {
            if (Character == null)
            {
                return;
            }

            Vector3 pushDir = otherCharacter.transform.position - hitInfo.point;

            // Flattening to the ground plane keeps the push horizontal.
            pushDir.y = 0;

            otherCharacter.PushSpeed = pushDir.normalized*attacker.MoveSpeed.magnitude*otherCharacter.PushModifier;
        }

        /// <summary>
        /// Hits the spectator with the owning Character's capsule rather than the attacker's, then
        /// fires DealHit on the attacker; the hit point is not read.
        /// </summary>
        protected virtual void UpdateHitImpactSpectator(BaseCharacterController attacker, Spectator spectator,
            Vector3 hitPoint)
        {

            spectator.Hit(Character.GetCapsuleCollider());
            attacker.TriggerPassiveSkills(BehaviourTriggers.DealHit,
                                                    m_coreGame.m_CurrentFlockerTeam, new Dictionary<string, object> { { "target", spectator.gameObject } });
        }

        /// <summary>
        /// Unity's object check skips a missing or destroyed team. The hit comes from the owning
        /// Character's position, and DealHit fires on that Character rather than on the result of
        /// GetAttacker.
        /// </summary>
        protected virtual void UpdateHitImpactPvP(FlockerTeam pvpTeam, float damage, Vector3 hitPoint)
        {
            if (pvpTeam)
            {
                pvpTeam.Hit(damage, false, Character.transform.position);
                Character.TriggerPassiveSkills(BehaviourTriggers.DealHit,
                                                m_coreGame.m_CurrentFlockerTeam, new Dictionary<string, object> { { "target", pvpTeam.gameObject } });
            }
        }

        /// <summary>
        /// Deals damage first, then applies knockback unless the pig carries the matching ignore
        /// parameter for a critical or a normal hit. It then records the pig's position as the
        /// attacker's last hit and sets a horizontal push scaled by the skill's push magnitude.
        /// </summary>
        protected virtual void UpdateHitImpactPig(BaseCharacterController attacker,
            BaseCharacterController otherCharacter, Vector3 hitPoint)
        {
            PigCharacterController pig = otherCharacter as PigCharacterController;

            if (pig == null)
            {
                return;
            }

            float dealtDamage = 0f;
            bool criticalAttack = DealDamageToPig(attacker, pig, hitPoint, out dealtDamage);

            AttackDirectionType attackDirection = pig.GetIncomingAttackDirection(hitPoint);
            if (!otherCharacter.HasPassiveSkillParameter(criticalAttack ? "IgnoreKnockbackCritical" : "IgnoreKnockback", attacker))
            {
                Skill.KnockBack(otherCharacter, criticalAttack);
            }

            // Frame trap is enabled on the attacker, and on the pig unless the attacker's asset
            // controller forbids it.
            attacker.GetAssetController().ApplyFrameTrap = true;
            otherCharacter.GetAssetController().ApplyFrameTrap = !attacker.GetAssetController().IsFrameTrapNotAllowed;

            attacker.LastHitPosition = otherCharacter.transform.position;
            attacker.LastHitPositionIsValide = true;

            Vector3 pushDir = otherCharacter.transform.position - hitPoint;

            pushDir.y = 0;

            PigCharacterController otherController = otherCharacter as PigCharacterController;

            // If the pig's estimated received damage is zero or less, the push is cut by 75
            // percent: push magnitude 10 with push modifier 1 gives a push of 2.5.
            float modifier = 0f;
            if (otherController.GetEstimatedReceivedDamage(dealtDamage, attacker, criticalAttack, attackDirection) <= 0f)
            {
                //if pig is immortal reduce push by 75%
                modifier = 0.75f;
            }

            otherCharacter.PushSpeed = pushDir.normalized*Skill.GetPushMagnitude(otherCharacter)*(1f - modifier)*otherCharacter.PushModifier;
        }

        /// <summary>
        /// The hit is critical when forced, otherwise the skill decides from the hit point and the
        /// pig. Damage is the attacker's CurrentDamage passed through GetEstimatedDamage, so the
        /// skill's back or front modifier applies. After the hit, the attacker fires
        /// DealCriticalHit or DealHit with target, damage, isCritical and lastHitPoint. A KO visual
        /// follows when the pig ends defeated or at zero health. The critical flag is returned for
        /// the knockback choice.
        /// </summary>
        protected virtual bool DealDamageToPig(BaseCharacterController attacker, PigCharacterController pig, Vector3 hitPoint, out float damage)
        {
            bool critical = (ForceCritical) ? true : Skill.CheckIfCriticalAttack(hitPoint, pig);
            damage = GetEstimatedDamage(attacker, attacker.CurrentDamage, pig, critical);

            pig.GetHit(attacker, damage, hitPoint, false, critical, true);

            attacker.TriggerPassiveSkills(critical ? BehaviourTriggers.DealCriticalHit : BehaviourTriggers.DealHit, 
                                            m_coreGame.m_CurrentFlockerTeam, new Dictionary<string, object> { { "target", pig.gameObject}, { "damage", damage}, { "isCritical", critical}, {"lastHitPoint", hitPoint} });

            if (pig.IsDefeated || pig.CurrentHealth <= 0f)
            {
                //pig knockout
                attacker.TriggerVisualEffect(VFXTrigger.KO, new List<GameObject>() { pig.gameObject }, new Dictionary<GameObject, Vector3>() { { pig.gameObject, hitPoint } }, Skill);
            }

            return critical;
        }

        /// <summary>
        /// Damage goes to the player team from the registry with a zero vector as the source
        /// position, and DealHit fires on the owning Character. The hit visual goes on the given
        /// flocker, or on every team flocker at its face anchor when ShowVFXOnWholeTeam is set or
        /// no flocker was passed.
        /// </summary>
        protected virtual void UpdateHitImpactPlayer(float damage, bool lastAttack, FlockerCharacterController target, Vector3 hitPoint)
        {
            FlockerTeam playerTeam = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_PlayerFlockerTeam;
            playerTeam.Hit(damage, lastAttack, default(Vector3));

            Character.TriggerPassiveSkills(BehaviourTriggers.DealHit,
                                        m_coreGame.m_CurrentFlockerTeam, new Dictionary<string, object> { { "target", playerTeam.gameObject }, { "damage", damage }, { "lastHitPoint", hitPoint } });


            if (!m_vfxOnWholeTeam && target != null)
            {
                target.TriggerVisualHitEffect(hitPoint, false);
            }
            else
            {
                //trigger hit effect on the whole team
                List<FlockerCharacterController> flocker = playerTeam.GetFlockerList();
                foreach (FlockerCharacterController fCC in flocker)
                {
                    fCC.TriggerVisualHitEffect(fCC.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorFace, true).position, false);
                }
            }
        }

        /// <summary>
        /// Props that use hit points take PropDamageInHits as the hit count; other props take the
        /// estimated non-critical damage. Both kinds are pushed directly away from the attacker by
        /// the skill's push magnitude.
        /// </summary>
        protected virtual void UpdateHitImpactProp(BaseCharacterController attacker, ArenaProp prop, Vector3 hitPoint)
        {
            if (prop.UsesHitPoints)
            {
                prop.Hit(attacker.gameObject, PropDamageInHits, m_attackElement, false, ForceCritical, true);
                prop.ApplyForce((prop.transform.position - attacker.transform.position).normalized * Skill.GetPushMagnitude(null));
            }
            else
            {
                prop.Hit(attacker.gameObject, GetEstimatedDamage(attacker, attacker.CurrentDamage, null, false), m_attackElement, false, ForceCritical, false);
                prop.ApplyForce((prop.transform.position - attacker.transform.position).normalized * Skill.GetPushMagnitude(null));
            }

            // The passive trigger is critical when ForceCritical is set or when the prop reports a
            // critical attack from the owning Character's transform.
            attacker.TriggerPassiveSkills(ForceCritical || prop.IsCriticalAttack(Character.transform) ? BehaviourTriggers.DealCriticalHit : BehaviourTriggers.DealHit,
                                                    m_coreGame.m_CurrentFlockerTeam, new Dictionary<string, object>{ { "target", prop.gameObject} });
        }

        /// <summary>
        /// Back attacks and forced criticals use the skill's back modifier, all other hits the
        /// front one, each multiplied by the attacker's DamageReduction. For example, damage 200,
        /// front modifier 1.5 and reduction 0.8 give 240. The other character is not read.
        /// </summary>
        public override float GetEstimatedDamage(BaseCharacterController attacker, float damage, BaseCharacterController other, bool backAttack)
        {
            if (backAttack || ForceCritical)
            {
                return
                    damage * (Skill.BackDamageEffectModifier*attacker.DamageReduction);
            }

            return
                damage * (Skill.FrontDamageEffectModifier*attacker.DamageReduction);
        }
    }
}
