using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This controller Moves an ArenaProp.
/// </summary>
public class ArenaPropMoveable : MonoBehaviour, IMovementInformer
{
    /// <summary>
    /// The current speed of the arenaprop
    /// </summary>
    protected Vector3 Speed = Vector3.zero;

    /// <summary>
    /// The maximum speed this arena prop can reach
    /// </summary>
    [SerializeField]
    protected float MaxSpeed = 60.0f;

    /// <summary>
    /// When moveable characters hit this object in driving direction this is the amount of speed, they get pushed with.
    /// </summary>
    [SerializeField]
    protected float PushModifier = 1.0f;

    /// <summary>
    /// The deceleration this prop is effected by
    /// </summary>
    [SerializeField]
    protected float m_Deceleration = 80;

    /// <summary>
    /// The decelerationcurve name
    /// </summary>
    [SerializeField]
    protected string m_DecelerationCurve = "default";

    /// <summary>
    /// If enabled this prop will rotate to the current move direction.
    /// </summary>
    [SerializeField]
    protected bool m_LookInMovementDirection;

    /// <summary>
    /// When enabled this prop sends movingHit Messages no matter which object this prop has hit.
    /// </summary>
    [SerializeField]
    protected bool m_AlwaysTriggerMovingHit;

    /// <summary>
    /// Hit Layers to ignore.
    /// </summary>
    [LayerAttribute]
    [SerializeField]
    protected List<int> m_ignoredLayers = new List<int> { 15, 16, 19 };

    /// <summary>
    /// References all deceleration modifiers of this moveable
    /// </summary>
    Dictionary<string, float> m_decelerationModifiers = new Dictionary<string, float>();

    /// <summary>
    /// A rigidbody, which should be used for collision checks instead of raycasting. This allows.
    /// to detect more complex colliders.
    /// </summary>
    protected Rigidbody m_rbody;

    /// <summary>
    /// The layermask, which contains all hit objects that could stop movement.
    /// </summary>
    protected int m_obstacleHitLayerMask;

    /// <summary>
    /// The collider of this object, which is used to detect collisions in move direction
    /// </summary>
    protected Collider m_collider;

    /// <summary>
    /// The arenaprop controller of this object.
    /// </summary>
    protected ArenaProp m_prop;

    /// <summary>
    /// Event Handler, which is fired when the moveable reflects.
    /// </summary>
    public event MovementHandler OnReflect;

    /// <summary>
    /// Event Handler, which is fired when the moveable stops.
    /// </summary>
    public event MovementHandler OnStop;

    public virtual void Awake()
    {
        m_prop = gameObject.GetComponent<ArenaProp>();
        m_rbody = gameObject.GetComponent<Rigidbody>();
        m_collider = gameObject.GetComponent<Collider>();
    }

    /// <summary>
    /// The current speed
    /// </summary>
    public Vector3 CurrentSpeed { get { return Speed; } }
    
    /// <summary>
    /// The deceleration this prop is effected by + modifiers
    /// </summary>
    public float Deceleration { get { return m_Deceleration * DecelerationModifier; } }

    /// <summary>
    /// Multiplies all available modifiers. Usefull when attaching buff skills.
    /// </summary>
    public float DecelerationModifier
    {
        get
        {
            float modifier = 1f;
            foreach (var item in m_decelerationModifiers)
            {
                modifier *= item.Value;
            }

            return modifier;
        }
    }

