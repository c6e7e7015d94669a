using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// Attack behaviour for throwing a projectile that will explodes on impact
	/// </summary>
	public class ThrowProjectileExplodeAttackBehaviour : ThrowProjectileAttackBehaviour
	{
		private string m_explosionBehaviourName;
		private ICombatBehaviour m_explosionBehaviour;
		private bool m_ignoreInitialTarget;

		/// <summary>
		/// Initialize the behaviour.
		/// </summary>
		/// <param name="characterController">character parent reference</param>
		/// <param name="skillBalancing">attack balancing data</param>
		public override ICombatBehaviour Init(BaseCharacterController characterController, PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData skillBalancing)
		{
			base.Init(characterController, skillBalancing);

			// Get skill data
			m_explosionBehaviour = null;
			m_explosionBehaviourName = string.Empty;
			// TryGetValue sets the name to null when the key is missing; the null check below
			// covers that.
			if (skillBalancing.Parameters.TryGetValue("ExplosionBehaviour", out m_explosionBehaviourName))
			{
				if (!string.IsNullOrEmpty(m_explosionBehaviourName))
				{
					var balancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(m_explosionBehaviourName);
					if (balancing != null)
					{
						// The type name is built from the balancing's targeting behaviour plus
						// "Behaviour" and is looked up case-insensitively; an unknown name throws.
						m_explosionBehaviour = System.Activator.CreateInstance(System.Type.GetType(string.Format("PELVAVIO.Combat.CharacterBehaviour.{0}{1}", balancing.TargetingBehaviour, "Behaviour"), true, true)) as ICombatBehaviour;
						m_explosionBehaviour.Init(characterController, balancing);
					}
				}
			}

			// Only the presence of the key counts; its value is ignored.
			m_ignoreInitialTarget = skillBalancing.Parameters.ContainsKey("IgnoreInitialTarget");

			return this;
		}

		/// <summary>
		/// Handles hitting the target and starts the explosion
		/// </summary>
		protected override void HitTarget()
		{
			base.HitTarget();

			// Handle the explosion
			CharacterController.StartCoroutine(ExecuteExplosion());
		}

		/// <summary>
		/// Execute the explosion with the dedicated behaviour
		/// </summary>
		protected IEnumerator ExecuteExplosion()
		{
			if (m_explosionBehaviour == null)
			{
				yield break;
			}

			// Create targeting
			Transform center = null;
			if (m_attackTargetObject != null)
			{
				// Check if hit an enemy
				var character = m_attackTargetObject.GetComponent<BaseCharacterController>();
				if (character == null)
				{
					character = m_attackTargetObject.GetComponentInParent<BaseCharacterController>();
				}
				// The hit object itself is ignored, not the character found on its parent.
				if (character != null && (m_ignoreInitialTarget))
				{
					m_explosionBehaviour.AddIgnore(m_attackTargetObject);
				}
				center = m_attackTargetObject.transform;
			}
			else
			{
				// A temporary anchor at the hit point for misses; it is destroyed after the
				// explosion.
				center = new GameObject("ExplosionCenter").transform;
				center.SetParent(m_coreGame.transform);
				center.position = m_hitPoint;
			}

			// Execute
			yield return CharacterController.StartCoroutine(m_explosionBehaviour.Execute(Vector3.zero, false, new Dictionary<string, object>()
			{
				{ "center", center },
			}));

			// Only the temporary anchor is destroyed, never a hit object.
			if (m_attackTargetObject == null && center != null)
			{
				GameObject.Destroy(center.gameObject);
			}
		}

		/// <summary>
		/// Waits for the target
		/// </summary>
		/// <returns>co-routine stepper</returns>
		protected override IEnumerator WaitForTarget()
		{
			// The throw is not done until the explosion behaviour reports it has finished.
			if (m_explosionBehaviour != null)
			{
				yield return new WaitUntil(m_explosionBehaviour.IsAttackFinished);
			}

			m_attackFinished = true;

			yield break;
		}

		/// <summary>
		/// Cleaning up the state of the attack.
		/// </summary>
		/// <param name="moved">flag that specifies if the game logic should move the players to the new positions</param>
		/// <param name="callBase">flag indicating if the base behaviour clean up method should be called</param>
		public override void CleanUpAttackState(bool moved = true, bool callBase = true)
		{
			// The explosion is cleaned up first, while the base state is still intact.
			if (m_explosionBehaviour != null)
			{
				m_explosionBehaviour.CleanUpAttackState(moved, callBase);
			}

			base.CleanUpAttackState(moved, callBase);
		}
	}
}
