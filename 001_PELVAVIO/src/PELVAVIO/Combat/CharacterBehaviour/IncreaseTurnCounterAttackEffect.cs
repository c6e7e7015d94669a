using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// <para>Used by HuggyWuggy.</para>
    /// Lowers pig's weapon counter.
    /// </summary>
    public class IncreaseTurnCounterAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Timer increase in turns.
        /// </summary>
        protected int m_timerIncrease;
        /// <summary>
        /// Triggers special VFX for this attack effect, if true.
        /// </summary>
        protected bool m_triggerSpecialVFX;
        /// <summary>
        /// Probablity to change the turn counter.
        /// </summary>
        protected float m_probability = 1;

        public IncreaseTurnCounterAttackEffect() : base()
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
            // The tag shows the magnitude only, so a negative increase (which lowers the counter)
            // reads the same as a positive one; the description text has to carry the direction.
            tags.Add("{timer_increase}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(Mathf.Abs(m_timerIncrease)));
            // Stored as a fraction after Init, so it is scaled back to percent for display, e.g.
            // 0.25 becomes 25.
            tags.Add("{probability}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_probability * 100));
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

            // Lookup order: a level-specific key such as "TimerIncrease_3" wins over the plain
            // "TimerIncrease", and 1 is the fallback when neither exists.
            float incr = 1;
            if (!TryGetFloatFromParameters("TimerIncrease_" + skillLevel, out incr, balancingData.Parameters, skillBalancing.Parameters))
            {
                if (!TryGetFloatFromParameters("TimerIncrease", out incr, balancingData.Parameters, skillBalancing.Parameters))
                {
                    incr = 1;
                }
            }
            // The cast truncates toward zero, so 1.9 becomes 1 and -1.9 becomes -1.
            m_timerIncrease = (int)incr;

            // Balancing gives the probability in percent; when it is missing the effect always
            // fires.
            if (!TryGetFloatFromParameters("Probability", out m_probability, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_probability = 100;
            }
            // Converted to a 0..1 fraction so it can be compared directly with Random.Range(0, 1)
            // in Trigger.
            m_probability /= 100;

            m_triggerSpecialVFX = GetFlagFromParameters("TriggerSpecialVFX", balancingData.Parameters, null);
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
            // The random roll only happens once CanTrigger has passed, because || short-circuits.
            // With a probability of 1 the roll never exceeds it.
            if (!CanTrigger(trigger) || Random.Range(0.0f, 1.0f) > m_probability)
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

            var pig = target.GetComponent<PigCharacterController>();
            if (pig != null)
            {
                // The pig's counter moves from positive to zero or below, so it is added to the
                // extra attackers this turn. For example, a counter of 2 with an increase of -3
                // gives -1, so the pig attacks.
                if (pig.TurnCounter > 0 && pig.TurnCounter + m_timerIncrease <= 0)
                {
                    var core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
                    core.AddAdditionallyAttackingPig(pig);
                }
                else if (pig.TurnCounter <= 0 && pig.TurnCounter + m_timerIncrease > 0)
                {
                    var core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
                    core.RemoveAdditionallyAttackingPig(pig);
                }
                // The counter is clamped at zero, but the crossing checks above use the unclamped
                // sum, so they must run before this line.
                pig.SetTurnCounter(Mathf.Max(pig.TurnCounter + m_timerIncrease, 0));
                // Passive skill timers receive the unclamped amount, even when the turn counter
                // itself was clamped at zero.
                pig.IncreasePassiveSkillTimers(m_timerIncrease);
                pig.ShowTurnCounter(true, true);
                TriggerSpecialVFX(pig.gameObject);
                return true;
            }

            
            var flocker = target.GetComponent<FlockerCharacterController>();
            if (flocker != null)
            {
                return IncreaseFlockerTurnCounter(flocker, m_timerIncrease);
            }
            
            // An opposing team never matches this branch. For an own team, the flocker comes from
            // the "flocker" argument, and a missing or wrong-typed value ends up as a null that
            // IncreaseFlockerTurnCounter rejects.
            var team = target.GetComponent<FlockerTeam>();
            if (team != null && !team.m_IsOpponent)
            {
                if (!parameters.TryGetValue("flocker", out targetObj))
                {
                    flocker = null;
                }
                else
                {
                    flocker = targetObj as FlockerCharacterController;
                }

                return IncreaseFlockerTurnCounter(flocker, m_timerIncrease);
            }

            return false;
        }

        private bool IncreaseFlockerTurnCounter(FlockerCharacterController flocker, int increase)
        {
            // Lowering a counter that is already below 1 would do nothing, so it counts as not
            // triggered. Raising a counter from 0 is still allowed.
            if(flocker == null || (increase < 0 && flocker.TurnCounter < 1))
            {
                return false;
            }

            flocker.SetTurnCounter(Mathf.Max(flocker.TurnCounter + increase, 0));
            flocker.IncreasePassiveSkillTimers(increase);
            flocker.ShowTurnCounter(true, false);
            // The counter is hidden again one frame after being shown. DelayedAction yields a
            // single null before it runs the action.
            flocker.StartCoroutine(DelayedAction(() =>
            {
                flocker.HideTurnCounter(false);
            }));
            TriggerSpecialVFX(flocker.gameObject);
            return true;
        }

        private void TriggerSpecialVFX(GameObject target)
        {
            if (!m_triggerSpecialVFX)
            {
                return;
            }

            var targets = new List<GameObject>() { target };
            var offsets = new Dictionary<GameObject, Vector3>();
            // The offsets dictionary is passed empty, so the special VFX plays on the target
            // without any per-target offset.
            Character.TriggerVisualEffect(VFXTrigger.Special, targets, offsets, Skill);
        }

        private IEnumerator DelayedAction(System.Action action)
        {
            yield return null;
            action.Invoke();
        }
    }
}