    /// <summary>
    /// Movement is driven entirely from Speed. At zero speed the whole step is skipped, including
    /// OnStop.
    /// </summary>
    public virtual void FixedUpdate()
    {
        //While collision recognized by controller
        if (Speed.magnitude > 0)
        {
            RaycastHit hitInfo;
            // The check covers the distance travelled this step. On a hit the position is not
            // advanced, and the speed is reflected instead.
            if (CheckCollision(Speed, out hitInfo, Speed.magnitude * Time.fixedDeltaTime))
                UpdateCollision(new RaycastHitInfo(hitInfo));
            else
                Move(Time.fixedDeltaTime);

            UpdateCharacterSpeed();

            // This threshold avoids rotating toward near-zero vectors, whose direction is
            // unstable.
            if (m_LookInMovementDirection && Speed.magnitude > 0.05f)
            {
                transform.rotation = Quaternion.LookRotation(Speed.normalized);
            }

            // Fires on the step in which the speed reaches zero. Later steps are skipped, so it
            // fires once per stop.
            if (Speed.magnitude <= 0 && OnStop != null)
            {
                OnStop(m_prop.transform);
            }
        }
    }

    /// <summary>
    /// Gets the current move speed vector
    /// </summary>
    public Vector3 GetSpeed()
    {
        return Speed;
    }
    #region update character behaviours
    /// <summary>
    /// Update Collision hierarchy to calculate forces and damages
    /// </summary>
    public virtual void UpdateCollision(RaycastHitInfo hitInfo)
    {
        // Characters are found through the collider's parent, while the other components are read
        // from the collider itself.
        BaseCharacterController otherCharacter = hitInfo.collider.transform.parent != null ?
            hitInfo.collider.transform.parent.GetComponent<BaseCharacterController>() : null;
        Spectator spectator = hitInfo.collider.transform.GetComponent<Spectator>();
        FlockerTeam flockers = hitInfo.collider.transform.GetComponent<FlockerTeam>();
        ArenaProp otherProp = hitInfo.collider.transform.GetComponent<ArenaProp>();

        // The order of these checks decides which handler runs when a collider carries several of
        // these components.
        if (spectator != null)
        {
            UpdateHitImpactSpectator(spectator);
        }
        else if (flockers != null)
        {
            UpdateHitImpactPvP(flockers);
        }
        else if (otherCharacter != null && otherCharacter as PigCharacterController)
        {
            UpdateHitImpactPig(otherCharacter, hitInfo.point);
        }
        else if (otherCharacter != null && otherCharacter as FlockerCharacterController)
        {
            UpdateHitImpactFlocker(otherCharacter);
        }
        else if (otherProp != null)
        {
            UpdateHitImpactProp(otherProp, hitInfo);
        }
        else if (m_AlwaysTriggerMovingHit)
        {
            m_prop.MovingHit(hitInfo.collider.gameObject);
        }

        // The speed is reflected only after the hit handlers run, so they still see the incoming
        // speed.
        Speed = CalculateReflectedSpeed(hitInfo);

        if (OnReflect != null)
        {
            OnReflect(transform);
        }
    }

    private void UpdateHitImpactSpectator(Spectator spectator)
    {
        spectator.Hit(null);
        if (m_AlwaysTriggerMovingHit)
        {
            m_prop.MovingHit(spectator.gameObject);
        }
    }

    private void UpdateHitImpactProp(ArenaProp prop, RaycastHitInfo hitInfo)
    {
        m_prop.MovingHit(prop.gameObject);
        ArenaPropMoveable propMoveable = prop.gameObject.GetComponent<ArenaPropMoveable>();

        if (propMoveable != null)
        {
            // The push is horizontal, from the hit point toward the other prop. SetSpeed applies
            // the other prop's PushModifier. For example, at speed 10 with a modifier of 0.5, the
            // result is 10 * 0.5 = 5.
            Vector3 direction = (propMoveable.transform.position - hitInfo.point);
            direction.y = 0;
            propMoveable.SetSpeed(direction.normalized * Speed.magnitude);
        }
    }

    private void UpdateHitImpactFlocker(BaseCharacterController otherCharacter)
    {
        if (m_AlwaysTriggerMovingHit)
        {
            m_prop.MovingHit(otherCharacter.gameObject);
        }
    }

