using System.Collections;
using System.Collections.Generic;

using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// Attack behaviour for throwing prop projectiles.
	/// </summary>
	public class ThrowPropAttackBehaviour : ThrowProjectileAttackBehaviour
	{
		protected PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData m_propBalancing;
		protected float m_minBounceRadius;
		protected float m_maxBounceRadius;
		protected float m_finalForce;

		protected Dictionary<GameObject, ArenaProp> m_spawnedProps;
		private System.Action<GameObject> m_bounceEndAction;


		/// <summary>
		/// Initialize the behaviour.
		/// </summary>
		/// <param name="characterController">character parent reference</param>
		/// <param name="skillBalancing">attack balancing data</param>
		public override ICombatBehaviour Init(BaseCharacterController characterController, PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData skillBalancing)
		{
			base.Init(characterController, skillBalancing);

			string paramValue;
			if (!skillBalancing.Parameters.TryGetValue("MinBounceRadius", out paramValue) || !float.TryParse(paramValue, out m_minBounceRadius))
			{
				m_minBounceRadius = 0.0f;
			}

			if (!skillBalancing.Parameters.TryGetValue("MaxBounceRadius", out paramValue) || !float.TryParse(paramValue, out m_maxBounceRadius))
			{
				// Without a maximum the radius is fixed at the minimum, e.g. min 2 gives a bounce
				// of exactly 2.
				m_maxBounceRadius = m_minBounceRadius;
			}

			if (!skillBalancing.Parameters.TryGetValue("LandingPushForce", out paramValue) || !float.TryParse(paramValue, out m_finalForce))
			{
				m_finalForce = 0.0f;
			}

			// get prop
			m_propBalancing = null;
			if (skillBalancing.Parameters.ContainsKey("Prop"))
			{
				m_propBalancing = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(skillBalancing.Parameters["Prop"]);
			}

			// handle own motion when it reaches target
			m_bounceEndAction = m_motionEndAction;
			m_motionEndAction = new System.Action<GameObject>(BounceToBattlefield);

			// init dictionaries
			m_spawnedProps = new Dictionary<GameObject, ArenaProp>();

			return this;
		}

		/// <summary>
		/// Cleaning up the state of the attack.
		/// </summary>
		/// <param name="moved">flag that specifies if the game logic should move the players to the new positions</param>
		/// <param name="callBase">flag indicating if the base behaviour clean up method should be called</param>
		public override void CleanUpAttackState(bool moved = true, bool callBase = true)
		{
			base.CleanUpAttackState(moved, callBase);
		}
		#region Spawning

		/// <summary>
		/// Spawns the projectile on the animation event.
		/// </summary>
		public override void SpawnProjectile()
		{
			base.SpawnProjectile();

			// create prop to throw
			if (m_throwObjects == null || m_throwObjects.Count < 1)
			{
				return;
			}

			// The newest projectile is the one just created by base.SpawnProjectile.
			SpawnArenaProp(m_throwObjects[m_throwObjects.Count - 1]);
		}

		private void SpawnArenaProp(GameObject projectile)
		{
			if (m_propBalancing == null)
			{
				return;
			}

			// create
			var data = new CombatParticipantSharedDataObject();
			data.NameId = m_propBalancing.NameId;
			data.PartType = PELVAVIO.Shared.vLatest.Generic.ParticipantType.Prop;
			data.Level = CharacterController.Level;
			// The prop stays inactive and attached to the projectile until it lands, so it moves
			// with the throw.
			var prop = CombatArenaPropFactory.CreateArenaProp(data, CharacterController.gameObject);

			// add to list
			m_spawnedProps.Add(projectile, prop);

			// make sure it doesn't do anything yet
			m_spawnedProps[projectile].Deactivate();

			// parent
			m_spawnedProps[projectile].transform.SetParent(projectile.transform);
			m_spawnedProps[projectile].transform.localPosition = Vector3.zero;
			m_spawnedProps[projectile].transform.localEulerAngles = Vector3.zero;
			m_spawnedProps[projectile].transform.localScale = Vector3.one;
		}

		private void BounceToBattlefield(GameObject projectile)
		{
			// no prop was spawned for this projectile, nothing to bounce
			if (!m_spawnedProps.ContainsKey(projectile))
			{
				if (m_bounceEndAction != null)
				{
					m_bounceEndAction(projectile);
				}
				return;
			}

			// find position unoccupied
			Vector3 targetPosition = Vector3.zero;
			// First tries a 60 degree cone facing back toward the thrower, then anywhere within 50
			// of the arena origin, and finally the thrower's own spot.
			if (!m_coreGame.GetUnoccupiedPositionWithinCone(projectile.transform.position, (CharacterController.transform.position - projectile.transform.position).normalized, 60.0f, m_minBounceRadius, m_maxBounceRadius, m_spawnedProps[projectile].GetColliderRadius(), out targetPosition))
			{
				if (!m_coreGame.GetUnoccupiedPosition(Vector3.zero, 50.0f, m_spawnedProps[projectile].GetColliderRadius(), out targetPosition))
				{
					targetPosition = CharacterController.transform.position;
				}
			}

			targetPosition.y = 0.0f;

			// rotate towards player
			var pos = targetPosition - projectile.transform.position;
			pos.y = 0.0f;
			m_spawnedProps[projectile].transform.rotation = Quaternion.LookRotation(pos.normalized);

			// reserve position
			var spaceKey = System.Guid.NewGuid().ToString();
			m_coreGame.SpaceManager.Reserve(spaceKey, targetPosition, m_spawnedProps[projectile].GetColliderRadius());

			// start bouncing
			m_coreGame.StartCoroutine(BounceMotion(projectile, targetPosition, (_) => EndBounce(_, spaceKey)));
		}

		private IEnumerator BounceMotion(GameObject projectile, Vector3 destination, System.Action<GameObject> endAction)
		{
			var tween = projectile.GetComponent<CHMotionTween>();
			if (tween == null)
			{
				// Without a tween the end action never runs, so the space stays reserved and the
				// attack does not finish.
				yield break;
			}

			tween.m_StartTransform = null;
			tween.m_EndTransform = null;
			tween.m_EndOffset = destination - projectile.transform.position;

			tween.Play();

			yield return new WaitWhile(() => { return tween.IsPlaying; });

			// end motion
			if (endAction != null)
			{
				endAction(projectile);
			}
		}

		private void EndBounce(GameObject projectile, string spaceKey)
		{
			// finalize	
			FinalizeProp(projectile);

			// free space
			m_coreGame.SpaceManager.Free(spaceKey);

			// propagate end of bounce
			if (m_bounceEndAction != null)
			{
				m_bounceEndAction(projectile);
			}
		}

		private void FinalizeProp(GameObject projectile)
		{
			var prop = m_spawnedProps[projectile];

			// parent
			prop.transform.SetParent(m_coreGame.GetArenaPropRoot());
			// Flattens to the ground and keeps only the yaw, dropping any tilt picked up during
			// the flight.
			prop.transform.localPosition = new Vector3(prop.transform.localPosition.x, 0.0f, prop.transform.localPosition.z);
			prop.transform.localEulerAngles = new Vector3(0.0f, prop.transform.localEulerAngles.y, 0.0f);
			prop.transform.localScale = Vector3.one;

			// start
			m_coreGame.AddArenaProp(prop);
			prop.Activate();
			if (m_finalForce > 0.0f)
			{
				// The push follows the prop's facing, which was set toward its landing spot.
				prop.ApplyForce(prop.transform.forward * m_finalForce);
			}

			// remove from cache
			m_spawnedProps.Remove(projectile);
		}
		#endregion
	}
}
