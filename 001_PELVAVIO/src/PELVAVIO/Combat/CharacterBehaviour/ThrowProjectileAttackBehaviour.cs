using System.Collections;
using System.Collections.Generic;

using PELVAVIO.Shared.vLatest.BalancingData;

using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// Attack behaviour for throwing projectiles.
	/// </summary>
	public class ThrowProjectileAttackBehaviour : ThrowPigAttackBehaviour
	{
		/// <summary>
		/// Resolved lazily on the first spawn event and kept for later throws; SpawnProjectile adds
		/// one to the character if none exists.
		/// </summary>
		protected CharacterProjectileHandler m_projectileHandler;
		protected GameObject m_projectilePrefab;
		protected AssetControllerAnchor m_projectileSpawnAnchor;
		protected Vector3 m_projectileTargetPosition;
		/// <summary>
		/// The object the aim ray hit, or null; the thrower turns to face it.
		/// </summary>
		protected GameObject m_attackTargetObject;
		protected System.Action<GameObject> m_motionEndAction;
		/// <summary>
		/// Projectiles spawned but not yet launched, oldest first; StartProjectile always takes
		/// index 0 and Finish waits until this is empty.
		/// </summary>
		protected List<GameObject> m_throwObjects = new List<GameObject>();
		/// <summary>
		/// Each tween is keyed by its projectile and removed when that projectile launches, so a
		/// clone must never be added twice.
		/// </summary>
		protected Dictionary<GameObject, CHMotionTween> m_throwTweens = new Dictionary<GameObject, CHMotionTween>();

		/// <summary>
		/// Initialize the behaviour.
		/// </summary>
		/// <param name="characterController">character parent reference</param>
		/// <param name="skillBalancing">attack balancing data</param>
		public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
		{
			base.Init(characterController, skillBalancing);

			// Overrides whatever the base Init set, so it must come after base.Init.
			m_jumpBackSetting = "StatusChange";

			m_projectilePrefab = null;
			if (skillBalancing.Parameters.ContainsKey("Projectile"))
			{
				m_projectilePrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(skillBalancing.Parameters["Projectile"]) as GameObject;
			}

			// Defaults to the projectile anchor when the parameter is missing or does not parse.
			if (!TryGetEnumFromParameters("ProjectileAnchor", out m_projectileSpawnAnchor, skillBalancing.Parameters))
			{
				m_projectileSpawnAnchor = AssetControllerAnchor.AnchorProjectile;
			}

			// Stored as a field so subclasses can replace it after base.Init and chain to the
			// original, as the prop throw does.
			m_motionEndAction = new System.Action<GameObject>(FinishMotion);
			return this;
		}

		/// <summary>
		/// Execute the attack.
		/// </summary>
		/// <param name="speed">attack offset</param>
		/// <param name="lastAttackInTurn">Flag indicating if the attack is the last in the current turn</param>
		/// <param name="parameters">Extra parameters used withing executing the attack</param>
		public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
		{
			m_attackFinished = false;
			CharacterController.HasUsedSkill = true;

			// Setup layers to check collision with characters and spectators
			int layer = (1 << LayerMask.NameToLayer("ArenaSpectators"));
			// The mask built here covers spectators, borders and interactables; the character
			// branch below only runs when a hit collider has a character parent.
			layer |= (1 << LayerMask.NameToLayer("ArenaBorders"));
			layer |= (1 << LayerMask.NameToLayer("Interactables"));
			RaycastHit hitInfo;
			// Check if the projectile hits a spectator on the way
			m_projectileTargetPosition = Vector3.zero;
			// Cast length is ten times the offset, e.g. an offset of length 2 gives a cast of 20
			// units.
			if (CharacterController.CheckCollision(speed, out hitInfo, (speed * 10.0f).magnitude, layer, 0.25f))
			{
				// Check for character
				var target = hitInfo.collider.gameObject.GetComponentInParent<BaseCharacterController>();
				if (target != null)
				{
					// Target character if we hit one
					m_projectileTargetPosition = target.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorFace, true).position;
				}
				else
				{
					// Handle spectator hit
					var spec = hitInfo.collider.gameObject.GetComponent<Spectator>();
					if (spec != null)
					{
						// Target the torso of the spectator if we hit one
						m_projectileTargetPosition = spec.transform.position;
						// The offset is a fraction of the thrower's capsule height, not the
						// spectator's; a height of 2 lifts the aim by 1.5.
						m_projectileTargetPosition.y += CharacterController.GetCapsuleCollider().height * 0.75f;
					}
					else
					{
						// For anything else we hit (borders, objects, etc) target right next to the position we hit
						m_projectileTargetPosition = hitInfo.point + ((CharacterController.transform.position - hitInfo.point).normalized * CharacterController.GetCapsuleCollider().radius * .5f);
						m_projectileTargetPosition.y = 0;
					}
				}
				m_hitPoint = hitInfo.point;
				m_attackTargetObject = hitInfo.collider.gameObject;
			}
			else
			{
				// With no hit, the offset vector is applied from the thrower's position to get the world target position.
				m_projectileTargetPosition = CharacterController.transform.position + speed;
				m_hitPoint = m_projectileTargetPosition;
				m_attackTargetObject = null;
			}

			// Spawn visual effects on weapon start for this attack
			TriggerVisualEffect(VFXTrigger.Start);

			if (parameters == null)
			{
				parameters = new Dictionary<string, object>();
			}
			// Add throws if the caller's dictionary already holds these keys.
			parameters.Add("speed", speed);
			parameters.Add("lastAttackInTurn", lastAttackInTurn);
			PrepareAttackEffects(speed, lastAttackInTurn, parameters);

			// make sure it's active
			if (!CharacterController.GetAssetController().m_Animator.GetBool("Active"))
			{
				CharacterController.GetAssetController().m_Animator.SetBool("Active", true);
				// A frame is yielded so the animator picks up the flag before the fire trigger.
				yield return null;
			}

			// make sure it's aiming
			if (!CharacterController.GetAssetController().m_Animator.GetBool("Aiming"))
			{
				CharacterController.GetAssetController().m_Animator.SetBool("Aiming", true);
				yield return null;
			}

			// Setup animation delegates to trigger projectile effects
			CharacterController.GetAssetController().OnProjectileSpawn -= SpawnProjectile;
			CharacterController.GetAssetController().OnProjectileStart -= StartProjectile;
			CharacterController.GetAssetController().OnProjectileSpawn += SpawnProjectile;
			CharacterController.GetAssetController().OnProjectileStart += StartProjectile;

			// Fire animation
			CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);
			yield break;
		}

		/// <summary>
		/// Cleaning up the state of the attack.
		/// </summary>
		/// <param name="moved">flag that specifies if the game logic should move the players to the new positions</param>
		/// <param name="callBase">flag indicating if the base behaviour clean up method should be called</param>
		public override void CleanUpAttackState(bool moved = true, bool callBase = true)
		{
			base.CleanUpAttackState(moved, callBase);
			CharacterController.GetAssetController().OnProjectileSpawn -= SpawnProjectile;
			CharacterController.GetAssetController().OnProjectileStart -= StartProjectile;
		}

		/// <summary>
		/// Spawns the projectile on the animation event.
		/// </summary>
		public virtual void SpawnProjectile()
		{
			if (m_projectileHandler == null)
			{
				m_projectileHandler = CharacterController.GetComponent<CharacterProjectileHandler>();
				if (m_projectileHandler == null)
				{
					m_projectileHandler = CharacterController.GetComponentInChildren<CharacterProjectileHandler>();
				}
				if (m_projectileHandler == null)
				{
					m_projectileHandler = CharacterController.gameObject.AddComponent<CharacterProjectileHandler>();
				}
			}

			// With no prefab the attack ends right away, so StartProjectile later finds no
			// projectile and ends again.
			if (m_projectilePrefab == null || m_projectileHandler == null)
			{
				m_attackFinished = true;
				FireStateReachedEvent(CombatBehaviourState.Impact);
				return;
			}

			CreateProjectile(m_projectilePrefab);
		}

		protected GameObject CreateProjectile(GameObject prefab, bool lookAt = true)
		{
			// create
			var clone = GameObject.Instantiate<GameObject>(prefab);
			m_throwObjects.Add(clone);

			// handle effect
			var tween = clone.GetComponent<CHMotionTween>();
			if (tween == null)
			{
				// Fallback motion is linear over 0.25 seconds when the prefab has no tween of its
				// own.
				tween = clone.AddComponent<CHMotionTween>();

				tween.m_AnimationCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
				tween.m_DurationInSeconds = 0.25f;
			}
			m_throwTweens.Add(clone, tween);

			// position
			clone.transform.parent = CharacterController.GetAssetController().GetAnchor(m_projectileSpawnAnchor, true);
			clone.transform.localEulerAngles = m_projectileHandler.m_SpawnRotation;
			clone.transform.localPosition = m_projectileHandler.m_SpawnOffset;

			// if needed rotate towards target
			if (lookAt && m_attackTargetObject != null) 
			{
				// Turns the whole character, not only the projectile.
				CharacterController.transform.LookAt(m_attackTargetObject.transform.position);
			}           

			// handle gear
			if (m_projectileHandler.m_GearUsedAsProjectile && (m_projectileHandler.m_ProjectileGear != null))
			{
				var animator = m_projectileHandler.m_ProjectileGear.GetComponent<Animator>();
				if (animator != null)
				{
					animator.SetTrigger("Remove");
				}
			}

			return clone;
		}

		/// <summary>
		/// Start the projectile motion on the animation event.
		/// </summary>
		public virtual void StartProjectile()
		{
			// Finishes the attack when the start event comes with nothing spawned, so the turn
			// does not stall.
			if (m_throwObjects == null || m_throwObjects.Count < 1)
			{
				m_attackFinished = true;
				FireStateReachedEvent(CombatBehaviourState.Impact);
				return;
			}

			GameObject projectile = m_throwObjects[0];
			m_throwObjects.RemoveAt(0);

			var start = projectile.GetComponent<Animator>();
			if (start != null)
			{
				start.SetTrigger("Start");
			}

			// Throws if the projectile is missing from the tween map; CreateProjectile always adds
			// both together.
			var tween = m_throwTweens[projectile];
			m_throwTweens.Remove(projectile);
			m_coreGame.StartCoroutine(ProjectileMotion(projectile, tween));
		}

		private IEnumerator ProjectileMotion(GameObject obj, CHMotionTween tween)
		{
			CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);

			// spawn movement visual effect
			CharacterController.TriggerVisualEffect(VFXTrigger.MovementStarted, new List<GameObject>() { obj }, new Dictionary<GameObject, Vector3>(), this);

			// prepare effect
			tween.m_StartTransform = null;
			tween.m_EndTransform = null;
			// The end offset is worked out from the projectile's world position while it is still
			// parented, right before it is detached.
			tween.m_EndOffset = m_projectileTargetPosition - obj.transform.position;

			var direction = tween.m_EndOffset.normalized;
			// The handler's target offset is in projectile-facing space, rotated along the flight
			// direction; a zero direction makes LookRotation fall back to identity.
			tween.m_EndOffset = tween.m_EndOffset + (Quaternion.LookRotation(direction) * m_projectileHandler.m_TargetOffset);

			// unparent to prepare for own motion
			obj.transform.parent = null;
			tween.Play();

			// Waits the tween's duration rather than polling whether it is playing.
			yield return new WaitForSeconds(tween.Duration);

			// spawn movement visual effect
			CharacterController.TriggerVisualEffect(VFXTrigger.MovementFinished, new List<GameObject>() { obj }, new Dictionary<GameObject, Vector3>(), this);
			// The hit resolves before the end action, so the explosion and prop variants react
			// after the impact.
			HitTarget();

			if (m_motionEndAction != null)
			{
				m_motionEndAction(obj);
			}
		}

		/// <summary>
		/// Handled when the motion is finishes.
		/// </summary>
		/// <param name="projectile">projectile object reference</param>
		private void FinishMotion(GameObject projectile)
		{
			var animator = projectile.GetComponent<Animator>();
			if (animator != null)
			{
				animator.SetTrigger("Remove");
			}
			else
			{
				// Only destroyed when no animator is present; otherwise the animator's Remove
				// trigger handles it.
				GameObject.Destroy(projectile);
			}

			// Finish the attack if all projectiles are hit
			Finish(false);
		}

		/// <summary>
		/// Check if the attack should be finished.
		/// </summary>
		/// <param name="force">flag to force the finish of the attack</param>
		protected void Finish(bool force)
		{
			// Other projectiles still waiting to launch keep the attack open unless forced.
			if (m_throwObjects.Count > 0 && !force)
			{
				return;
			}

			// Spawn visual effects on weapon end for this attack
			TriggerVisualEffect(VFXTrigger.Finish);
			FinishAttackEffects(new Dictionary<string, object>());

			FireStateReachedEvent(CombatBehaviourState.Impact);

			// Remove animation event handlers
			CharacterController.GetAssetController().OnProjectileSpawn -= SpawnProjectile;
			CharacterController.GetAssetController().OnProjectileStart -= StartProjectile;

			m_attackFinished = true;
		}


		/// <summary>
		/// Triggers the impact visual effect
		/// </summary>
		protected override void TriggerImpactVFX(BaseCharacterController otherCharacter = null)
		{
			var m_VFXTrigger = VFXTrigger.CharacterImpact;
			// Throws if called without a character, since the default argument is null.
			var effectedObjects = new List<GameObject>() { otherCharacter.gameObject };
			var parameters = new Dictionary<GameObject, Vector3>();
			parameters.Add(otherCharacter.gameObject, m_projectileTargetPosition);
			TriggerVisualEffect(m_VFXTrigger, effectedObjects, parameters);
		}
	}
}