    /// <summary>
    /// Triggers various hit information, which are required while this prop is hit by another character.
    /// </summary>
    public virtual void UpdateHitImpactPig(BaseCharacterController otherCharacter, Vector3 hitPoint)
    {
        m_prop.MovingHit(otherCharacter.gameObject);
        if (otherCharacter != null)
        {
            // Calculate direction based on direct collider base center position to hit
            Vector3 direction = (otherCharacter.transform.position - hitPoint);
            direction.y = 0;
            // The pig is pushed horizontally away from the hit point at this prop's speed, scaled
            // by the pig's PushModifier.
            otherCharacter.MoveSpeed = direction.normalized * Speed.magnitude * otherCharacter.PushModifier;
        }
    }

    private void UpdateHitImpactPvP(FlockerTeam flockerTeam)
    {
        if (m_AlwaysTriggerMovingHit)
        {
            m_prop.MovingHit(flockerTeam.gameObject);
        }
    }
    #endregion

    /// <summary>
    /// Checks if there is no other object in range.
    /// </summary>
    /// <returns>If an obstacle has been hit, returns true;</returns>
    public virtual bool CheckCollision(Vector3 speed, out RaycastHit hitInfo, float dist, int layermask = -1, float distanceStep = 0.01f)
    {
        // With a rigidbody and no explicit mask, the rigidbody sweep is used. Otherwise stepped
        // capsule casts are used against the given mask or the obstacle mask.
        bool check = false;
        float distance = 0;

        // Check sweep, when no layer mask is applied
        if (m_rbody != null && (layermask < 0))
        {
            // Disable layer collisions with ignored layers
            Dictionary<int, bool> previousLayerCollisionIgnores = new Dictionary<int, bool>();
            // The ignored layers are disabled globally for this object's layer only for the
            // duration of the sweep. Each one is then restored to its cached previous value.
            for (int i = 0; i < m_ignoredLayers.Count; i++)
            {
                // cache previous values
                previousLayerCollisionIgnores.Add(m_ignoredLayers[i], Physics.GetIgnoreLayerCollision(gameObject.layer, m_ignoredLayers[i]));

                // disable collision
                Physics.IgnoreLayerCollision(gameObject.layer, m_ignoredLayers[i], true);
            }

            // Perform sweep test with ignored layers
            check = m_rbody.SweepTest(speed.normalized, out hitInfo, dist);

            // Re-Enable layer collisions with ignored layers
            for (int i = 0; i < m_ignoredLayers.Count; i++)
            {
                // re-enable collision
                Physics.IgnoreLayerCollision(gameObject.layer, m_ignoredLayers[i], previousLayerCollisionIgnores[m_ignoredLayers[i]]);
            }
        }
        // Check step-by-step
        else
        {
            // Each step lengthens the cast by distanceStep until something is hit or dist is
            // reached. For example, a dist of 0.05 with a step of 0.01 gives up to 5 casts.
            if (layermask < 0) layermask = m_obstacleHitLayerMask;

            do
            {
                /** For some odd reason this value has to be greater than 0.005f, else it's not working on spindies.
                 * The seems to be a really interesting bug in the physic engine, but not yet found how it can be avoided. */
                distance += distanceStep;
                if (distance > dist)
                {
                    distance = dist;
                }

                Vector3 point1, point2;
                float radius;

                // Access different collider data based on collider type
                if (m_collider is CapsuleCollider)
                {
                    CapsuleCollider collider = m_collider as CapsuleCollider;

                    radius = collider.radius;
                    point1 = collider.transform.position + collider.center - new Vector3(0, collider.height * 0.5f - radius, 0);
                    point2 = collider.transform.position + collider.center + new Vector3(0, collider.height * 0.5f - radius, 0);
                }
                else
                {
                    // Fetch radius based on bounds instead
                    radius = m_prop.GetColliderRadius(true);
                    point1 = m_collider.bounds.center - new Vector3(0, m_collider.bounds.size.y - radius, 0);
                    point2 = m_collider.bounds.center + new Vector3(0, m_collider.bounds.size.y - radius, 0);
                }

                // The radius is scaled by the x scale only, plus a 0.001 margin.
                check = Physics.CapsuleCast(point1, point2, (radius + 0.001f) * transform.localScale.x, speed.normalized, out hitInfo, distance, layermask);

                if (check)
                    break;
            } while (distance < dist);
        }

        return check;
    }

