/*
 * Spawns one kind of arena prop at a transform when its attack effect triggers, and builds
 * localisation tags that describe that prop. Init reads the prop name and count from a parameter
 * key containing 'Spawn' and a colon. It also reads height, rotation, scale, parenting and creator
 * options, and builds one participant record that every spawn reuses. Trigger spawns at the
 * effect's own character, and subclasses reuse SpawnArenaProp with other targets. SpawnArenaProp
 * builds a full ArenaProp when balancing data exists for the name and a plain rubble object from
 * the asset provider otherwise, counting spawns until Finish resets the counter.
 */
using System.Collections.Generic;

using UnityEngine;

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class SpawnArenaPropAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Chooses what GetCreator hands to the prop factory: the skill originator of this effect's
        /// character, or the one of the spawn target.
        /// </summary>
        public enum Creator
        {
            Invoker = 0,
            Target,
        }
        
        /// <summary>
        /// Uniform scale for spawned props; 1 leaves the prefab scale untouched.
        /// </summary>
        protected float m_scaleFactor = 1.0f;

        /// <summary>
        /// m_propsToCreate is the cap per attack and m_propCount is the number of spawns so far.
        /// SpawnArenaProp stops once the two are equal, and Finish sets the count back to 0.
        /// </summary>
        protected int   m_propsToCreate;
        protected int   m_propCount;
        /// <summary>
        /// Seconds for which a spawned ArenaProp has its collider deactivated; 0 or less skips
        /// this.
        /// </summary>
        protected float m_colliderDeactivationTimer;

        protected bool  m_fixedRotation;
        /// <summary>
        /// True only when SpawnHeight is present. The spawn point's y is then replaced by
        /// m_spawnHeight as an absolute world height.
        /// </summary>
        protected bool  m_customHeight;
        protected float m_spawnHeight;

        protected bool     m_parentToTarget;
        protected bool     m_scaleYAxis;
        protected Creator  m_creator;

        /// <summary>
        /// Describes the prop to spawn. Its NameId selects both the balancing data and the asset,
        /// and the record is built once in Init and passed to each spawn.
        /// </summary>
        protected CombatParticipantSharedDataObject m_participant;

        #region IAttackEffect implementation

        public SpawnArenaPropAttackEffect()
        {
        }

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            // Dictionary.Add throws on a key that already exists, so each call needs a tag
            // dictionary that does not yet hold these keys.
            tags.Add("{prop_amount}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_propsToCreate));

            // Effect tags are added only when the prop has balancing data; a rubble-only prop
            // contributes just {prop_amount}.
            ArenaPropBalancingData balancing = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(m_participant.NameId) as ArenaPropBalancingData;
            if (balancing != null)
            {
                this.GenerateArenaPropLocaTags(balancing, ref tags, combatant, controller, obfuscate);
            }

            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }
        
        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            
            // Defaults to one prop; the value of the Spawn key below overwrites this.
            m_propsToCreate = 1;
            m_propCount = 0;
            
            if(!TryGetFloatFromParameters("SpawnInactiveTime", out m_colliderDeactivationTimer, balancingData.Parameters))
            {
                m_colliderDeactivationTimer = 0.0f;
            }
            
            m_fixedRotation = GetFlagFromParameters("FixedRotation", balancingData.Parameters);
            // m_customHeight records whether SpawnHeight exists, separately from its value, so a
            // height of 0 can still be requested.
            m_customHeight  = TryGetFloatFromParameters("SpawnHeight", out m_spawnHeight, balancingData.Parameters);
            if(!m_customHeight)
            {
                m_spawnHeight = 0.0f;
            }
            
            m_parentToTarget = GetFlagFromParameters("ParentToTarget", balancingData.Parameters);
            m_scaleYAxis     = GetFlagFromParameters("ScaleYAxis", balancingData.Parameters);
            m_scaleFactor    = 1.0f;
            // ScaleFactor holds the name of another parameter, not a number. The name may come
            // from the effect or the skill parameters, but its value is read from the skill
            // parameters only. For example, ScaleFactor 'Radius' with a skill parameter Radius =
            // 1.5 gives a scale of 1.5. A missing name or value leaves the scale at 1.
            string scaleFactorString = string.Empty;
            if(!TryGetStringFromParameters("ScaleFactor", out scaleFactorString, balancingData.Parameters, skillBalancing.Parameters))
            {
                scaleFactorString = string.Empty;
            }
            if(!string.IsNullOrEmpty(scaleFactorString))
            {
                if(!TryGetFloatFromParameters(scaleFactorString, out m_scaleFactor, null, skillBalancing.Parameters))
                {
                    m_scaleFactor = 1.0f;
                }
            }
            
            m_participant = new CombatParticipantSharedDataObject();
            m_participant.NameId = string.Empty;

            // Takes the first key, in the dictionary's enumeration order, that contains 'Spawn'
            // and a colon. For example, a key 'Spawn:Crate' with value 3 sets NameId 'Crate' and a
            // cap of 3. SpawnInactiveTime and SpawnHeight also contain 'Spawn' but have no colon,
            // so the length check skips them.
            List<string> keys = new List<string>(balancingData.Parameters.Keys);
            for (var i = 0; i < keys.Count; i++)
            {
                if (keys[i].Contains("Spawn"))
                {
                    var strings = keys[i].Split(':');

                    if (strings.Length > 1)
                    {
                        m_participant.NameId = strings[1];
                        m_propsToCreate = (int)balancingData.Parameters[keys[i]];

                        break;
                    }
                }
            }

            keys.Clear();

            if (!string.IsNullOrEmpty(m_participant.NameId))
            {
                m_participant.PartType = ParticipantType.Prop;
                m_participant.Defeated = false;
                m_participant.Level = 1;
                m_participant.Loot = new List<LootDropResult>();
                // The yaw is drawn once here, between 0 and 360 degrees. Every prop this effect
                // spawns without FixedRotation therefore shares the same angle.
                m_participant.Rotation = new SerializedVector3(0, UnityEngine.Random.Range(0, 360f), 0);
                m_participant.Position = new SerializedVector3(0, 0, 0);
            }
            else
            {
                // With no prop name the cap is 0, so SpawnArenaProp returns at once unless forced.
                m_propsToCreate = 0;

                DIContainer.Logger.Warn(GetType(), "No arena props to spawn specified in parameters, effect will not execute properly!");
            }

            // Creator falls back to Invoker when the parameter is missing.
            this.GetEnumFromParameters<Creator>("Creator", out m_creator, Creator.Invoker, balancingData.Parameters);
        }

        public override void Finish()
        {
            base.Finish();

            // Resetting here lets the next attack spawn up to the cap again.
            m_propCount = 0;
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            // Spawns at the effect's own character. The return value reports that the trigger was
            // accepted, not that a prop appeared.
            this.SpawnArenaProp(Character.transform, false, m_participant);
            
            return true;
        }

        #endregion

        /// <summary>
        /// Returns the spawned object, or null when the cap is reached or no asset exists for the
        /// name. force bypasses the cap check, and participant supplies the name and rotation.
        /// </summary>
        protected GameObject SpawnArenaProp(Transform target, bool force = false, CombatParticipantSharedDataObject participant = null)
        {
            if (m_propsToCreate == m_propCount && !force)
            {
                return null;
            }

            m_propCount++;

            // Starts from the target's world position; only y may be overridden.
            Vector3 position = target.transform.position;

            if(m_customHeight)
            {
                position.y = m_spawnHeight;
            }
            
            CoreGamePlayBase gamePlayBase = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            GameObject spawnedProp = null;

            ArenaPropBalancingData balancing = null;
            if (participant != null)
            {
                balancing = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(participant.NameId) as ArenaPropBalancingData;
            }

            // Balancing data decides the path. With it, the prop is a configured ArenaProp,
            // registered as an arena prop with its creator and collider timer. Without it, the
            // prop is a bare instantiated asset registered as rubble, with neither creator nor
            // collider timer.
            if (balancing != null)
            {
                ArenaProp prop = CombatArenaPropFactory.CreateArenaProp(participant, GetCreator(target));
                gamePlayBase.AddArenaProp(prop);

                // With ParentToTarget the prop moves with the target afterwards; otherwise it sits
                // under the shared arena prop root.
                prop.transform.SetParent(m_parentToTarget ? target : gamePlayBase.GetArenaPropRoot());

                // The spawn position is a world position, so it is applied in world space.
                prop.transform.position = position;
                
                // The Euler angles are local to the new parent. FixedRotation copies the target's
                // local angles; otherwise the yaw drawn in Init is used.
                prop.transform.localEulerAngles = (m_fixedRotation ? target.localEulerAngles : new Vector3(participant.Rotation.X, participant.Rotation.Y, participant.Rotation.Z));
                if(m_scaleFactor != 1.0f)
                {
                    // Y is scaled only with ScaleYAxis, so a factor of 2 without it gives (2, 1,
                    // 2).
                    prop.transform.localScale = new Vector3(m_scaleFactor, m_scaleYAxis ? m_scaleFactor : 1.0f, m_scaleFactor);
                }

                if(m_colliderDeactivationTimer > 0.0f)
                {
                    prop.DeactivateForTimeIntervall(m_colliderDeactivationTimer);
                }
                
                spawnedProp = prop.gameObject;
            }
            else
            {
                GameObject propTemplate = DIContainer.GetAssetProvider("AssetProviderArenaProps").GetObject(participant.NameId) as GameObject;
                if (propTemplate == null)
                {
                    return null;
                }

                propTemplate = GameObject.Instantiate(propTemplate);

                // Strips the '(Clone)' suffix that Instantiate appends, so the object keeps the
                // asset's name.
                propTemplate.name = propTemplate.name.Replace("(Clone)", string.Empty);
                propTemplate.transform.SetParent(m_parentToTarget ? target : gamePlayBase.GetArenaPropRoot());

                propTemplate.transform.position = position;
                
                propTemplate.transform.localEulerAngles = (m_fixedRotation ? target.localEulerAngles : new Vector3(participant.Rotation.X, participant.Rotation.Y, participant.Rotation.Z));
                if(m_scaleFactor != 1.0f)
                {
                    propTemplate.transform.localScale = new Vector3(m_scaleFactor, m_scaleYAxis ? m_scaleFactor : 1.0f, m_scaleFactor);
                }

                gamePlayBase.AddRubble(propTemplate.GetComponent<RubblePiece>());
                
                spawnedProp = propTemplate;
            }
            
            return spawnedProp;
        }

        /// <summary>
        /// Target mode uses the SkillOriginator of the target's character controller when the
        /// target has one, and otherwise the target object itself. Invoker and any other value use
        /// the SkillOriginator of this effect's character.
        /// </summary>
        private GameObject GetCreator(Transform target)
        {
            switch(m_creator)
            {
                case Creator.Target:
                {
                    BaseCharacterController botCharacter = target.GetComponent<BaseCharacterController>();
                    if (botCharacter != null)
                    {
                        return botCharacter.SkillOriginator.gameObject;
                    }
                }
                return target.gameObject;
                
                case Creator.Invoker:
                default:
                return Character.SkillOriginator.gameObject;
            }
        }
        
        /// <summary>
        /// Each effect table of the prop gets its own tag prefix; DealHitEffects is tagged under
        /// 'moving_'.
        /// </summary>
        private void GenerateArenaPropLocaTags(ArenaPropBalancingData balancing, ref Dictionary<string, string> tags, ICombatantData combatant, BaseCharacterController controller, bool obfuscate)
        {
            this.GenerateArenaPropEffectLocaTags(balancing, "hit_", balancing.RecieveHitEffects, ref tags, combatant, controller, obfuscate);
            this.GenerateArenaPropEffectLocaTags(balancing, "turn_", balancing.TurnEffects, ref tags, combatant, controller, obfuscate);
            this.GenerateArenaPropEffectLocaTags(balancing, "moving_", balancing.DealHitEffects, ref tags, combatant, controller, obfuscate);
            this.GenerateArenaPropEffectLocaTags(balancing, "death_", balancing.DeathEffects, ref tags, combatant, controller, obfuscate);
        }

        private void GenerateArenaPropEffectLocaTags(ArenaPropBalancingData propBalancing, string prefix, Dictionary<string, float> effects, ref Dictionary<string, string> tags, ICombatantData combatant, BaseCharacterController controller, bool obfuscate)
        {
            if(effects == null || effects.Count <= 0)
            {
                return;
            }

            var result = string.Empty;
            var obfuscateResult = string.Empty;

            foreach (var effect in effects)
            {
                // Reset on each pass, so the suffix never carries over from the previous entry.
                obfuscateResult = string.Empty;
                
                switch (effect.Key)
                {
                    case "DealCreatorDamage":
                    {
                        // The damage base comes from the passed controller, then this effect's
                        // character, then the combatant data. The entry value is a percentage of
                        // that base: a base of 200 with value 50 gives 100, tagged
                        // '{hit_dealcreatordamage}' under the hit_ prefix.
                        float value = 0.0f;
                        if (controller != null)
                        {
                            value = controller.ModifiedDamage;
                        }
                        else if (Character != null)
                        {
                            value = Character.ModifiedDamage;
                        }
                        else
                        {
                            value = combatant.Damage;
                        }
                        value *= (effect.Value / 100.0f);

                        result = DIContainer.NumberFormatProvider.GetBattleStatsFormat(value);

                        if (obfuscate)
                        {
                            obfuscateResult = "_OBFUSCATE";
                        }
                    }
                    break;
                    case "AddPassiveSkill":
                    {
                        string addingSkillName = null;
                        if (!propBalancing.Parameters.TryGetValue("SkillName", out addingSkillName))
                        {
                            // continue skips the tag line at the end of the loop, so
                            // AddPassiveSkill never gets a tag of its own.
                            continue;
                        }

                        this.GetPropPassiveSkillLocaTags(addingSkillName, prefix, ref tags, combatant, controller, obfuscate);

                        continue;
                    }
                    default:
                    {
                        if(obfuscate && effect.Key.StartsWith("DealDamage"))
                        {
                            obfuscateResult = "_OBFUSCATE";
                        }
                        result = DIContainer.NumberFormatProvider.GetBattleStatsFormat(effect.Value);
                    }
                    break;
                }
                
                tags.Add("{" + prefix + effect.Key.ToLower() + "}" + obfuscateResult, result);
            }
        }

        /// <summary>
        /// Builds the passive skill's effects by reflection to collect their tags, then renames the
        /// tags under the prop prefix. Each effect type name is the namespace, plus Component, plus
        /// 'AttackEffect', matched case-insensitively; an unknown name throws.
        /// </summary>
        private void GetPropPassiveSkillLocaTags(string skillName, string prefix, ref Dictionary<string, string> tags, ICombatantData combatant, BaseCharacterController controller, bool obfuscate)
        {
            if(string.IsNullOrEmpty(skillName))
            {
                return;
            }
            CombatSkillBalancingData skill = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(skillName) as CombatSkillBalancingData;
            if(skill == null)
            {
                return;
            }

            Dictionary<string, string> skillTags = new Dictionary<string, string>();

            foreach(string effectName in skill.Effects)
            {
                AttackEffectBalancingData effectBalancing = DIContainerBalancing.AttackEffectBalancingDataProvider.GetBalancingData(effectName) as AttackEffectBalancingData;
                if(effectBalancing == null)
                {
                    continue;
                }

                System.Type type = System.Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + effectBalancing.Component + "AttackEffect", true, true);
                IAttackEffect attackEffect = System.Activator.CreateInstance(type) as IAttackEffect;
                // AddPassiveSkillAttackEffect entries are skipped, so no tags are gathered from
                // passive skills nested inside this one.
                if(attackEffect == null || attackEffect is AddPassiveSkillAttackEffect)
                {
                    continue;
                }

                // Initialised without a character or skill behaviour, at index 0 and this effect's
                // skill level, only to read its tags.
                attackEffect.Init(0, null, skill, effectBalancing, SkillLevel, null);
                attackEffect.GetLocaTags(combatant, ref skillTags, controller, 0, obfuscate);
            }

            foreach(KeyValuePair<string, string> pair in skillTags)
            {
                // Inserting at index 1 places the prefix right after the opening brace, so
                // '{damage}' under 'hit_' becomes '{hit_skill_damage}'.
                tags.Add(pair.Key.Insert(1, prefix + "skill_"), pair.Value);
            }

            foreach(KeyValuePair<string, string> pair in skill.Parameters)
            {
                // Skill parameters are exposed as well, under the prefix plus 'skill_param_' and
                // the lowercased key, with the raw parameter string as the value.
                tags.Add("{" + prefix + "skill_param_" + pair.Key.ToLower() + "}", pair.Value);
            }
        }

        /// <summary>
        /// Lists the single prop this effect can spawn, or returns null when none was configured.
        /// </summary>
        public List<string> GetPropNames()
        {
            if(m_participant == null || string.IsNullOrEmpty(m_participant.NameId))
            {
                return null;
            }

            return new List<string>()
            {
                m_participant.NameId
            };
        }
    }
}
