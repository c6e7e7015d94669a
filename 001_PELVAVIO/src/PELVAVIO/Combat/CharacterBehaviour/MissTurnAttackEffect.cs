using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Locks the turn counter of a pig or a flocker for a number of turns. The Moveable and
    /// Breakable keys decide whether the lock can be moved or broken.
    /// </summary>
    public class MissTurnAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// How many turns the enemy should miss.
        /// </summary>
        protected int m_turnsToMiss;
        /// <summary>
        /// If true, the turn counter can be moved.
        /// </summary>
        protected bool m_canBeMoved;
        /// <summary>
        /// If true, the turn counter can be broken.
        /// </summary>
        protected bool m_canBeBroken;

        public MissTurnAttackEffect() : base()
        {
        }

        /// <summary>
        /// <para>Gets localization tags for description and fun fact.</para>
        /// Add or remove tags what should be localized for this object.
        /// </summary>
        /// <param name="combatant">Data of combater of skill/passive skills with this attack effect.</param>
        /// <param name="tags">Tags to use for localization.</param>
        /// <param name="controller">Current character controller, null if character is not known yet.</param>
        /// <param name="recursionLevel"><para>Number of times this function has been called recursively.</para>
        /// To prevent infinite loops.</param>
        /// <param name="obfuscate">If true, the fun fact will be grey and unreadable.</param>
        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            tags.Add("{turns_missed}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_turnsToMiss));
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        /// <summary>
        /// Used internally to initialize the attack effect.
        /// Reads the parameters from the balancing data.
        /// </summary>
        /// <param name="index">Index of attack effect.</param>
        /// <param name="characterController">Character that executes this skill.</param>
        /// <param name="skillBalancing">Balancing data of skill.</param>
        /// <param name="balancingData">Balancing data of attack effect.</param>
        /// <param name="skillLevel">Level of skill that uses this attack effect.</param>
        /// <param name="skill">Skill that uses this attack effect.</param>
        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            // Defaults to 1 turn when neither the attack effect nor the skill balancing defines
            // "TurnsMissedPerHit".
            if (!TryGetIntFromParameters("TurnsMissedPerHit", out m_turnsToMiss, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_turnsToMiss = 1;
            }

            // Only the presence of these keys counts; their values are ignored.
            m_canBeMoved = balancingData.Parameters.ContainsKey("Moveable");
            m_canBeBroken = balancingData.Parameters.ContainsKey("Breakable");

        }

        /// <summary>
        /// Attack Effect logic. Change variables, trigger other attack effects, change trigger states, etc.<br/>
        /// Changes should not be in <see cref="Init(int, BaseCharacterController, CombatSkillBalancingData, AttackEffectBalancingData, int, ICombatBehaviour)"/> or <see cref="Prepare(Vector3, bool)"/>, as those methods are only called once and all AttackEffects have to be initialized first.
        /// </summary>
        /// <param name="trigger">Attack effect trigger.</param>
        /// <param name="parameters">Additional parameters for trigger.</param>
        /// <returns>True if attack effect logic was executed, false if conditions weren't met or an error occured.</returns>
        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            object targetObj = null;
            if (!parameters.TryGetValue("target", out targetObj))
            {
                return false;
            }

            var target = targetObj as GameObject;
            if (target == null)
            {
                return false;
            }

            // Pigs are checked first, so a target that has both a pig and a flocker component is
            // treated as a pig.
            var pig = target.GetComponent<PigCharacterController>();
            if (pig != null)
            {
                AffectPig(pig);
                return true;
            }

            FlockerCharacterController flocker = null;
            var team = target.GetComponent<FlockerTeam>();
            // When the target is a team of either side, the flocker comes from the "flocker"
            // argument. If that argument is missing or has the wrong type, the code falls back to
            // a flocker component on the target itself.
            if (team != null)
            {
                if (!parameters.TryGetValue("flocker", out targetObj))
                {
                    flocker = null;
                }
                else
                {
                    flocker = targetObj as FlockerCharacterController;
                }
            }
            if(flocker == null)
            {
                flocker = target.GetComponent<FlockerCharacterController>();
            }
            if(flocker != null)
            {
                AffectFlocker(flocker);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Changes the affected pigs turn counter.
        /// </summary>
        /// <param name="pig">Controller of affected pig.</param>
        protected virtual void AffectPig(PigCharacterController pig)
        {
            // The counter is shown without hiding it afterwards, unlike the flocker path in
            // IncreaseTurnCounterAttackEffect.
            pig.LockTurnCounter(m_turnsToMiss, m_canBeMoved, m_canBeBroken);
            pig.ShowTurnCounter(true, false);
        }

        /// <summary>
        /// Changes the affected flockers turn counter.
        /// </summary>
        /// <param name="flocker">Controller of affected flocker.</param>
        protected virtual void AffectFlocker(FlockerCharacterController flocker)
        {
            flocker.LockTurnCounter(m_turnsToMiss, m_canBeMoved, m_canBeBroken);
            flocker.ShowTurnCounter(true, false);
        }
    }
}
