/*
 * Attack effect that grants a named passive skill to a target, either permanently or for a number
 * of turns that count down on configured triggers. Init reads the skill name, duration, extension,
 * remove triggers and flags from the effect and skill parameters, and builds an identification
 * string that contains an {owner} placeholder. Trigger resolves the target and the originator from
 * the argument dictionary and calls AddPassiveSkill, which puts the owner's team name in place of
 * the placeholder. Localization tags are gathered recursively by building the granted skill's
 * effects from balancing data and prefixing their tags with the recursion depth. Subclasses can
 * override AddPassiveSkill to change which skill is granted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AddPassiveSkillAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Has the form &lt;skill NameId&gt;:{owner}:&lt;index&gt;; the placeholder is filled in on
        /// each call to AddPassiveSkill.
        /// </summary>
        protected string m_effectIdentificationGuid;
        protected string m_skillName;
        protected int m_skillDuration;
        protected List<BehaviourTriggers> m_countdownTriggers;
        protected bool m_affectSelf;
        protected bool m_preferOriginator;
        protected bool m_constrain;
        protected bool m_register;
        /// <summary>
        /// Passed only when a timed skill is granted.
        /// </summary>
        protected int m_extend;

        public AddPassiveSkillAttackEffect()
        {
        }

        /// <summary>
        /// Tags are added in this order: duration, then the granted skill's tags, then the base
        /// tags.
        /// </summary>
        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            tags.Add("{duration}", m_skillDuration.ToString());

            // stuff from the skill itself
            GetPassiveSkillLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);

            // thereby, all values etc. should be ready to be inserted into the localized string
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            
            m_effectIdentificationGuid = GetReferenceGuid(skillBalancing.NameId, index);

            if (!TryGetStringFromParameters("Skill", out m_skillName, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_skillName = string.Empty;
            }
            // Duration is looked up in the effect parameters only, then PassiveSkillDuration in
            // the effect or skill parameters. A value of zero or below means the skill is
            // permanent.
            if (!TryGetIntFromParameters("Duration", out m_skillDuration, balancingData.Parameters) &&
                !TryGetIntFromParameters("PassiveSkillDuration", out m_skillDuration, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_skillDuration = 0;
            }
            if (!TryGetIntFromParameters("Extend", out m_extend, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_extend = 0;
            }
            m_countdownTriggers = new List<BehaviourTriggers>();
            string removeTriggers = string.Empty;
            // RemoveTriggers is a list of enum names separated by '&': "A&B" yields two triggers.
            // A name that fails to parse is logged and skipped.
            if (TryGetStringFromParameters("RemoveTriggers", out removeTriggers, balancingData.Parameters, skillBalancing.Parameters))
            {
                var splitted = removeTriggers.Split('&');
                foreach (var trigger in splitted)
                {
                    try
                    {
                        var triggerEnum = (BehaviourTriggers)Enum.Parse(typeof(BehaviourTriggers), trigger);
                        m_countdownTriggers.Add(triggerEnum);
                    }
                    catch (Exception e)
                    {
                        DIContainer.Logger.Error("Unable to cast trigger '" + trigger +  "' to BehaviourTriggers enum; ignoring it.", e);
                    }
                }
            }
            // A timed skill with no usable trigger gets PigTurn, so it can still count down.
            if ((m_skillDuration > 0) && (m_countdownTriggers.Count < 1))
            {
                DIContainer.Logger.Error(GetType(), "No remove triggers specified for AddPassiveSkillAttackEffect, using 'BehaviourTriggers.PigTurn'.");
                m_countdownTriggers.Add(BehaviourTriggers.PigTurn);
            }
            // TargetSelf is read from the effect parameters only; the other flags come from the
            // effect or the skill.
            m_affectSelf = GetFlagFromParameters("TargetSelf", balancingData.Parameters);
            m_preferOriginator = GetFlagFromParameters("PreferOriginator", balancingData.Parameters, skillBalancing.Parameters);
            m_constrain = GetFlagFromParameters("Constrain", balancingData.Parameters, skillBalancing.Parameters);
            m_register = GetFlagFromParameters("RegisterInCombatant", balancingData.Parameters, skillBalancing.Parameters);

            // Registers the duration as amplifiable, so Trigger can pick up an amplified value.
            AddAmplifyableValue("Duration", m_skillDuration);
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> arguments)
        {
            // Without a skill name the effect never triggers.
            if (string.IsNullOrEmpty(m_skillName) || !CanTrigger(trigger))
            {
                return false;
            }
            BaseCharacterController target = null;
            // The target is the controller on the "target" GameObject. If that object has no
            // controller, a "flocker" argument is tried as a FlockerCharacterController.
            if (!m_affectSelf)
            {
                object targetObject = null;
                if (!arguments.TryGetValue("target", out targetObject))
                {
                    return false;
                }

                var targetGameObject = targetObject as GameObject;
                if (targetGameObject == null)
                {
                    return false;
                }
                target = targetGameObject.GetComponent<BaseCharacterController>();
                if (target == null && arguments.TryGetValue("flocker", out targetObject))
                {
                    target = targetObject as FlockerCharacterController;
                }
            }
            else
            {
                target = Character;
            }
            if (target == null)
            {
                return false;
            }
            BaseCharacterController originator = null;
            // The originator falls back to this effect's own character when it is not preferred or
            // not supplied.
            if (m_preferOriginator)
            {
                object originatorObject = null;
                if (arguments.TryGetValue("originator", out originatorObject))
                {
                    originator = originatorObject as BaseCharacterController;
                }
            }
            if (originator == null)
            {
                originator = Character;
            }
            var amplifiedValueList = GetAmplifiedValueList(arguments);
            // Uses the amplified duration, cut to an int, only when Duration is in the amplified
            // list; for example, 2.7 becomes 2 turns.
            var duration = amplifiedValueList.Contains("Duration") ? (int)GetAmplifiedValue("Duration", arguments) : m_skillDuration;
            AddPassiveSkill(target, originator, duration);
            return true;
        }

        /// <summary>
        /// Only a flocker originator can supply a team name. Any other originator, or a flocker
        /// with no team, keeps the prefix "null", so the ID becomes
        /// &lt;NameId&gt;:null:&lt;index&gt;.
        /// </summary>
        protected virtual void AddPassiveSkill(BaseCharacterController character, BaseCharacterController originator, int duration)
        {
            string namePrefix = "null";

            if (originator is FlockerCharacterController)
            {
                //add team details to effectId so long-running effects from enemies do not last
                FlockerTeam team = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(originator as FlockerCharacterController);
                if (team != null)
                {
                    namePrefix = team.name;
                }
            }

            // Zero or fewer turns grants a permanent skill, which gets the register flag.
            // Otherwise it grants a timed skill with the countdown triggers and the extension.
            if (duration <= 0)
            {
                character.AddPermanentPassiveSkill(m_skillName, originator, m_constrain, m_effectIdentificationGuid.Replace("{owner}", namePrefix), m_register);
            }
            else
            {
                character.AddTimedPassiveSkill(m_skillName, originator, m_constrain, duration, m_countdownTriggers, m_effectIdentificationGuid.Replace("{owner}", namePrefix), m_extend);
            }
        }

        protected string GetReferenceGuid(string skillNameId, int index)
        {
            return skillNameId + ":{owner}:" + index;
        }

        /// <summary>
        /// Builds each effect of the granted skill from balancing, collects its tags one recursion
        /// level deeper, and merges them into the caller's tags.
        /// </summary>
        protected void GetPassiveSkillLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller, int recursionLevel, bool obfuscate)
        {
            if (string.IsNullOrEmpty(m_skillName))
            {
                return;
            }
            var balancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(m_skillName);
            if (balancing == null)
            {
                return;
            }

            // generate attack effects based on skillbalancing
            var effects = new Dictionary<IAttackEffect, Dictionary<string, string>>();
            foreach (var effectName in balancing.Effects)
            {
                var balanceData = DIContainerBalancing.AttackEffectBalancingDataProvider.GetBalancingData(effectName);
                if (balanceData == null)
                {
                    continue;
                }
                var object_ = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + balanceData.Component + "AttackEffect", true, true)) as IAttackEffect;
                // A nested AddPassiveSkillAttackEffect is skipped once recursionLevel exceeds 1.
                // Levels 0 and 1 still descend into nested passive skills, and level 2 stops,
                // which bounds the recursion.
                if (object_ == null || (object_ is AddPassiveSkillAttackEffect && recursionLevel > 1)) // do not recursively fetch values of AddPassiveSkillAttackEffect
                {
                    continue;
                }
                // Initialised without a controller, but with this effect's skill level and skill.
                object_.Init(0, null, balancing, balanceData, SkillLevel, Skill);
                Dictionary<string, string> subTags = new Dictionary<string, string>();
                object_.GetLocaTags(combatant, ref subTags, controller, recursionLevel + 1, obfuscate);
                effects.Add(object_, subTags);
            }

            // insert effects with a recursion depth
            foreach(var effect in effects)
            {
                foreach(var tag in effect.Value)
                {
                    var key = tag.Key;
                    // Tags of ordinary effects get the depth inserted after the opening brace: at
                    // level 0, "{damage}" becomes "{skill0_damage}". Tags from a nested passive
                    // effect already carry their own prefixes and stay as they are.
                    if (!(effect.Key is AddPassiveSkillAttackEffect))
                    {
                        key = key.Insert(1, "skill" + (recursionLevel) + "_");
                    }
                    // The first tag under a key wins; later duplicates are dropped.
                    if (!tags.ContainsKey(key))
                    {
                        tags.Add(key, tag.Value);
                    }
                }
            }
            // insert balance params
            foreach (var param in balancing.Parameters)
            {
                // Skill parameters become {skill<level>_param_<key in lower case>}.
                tags.Add("{skill" + recursionLevel + "_param_" + param.Key.ToLower() + "}", param.Value);
            }
        }

        /// <summary>
        /// Returns null when no skill is configured, otherwise a list holding that single name.
        /// </summary>
        public virtual List<string> GetSkillNames()
        {
            if (string.IsNullOrEmpty(m_skillName))
            {
                return null;
            }
            return new List<string>() { m_skillName };
        }
    }
}
