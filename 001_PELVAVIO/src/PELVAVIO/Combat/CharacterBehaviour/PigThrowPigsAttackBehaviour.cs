/*
 * Throws each object with one of the amplification tags found within the pickup radius at the
 * current target, one at a time, and falls back to the base single throw when none are found.
 * Execute gathers the creatures, freezes their realtime behaviours and subscribes GrabPig and
 * ReleasePig to the asset controller's grab and projectile-start events. For each creature,
 * InitiateThrow moves its visuals into a throw container, reserves a landing spot, walks the
 * container to the anchor and fires the start trigger. GrabPig then attaches the container to the
 * character, and ReleasePig launches PigMotion, which flies, hits, bounces and restores the
 * creature. The steps share state through m_throwDatas, the m_pigsToGrab and m_throwObjects
 * queues, the m_canGrabPig gate and the m_landedPigs counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	public class PigThrowPigsAttackBehaviour : PigThrowAttackBehaviour
	{
		// ----------------------------------------------------------------------------
		// FIELDS
		// ----------------------------------------------------------------------------
		
		#region Fields
		
		float m_pickupRadius;
		
		/// <summary>
		/// Bounce-off range: passed as radii to the cone search, and used as a random multiplier of
		/// the creature's capsule radius when that search fails.
		/// </summary>
		float m_bounceOffRadiusMin;
		
		float m_bounceOffRadiusMax;
		
		/// <summary>
		/// VFX asset id set on the trigger group for a multi-creature throw; defaults to the
		/// skill's own VisualEffectAssetId.
		/// </summary>
		string m_alternativeVFX;
		
		/// <summary>
		/// Trigger fired on a creature's animator when it is grabbed; an empty value fires nothing.
		/// </summary>
		string m_pigGrabbedAnimation;
		
		GameObject m_throwContainerPrefab;
		
		/// <summary>
		/// Creatures found by the current Execute; also drives the realtime stop and start, and the
		/// amplification count.
		/// </summary>
		List<GameObject> m_pigsInRange = new List<GameObject>();
		
		/// <summary>
		/// FIFO queue filled by InitiateThrow in loop order, so each grab event takes the oldest
		/// creature that has walked up.
		/// </summary>
		List<GameObject> m_pigsToGrab = new List<GameObject>();
		
		/// <summary>
		/// Per-creature throw state keyed by the creature's GameObject; its count is the number of
		/// landings Execute waits for.
		/// </summary>
		Dictionary<GameObject, PigThrowData> m_throwDatas = new Dictionary<GameObject, PigThrowData>();
		
		/// <summary>
		/// Incremented once per creature in CleanUpPigMotion and compared against
		/// m_throwDatas.Count.
		/// </summary>
		float m_landedPigs;
		
		/// <summary>
		/// Gate between throws: InitiateThrow clears it and ReleasePig sets it, so the next
		/// creature only starts after the previous one has left the hand.
		/// </summary>
		bool m_canGrabPig = true;
		
		#endregion
		
		// ----------------------------------------------------------------------------
		// PIGTHROWPIGSATTACKBEHAVIOUR
		// ----------------------------------------------------------------------------	
		
		#region PigThrowPigsAttackBehaviour
		
		public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
		{
			base.Init(characterController, skillBalancing);
			
			string pickupRadius = string.Empty;
			
			// Parsed with the invariant culture, so "2.5" reads as 2.5 on any locale; a missing or
			// unparsable value gives 3.
			if(skillBalancing.Parameters.TryGetValue("Radius", out pickupRadius) == false || !float.TryParse(pickupRadius, NumberStyles.Float, CultureInfo.InvariantCulture, out m_pickupRadius))
			{
				m_pickupRadius = 3f;
			}
			
			string bounceOffRadiusMin = string.Empty;
			
			if(skillBalancing.Parameters.TryGetValue("BounceOffRadiusMin", out bounceOffRadiusMin) == false || !float.TryParse(bounceOffRadiusMin, NumberStyles.Float, CultureInfo.InvariantCulture, out m_bounceOffRadiusMin))
			{
				m_bounceOffRadiusMin = 0f;
			}
			
			string bounceOffRadiusMax = string.Empty;
			
			if(skillBalancing.Parameters.TryGetValue("BounceOffRadiusMax", out bounceOffRadiusMax) == false || !float.TryParse(bounceOffRadiusMax, NumberStyles.Float, CultureInfo.InvariantCulture, out m_bounceOffRadiusMax))
			{
				// A missing maximum copies the minimum, so a minimum of 1.5 alone yields the fixed
				// range 1.5 to 1.5.
				m_bounceOffRadiusMax = m_bounceOffRadiusMin;
			}
			
			if(skillBalancing.Parameters.TryGetValue("PigThrowVFX", out m_alternativeVFX) == false)
			{
				m_alternativeVFX = skillBalancing.VisualEffectAssetId;
			}
			
			if(skillBalancing.Parameters.TryGetValue("PigGrabbedAnimation", out m_pigGrabbedAnimation) == false)
			{
				m_pigGrabbedAnimation = string.Empty;
			}
			
			// InitiateThrow skips every creature while this prefab is null.
			m_throwContainerPrefab = DIContainer.GetAssetProvider("AssetProviderPigs").GetObject("PigThrowContainer") as GameObject;
			
			return this;
		}
		
		#endregion
		
		// ----------------------------------------------------------------------------
		// PIGTHROWATTACKBEHAVIOUR
		// ----------------------------------------------------------------------------
		
		#region PigThrowAttackBehaviour
		
		public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters = null)
		{
			// Queues and tweens from the previous run are cleared before anything is added to
			// them.
			PrepareExecution();
			
			m_throwObjects.Clear();
			
			m_throwTweens.Clear();
			
			// Looks for a handler on the character, then on its children, and adds one only if
			// both lookups fail.
			if(m_projectileHandler == null)
			{
				m_projectileHandler = CharacterController.GetComponent<CharacterProjectileHandler>();
				
				if(m_projectileHandler == null)
				{
					m_projectileHandler = CharacterController.GetComponentInChildren<CharacterProjectileHandler>();
				}
				
				if(m_projectileHandler == null)
				{
					m_projectileHandler = CharacterController.gameObject.AddComponent<CharacterProjectileHandler>();
				}
			}
			
			// The search is centred on the special anchor when there is one, otherwise on the
			// character.
			m_pigsInRange = GetAllGameObjectsWithTag(CharacterController.GetAssetController().m_AnchorSpecial != null ? CharacterController.GetAssetController().m_AnchorSpecial.position : CharacterController.transform.position, m_pickupRadius, m_effectAmplificationTags, true);
			
			// With no creatures in range, the attack is the inherited single throw.
			if(m_pigsInRange == null || m_pigsInRange.Count <= 0)
			{
				yield return m_coreGame.StartCoroutine(base.Execute(speed, lastAttackInTurn, parameters));
				
				yield break;
			}
			
			CharacterController.VFXTriggerGroup.SetEffect(Guid, m_alternativeVFX);
			
			TriggerVisualEffect(VFXTrigger.Start);
			
			if(parameters == null)
			{
				parameters = new Dictionary<string, object>();
			}
			
			// speed and lastAttackInTurn go into the parameters so PrepareAttackEffects receives
			// them with the rest.
			parameters.Add("speed", speed);
			
			parameters.Add("lastAttackInTurn", lastAttackInTurn);
			
			PrepareAttackEffects(speed, lastAttackInTurn, parameters);
			
			// Frozen creatures are not moved by their own behaviours while their visuals are
			// carried in containers.
			StopRealtimeBehaviours();
			
			// Removing before adding keeps each handler from being registered twice, even if an
			// earlier run left them attached.
			CharacterController.GetAssetController().OnProjectileGrab -= GrabPig;
			
			CharacterController.GetAssetController().OnProjectileStart -= ReleasePig;
			
			CharacterController.GetAssetController().OnProjectileGrab += GrabPig;
			
			CharacterController.GetAssetController().OnProjectileStart += ReleasePig;
			
			m_landedPigs = 0f;
			
			m_canGrabPig = true;
			
			// Each pass re-evaluates the target, runs InitiateThrow up to the start trigger, then
			// waits for ReleasePig to reopen the gate. A skipped creature leaves the gate open, so
			// the loop moves straight on.
			foreach(GameObject pig in m_pigsInRange)
			{
				GetTarget();
				
				yield return m_coreGame.StartCoroutine(InitiateThrow(pig, m_target));
				
				yield return new WaitUntil(() =>
				{
					return m_canGrabPig;
				});
			}
			
			// Handlers are detached once the last creature is released; flights still running
			// continue in their PigMotion coroutines.
			CharacterController.GetAssetController().OnProjectileGrab -= GrabPig;
			
			CharacterController.GetAssetController().OnProjectileStart -= ReleasePig;
			
			// Only landings are counted, against the creatures InitiateThrow actually set up. A
			// creature it skipped (null, or without a controller) is not waited for.
			yield return new WaitUntil(() =>
			{
				return m_landedPigs == m_throwDatas.Count;
			});
			
			// Realtime behaviours resume only after every creature has been restored to its
			// landing spot.
			StartRealtimeBehaviours();
			
			m_pigsInRange.Clear();
			
			m_pigsToGrab.Clear();
			
			m_throwDatas.Clear();
			
			Finish(false);
		}
		
		public override void CleanUpAttackState(bool moved = true, bool callBase = true)
		{
			// Also detaches both event handlers, so an interrupted attack leaves none subscribed.
			base.CleanUpAttackState(moved, callBase);
			
			CharacterController.GetAssetController().OnProjectileGrab -= GrabPig;
			
			CharacterController.GetAssetController().OnProjectileStart -= ReleasePig;
		}
		
		#endregion
		
		// ----------------------------------------------------------------------------
		// PRIVATE METHODS
		// ----------------------------------------------------------------------------	
		
		#region Private
		
		void StopRealtimeBehaviours()
		{
			// Null entries and objects without a PigCharacterController are skipped.
			foreach(GameObject obj in m_pigsInRange)
			{
				if(obj == null)
				{
					continue;
				}
				
				PigCharacterController pig = obj.GetComponent<PigCharacterController>();
				
				if(pig == null)
				{
					continue;
				}
				
				pig.StopAllRealtimeBehaviours(false, false, false);
			}
		}
		
		void StartRealtimeBehaviours()
		{
			foreach(GameObject obj in m_pigsInRange)
			{
				if(obj == null)
				{
					continue;
				}
				
				PigCharacterController pig = obj.GetComponent<PigCharacterController>();
				
				if(pig == null)
				{
					continue;
				}
				
				pig.StartAllRealtimeBehaviours();
			}
		}
		
		protected override void AddAdditionalParameters(ref Dictionary<string, object> parameters)
		{
			base.AddAdditionalParameters(ref parameters);
			
			// Amplification scales with the number of creatures in range, for example
			// AddAmplificationParameters(..., 3) for three creatures.
			if(m_pigsInRange != null && m_pigsInRange.Count > 0)
			{
				AddAmplificationParameters(ref parameters, m_pigsInRange.Count);
			}
		}
		
		IEnumerator InitiateThrow(GameObject obj, Transform target)
		{
			if(obj == null || m_throwContainerPrefab == null)
			{
				yield break;
			}
			
			PigCharacterController pig = obj.GetComponent<PigCharacterController>();
			
			if(pig == null)
			{
				yield break;
			}
			
			// Queued before walking, so GrabPig receives creatures in the order the loop started
			// them.
			m_pigsToGrab.Add(obj);
			
			// The container takes the creature's pose, and only the visual asset is moved into it;
			// the creature root stays behind.
			GameObject container = GameObject.Instantiate(m_throwContainerPrefab, obj.transform.position, obj.transform.rotation) as GameObject;
			
			container.name += " [" + obj.name + "]";
			
			pig.GetAssetController().transform.SetParent(container.transform);
			
			pig.GetAssetController().transform.localPosition = Vector3.zero;
			
			PigThrowData data = new PigThrowData();
			
			data.m_Pig = pig;
			
			data.m_ThrowContainer = container;
			
			data.m_Target = target;
			
			data.m_Anchor = CharacterController.GetAssetController().m_AnchorSpecial ?? CharacterController.transform;
			
			m_throwDatas.Add(obj, data);
			
			CHMotionTween tween = m_throwDatas[obj].m_ThrowContainer.GetComponent<CHMotionTween>();
			
			// A prefab without a motion tween gets a linear one lasting 0.25 s.
			if(tween == null)
			{
				tween = m_throwDatas[obj].m_ThrowContainer.AddComponent<CHMotionTween>();
				
				tween.m_AnimationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
				
				tween.m_DurationInSeconds = 0.25f;
			}
			
			// The tween is keyed by creature so WalkToAnchor can drive it and ReleasePig can hand
			// it to PigMotion.
			m_throwTweens.Add(obj, tween);
			
			// The landing spot is reserved now, before any motion begins.
			FetchBounceOffPosition(obj, target);
			
			// The creature root is moved 1000 units up while the container carries its visuals;
			// CleanUpPigMotion puts it back at the landing spot.
			obj.transform.position += Vector3.up * 1000f;
			
			// Closes the gate; Execute's loop waits until ReleasePig opens it again.
			m_canGrabPig = false;
			
			yield return m_coreGame.StartCoroutine(WalkToAnchor(obj));
			
			CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);
		}
		
		IEnumerator WalkToAnchor(GameObject obj)
		{
			// The container turns toward the anchor, jumps there if it has a jump handler, snaps
			// onto the anchor and turns toward the target.
			if(!m_throwDatas.ContainsKey(obj))
			{
				yield break;
			}
			
			Transform container = m_throwDatas[obj].m_ThrowContainer.transform;
			
			yield return m_coreGame.StartCoroutine(RotateTowards(m_throwDatas[obj].m_ThrowContainer.transform, m_throwDatas[obj].m_Anchor.position));
			
			CharacterJumpHandler handler = container.GetComponent<CharacterJumpHandler>();
			
			if(handler != null)
			{
				m_coreGame.StartCoroutine(handler.JumpToPosition(m_throwDatas[obj].m_Anchor.position, "GoToPickUp", m_throwTweens[obj] as CurvedMotionTween, m_throwDatas[obj].m_Pig.GetAssetController().m_Animator, null, false, true));
				
				Animator anim = m_throwDatas[obj].m_Pig.GetAssetController().m_Animator;
				
				if(anim == null)
				{
					// Without an animator, the wait simply matches the tween duration.
					yield return new WaitForSeconds(m_throwTweens[obj].Duration);
				}
				else
				{
					while(m_throwTweens[obj].IsPlaying)
					{
						// ActiveSpeed follows the tween curve every frame and is set to 0 when the
						// walk ends.
						anim.SetFloat("ActiveSpeed", m_throwTweens[obj].EvaluateCurve());
						
						yield return null;
					}
					
					anim.SetFloat("ActiveSpeed", 0f);
				}
			}
			
			container.position = m_throwDatas[obj].m_Anchor.position;
			
			yield return m_coreGame.StartCoroutine(RotateTowards(m_throwDatas[obj].m_ThrowContainer.transform, m_throwDatas[obj].m_Target.position));
		}
		
		/// <summary>
		/// Turns over duration along the "default" curve. The timer gains deltaTime / duration each
		/// frame, so 0.2 s at 60 fps takes about 12 frames. Without the curve the rotation snaps at
		/// once.
		/// </summary>
		IEnumerator RotateTowards(Transform transform, Vector3 target, float duration = 0.2f)
		{	
			AnimationCurve curve = m_coreGame.GetCurve("default");
			
			Quaternion startRot = transform.rotation;
			
			Quaternion targetRot = Quaternion.LookRotation((target - transform.position).normalized);
			
			if(curve != null)
			{
				float timer = 0f;
				
				do
				{
					timer += ((Time.deltaTime) * (1.0f/duration));
					
					timer = Mathf.Min(timer, 1f);
					
					transform.rotation = Quaternion.Slerp(startRot, targetRot, curve.Evaluate(timer));
					
					yield return null;
				}
				while(timer < 1f);
			}
			
			// Assigning targetRot at the end leaves the exact target rotation after either path.
			transform.rotation = targetRot;
		}
		
		void FetchBounceOffPosition(GameObject obj, Transform target)
		{
			if(!m_throwDatas.ContainsKey(obj))
			{
				return;
			}
			
			PigCharacterController pig = m_throwDatas[obj].m_Pig;
			
			Vector3 destination = target.position;
			
			// First tries a free spot in a 60° cone in front of the target, between the minimum
			// and maximum radius.
			if(!m_coreGame.GetUnoccupiedPositionWithinCone(target.position, target.forward, 60f, m_bounceOffRadiusMin, m_bounceOffRadiusMax, pig.GetCapsuleCollider().radius, out destination))
			{
				Vector3 direction = (pig.transform.position - target.position).normalized;
				
				// Fallback, on the line from the target toward the creature: with capsule radius
				// 0.5 and a random 3 from a 2 to 4 range, dist is 1.5; adding a target radius of 1
				// gives 2.5 units.
				float dist = pig.GetCapsuleCollider().radius * UnityEngine.Random.Range(m_bounceOffRadiusMin, m_bounceOffRadiusMax);
				
				BaseCharacterController controller = target.GetComponent<BaseCharacterController>();
				
				if(controller != null)
				{
					dist += controller.GetCapsuleCollider().radius;
				}
				
				destination = target.position + direction * dist;
				
				// The fallback spot is placed on the ground plane.
				destination.y = 0f;
			}
			
			// A fresh GUID keys the reservation, so concurrent throws never share a key;
			// CleanUpPigMotion frees it.
			string key = System.Guid.NewGuid().ToString();
			
			m_coreGame.SpaceManager.Reserve(key, destination, pig.GetCapsuleCollider().radius);
			
			m_throwDatas[obj].m_BounceOffPosition = destination;
			
			m_throwDatas[obj].m_SpaceReservationKey = key;
		}
		
		void GrabPig()
		{
			// Called by the grab event; a grab with an empty queue does nothing.
			if(m_pigsToGrab == null || m_pigsToGrab.Count <= 0)
			{
				return;
			}
			
			GameObject obj = m_pigsToGrab[0];
			
			m_pigsToGrab.RemoveAt(0);
			
			if(obj == null || !m_throwDatas.ContainsKey(obj))
			{
				return;
			}
			
			// Attached to the projectile anchor, or to the character when there is none, so the
			// container follows the throwing animation.
			m_throwDatas[obj].m_ThrowContainer.transform.SetParent(CharacterController.GetAssetController().m_AnchorProjectile ?? CharacterController.transform);
			
			CharacterProjectileHandler projectileHandler = m_throwDatas[obj].m_ThrowContainer.GetComponent<CharacterProjectileHandler>();
			
			if(projectileHandler != null)
			{
				// The handler's spawn offset and rotation set the hold pose; without a handler the
				// container sits at the anchor position.
				m_throwDatas[obj].m_ThrowContainer.transform.localPosition = projectileHandler.m_SpawnOffset;
				
				m_throwDatas[obj].m_ThrowContainer.transform.localEulerAngles = projectileHandler.m_SpawnRotation;
			}
			else
			{
				m_throwDatas[obj].m_ThrowContainer.transform.position = m_throwDatas[obj].m_Anchor.position;
			}
			
			// Queued for ReleasePig in grab order.
			m_throwObjects.Add(obj);
			
			if(m_throwDatas[obj].m_Pig != null && !string.IsNullOrEmpty(m_pigGrabbedAnimation))
			{
				m_throwDatas[obj].m_Pig.GetAssetController().SetTrigger(m_pigGrabbedAnimation);
			}
		}
		
		void ReleasePig()
		{
			// A release with nothing grabbed ends the execution through CleanUpExecution.
			if(m_throwObjects == null || m_throwObjects.Count < 1)
			{
				CleanUpExecution();
				
				return;
			}
			
			GameObject obj = m_throwObjects[0];
			
			m_throwObjects.RemoveAt(0);
			
			if(obj == null || !m_throwDatas.ContainsKey(obj))
			{
				return;
			}
			
			CHMotionTween tween = m_throwTweens[obj];
			
			// The tween is removed so the next throw cannot reuse the entry.
			m_throwTweens.Remove(obj);
			
			m_coreGame.StartCoroutine(PigMotion(obj, tween));
			
			// Reopens the gate so Execute can start the next creature while this one flies.
			m_canGrabPig = true;
		}
		
		IEnumerator PigMotion(GameObject obj, CHMotionTween tween)
		{
			m_throwDatas[obj].m_ThrowContainer.transform.SetParent(null);
			
			// The target controller is searched on the target and then on its parents.
			BaseCharacterController controller = m_throwDatas[obj].m_Target.GetComponent<BaseCharacterController>();
			
			if(controller == null)
			{
				controller = m_throwDatas[obj].m_Target.GetComponentInParent<BaseCharacterController>();
			}
			
			yield return m_coreGame.StartCoroutine(ExecuteFlight(obj, tween, controller));
			
			// ExecuteHitOnFlocker receives the controller and the end position that ExecuteFlight
			// left on the tween.
			ExecuteHitOnFlocker(controller, tween.m_EndTransform.position);
			
			yield return m_coreGame.StartCoroutine(ExecuteBounceOff(obj, tween));
			
			CleanUpPigMotion(obj);
		}
		
		IEnumerator ExecuteFlight(GameObject obj, CHMotionTween tween, BaseCharacterController targetController)
		{
			CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);
			
			// Points from the target's face anchor toward the creature; the target offset is
			// rotated into this frame.
			Vector3 direction = (obj.transform.position - targetController.GetAssetController().m_AnchorFace.position).normalized;
			
			Vector3 targetOffset = Vector3.zero;
			
			CharacterProjectileHandler projectileHandler = m_throwDatas[obj].m_ThrowContainer.GetComponent<CharacterProjectileHandler>();
			
			if(projectileHandler != null)
			{
				targetOffset = projectileHandler.m_TargetOffset;
			}
			
			CharacterJumpHandler jumpHandler = m_throwDatas[obj].m_ThrowContainer.GetComponent<CharacterJumpHandler>();
			
			// With a jump handler, the creature's own coroutine runs the jump; otherwise the tween
			// flies straight to the face anchor plus the offset.
			if(jumpHandler != null && m_throwDatas[obj].m_Pig != null)
			{
				tween.transform.parent = null;
				
				m_throwDatas[obj].m_Pig.StartCoroutine(jumpHandler.JumpToPosition(targetController.GetAssetController().m_AnchorFace.position + Quaternion.LookRotation(direction) * targetOffset, "Flight", tween as CurvedMotionTween, m_throwDatas[obj].m_Pig.GetAssetController().m_Animator, null, true, true));
			}
			else
			{
				tween.m_StartTransform = null;
				
				tween.m_EndTransform = targetController.GetAssetController().m_AnchorFace;
				
				tween.m_EndOffset = Quaternion.LookRotation(direction) * targetOffset;
				
				tween.transform.parent = null;
				
				tween.Play();
			}
			
			// Waits for playback to start so the rotation tween below uses the running flight's
			// duration.
			if(!tween.IsPlaying)
			{
				yield return new WaitUntil(() =>
				{
					return tween.IsPlaying;
				});
			}
			
			CHRotationTween rotTween = m_throwDatas[obj].m_ThrowContainer.GetComponent<CHRotationTween>();
			
			if(rotTween != null)
			{
				// Turns the container to yaw-only along -direction over 90% of the flight: a 0.25
				// s flight gives 0.225 s.
				Quaternion targetRotation = Quaternion.LookRotation(-direction);
				
				rotTween.m_StartRotationTransform = null;
				
				rotTween.m_StartRotation = m_throwDatas[obj].m_ThrowContainer.transform.eulerAngles;
				
				rotTween.m_EndRotationTransform = null;
				
				rotTween.m_EndRotation = new Vector3(0f, targetRotation.eulerAngles.y, 0f);
				
				rotTween.m_DurationInSeconds = tween.Duration * 0.9f;
				
				rotTween.Play();
			}
			
			yield return new WaitWhile(() =>
			{
				return tween.IsPlaying;
			});
			
			// Set after the flight so PigMotion reads the face anchor's position for the hit.
			tween.m_EndTransform = targetController.GetAssetController().m_AnchorFace;
		}
		
		IEnumerator ExecuteBounceOff(GameObject obj, CHMotionTween tween)
		{
			CharacterJumpHandler jumpHandler = m_throwDatas[obj].m_ThrowContainer.GetComponent<CharacterJumpHandler>();
			
			if(jumpHandler != null && m_throwDatas[obj].m_Pig != null)
			{
				yield return m_throwDatas[obj].m_Pig.StartCoroutine(jumpHandler.JumpToPosition(m_throwDatas[obj].m_BounceOffPosition, "BounceOff", tween as CurvedMotionTween, m_throwDatas[obj].m_Pig.GetAssetController().m_Animator, null, true, true));
			}
			
			// Snaps to the reserved spot whether or not a jump ran.
			m_throwDatas[obj].m_ThrowContainer.transform.position = m_throwDatas[obj].m_BounceOffPosition;
		}
		
		void CleanUpPigMotion(GameObject obj)
		{
			if(!m_throwDatas.ContainsKey(obj))
			{
				return;
			}
			
			// Frees the spot reserved in FetchBounceOffPosition and counts the landing for
			// Execute.
			m_coreGame.SpaceManager.Free(m_throwDatas[obj].m_SpaceReservationKey);
			
			m_landedPigs++;
			
			obj.transform.position = m_throwDatas[obj].m_ThrowContainer.transform.position;
			
			// The creature root takes the container's position and yaw only, so it stands upright.
			obj.transform.localEulerAngles = new Vector3(0f, m_throwDatas[obj].m_ThrowContainer.transform.localEulerAngles.y, 0f);
			
			Transform transform = m_throwDatas[obj].m_Pig.GetAssetController().transform;
			
			// The visual asset returns to the root with an identity local transform before the
			// container is destroyed.
			transform.SetParent(obj.transform);
			
			transform.localPosition = Vector3.zero;
			
			transform.localEulerAngles = Vector3.zero;
			
			transform.localScale = Vector3.one;
			
			GameObject.Destroy(m_throwDatas[obj].m_ThrowContainer);
		}
		
		#endregion
	}
}
