using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// Basic wave attack behaviour. Spawns an "invisible" wave slightly ahead of the character that travels towards
	/// the direction the character is facing and impacts all entities that it comes into contact with.
	/// </summary>
	public class WaveAttackBehaviour : BaseAttackBehaviour
	{

		#region Member variables

		/// <summary>
		/// Keep track of the pigs that we target
		/// </summary>
		private List<PigCharacterController> m_targetedCharacters = new List<PigCharacterController>();

		/// <summary>
		/// Keep track of the arena props that we target
		/// </summary>
		private List<ArenaProp> m_targetedProps = new List<ArenaProp>();

		/// <summary>
		/// Gets the Rigidbody of the sweep test volume
		/// </summary>
		protected Rigidbody m_AttackMarkerSweepTestVolume;

		/// <summary>
		/// Sets the radius of the wave (radius is defined in the skill balancing).
		/// </summary>
		protected float m_waveRadius;

		/// <summary>
		/// Sets the speed of the wave (Is defined in skill balancing). If no speed is specified a default speed is used.
		/// </summary>
		protected float m_waveSpeed;

		/// <summary>
		/// Sets the wave curve (is defined in skill balancing). If no value is given we will use the default value.
		/// </summary>
		protected string m_waveCurve = string.Empty;

		/// <summary>
		/// Sets the end delay of the wave (is defined in the skill balancing). If no value is given there is no delay.
		/// </summary>
		protected float m_waveEndDelay;

		/// <summary>
		/// When set, every spectator impact is executed a frame apart.
		/// </summary>
		protected bool m_delayExecution;

		/// <summary>
		/// Gets the wave object itself.
		/// </summary>
		protected GameObject m_waveObject;

		/// <summary>
		/// Gets the last Speed when the object is shot
		/// </summary>
		protected Vector3 m_speed;

		/// <summary>
		/// Gets the last parameters of the triggered attack
		/// </summary>
		protected Dictionary<string, object> m_lastParameters;

		#endregion

		#region Behaviour's functions

		/// <summary>
		/// Reads the beam shooting ranges and the wave balancing parameters; missing or unparsable
		/// values fall back to defaults instead of failing the init.
		/// </summary>
		public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
		{
			ICombatBehaviour b = base.Init(characterController, skillBalancing);

			m_shootingMaxRange = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMaxRangeBeam", out float maxRange) ? maxRange : m_shootingMaxRange;
			m_shootingMinRange = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMinRangeBeam", out float minRange) ? minRange : m_shootingMinRange;

			// A missing or unparsable radius leaves the wave at radius zero, so the distance
			// queries during the motion find nothing.
			if (!skillBalancing.Parameters.ContainsKey("Radius") || !float.TryParse(skillBalancing.Parameters["Radius"], out m_waveRadius))
			{
				DIContainer.Logger.Error(GetType(), "There is no radius defined for this wave behaviour making it impossible to hit anything!");
				m_waveRadius = 0.0f;
			}

			// A missing speed falls back to 10 units per second, so a wave crossing 20 units takes
			// about two seconds.
			if(!skillBalancing.Parameters.ContainsKey("WaveSpeed") || !float.TryParse(skillBalancing.Parameters["WaveSpeed"], out m_waveSpeed))
			{
				// You can't set an exact duration so we play the motion with a preset speed (the motion is based on a 1 unit distance).
				m_waveSpeed = 10.0f;
			}

			// TryGetValue writes null into the field on a miss, so the "default" name has to be
			// assigned here explicitly.
			if(!skillBalancing.Parameters.TryGetValue("WaveCurve", out m_waveCurve))
			{
				m_waveCurve = "default";
			}

			if (!skillBalancing.Parameters.ContainsKey("WaveEndDelay") || !float.TryParse(skillBalancing.Parameters["WaveEndDelay"], out m_waveEndDelay))
			{
				m_waveEndDelay = 0.0f;
			}

			// Only the presence of the key matters; its value is never read.
			m_delayExecution = skillBalancing.Parameters.ContainsKey("DelayExecution");

			return b;
		}

		/// <summary>
		/// Builds the aiming preview by sweeping the attack marker volume towards the target point
		/// and keeps the highlighted pigs and props in sync with what the sweep hits.
		/// </summary>
		public override void GetCollisionPoints(float range, ref List<ShootingHUDCollisionInformationElement> list, out RaycastHit hitInfo)
		{
			if (list == null)
				list = new List<ShootingHUDCollisionInformationElement>();

			Vector3 targetPoint = GetSpeedVector(range, CharacterController);
			hitInfo = new RaycastHit();
			list.Add(new ShootingHUDCollisionInformationElement(ShootingHUDInformationEnum.TargetMarker, targetPoint, Vector3.zero));

			// The sweep volume is looked up once and cached; if the marker is not an
			// AttackMarkerWhite the field stays null and no sweep is done.
			if (m_AttackMarkerSweepTestVolume == null)
			{
				AttackMarkerBase attackMarker = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShootingHUD>().GetAttackMarker(SkillBalancing.AttackMarker);
				if (attackMarker != null && attackMarker is AttackMarkerWhite)
					m_AttackMarkerSweepTestVolume = (attackMarker as AttackMarkerWhite).GetSweeptTestVolume();
				else
					m_AttackMarkerSweepTestVolume = null;
			}

			if (m_AttackMarkerSweepTestVolume == null)
				return;

			m_AttackMarkerSweepTestVolume.gameObject.SetActive(true);

			RaycastHit[] hits = m_AttackMarkerSweepTestVolume.SweepTestAll(targetPoint);
			List<PigCharacterController> hitEnemies = new List<PigCharacterController>();
			List<ArenaProp> hitProps = new List<ArenaProp>();

			foreach (RaycastHit hit in hits)
			{
				PigCharacterController pig = hit.transform.GetComponent<PigCharacterController>();
				if (pig == null)
				{
					// If no pig could be detected we might need to check if our target is an asset controller which might check another gameobject.
					AssetController asset = hit.transform.GetComponent<AssetController>();
					if (asset != null)
						pig = asset.transform.parent.GetComponent<PigCharacterController>();
				}

				if (pig != null)
				{
					// Only pigs whose capsule is on the Interactables layer count as targetable.
					if (pig.GetCapsuleCollider().gameObject.layer == LayerMask.NameToLayer("Interactables"))
					{
						hitEnemies.Add(pig);
					}
				}
				else
				{
					ArenaProp prop = hit.transform.GetComponent<ArenaProp>();
					if(prop == null)
					{
						prop = hit.transform.GetComponentInParent<ArenaProp>();
					}

					if(prop != null)
					{
						hitProps.Add(prop);
					}
					else
					{
						// none of the stuff we can impact!
					}
				}
			}

			// Walks backwards so RemoveAt does not shift entries that are still to be checked;
			// pigs no longer in the sweep lose their tracked state.
			for (int i = m_targetedCharacters.Count - 1; i >= 0; i--)
			{
				if (hitEnemies.Contains(m_targetedCharacters[i]))
					continue;

				m_targetedCharacters[i].HideTurnCounter();
				m_targetedCharacters.RemoveAt(i);
			}

			foreach (PigCharacterController pig in hitEnemies)
			{
				CollectHealthChange(pig, CharacterController.transform.position);

				// The health change is collected every call, but the turn counter is shown only
				// once per pig and never for one already showing it.
				if (m_targetedCharacters.Contains(pig) || pig.IsTurnCounterShowing())
					continue;

				pig.ShowTurnCounter(true, false);
				m_targetedCharacters.Add(pig);
			}

			for (int i = m_targetedProps.Count - 1; i >= 0; i--)
			{
				if (hitProps.Contains(m_targetedProps[i]))
					continue;

				m_targetedProps.RemoveAt(i);
			}

			foreach(ArenaProp prop in hitProps)
			{
				CollectHealthChange(prop, CharacterController.transform.position);

				if (m_targetedProps.Contains(prop))
					continue;

				m_targetedProps.Add(prop);
			}
		}

		/// <summary>
		/// Ignored while a previous wave is still running; the wave itself starts only once the
		/// character's start animation raises OnFinishMovement.
		/// </summary>
		public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
		{
			if (!m_attackFinished)
				yield break;

			if(CharacterController.GetAssetController().m_AnchorSpecial == null)
			{
				DIContainer.Logger.Error(GetType(), "Unable to execute wave behaviour because the character '" + CharacterController.name + "' does not have a special anchor.");
				yield break;
			}

			// The movement of the wave (and thus the rotation) is independent of the character controller.
			CharacterController.GetAssetController().m_AnchorSpecial.transform.position = CharacterController.transform.position;
			m_attackFinished = false;
			CharacterController.HasUsedSkill = true;
			TriggerVisualEffect(VFXTrigger.Start);

			if (parameters == null)
			{
				parameters = new Dictionary<string, object>();
			}

			// Add throws if the caller's dictionary already holds these keys, and a
			// caller-supplied dictionary is modified in place.
			parameters.Add("speed", speed);
			parameters.Add("lastAttackInTurn", lastAttackInTurn);

			// The endpoint is only known when the preview has already resolved the sweep volume;
			// GetVFXParameters skips the length otherwise.
			if (m_AttackMarkerSweepTestVolume != null)
				parameters.Add("endpoint", GetEndPoint(m_AttackMarkerSweepTestVolume.transform.position, m_AttackMarkerSweepTestVolume.transform.forward));

			// Copied so later changes to the caller's dictionary do not alter what the effects and
			// impacts see.
			m_lastParameters = new Dictionary<string, object>(parameters);

			// Let the effects know he attack started!
			PrepareAttackEffects(speed, lastAttackInTurn, m_lastParameters);

			m_speed = speed;

			if (!CharacterController.GetAssetController().m_Animator.GetBool("Active"))
			{
				CharacterController.GetAssetController().m_Animator.SetBool("Active", value: true);
			}

			if (!CharacterController.GetAssetController().m_Animator.GetBool("Aiming"))
			{
				CharacterController.GetAssetController().m_Animator.SetBool("Aiming", value: true);
			}

			CharacterController.SkipGetHitAnimation = true;
			// Removing before adding keeps a repeated Execute from subscribing twice and starting
			// two waves.
			CharacterController.GetAssetController().OnFinishMovement -= StartActualExecution;
			CharacterController.GetAssetController().OnFinishMovement += StartActualExecution;
			CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);
		}

		/// <summary>
		/// Actually starts the execution of the behaviour after our character finished preparations.
		/// </summary>
		protected void StartActualExecution()
		{
			// Unsubscribes first so the handler runs once per Execute.
			CharacterController.SkipGetHitAnimation = false;
			CharacterController.GetAssetController().OnFinishMovement -= StartActualExecution;

			if (CharacterController.GetAssetController().m_Animator.GetBool("Aiming"))
			{
				CharacterController.GetAssetController().m_Animator.SetBool("Aiming", false);
			}

			TriggerVisualEffect(VFXTrigger.MovementStarted);
			FireStateReachedEvent(CombatBehaviourState.MovementStarted);

			CharacterController.StartCoroutine(ExecuteWave(m_speed));
		}
		
		/// <summary>
		/// Execute the wave attack itself.
		/// </summary>
		protected virtual IEnumerator ExecuteWave(Vector3 speed)
		{
			// Reuses the special anchor as the wave body, placed at the sweep volume so it starts
			// where the preview started.
			m_waveObject = CharacterController.GetAssetController().m_AnchorSpecial.gameObject;
			m_waveObject.transform.position = m_AttackMarkerSweepTestVolume.transform.position;
			m_waveObject.transform.rotation = m_AttackMarkerSweepTestVolume.transform.rotation;

			// Setup the wave object to travel towards the our end point.
			CHMotionTween motion = m_waveObject.AddComponent<CHMotionTween>();
			motion.m_Timing = CHMotionTween.TimingTypes.UnitsPerSecond;
			motion.m_SpeedInUnitsSecond = m_waveSpeed;

			// Load the curve if it is available.
			AnimationCurve curve = m_coreGame.GetCurve(m_waveCurve);

			if (curve != null)
			{
				// The keys are copied so the tween does not share the core game's curve instance.
				motion.m_AnimationCurve = new AnimationCurve(curve.keys);
			}

			

			// The end point is computed from the anchor's new pose, not from the character.
			Vector3 destination = GetEndPoint(m_waveObject.transform.position, m_waveObject.transform.forward);

			motion.m_StartTransform = m_waveObject.transform;
			motion.m_EndTransform = null;
			// With no end transform the tween moves by this offset from its start transform.
			motion.m_EndOffset = destination - m_waveObject.transform.position;
			motion.Play();

			// Start impacting your targets while the motion is active.
			yield return CharacterController.StartCoroutine(ImpactTargetsDuringMotion(motion));

			// When the motion has stopped trigger the next behaviour state.
			TriggerVisualEffect(VFXTrigger.MovementFinished);
			FireStateReachedEvent(CombatBehaviourState.MovementFinished);

			// Clean up after you are done the motion.
			UnityEngine.Object.Destroy(motion);

			// m_attackFinished stays false during the end delay, so a new Execute is still
			// rejected.
			if(m_waveEndDelay > 0.0f)
			{
				yield return new WaitForSeconds(m_waveEndDelay);
			}

			m_waveObject = null;
			m_attackFinished = true;
		}

		/// <summary>
		/// Get us the end point for our wave (when it stops having a purpose).
		/// </summary>
		protected Vector3 GetEndPoint(Vector3 origin, Vector3 direction)
		{
			// Only the ArenaBorders layer is tested up to 100 units; without a border hit the wave
			// runs 20 units, e.g. origin (0,0,0) facing +z ends at (0,0,20).
			RaycastHit hitInfo;
			if (!Physics.Raycast(origin, direction, out hitInfo, 100f, 1 << LayerMask.NameToLayer("ArenaBorders")))
			{
				return origin + (direction * 20.0f);
			}

			// A border hit is flattened to ground height.
			return new Vector3(hitInfo.point.x, 0f, hitInfo.point.z);
		}

		/// <summary>
		/// Impact all targets within our radius.
		/// </summary>
		/// <param name="motion">The motion moving the wave</param>
		/// <returns>A coroutine</returns>
		protected IEnumerator ImpactTargetsDuringMotion(CHMotionTween motion)
		{
			float characterHeight = CharacterController.GetCapsuleCollider().height;
			List<GameObject> hitTargets = new List<GameObject>();

			while(motion.IsPlaying)
			{
				// Check for props that are affected.
				List<ArenaProp> arenaPropList = m_coreGame.GetAllArenaPropsWithinDistance(m_waveObject.transform.position, m_waveRadius, null);
				if(arenaPropList != null)
				{
					foreach(ArenaProp prop in arenaPropList)
					{
						// Already hit this object, skip it!
						if (hitTargets.Contains(prop.gameObject))
							continue;

						// Add it to our hit targets so we don't apply it twice.
						hitTargets.Add(prop.gameObject);

						// If the prop has range activation we activate it!
						if(prop.GetBalancing().RangeActivation)
						{
							Collider col = prop.GetComponent<Collider>();
							Vector3 hitPoint = col != null ? col.ClosestPointOnBounds(m_waveObject.transform.position) : prop.transform.position;
							// Lifts the impact point by half the attacker's height so the effect
							// appears mid-body instead of at the ground.
							hitPoint.y += CharacterController.GetCapsuleCollider().height * 0.5f;
							UpdateHitImpactProp(prop, hitPoint);
						}
						else if(prop.GetBalancing().Parameters.ContainsKey("PowerUp") && CharacterController is FlockerCharacterController)
						{
							// With IgnorePowerUpCollection the power-up only gets a visual impact
							// instead of being collected.
							if(SkillBalancing.Parameters.ContainsKey("IgnorePowerUpCollection"))
							{
								UpdateHitImpactPowerUp(prop, AttackEffectTriggers.AffectPowerUp);
							}
							else
							{
								// Inform the autocollection that we ran into a power up prop.
								(CharacterController as FlockerCharacterController).CollisionWithTriggerProp(prop);
								prop.Hit(CharacterController.gameObject);
							}
						}
					}
				}

				// Check for spectators that are affected
				SpectatorManager specManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<SpectatorManager>();
				if(specManager != null)
				{
					List<Spectator> spectatorList = specManager.GetAllSpectatorsWithinDistance(m_waveObject.transform.position, m_waveRadius);
					Vector3 hitPoint = m_waveObject.transform.position;
					foreach(Spectator spec in spectatorList)
					{
						// Already hit this object, skip it!
						if (hitTargets.Contains(spec.gameObject))
							continue;

						// Add it to our hit targets so we don't apply it twice.
						hitTargets.Add(spec.gameObject);

						// Calculate the hit point.
						hitPoint = spec.transform.position;
						CapsuleCollider collider = spec.GetComponentInChildren<CapsuleCollider>();
						if(collider != null)
						{
							// Moves the hit point from the spectator centre onto its capsule
							// surface facing the wave.
							hitPoint = spec.transform.position + ((m_waveObject.transform.position - spec.transform.position).normalized * collider.radius);
						}

						// Update the spec
						UpdateHitImpactSpectator(spec, hitPoint);

						// Spreads spectator impacts over frames; the tween keeps moving meanwhile,
						// so the props and pigs near the wave are only checked again next frame.
						if(m_delayExecution)
						{
							yield return null;
						}
					}
				}

				List<BaseCharacterController> pigList = m_coreGame.GetAllEnemiesWithinDistance(m_waveObject.transform.position, m_waveRadius, true);
				if (pigList != null)
				{
					Vector3 hitPoint = m_waveObject.transform.position;
					foreach (BaseCharacterController pig in pigList)
					{
						// Already hit this object, skip it!
						if (hitTargets.Contains(pig.gameObject))
							continue;

						// Add it to our hit targets so we don't apply it twice.
						hitTargets.Add(pig.gameObject);

						// Calculate the hit point.
						hitPoint = pig.transform.position + ((m_waveObject.transform.position - pig.transform.position).normalized * pig.GetCapsuleCollider().radius);
						float hitY = hitPoint.y;
						// Uses the taller of attacker and target; e.g. heights 2 and 1.5 lift the
						// point by 1.
						float heightOffset = characterHeight > pig.GetCapsuleCollider().height ? characterHeight * 0.5f : pig.GetCapsuleCollider().height * 0.5f;
						hitPoint.y = hitY + heightOffset;

						UpdateHitImpactPig(pig, hitPoint, parameters:m_lastParameters);
					}
				}

				// If we hit the team the FX flow along them and only hit one target.
				CoreGamePlayPvP pvp = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>();
				// A team counts as one target: only its closest flocker is used for the hit point,
				// and the team is then marked as hit.
				if (pvp)
				{
					FlockerTeam team = pvp.GetPvPTeamWithinRange(m_waveObject.transform.position, m_waveRadius);
					if(team != null && !hitTargets.Contains(team.gameObject))
					{
						BaseCharacterController flocker = team.GetClosestFlockerToPosition(m_waveObject.transform.position);
						Vector3 hitPoint = flocker.transform.position + ((m_waveObject.transform.position - flocker.transform.position).normalized * flocker.GetCapsuleCollider().radius);
						float hitY = hitPoint.y;
						float heightOffset = characterHeight > flocker.GetCapsuleCollider().height ? characterHeight * 0.5f : flocker.GetCapsuleCollider().height * 0.5f;
						hitPoint.y = hitY + heightOffset;

						UpdateHitImpactPvP(team, CharacterController.CurrentDamage, hitPoint);
						hitTargets.Add(team.gameObject);
					}
				}

				yield return null;
			}
		}

		/// <summary>
		/// Clears our target list!
		/// </summary>
		public void ClearTargetList()
		{
			if (m_targetedCharacters != null)
			{
				m_targetedCharacters.Clear();
			}

			if (m_targetedProps != null)
			{
				m_targetedProps.Clear();
			}
		}

		#endregion

		#region member functions

		/// <summary>
		/// Always passes moved as false to the base regardless of the argument.
		/// </summary>
		public override void CleanUpAttackState(bool moved = true, bool callBase = true)
		{
			base.CleanUpAttackState(false, callBase);
			CharacterController.GetAssetController().OnFinishMovement -= StartActualExecution;
		}

		public override void KnockBack(BaseCharacterController other, bool critical)
		{
			// Only pigs are knocked back, along the direction of the last shot speed.
			if (!(other is PigCharacterController))
				return;

			(other as PigCharacterController).KnockBack(m_speed.normalized * FactorSpeedAmount, critical);
		}

		public override float ShootingMaxRange
		{
			get { return m_shootingMaxRange; }
		}

		public override float ShootingMinRange
		{
			get { return m_shootingMinRange; }
		}

		/// <summary>
		/// Gets us the wave behaviours VFX parameters which translate to:
		///	- Length: the end point of the wave
		/// </summary>
		public override Dictionary<string, object> GetVFXParameters()
		{
			Dictionary<string, object> parameters = base.GetVFXParameters();
			if (m_lastParameters != null && m_lastParameters.ContainsKey("endpoint") && m_lastParameters["endpoint"] is Vector3)
			{
				// Calculate length as the remaining distance between the character and the other end point of the wave!
				Vector3 sourcePoint = UnityHelper.WithY(CharacterController.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorSpecial).position, 0);
				Vector3 targetPoint = UnityHelper.WithY((Vector3)m_lastParameters["endpoint"], 0);
				float length = (targetPoint - sourcePoint).magnitude;
				parameters.Add("length", length);
			}

			return parameters;
		}

		#endregion
	}
}
