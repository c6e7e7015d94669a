/*
 * Tracks two speed vectors for a character: the character's own active speed and an outside push
 * speed. It turns them into position changes and collision bounces. Init reads per-behaviour
 * balancing parameters and global gameplay values, and must run before the speed caps,
 * deceleration or reflection are used. Each frame UpdateCharacterSpeed slows whichever vector is
 * current, and Move and Push add ActiveSpeed or PushSpeed times the frame time to the transform.
 * ReflectIfNeeded bounces the controller's speed off a hit surface, scales it by the collision
 * reduction and raises OnReflect.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class BaseMovementBehaviour : IMovementBehaviour, IMovementInformer
    {
        /// <summary>
        /// Named multipliers that are combined into DecelerationModifier; each key is held at most
        /// once.
        /// </summary>
        private Dictionary<string, float> m_decelerationModifiers = new Dictionary<string, float>();
        private Vector3 m_activeSpeed = new Vector3();
        private Vector3 m_pushSpeed = new Vector3();
        private float m_minimumStartSpeed = 0f;
        private float m_maxPushSpeed = 0f;
        private float m_maxPushFlightDuration = 0f;
        private float m_pushHeightMin = 0f;
        private float m_pushHeightMax = 0f;
        private string m_pushFlightCurve = null;
        private AnimationCurve m_decelerationCurve = null;

        public event MovementHandler OnReflect;
        public event MovementHandler OnStop;

        public BaseCharacterController CharacterController { get; set; }

        public Vector3 ActiveSpeed
        {
            get => m_activeSpeed;
            set
            {
                // A value above GlobalMaxActiveSpeed keeps its direction and is cut to that
                // length, e.g. (6,0,8) with a cap of 5 becomes (3,0,4).
                m_activeSpeed = value;
                if (m_activeSpeed.magnitude > GlobalMaxActiveSpeed)
                {
                    m_activeSpeed = m_activeSpeed.normalized * GlobalMaxActiveSpeed;
                }
            }
        }

        public float PushHeightMin
        {
            get => m_pushHeightMin;
            set => m_pushHeightMin = value;
        }

        public float PushHeightMax
        {
            get => m_pushHeightMax;
            set => m_pushHeightMax = value;
        }

        public float MaxPushFlightDuration => m_maxPushFlightDuration;

        public string PushFlightCurve => m_pushFlightCurve;

        public float CollisionSpeedReduction { get; set; }

        public Vector3 PushSpeed
        {
            get => m_pushSpeed;
            set
            {
                // Clamped to MaxPushSpeed the same way; while that maximum stays 0, any nonzero
                // push is scaled to zero length.
                m_pushSpeed = value;
                if (m_pushSpeed.magnitude > MaxPushSpeed)
                {
                    m_pushSpeed = m_pushSpeed.normalized * MaxPushSpeed;
                }
            }
        }

        public bool IgnorePush { get; set; }

        public bool IsPushRunning => PushSpeed.sqrMagnitude >= 1e-06f;

        /// <summary>
        /// Push speed is reported only while it is at least 0.001 long and IgnorePush is off;
        /// otherwise the active speed is reported.
        /// </summary>
        public Vector3 CurrentSpeed => PushSpeed.sqrMagnitude < 1e-06f || IgnorePush ? ActiveSpeed : PushSpeed;
        
        public float Deceleration => BehaviourBalancing.Deceleration * DecelerationModifier;

        public float DecelerationModifier
        {
            get
            {
                // Product of all registered multipliers, so 0.5 and 2 give 1, and an empty set
                // leaves the base deceleration unchanged.
                float deceleration = 1f;
                foreach (var mod in m_decelerationModifiers)
                {
                    deceleration *= mod.Value;
                }
                return deceleration;
            }
        }

        public float MaxActiveSpeed => BehaviourBalancing.ActiveMaxSpeed;

        public float GlobalMaxActiveSpeed { get; private set; }

        public MovementBehaviourBalancingData BehaviourBalancing { get; set; }

        public float MinimumStartSpeed { get => m_minimumStartSpeed; private set => m_minimumStartSpeed = value; }
        public float MaxPushSpeed
        {
            get
            {
                // The global value is looked up lazily, and looked up again on every read while
                // the cached value is not positive.
                if (m_maxPushSpeed <= 0)
                {
                    DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat(GlobalGamePlayValues.MAX_PUSH_SPEED, out m_maxPushSpeed);
                }
                return m_maxPushSpeed;
            }
        }

        public virtual void Init(BaseCharacterController character, MovementBehaviourBalancingData behaviourBalancing)
        {
            IgnorePush = false;
            // A missing balancing falls back to a default entry and logs an error, so the
            // behaviour can still run.
            if (behaviourBalancing == null)
            {
                behaviourBalancing = DIContainerBalancing.MovementBehaviourBalancingDataProvider.GetBalancingData("movement_flocker_default");
                Debug.LogError("No behaviour balancing - fallback movement_flocker_default");
            }
            BehaviourBalancing = behaviourBalancing;
            if (BehaviourBalancing.MovementParameters != null)
            {
                BehaviourBalancing.MovementParameters.TryGetValue("PushHeightMin", out m_pushHeightMin);
                BehaviourBalancing.MovementParameters.TryGetValue("PushHeightMax", out m_pushHeightMax);
                BehaviourBalancing.MovementParameters.TryGetValue("MaxPushFlightDuration", out m_maxPushFlightDuration);
                // MinimumStartSpeed is set to 0 when the parameter is absent.
                if (!BehaviourBalancing.MovementParameters.TryGetValue("MinimumStartSpeed", out m_minimumStartSpeed))
                {
                    m_minimumStartSpeed = 0;
                }
                // The flight curve name is carried in a key of the form PushFlightCurve:name. The
                // first such key in enumeration order that has a part after the colon wins, and
                // only the text up to any second colon is used.
                List<string> keys = new List<string>(BehaviourBalancing.MovementParameters.Keys);
                for (int i = 0; i < keys.Count; i++)
                {
                    if (keys[i].StartsWith("PushFlightCurve"))
                    {
                        string[] split = keys[i].Split(new char[] { ':' });
                        if (split.Length > 1)
                        {
                            m_pushFlightCurve = split[1];
                            break;
                        }
                    }
                }
                keys.Clear();
            }
            // A missing collision reduction falls back to 1, which leaves reflected speeds
            // unscaled.
            float reduction = 1f;
            if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat(GlobalGamePlayValues.COLLISION_SPEED_REDUCTION, out reduction))
            {
                reduction = 1f;
            }
            CollisionSpeedReduction = reduction;
            float maxActiveSpeed = 1f;
            // The fallback reads BehaviourBalancing, so this step depends on the assignment above.
            if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat(GlobalGamePlayValues.MAX_ACTIVE_SPEED, out maxActiveSpeed))
            {
                maxActiveSpeed = MaxActiveSpeed;
            }
            GlobalMaxActiveSpeed = maxActiveSpeed;
            CharacterController = character;
        }

        public virtual void UpdateCharacterSpeed()
        {
            float pushSpeedMag, decelerationMod, Velocity;
            Vector3 targetVelocity = CurrentSpeed;
            pushSpeedMag = targetVelocity.magnitude;
            // Below a length of 0.001 both vectors are zeroed so no residual drift remains. OnStop
            // fires on each call while the speed stays this low.
            if (pushSpeedMag < 0.001f)
            {
                if (pushSpeedMag >= 0 && OnStop != null)
                {
                    OnStop(CharacterController.transform);
                }
                ActiveSpeed = PushSpeed = Vector3.zero;
            }
            else if (!CharacterController.IsWalking)
            {
                // Slowing runs only while the character is not walking. The curve input shrinks as
                // speed rises, e.g. speed 3 with a max of 12 gives 1 - 3/12 = 0.75, clamped to the
                // 0..1 range.
                decelerationMod = 1f - (pushSpeedMag / MaxActiveSpeed);
                if (decelerationMod < 0)
                {
                    decelerationMod = 0f;
                }
                else if (decelerationMod > 1f)
                {
                    decelerationMod = 1f;
                }
                // The curve is fetched by id from the core gameplay object on every slowing step.
                m_decelerationCurve = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetCurve(BehaviourBalancing.DecelerationCurveId);
                decelerationMod = m_decelerationCurve.Evaluate(decelerationMod);
                
                // The step points against the current direction; its length is balancing
                // deceleration times modifiers times frame time times the curve value.
                Vector3 decelerationVelocity = CurrentSpeed.normalized * (Deceleration * Time.deltaTime * decelerationMod);
                // Capping the step at the current length stops the speed at zero instead of
                // reversing it, e.g. a step of 2 on a speed of 0.5 becomes 0.5.
                if (decelerationVelocity.magnitude > pushSpeedMag)
                {
                    decelerationVelocity = decelerationVelocity.normalized * pushSpeedMag;
                }
                // Deceleration applies to the push while one is running and not ignored, and to
                // the active speed otherwise.
                if (IgnorePush)
                {
                    ActiveSpeed -= decelerationVelocity;
                }
                else if (PushSpeed.sqrMagnitude < 1e-06f)
                {
                    ActiveSpeed -= decelerationVelocity;
                    PushSpeed = Vector3.zero; //To Ensure No Astral Drift
                }
                else
                {
                    PushSpeed -= decelerationVelocity;
                }
            }
        }

        public void PrepareMovement()
        {
        }

        public void FinishMovement()
        {
        }

        public void TurnEnd() { }

        public virtual bool IsMovementFinished()
        {
            // True once the reported speed is no longer than 0.001; subclasses may override this.
            return CurrentSpeed.sqrMagnitude <= 1e-06f;
        }

        public bool HasDefaultMovement => true;

        public virtual bool AdditionalTurnEndConditions()
        {
            return true;
        }

        public virtual void Move(float deltaTime)
        {
            // Applies only the active speed; push displacement is applied separately by Push.
            CharacterController.transform.position += ActiveSpeed * deltaTime;
        }

        public virtual void Push(float deltaTime)
        {
            CharacterController.transform.position += PushSpeed * deltaTime;
        }

        public bool IsSlowMotionValid => false;

        public virtual string BehaviourTypeName => DIContainer.GetLocaService().Tr("pig_movementskill_label");

        public virtual void ReflectIfNeeded(RaycastHitInfo hitInfo)
        {
            // The reduction is applied after CalculateReflectedSpeed clamps to the controller's
            // maximum, so the final length can fall below that cap.
            Vector3 reflectedSpeed = CalculateReflectedSpeed(hitInfo) * CollisionSpeedReduction;
            // The bounce replaces whichever controller speed was moving the character: the push
            // speed if one longer than 0.001 exists, the move speed otherwise.
            if (CharacterController.PushSpeed.sqrMagnitude > 1e-06f)
            {
                CharacterController.PushSpeed = reflectedSpeed;
            }
            else
            {
                CharacterController.MoveSpeed = reflectedSpeed;
            }
            FireOnReflect();
            // Pig controllers also receive the new direction as their impact direction.
            if (CharacterController is PigCharacterController)
            {
                (CharacterController as PigCharacterController).SetImpactDirection(reflectedSpeed);
            }
        }

		protected virtual Vector3 CalculateReflectedSpeed(RaycastHitInfo hitInfo)
		{
            bool pushing = CharacterController.PushSpeed.sqrMagnitude > 1e-06f;
            bool hitBorder = hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("ArenaBorders");
			// Mirrors the moving vector about the hit normal, e.g. (4,0,0) against normal (-1,0,0)
			// gives (-4,0,0).
			Vector3 reflectedSpeed = Vector3.Reflect(pushing ? CharacterController.PushSpeed : CharacterController.MoveSpeed, hitInfo.normal);
			// Zeroing y keeps the bounce horizontal; the length is then capped at the controller's
			// maximum speed.
			reflectedSpeed.y = 0f;
			if (reflectedSpeed.magnitude >= CharacterController.GetMaxSpeed())
			{
				reflectedSpeed = reflectedSpeed.normalized * CharacterController.GetMaxSpeed();
			}
			return reflectedSpeed;
		}

        protected void FireOnReflect()
        {
            if (OnReflect != null)
            {
                OnReflect(CharacterController.transform);
            }
        }

        public void AddDecelerationModifier(string key, float modifier)
        {
            // A duplicate key is ignored, so the first multiplier registered under a key stays in
            // effect.
            if (m_decelerationModifiers.ContainsKey(key))
            {
                return;
            }
            m_decelerationModifiers.Add(key, modifier);
        }

        public void RemoveDecelerationModifier(string key)
        {
            // Removing an unknown key is a no-op.
            if (!m_decelerationModifiers.ContainsKey(key))
            {
                return;
            }          
            m_decelerationModifiers.Remove(key);
        }
    }
}
