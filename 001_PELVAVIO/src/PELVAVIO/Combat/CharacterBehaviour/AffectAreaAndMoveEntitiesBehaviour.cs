using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// Extends the affect area behaviour with the possibility to move entities around.
	/// </summary>
	public class AffectAreaAndMoveEntitiesBehaviour : AffectAreaBehaviour
	{
		/// <summary>
		/// Defines the tag to check for for the mouvement.
		/// </summary>
		protected string m_movementTag;

		/// <summary>
		/// Holds a reference to a prefab which will be attached to the entities while they are moved to make sure that they do not get impacted in the movement!
		/// </summary>
		protected GameObject m_bounceContainerPrefab;

		/// <summary>
		/// Defines the minimum radius to be bounced from the player character!
		/// </summary>
		protected float m_minimumRadius;

		/// <summary>
		/// Defines the maximum radius to be bounced from the player character!
		/// </summary>
		protected float m_maximumRadius;

		/// <summary>
		/// Defines the cone angle from the character to be bounced within!
		/// </summary>
		protected float m_coneAngle;

		/// <summary>
		/// Allows us to bypass the attack timer to control attack timing from the animation!
		/// </summary>
		protected bool m_controlledByAnimation;

		/// <summary>
		/// Counts the entities that finished their movement.
		/// </summary>
		private int m_finishedMovements;

		/// <summary>
		/// The center of the affected area.
		/// </summary>
		private Transform m_center;

		/// <summary>
		/// The parameters of the current attack.
		/// </summary>
		private Dictionary<string, object> m_parameters;

		/// <summary>
		/// Creates the behaviour.
		/// </summary>
		public AffectAreaAndMoveEntitiesBehaviour()
			: base()
		{
			
		}

		/// <summary>
		/// Initialize the targeting behaviour
		/// </summary>
		/// <param name="characterController">The character controller for this behaviour</param>
		/// <param name="skillBalancing">All balancing data for this behaviour</param>
		/// <returns>a reference to itself if possible, otherwise null</returns>
		public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
		{
			// The base result is ignored and this is always returned.
			base.Init(characterController, skillBalancing);

			// Without a movement tag ExecuteImpacts falls back to the plain area impacts and
			// nothing is moved.
			if (!skillBalancing.Parameters.TryGetValue("MovementTag", out m_movementTag))
			{
				m_movementTag = string.Empty;
			}

			string value;
			if(skillBalancing.Parameters.TryGetValue("MovementContainer", out value) && !string.IsNullOrEmpty(value))
			{
				m_bounceContainerPrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(value) as GameObject;
			}
			else
			{
				DIContainer.Logger.Error(GetType(), "No movement container has been specified, unable to load the prefab!");
			}

			if(!skillBalancing.Parameters.TryGetValue("MinMovementRadius", out value) || !float.TryParse(value, out m_minimumRadius))
			{
				m_minimumRadius = 0.0f;
			}

			// A missing maximum equals the minimum, so free spots are searched at a fixed
			// distance.
			if(!skillBalancing.Parameters.TryGetValue("MaxMovementRadius", out value) || !float.TryParse(value, out m_maximumRadius))
			{
				m_maximumRadius = m_minimumRadius;
			}

			// An angle of zero skips the cone search and uses the unrestricted one.
			if(!skillBalancing.Parameters.TryGetValue("MovementConeAngle", out value) || !float.TryParse(value, out m_coneAngle))
			{
				m_coneAngle = 0.0f;
			}

			// With this key the impacts wait for the animation's OnImpact event instead of the
			// base timer flow.
			m_controlledByAnimation = skillBalancing.Parameters.ContainsKey("AnimationControlled");

			return this;
		}

		/// <summary>
		/// Execute the behaviour with custom parameters (optionally skipping the core game timer loop).
		/// Also triggers the effects and triggers the animation.
		/// </summary>
		/// <param name="speed">Characters last speed</param>
		/// <param name="lastAttackInTurn">Whether this is the last attack in the turn</param>
		/// <param name="parameters">A set of custom parameters (specific to the attack).</param>
		/// <returns>A coroutine</returns>
		public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
		{
			if(!m_controlledByAnimation)
			{
				yield return m_coreGame.StartCoroutine(base.Execute(speed, lastAttackInTurn, parameters));
			}
			else
			{
				// Get us all of our parameters!
				Prepare(speed, lastAttackInTurn, parameters);
			}
		}

		/// <summary>
		/// Finishes the execution of the attack.
		/// </summary>
		public override void CleanUpAttackState(bool moved = true, bool callBase = true)
		{
			// Unsubscribes both animation handlers so a later attack does not fire this one's
			// impacts.
			CharacterController.GetAssetController().OnImpact -= OnImpact;
			CharacterController.GetAssetController().OnFinishMovement -= OnMovementFinished;
			
			// Follow up tasks (dispatching events and everything)
			base.CleanUpAttackState(moved, callBase);
		}
		#region Implementation

		/// <summary>
		/// Make us ready to execute the behaviour, instead of executing it directly we wait for the animation to tell us to execute!
		/// </summary>
		/// <param name="speed"></param>
		/// <param name="lastAttackInTurn"></param>
		/// <param name="parameters"></param>
		private void Prepare(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
		{
			// Copies the parameters so the keys added below never alter the caller's dictionary;
			// Add still throws if the caller already supplied them.
			m_attackFinished = false;

			if (parameters == null)
			{
				m_parameters = new Dictionary<string, object>();
			}
			else
			{
				m_parameters = new Dictionary<string, object>(parameters);
			}

			m_parameters.Add("speed", speed);
			m_parameters.Add("lastAttackInTurn", lastAttackInTurn);

			m_center = null;
			// A supplied center is used only if it is a Transform; anything else falls back to the
			// character.
			if (m_preferCenter && m_parameters.ContainsKey("center"))
			{
				object o = m_parameters["center"];
				m_center = o as Transform;
			}

			if (m_center == null)
			{
				m_center = CharacterController.transform;
			}

			// Let the consumers know as early as possible what we will do!
			TriggerVisualEffect(VFXTrigger.Start, new List<GameObject>() { m_center.gameObject }, new Dictionary<GameObject, Vector3>());
			PrepareAttackEffects(speed, lastAttackInTurn, m_parameters);

			// Execute the movement once the character indicates we should do some damage!
			CharacterController.GetAssetController().OnImpact -= OnImpact;
			CharacterController.GetAssetController().OnImpact += OnImpact;
			CharacterController.GetAssetController().OnFinishMovement -= OnMovementFinished;
			CharacterController.GetAssetController().OnFinishMovement += OnMovementFinished;
			CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);
			TriggerVisualEffect(VFXTrigger.MovementStarted);
		}

		/// <summary>
		/// Triggers the visual effects for the end of the character's movement.
		/// </summary>
		private void OnMovementFinished()
		{
			TriggerVisualEffect(VFXTrigger.MovementFinished);
		}

		/// <summary>
		/// Starts the execution of the impacts.
		/// </summary>
		private void OnImpact()
		{
			// Coroutine to ensure that the attack is done before returning back to normal
			m_coreGame.StartCoroutine(ExecuteAndFinish());
		}

		/// <summary>
		/// Execute the fun!
		/// </summary>
		private IEnumerator ExecuteAndFinish()
		{
			// Collect all impacts relevant for the attack!
			List<DelayedImpact> impacts = CollectImpacts(m_center, m_radius, m_parameters);
			// Damage is applied before the end animation and finish effects are triggered.
			yield return m_coreGame.StartCoroutine(ExecuteImpacts(impacts));

			// Following actions after actually applying damage to the game world.
			CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);
			TriggerVisualEffect(VFXTrigger.Finish);
			FinishAttackEffects(m_parameters);

			// Thats that then!
			m_attackFinished = true;
		}

		/// <summary>
		/// Execute the impacts and then move the entities!
		/// </summary>
		/// <param name="impacts"></param>
		/// <returns></returns>
		protected override IEnumerator ExecuteImpacts(List<DelayedImpact> impacts)
		{
			if(string.IsNullOrEmpty(m_movementTag))
			{
				yield return m_coreGame.StartCoroutine(base.ExecuteImpacts(impacts));
				yield break;
			}


			// Not awaited: the impacts and the bounces run at the same time, and only the bounces
			// are waited for.
			m_coreGame.StartCoroutine(base.ExecuteImpacts(impacts));

			// Collect all objects with our target tag to move them around!
			List<GameObject> targetsToMove = GetAllGameObjectsWithTag(CharacterController.transform.position, m_radius, new List<string> { m_movementTag }, true);

			// Each BounceEntity increments the counter once it finishes, and the wait below ends
			// when it reaches the target count.
			m_finishedMovements = 0;
			for (int i = 0; i < targetsToMove.Count; i++)
			{
				m_coreGame.StartCoroutine(BounceEntity(targetsToMove[i]));
			}

			// Wait until all movements are finished!
			yield return new WaitUntil(() => 
			{
				return m_finishedMovements >= targetsToMove.Count;
			});
		}

		/// <summary>
		/// Actually move the entity!
		/// </summary>
		/// <param name="entity">Entity to move</param>
		/// <returns>A coroutine</returns>
		protected IEnumerator BounceEntity(GameObject entity)
		{
			// Returns without counting, so a null entry in the list keeps the wait below from
			// ending.
			if (entity == null)
				yield break;

			// Create the bounce container!
			GameObject projectile = UnityEngine.Object.Instantiate(m_bounceContainerPrefab);

			projectile.transform.position = entity.transform.position;
			projectile.transform.rotation = entity.transform.rotation;
			projectile.transform.localScale = entity.transform.localScale;

			// Move the entity inside the container!
			Transform previousParent = entity.transform.parent;
			entity.transform.SetParent(projectile.transform);
			entity.transform.localPosition = Vector3.zero;
			entity.transform.localEulerAngles = Vector3.zero;
			entity.transform.localScale = Vector3.one;
			Deactivate(entity);

			// Look for proper destination
			ICollidable collidable = (ICollidable)entity.GetComponent(typeof(ICollidable));
			float size = collidable != null ? collidable.GetColliderRadius() : 0.0f;
			Vector3 destination = GetBounceDestination(projectile.transform.position, size);

			// Reserve the destination
			string reservationKey = System.Guid.NewGuid().ToString();
			// The spot is reserved for the flight so other bounces do not pick it as well; a fresh
			// GUID keeps keys unique.
			m_coreGame.SpaceManager.Reserve(reservationKey, destination, size);

			yield return m_coreGame.StartCoroutine(BounceMotion(projectile, destination));

			m_coreGame.SpaceManager.Free(reservationKey);
			entity.transform.SetParent(previousParent);
			// The entity is put back under its old parent on the ground, keeping only its yaw.
			entity.transform.localPosition = new Vector3(entity.transform.localPosition.x, 0f, entity.transform.localPosition.z);
			entity.transform.localEulerAngles = new Vector3(0f, entity.transform.localEulerAngles.y, 0f);
			entity.transform.localScale = Vector3.one;
			Activate(entity);

			UnityEngine.Object.Destroy(projectile);
			m_finishedMovements++;
		}

		/// <summary>
		/// Find a free destination for the bounced entity!
		/// </summary>
		/// <param name="start">Position the entity starts from</param>
		/// <param name="size">Radius the entity occupies</param>
		/// <returns>The destination of the entity</returns>
		protected Vector3 GetBounceDestination(Vector3 start, float size)
		{
			// The cone opens towards the player's team; on failure the unrestricted search is
			// tried, and the entity stays in place if both fail.
			Vector3 direction = (m_coreGame.m_PlayerFlockerTeam.transform.position - start).normalized;
			Vector3 destination = start;
			if (m_coneAngle != 0.0f && m_coreGame.GetUnoccupiedPositionWithinCone(start, direction, m_coneAngle, m_minimumRadius, m_maximumRadius, size, out destination))
				return destination;

			if (m_coreGame.GetUnoccupiedPosition(start, m_minimumRadius, m_maximumRadius, size, out destination))
				return destination;

			return start;
		}

		/// <summary>
		/// Change the position of the entity being bounced back!
		/// </summary>
		/// <param name="projectile">The game object holding the entity</param>
		/// <param name="destination">Destination the enity should reach</param>
		/// <returns></returns>
		protected IEnumerator BounceMotion(GameObject projectile, Vector3 destination)
		{
			// Without a tween on the container the entity lands back at its start.
			CHMotionTween tween = projectile.GetComponent<CHMotionTween>();
			if (tween == null)
			{
				yield break;
			}

			tween.m_StartTransform = null;
			tween.m_EndTransform = null;
			tween.m_EndOffset = destination - projectile.transform.position;
			tween.Play();
			yield return new WaitWhile(() =>
			{
				return tween.IsPlaying;
			});
		}

		protected void Deactivate(GameObject entity)
		{
			ArenaProp arenaProp = entity.GetComponent<ArenaProp>();
			if(arenaProp != null)
			{
				arenaProp.Deactivate();
			}
		}

		/// <summary>
		/// Activate the specified entity!
		/// </summary>
		/// <param name="entity">The enity to activate</param>
		protected void Activate(GameObject entity)
		{
			ArenaProp arenaProp = entity.GetComponent<ArenaProp>();
			if(arenaProp != null)
			{
				arenaProp.Activate();
			}
		}

		#endregion
	}
}