    /// <summary>
    /// Calculates the reflected vector
    /// </summary>
    protected Vector3 CalculateReflectedSpeed(RaycastHitInfo hitInfo)
    {
        Vector3 reflectVector = Vector3.Reflect(Speed, hitInfo.normal);
        reflectVector.y = 0;

        // For example, at speed 20 with a push of 2 and a max of 60, 40 is below 60, so the
        // reflection is scaled by 2. Otherwise the result is the reflected direction at MaxSpeed.
        if ((Speed * PushModifier).magnitude < MaxSpeed)
        {
            reflectVector *= PushModifier;
        }
        else
        {
            reflectVector = reflectVector.normalized * MaxSpeed;
        }

        return reflectVector;
    }

    public virtual void UpdateCharacterSpeed()
    {
        // Tiny speeds snap to zero, so movement ends and OnStop can fire.
        if (Speed.sqrMagnitude < 0.000001f)
        {
            Speed = Vector3.zero;
        }
        else
        {
            if (Speed.magnitude > MaxSpeed)
            {
                Speed = Speed.normalized * MaxSpeed;
            }

            // The ratio is 1 at rest and 0 at MaxSpeed, and it picks the point on the deceleration
            // curve. For example, speed 30 with a max of 60 gives 0.5.
            float speedRatio = 1.0f - Speed.magnitude / MaxSpeed;
            if (speedRatio < 0.0f)
            {
                speedRatio = 0.0f;
            }
            else if (speedRatio > 1.0f)
            {
                speedRatio = 1.0f;
            }

            // Modify deceleration
            var curve = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>()
                .GetCurve(m_DecelerationCurve);
            float curveModifier = curve.Evaluate(speedRatio);

            Vector3 deceleration = Speed.normalized * (Deceleration * Time.deltaTime * curveModifier);
            // The deceleration is clamped to the current speed, so it can stop the prop but never
            // reverse it.
            if (deceleration.magnitude > Speed.magnitude)
            {
                deceleration = deceleration.normalized * Speed.magnitude;
            }

            Speed -= deceleration;
        }
    }

    /// <summary>
    /// Moves this moveable over a defined time.
    /// </summary>
    public virtual void Move(float deltaTime)
    {
        transform.position += Speed * deltaTime;
    }

    #region Getter and Setter
    public void SetParameters(float maxSpeed, float pushModifier, float deceleration, string decelerationCurve)
    {
        MaxSpeed = maxSpeed;
        PushModifier = pushModifier;
        m_Deceleration = deceleration;
        m_DecelerationCurve = decelerationCurve;
    }

    public void SetObstacleHitLayerMask(int layerMask)
    {
        m_obstacleHitLayerMask = layerMask;
    }

    internal void SetSpeed(Vector3 speed)
    {
        // The incoming speed is always scaled by this prop's own PushModifier.
        this.Speed = speed * PushModifier;
    }

    /// <summary>
    /// Registers a new modifier for this skill, when it's not existing.
    /// </summary>
    public void AddDecelerationModifier(string key, float modifier)
    {
        // The first registration under a key wins. Adding the same key again keeps the original
        // value.
        if (m_decelerationModifiers.ContainsKey(key))
            return;

        m_decelerationModifiers.Add(key, modifier);
    }

    /// <summary>
    /// Removes an existing modifier for this skill, when it's registered under the same key.
    /// </summary>
    public void RemoveDecelerationModifier(string key)
    {
        if (!m_decelerationModifiers.ContainsKey(key))
            return;

        m_decelerationModifiers.Remove(key);
    }
    #endregion
}
