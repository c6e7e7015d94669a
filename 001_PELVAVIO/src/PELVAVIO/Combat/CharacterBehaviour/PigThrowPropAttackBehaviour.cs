/*
 * Pulls a randomly chosen prop with the configured tag within range to the character, throws it as
 * a projectile at the target, and then returns it to the arena or destroys it. Init parses the
 * balancing parameters and builds an optional fallback behaviour from another skill's balancing
 * data. It also reassigns the inherited triggers: the base start trigger becomes the pull trigger
 * and the end trigger becomes the start trigger. BounceToBattlefield takes over as the motion-end
 * action, and the previous action is kept in m_bounceEndAction to run after the bounce or the
 * destruction. Execute wraps the prop in a projectile, runs PullMotion, and then the inherited
 * StartThrow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	public class PigThrowPropAttackBehaviour : PigThrowAttackBehaviour
	{
		// ----------------------------------------------------------------------------
		// FIELDS
		// ----------------------------------------------------------------------------
		
		#region Fields
		
		protected string m_tag;
		
		/// <summary>
		/// Search radius around the character; a missing or unparsable value gives 0.
		/// </summary>
		protected float m_radius;
	
		protected float m_minBounceRadius;
	
		/// <summary>
		/// A missing maximum copies the minimum.
		/// </summary>
		protected float m_maxBounceRadius;
		
		/// <summary>
		/// Only the key's presence matters; its value is never read.
		/// </summary>
		protected bool m_bounceToBattlefield;
		
		/// <summary>
		/// Seconds between the pull trigger and the pull motion; applied only when positive.
		/// </summary>
		protected float m_pullDelay;
		
		protected string m_fallbackBehaviourName;
		
		protected ICombatBehaviour m_fallbackBehaviour;
		
		protected string m_animPull;
		
		/// <summary>
		/// Holds the motion-end action the base set up, so it still runs after BounceToBattlefield
		/// finishes.
		/// </summary>
		protected Action<GameObject> m_bounceEndAction;
		
		/// <summary>
		/// The prop taken by the current Execute; read by every bounce, finalize and destroy step.
		/// </summary>
		protected ArenaProp m_targetProp;
		
		#endregion
		
		// ----------------------------------------------------------------------------
		// PIGTHROWPROPATTACKBEHAVIOUR
		// ----------------------------------------------------------------------------	
		
		#region PigThrowPropAttackBehaviour
		
		public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
		{
			base.Init(characterController, skillBalancing);
			
			if(skillBalancing.Parameters.TryGetValue("Tag", out m_tag) == false)
			{
				m_tag = string.Empty;
			}
			
			string value = string.Empty;
			
			if(skillBalancing.Parameters.TryGetValue("Radius", out value) == false || !Single.TryParse(value, out m_radius))
			{
				m_radius = 0f;
			}
			
			if(skillBalancing.Parameters.TryGetValue("MinBounceRadius", out value) == false || !Single.TryParse(value, out m_minBounceRadius))
			{
				m_minBounceRadius = 0f;
			}
			
			if(skillBalancing.Parameters.TryGetValue("MaxBounceRadius", out value) == false || !Single.TryParse(value, out m_maxBounceRadius))
			{
				m_maxBounceRadius = m_minBounceRadius;
			}
			
			if(skillBalancing.Parameters.TryGetValue("PullDelay", out value) == false || !Single.TryParse(value, out m_pullDelay))
			{
				m_pullDelay = 0f;
			}
			
			m_bounceToBattlefield = skillBalancing.Parameters.ContainsKey("BounceToBattlefield");
			
			m_fallbackBehaviour = null;
			
			m_fallbackBehaviourName = string.Empty;
			
			if(skillBalancing.Parameters.TryGetValue("FallbackBehaviour", out m_fallbackBehaviourName) && !string.IsNullOrEmpty(m_fallbackBehaviourName))
			{
				CombatSkillBalancingData data = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(m_fallbackBehaviourName);
				
				if(data != null)
				{
					// The type name is the namespace plus TargetingBehaviour plus "Behaviour":
					// "PigThrow" gives "PELVAVIO.Combat.CharacterBehaviour.PigThrowBehaviour". The
					// lookup ignores case and throws if no such type exists.
					m_fallbackBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + data.TargetingBehaviour + "Behaviour", true, true)) as ICombatBehaviour;
					
					m_fallbackBehaviour.Init(characterController, data);
				}
			}
			
			// Rotates the triggers: pull takes the start trigger, start takes the end trigger, and
			// no end trigger remains.
			m_animPull = m_animStart;
			
			m_animStart = m_animEnd;
			
			m_animEnd = string.Empty;
			
			m_triggerAnimEnd = false;
			
			m_bounceEndAction = m_motionEndAction;
			
			// The base calls BounceToBattlefield when the throw motion ends.
			m_motionEndAction = BounceToBattlefield;
			
			return this;
		}
		
		#endregion
		
		// ----------------------------------------------------------------------------
		// PIGTHROWATTACKBEHAVIOUR
		// ----------------------------------------------------------------------------
		
		#region PigThrowAttackBehaviour
		
		public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters = null)
		{
			m_targetProp = GetPropInRange(CharacterController.transform.position, m_radius, new List<string>() { m_tag }, true);
			
			// Without a prop the fallback runs if there is one; otherwise the attack ends with no
			// action.
			if(m_targetProp == null)
			{
				if(m_fallbackBehaviour != null)
				{
					DIContainer.Logger.Log(GetType(), "No matching props in range, using fallback '" + m_fallbackBehaviour.BehaviourTypeName + "'!");
					
					yield return m_coreGame.StartCoroutine(m_fallbackBehaviour.Execute(speed, lastAttackInTurn, parameters));
				}
				
				yield break;
			}
			
			// The prop is deactivated before it is carried and reactivated in FinalizeProp.
			m_targetProp.Deactivate();
			
			PrepareExecution();
			
			GetTarget();
						
			// Turns toward the target over 0.2 s on the "default" curve before the throw starts.
			yield return CharacterController.StartCoroutine(CharacterController.RotateToDirection(Quaternion.LookRotation((m_target.position - CharacterController.transform.position).normalized), 0.2f, "default"));
			
			StartExecution(speed, lastAttackInTurn, parameters);
			
			CharacterController.GetAssetController().SetTrigger(m_animPull);
			
			if(m_pullDelay > 0)
			{
				yield return new WaitForSeconds(m_pullDelay);
			}
			
			// The wrapper is created here and pulled to the special anchor before StartThrow.
			yield return CharacterController.StartCoroutine(PullMotion(WrapArenaProp(m_targetProp)));
			
			yield return CharacterController.StartCoroutine(StartThrow());
		}
		
		/// <summary>
		/// Left empty because the thrown projectile is the wrapper WrapArenaProp creates in
		/// Execute.
		/// </summary>
		public override void SpawnProjectile()
		{
		}
		
		#endregion
		
		// ----------------------------------------------------------------------------
		// PROTECTED METHODS
		// ----------------------------------------------------------------------------	
		
		#region Protected
		
		protected GameObject WrapArenaProp(ArenaProp target)
		{
			// The projectile takes the prop's world pose and scale, and the prop sits inside it at
			// an identity local transform, so it stays where it was.
			GameObject projectile = CreateProjectile(m_projectilePrefab, true);
			
			projectile.transform.position = target.transform.position;
			
			projectile.transform.rotation = target.transform.rotation;
			
			projectile.transform.localScale = target.transform.localScale;
			
			target.transform.SetParent(projectile.transform);
			
			target.transform.localPosition = Vector3.zero;
			
			target.transform.localEulerAngles = Vector3.zero;
			
			target.transform.localScale = Vector3.one;
			
			return projectile;
		}
		
		protected ArenaProp GetPropInRange(Vector3 origin, float radius, List<string> tags, bool ignoreSelf)
		{
			List<GameObject> objects = GetAllGameObjectsWithTag(origin, radius, tags, ignoreSelf);
			
			List<ArenaProp> props = new List<ArenaProp>();
			
			foreach(GameObject go in objects)
			{
				ArenaProp prop = go.GetComponent<ArenaProp>();
				
				if(prop == null)
				{
					continue;
				}
				
				props.Add(prop);
			}
			
			if(props.Count <= 0)
			{
				return null;
			}
			
			// Random.Range with int bounds excludes the maximum, so three props give indices 0, 1
			// or 2.
			return props[UnityEngine.Random.Range(0, props.Count)];
		}
		
		protected IEnumerator PullMotion(GameObject projectile)
		{
			CHMotionTween tween = projectile.GetComponent<CHMotionTween>();
			
			if(tween == null)
			{
				// Without a motion tween there is no pull, and the coroutine ends at once.
				yield break;
			}
			
			tween.m_StartTransform = null;
			
			tween.m_EndTransform = CharacterController.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorSpecial, true);
			
			tween.Play();
			
			yield return new WaitWhile(() =>
			{
				return tween.IsPlaying;
			});
		}
		
		protected void BounceToBattlefield(GameObject projectile)
		{
			// With bouncing off, the prop is destroyed instead of placed.
			if(!m_bounceToBattlefield)
			{
				DestroyProp(projectile);
				return;
			} 
			
			Vector3 destination = Vector3.zero;

			// Tries a 60° cone along world forward around the landing point, then any free spot
			// within 50 units of the world origin, and finally the character's position.
			if (!m_coreGame.GetUnoccupiedPositionWithinCone(projectile.transform.position, Vector3.forward, 60f, m_minBounceRadius, m_maxBounceRadius, m_targetProp.GetColliderRadius(), out destination) && !m_coreGame.GetUnoccupiedPosition(Vector3.zero, 50f, m_targetProp.GetColliderRadius(), out destination))
			{
				destination = CharacterController.transform.position;
			}
			
			string key = System.Guid.NewGuid().ToString();
			
			// The GUID-keyed reservation is freed in EndBounce.
			m_coreGame.SpaceManager.Reserve(key, destination, m_targetProp.GetColliderRadius());
			
			m_coreGame.StartCoroutine(BounceMotion(projectile, destination, (GameObject obj) =>
			{
				EndBounce(obj, key);
			}));
		}
		
		protected IEnumerator BounceMotion(GameObject projectile, Vector3 destination, Action<GameObject> endAction)
		{
			CHMotionTween tween = projectile.GetComponent<CHMotionTween>();
			
			if(tween == null)
			{
				yield break;
			}
			
			tween.m_StartTransform = null;
			
			tween.m_EndTransform = null;
			
			// The end is an offset from the current position: a projectile at (2,1,0) and a
			// destination of (5,0,3) give (3,-1,3).
			tween.m_EndOffset = destination - projectile.transform.position;
			
			tween.Play();
			
			yield return new WaitWhile(() =>
			{
				return tween.IsPlaying;
			});
			
			// endAction runs only after a played tween; a projectile without one returns before
			// reaching it.
			if(endAction != null)
			{
				endAction(projectile);
			}
		}
		
		protected void EndBounce(GameObject projectile, string spaceKey)
		{
			FinalizeProp(projectile);
			
			m_coreGame.SpaceManager.Free(spaceKey);
			
			if(m_bounceEndAction != null)
			{
				m_bounceEndAction(projectile);
			}
		}
		
		private void FinalizeProp(GameObject projectile)
		{
			// Re-parented to the arena prop root, then flattened to local y 0 and yaw only.
			m_targetProp.transform.SetParent(m_coreGame.GetArenaPropRoot());
			
			m_targetProp.transform.localPosition = new Vector3(m_targetProp.transform.localPosition.x, 0f, m_targetProp.transform.localPosition.z);
			
			m_targetProp.transform.localEulerAngles = new Vector3(0f, m_targetProp.transform.localEulerAngles.y, 0f);
			
			m_targetProp.transform.localScale = Vector3.one;
			
			m_targetProp.Activate();
		}
		
		private void DestroyProp(GameObject projectile)
		{
			m_coreGame.RemoveProp(m_targetProp);
			
			// Marked and zeroed before its GameObject is destroyed; the reference is cleared and
			// the saved end action runs.
			m_targetProp.SkipDestructionCleanUp = true;
			
			m_targetProp.CurrentHealth = 0f;
			
			GameObject.Destroy(m_targetProp.gameObject);
			
			m_targetProp = null;
			
			if(m_bounceEndAction != null)
			{
				m_bounceEndAction(projectile);
			}
		}
		
		#endregion
	}
}
