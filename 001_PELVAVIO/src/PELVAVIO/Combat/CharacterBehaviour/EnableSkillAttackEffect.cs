using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// This effect enables a skill (enables the attack effect and sets the TurnCounter to 1).
	/// </summary>
	public class EnableSkillAttackEffect : EmptyAttackEffect
	{

		#region overrides

		/// <summary>
		/// Triggers this instance.
		/// </summary>
		/// <param name='trigger'>
		/// The trigger describing this effect call.
		/// </param>
		/// <param name='arguments'>
		/// Named Parameters which are send depending on the caller context.
		/// </param>
		/// <returns>
		/// true, in case this whole effect might be removed from the list of currently active effects,
		///  false, otherwise.
		/// </returns>
		public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> arguments) {	
			if (!CanTrigger(trigger)) {
				return false;
			}

			object targetValue = null;
			// Checks, if the target was given and is not null
			if (!arguments.TryGetValue("target", out targetValue)) {
				return false;
			}
			GameObject targetObject = targetValue as GameObject;
			if (targetObject == null) {
				return false;
			}
			// Checks, if the target has a CharacterController script attached
			BaseCharacterController character = targetObject.GetComponent<BaseCharacterController>();
			if(character == null) {
				return false;
			}
			// enables a skill
			EnableSkill(character);
			return true;
		}

		#endregion

		/// <summary>
		/// Enables the skill by setting TurnCounter to 1.
		/// </summary>
		/// <param name="character">The character that shall use the skill.</param>
		private void EnableSkill(BaseCharacterController character) {
			// A locked turn counter blocks unlocking, and the error is logged and nothing is
			// changed.
			if (character.TurnCounterLock > 0) {
				DIContainer.Logger.Error(GetType(), "Unable to unlock skill of character with locked turn counter!");
				return;
			}
			// A turn counter of 1 marks the skill ready; the counter display is refreshed before
			// the attack effect is enabled.
			character.TurnCounter = 1;
			character.UpdateTurnCounter();
			character.EnableAttackEffect(true);
			// Only flockers show the skill-ready notice in the combat UI.
			if (character is FlockerCharacterController) {
				CombatUI ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
				if (ui != null) {
					ui.ShowSkillReady();
				}
			}
		}
	}
}
