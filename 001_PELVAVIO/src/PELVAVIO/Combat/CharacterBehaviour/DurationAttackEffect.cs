/*
 * Base for effects that are applied to a target once and removed later, after a number of remove
 * triggers. Trigger picks the target and originator, applies the effect to targets not yet
 * recorded and stores a per-team reference key for each. Each firing of the remove trigger, or
 * each call to IncreaseRemoveCount, raises the counter art. Once art reaches m_removeBound,
 * RemoveEffect runs for every recorded target. ApplyEffect and RemoveEffect are empty here.
 */
namespace PELVAVIO.Combat.CharacterBehaviour
{
    using System.Collections.Generic;
    using PELVAVIO.Shared.vLatest.BalancingData;

	/// <summary>
	/// Balancing Parameters
	/// PreferOriginator: so use the "OriginatingCharacter" over controller to apply the effect
	/// RemoveTrigger: sets the trigger, to remove it
	/// </summary>
	public class DurationAttackEffect : EmptyAttackEffect
	{
		protected float m_modifier;
		protected AttackEffectTriggers m_removeTrigger;
		protected int m_removeBound;
		protected bool m_preferOriginator;

		protected int art;
		protected Dictionary<BaseCharacterController, string> m_applied;
		protected string m_effectKey;


		public DurationAttackEffect() : base()
		{
		}

		public override void Init(
			int index,
			BaseCharacterController characterController,
			CombatSkillBalancingData skillBalancing,
			AttackEffectBalancingData balancingData,
			int skillLevel,
			ICombatBehaviour skill)
		{
			base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
			m_preferOriginator = GetFlagFromParameters("PreferOriginator", balancingData.Parameters, skillBalancing.Parameters);

			// RemoveTrigger defaults to FinishUse, and the bound is the integer that the lookup
			// returns.
			m_removeBound = (int)GetEnumFromParameters<AttackEffectTriggers>("RemoveTrigger", out m_removeTrigger, AttackEffectTriggers.FinishUse, balancingData.Parameters, skillBalancing.Parameters);

			art = 0;
			m_applied = new Dictionary<BaseCharacterController, string>();
			m_effectKey = SetupReferenceGuid(skillBalancing.NameId, index);
		}

		public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
		{
			// The remove trigger is let through even when CanTrigger rejects it, so removal can
			// count without applying anything.
			if (!CanTrigger(trigger) && trigger != m_removeTrigger)
			{
				return false;
			}

			BaseCharacterController target = GetTargetCharacter(parameters);
			if (target == null)
			{
				return false;
			}
			BaseCharacterController originator = null;
			if (m_preferOriginator)
			{
				object originatorObj = null;
				if (parameters.TryGetValue("originator", out originatorObj))
				{
					originator = originatorObj as BaseCharacterController;
				}
			}

			if (originator == null)
			{
				originator = Character;
			}
			// Each target is applied to at most once while it stays in m_applied, and only on a
			// regular trigger.
			if (CanTrigger(trigger) && !m_applied.ContainsKey(target))
			{
				ApplyEffect(target, originator);
				m_applied.Add(target, GetReferenceGuid(originator));
			}

			if (trigger == m_removeTrigger)
			{
				art += 1;

				if (art >= m_removeBound)
				{
					foreach (var key in m_applied.Keys)
					{
						RemoveEffect(key, m_applied[key]);
					}
				}
			}

			return true;
		}

		protected virtual void ApplyEffect(BaseCharacterController character, BaseCharacterController originator)
		{ }

		protected virtual void RemoveEffect(BaseCharacterController character, string key)
		{ }

		protected string SetupReferenceGuid(string skillNameId, int index)
		{
			// With NameId skill_a and index 2 this gives skill_a:{owner}:2, and GetReferenceGuid
			// then fills in the owner.
			return skillNameId + ":{owner}:" + index;
		}

		protected string GetReferenceGuid(BaseCharacterController originator)
		{
			// Originators that are not flockers, and flockers without a team, get the owner null,
			// as in skill_a:null:2.
			string owner = "null";
			if (originator is FlockerCharacterController)
			{
				var owningTeam = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(originator as FlockerCharacterController);
				if (owningTeam != null)
				{
					owner = owningTeam.name;
				}
			}
			return m_effectKey.Replace("{owner}", owner);
		}
		/// <summary>
		/// Lets other code advance the removal count by more than one, and an increase of 0 still
		/// re-checks the bound.
		/// </summary>
		public void IncreaseRemoveCount(int increase)
		{
			art += increase;

			if (art >= m_removeBound)
			{
				foreach (var key in m_applied.Keys)
				{
					RemoveEffect(key, m_applied[key]);
				}
			}
		}
	}
}
