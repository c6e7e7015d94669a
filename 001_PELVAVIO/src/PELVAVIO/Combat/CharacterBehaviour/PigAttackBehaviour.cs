/*
 * Runs a pig's single-target attack as a coroutine. Init reads timings, target kind, selection
 * rule and pig tag filters from the skill's balancing parameters, with fallbacks. Execute then
 * takes the data through four steps: GetTarget picks a flocker from the opposed team or another
 * pig, the pig turns toward it and starts its animation, ImpactTarget fires after the impact
 * delay, and the method waits for the end animation before finishing effects. m_target is shared
 * between GetTarget, Execute and ImpactTarget, so ImpactTarget must only run after a non-null
 * target was found. PrepareExecution and CleanUpExecution bracket the run by flipping
 * m_attackFinished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PELVAVIO.Combat.CharacterBehaviour;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	public class PigAttackBehaviour : BaseAttackBehaviour
	{
		public enum TargetType
		{
			Flocker,
			Pig
		}

		/// <summary>
		/// Written by GetTarget and read by Execute and ImpactTarget; it is null when no flocker or
		/// pig qualified.
		/// </summary>
		protected Transform m_target;

		/// <summary>
		/// Seconds from the start animation trigger to ImpactTarget; 0 when the parameter is
		/// missing or unparsable.
		/// </summary>
		protected float m_impactDelay;
		/// <summary>
		/// When above 0, the end animation is triggered by a separate coroutine this many seconds
		/// after the start trigger; otherwise it is triggered right after impact.
		/// </summary>
		protected float m_attackDuration;
		protected TargetType m_targetType;
		protected TargetSelectionRule m_targetSelectionRule;
		protected string m_avoidedPigPassiveSkillTag;
		protected string m_targetPigCategoryTag;

		/// <summary>
		/// Non-null only while TriggerAnimationEnd is pending; Execute polls it to know when the
		/// end trigger has fired.
		/// </summary>
		protected Coroutine m_attackEndRoutine;

		public PigAttackBehaviour()
            : base()
		{

		}

		public override ICombatBehaviour Init(BaseCharacterController characterController, PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData skillBalancing)
		{
			string value = string.Empty;

			//Attack behaviours
			if(!skillBalancing.Parameters.TryGetValue("ImpactDelay", out value) || !float.TryParse(value, out m_impactDelay))
			{
				// These float.TryParse calls take no culture argument, so they use the current
				// culture's number format.
				m_impactDelay = 0f;
			}
			if (!skillBalancing.Parameters.TryGetValue("AttackDuration", out value) || !float.TryParse(value, out m_attackDuration))
			{
				m_attackDuration = 0f;
			}
			// When the helper reports failure, the attack targets flockers.
			if (!TryGetEnumFromParameters<TargetType>("TargetType", out m_targetType, skillBalancing.Parameters))
			{
				m_targetType = TargetType.Flocker;
			}
			if (!TryGetEnumFromParameters<TargetSelectionRule>("TargetFlockerSelection", out m_targetSelectionRule, skillBalancing.Parameters))
			{
				m_targetSelectionRule = TargetSelectionRule.Any;
			}
			// Tags are raw strings; an empty tag turns off that filter in GetPossiblePigTargets.
			if (!skillBalancing.Parameters.TryGetValue("AvoidedPigSkillTag", out m_avoidedPigPassiveSkillTag))
			{
				m_avoidedPigPassiveSkillTag = string.Empty;
			}
			if (!skillBalancing.Parameters.TryGetValue("TargetPigTag", out m_targetPigCategoryTag))
			{
				m_targetPigCategoryTag = string.Empty;
			}

			// Base Init runs after this class's own fields are set, and its return value is passed
			// on.
			return base.Init(characterController, skillBalancing);
		}

		#region Execution

		public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
		{
            // This runs before the target check, so the controller's HasUsedSkill is set even when
            // the attack ends without a target.
            PrepareExecution();

			// m_target can be null when no flocker or pig qualifies. The rest of Execute
			// dereferences it without checking, so the attack ends early without a target.
			GetTarget();
			if (m_target == null)
			{
				CleanUpExecution();
				yield break;
			}

			//Look at target
			Vector3 forward = m_target.transform.position - CharacterController.transform.position;
			// Zeroing y keeps the rotation to a turn about the up axis, even when the target
			// stands higher or lower.
			forward.y = 0f;
			forward.Normalize();

			Quaternion rotation = Quaternion.LookRotation(forward, Vector3.up);
			// Effects and animation start only after the rotation coroutine has completed.
			yield return CharacterController.StartCoroutine(CharacterController.RotateToDirection(rotation, 0.5f));

			TriggerVisualEffect(VFXTrigger.Start);

			// Dictionary.Add throws on duplicate keys, so a caller's dictionary must not already
			// hold "speed" or "lastAttackInTurn".
			if (parameters == null)
			{
				parameters = new Dictionary<string, object>();
			}

			parameters.Add("speed", speed);
			parameters.Add("lastAttackInTurn", lastAttackInTurn);

			PrepareAttackEffects(speed, lastAttackInTurn, parameters);

			CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);

			// The end timer starts before the impact wait, so both count from the start trigger:
			// with a delay of 0.3 and a duration of 1.0, impact comes at 0.3 s and the end trigger
			// at 1.0 s.
			if (m_attackDuration > 0f)
			{
				m_attackEndRoutine = CharacterController.StartCoroutine(TriggerAnimationEnd(m_attackDuration));
			}

			yield return new WaitForSeconds(m_impactDelay);
			ImpactTarget(parameters);

			// With no duration set, the end animation is triggered right after the impact.
			if (m_attackDuration <= 0f)
			{
				CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);
			}
			else
			{
				//Wait for the attack anim end to finish
				while(m_attackEndRoutine != null)
				{
					// Polls once per frame until TriggerAnimationEnd clears m_attackEndRoutine.
					yield return null;
				}
			}

			TriggerVisualEffect(VFXTrigger.Finish);

			FinishAttackEffects(parameters);

			CleanUpExecution();
		}

		public override void CleanUpAttackState(bool moved = true, bool callBase = true)
		{
			// The moved argument is ignored and false is always passed, since Execute only rotates
			// the pig and never moves it.
			base.CleanUpAttackState(false, callBase);
		}

		protected IEnumerator TriggerAnimationEnd(float delay)
		{
			yield return new WaitForSeconds(delay);

			CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);

			// Clearing the field releases the wait loop in Execute.
			m_attackEndRoutine = null;
		}

		protected virtual void PrepareExecution()
		{

			m_attackFinished = false;

			CharacterController.HasUsedSkill = true;

		}

		protected virtual void CleanUpExecution()
		{
			m_attackFinished = true;
		}

		#endregion

		#region Target selection

		protected void GetTarget()
		{
			GetTarget(m_targetType);
		}

		protected void GetTarget(TargetType type)
		{
			switch (type)
			{
				case TargetType.Pig:
					m_target = GetPigTarget(m_targetPigCategoryTag, m_avoidedPigPassiveSkillTag);
					break;
				case TargetType.Flocker:
					m_target = GetFlockerTarget();
					break;
				default:
					m_target = null;
					DIContainer.Logger.Error(GetType(), "No target selection method specified for target type " + m_targetType + ", unable to select target!");
					break;
			}
		}

		protected virtual Transform GetFlockerTarget()
		{
			if (m_coreGame is CoreGamePlayPvP)
			{
				var playPvP = m_coreGame as CoreGamePlayPvP;
				// The side comes from the sign of z: a pig at z = -3 attacks m_PlayerFlockerTeam,
				// and one at z = 0 or above attacks m_opponentFlockerTeam.
				bool isLocalPlayerPig = CharacterController.transform.position.z < 0f;

				//Select the flocker team that the pig is opposed to
				return SelectFlockerTarget(isLocalPlayerPig ? playPvP.m_PlayerFlockerTeam : playPvP.m_opponentFlockerTeam);
			}
			else
			{
				// Outside PvP the target is always picked from the player's flocker team.
				return SelectFlockerTarget(m_coreGame.m_PlayerFlockerTeam);
			}
		}

		protected Transform SelectFlockerTarget(FlockerTeam targetTeam)
		{
			// The team applies the configured selection rule; a null result leaves the attack
			// without a target.
			FlockerCharacterController target = targetTeam.GetFlockerTarget(m_targetSelectionRule);
			if (target == null)
			{
				return null;
			}

			return target.transform;
		}

		protected virtual Transform GetPigTarget(string preferredPigTag, string avoidedSkillTag)
		{
			var availablePigs = GetPossiblePigTargets(preferredPigTag, avoidedSkillTag);
			if(availablePigs == null || availablePigs.Count == 0)
			{
				return null;
			}

			// Random.Range with int bounds excludes the maximum, so 3 candidates give an index of
			// 0 to 2, each equally likely.
			return availablePigs[Random.Range(0, availablePigs.Count)].transform;
		}

		protected List<PigCharacterController> GetPossiblePigTargets(string preferredPigTag, string avoidedSkillTag)
		{
			// Copying the list lets the attacking pig be removed without changing the core game's
			// list.
			var availablePigs = new List<PigCharacterController>(m_coreGame.GetPigList());
			if (availablePigs.Contains(CharacterController as PigCharacterController))
			{
				//Don't target yourself...
				availablePigs.Remove(CharacterController as PigCharacterController);
			}

			// With one candidate or none, or with neither tag set, no filtering is done.
			if (availablePigs == null || availablePigs.Count <= 1 || (string.IsNullOrEmpty(avoidedSkillTag) && string.IsNullOrEmpty(preferredPigTag)))
			{
				//No extra filtering
				return availablePigs;
			}

			//Filter the pigs based on our rules
			List<PigCharacterController> filteredTargets = availablePigs;
			// Drops pigs whose passive skills carry the avoided parameter with respect to this
			// attacker.
			if (!string.IsNullOrEmpty(avoidedSkillTag))
			{
				filteredTargets = new List<PigCharacterController>();
				foreach (var currentPig in availablePigs)
				{
					if (currentPig.HasPassiveSkillParameter(avoidedSkillTag, CharacterController))
					{
						continue;
					}

					filteredTargets.Add(currentPig);
				}
			}

			//We have filtered out a number of targets based on passive skills; no more valid targets
			if (filteredTargets == null || filteredTargets.Count <= 0)
			{
				// If every pig was avoided, the full list comes back, so avoidance is a
				// preference: 3 pigs that all carry the tag are all returned.
				return availablePigs;
			}

			//Only one pig left, so that should be the best target regardless of any other criteria
			if (filteredTargets.Count == 1)
			{
				return filteredTargets;
			}

			//Filter for pigs that fit the preferred tag
			List<PigCharacterController> categoryFilteredTargets = new List<PigCharacterController>();
			// Example: of 4 pigs, 1 is avoided and 1 of the remaining 3 has the preferred tag, so
			// only that pig is returned.
			foreach (var currentPig in filteredTargets)
			{
				if (currentPig.HasTag(preferredPigTag))
				{
					categoryFilteredTargets.Add(currentPig);
				}
			}

			//We have filtered out a number of targets based on tag; no more valid targets
			if (categoryFilteredTargets == null || categoryFilteredTargets.Count <= 0)
			{
				// When no remaining pig has the preferred tag, the skill-filtered list is used.
				return filteredTargets;
			}

			return categoryFilteredTargets;
		}

        #endregion

        #region Impact effects

        protected void ImpactTarget(Dictionary<string, object> parameters)
        {
            // The component found on the target decides between the flocker and the pig impact
            // path.
            FlockerCharacterController flocker = m_target.GetComponent<FlockerCharacterController>();
            if (flocker != null)
            {
                //Hit flocker
                if (!SkillBalancing.Parameters.ContainsKey("ShowVFXOnWholeTeam"))
                {
                    // Only the presence of the ShowVFXOnWholeTeam key matters, not its value.
                    flocker.PlayGetHit();
                }
                else
                {
                    List<FlockerCharacterController> flockers = m_coreGame.GetTeamForFlocker(flocker).GetFlockerList();
                    foreach (FlockerCharacterController f in flockers)
                    {
                        f.PlayGetHit();
                    }
                }

                // For flockers, "target" is the whole team's object and damage is passed; the pig
                // path sets neither damage nor "flocker".
                parameters["target"] = m_coreGame.GetTeamForFlocker(flocker).gameObject;
                parameters["damage"] = CharacterController.CurrentDamage;
                parameters["flocker"] = flocker;
                parameters["hitpoint"] = flocker.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorFace, true).position;
                TriggerAttackEffects(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactPlayer, parameters);
            }
            else
            {
                PigCharacterController pig = m_target.GetComponent<PigCharacterController>();
                if (pig != null)
                {
                    parameters["target"] = m_target.gameObject;
                    parameters["hitpoint"] = m_target.position;
                    TriggerAttackEffects(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactPig, parameters);
                }
            }

            // The impact VFX point is moved from the target's pivot toward the attacker and
            // upward.
            Vector3 target = m_target.transform.position;
            BaseCharacterController targetController = m_target.GetComponent<BaseCharacterController>();
            
            if (targetController != null)
            {
                // Example: a capsule radius of 1 gives 0.5; with the attacker along +x, the offset
                // is (0.5, 0.5, 0).
                float radius = targetController.GetCapsuleCollider().radius / 2f;
                Vector3 offset;
                offset = (CharacterController.transform.position - m_target.transform.position).normalized * radius + (Vector3.up * radius);
                target += offset;
            }

            VFXTrigger trigger = VFXTrigger.Impact;
            List<GameObject> targetList = new List<GameObject> { m_target.gameObject };
            Dictionary<GameObject, Vector3> targetPointLookup = new Dictionary<GameObject, Vector3>
            {
                { m_target.gameObject, target }
            };
            TriggerVisualEffect(trigger, targetList, targetPointLookup);
        }

        #endregion

        #region Misc

        public void SetAttackArmStance(bool value)
		{
			PigCharacterController controller = CharacterController as PigCharacterController;
			// Works only for pig controllers that have a stance handler; turning the stance on
			// always proceeds, while turning it off needs DeactivateDuringAttack.
			if (controller == null || controller.ArmStanceHandler == null ||
				(!value && !controller.ArmStanceHandler.DeactivateDuringAttack))
			{
				return;
			}

			controller.ArmStanceHandler.SetBool(value);
		}

		#endregion
	}
}
