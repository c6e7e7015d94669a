/*
 * Turns this object to face a camera chosen by tag, or Camera.main. UpdateCamera builds a target
 * rotation, either copying the camera's rotation or looking along the vector to the camera, then
 * rolls it, remaps which local axis faces forward, and blends it from the rotation recorded in
 * Awake by m_rotationFactor. Awake always orients once; after that, updates come from OnEnable,
 * every frame or CallUpdateCamera, as m_updateBehaviour selects, and OnStart adds nothing beyond
 * Awake's pass.
 */
using UnityEngine;

/// <summary>
/// Rotate to camera behaviour class
/// </summary>
public class RotateToCamera : MonoBehaviour
{
    /// <summary>
    /// The transform axis
    /// </summary>
    private enum Axis
    {
        PositiveX,
        PositiveY,
        PositiveZ,
        NegativeX,
        NegativeY,
        NegativeZ
    }

    private enum UpdateType
    {
        OnStart,
        OnEnable,
        OnEveryFrame,
        OnManualCall
    }

    [SerializeField]
    private Axis m_forwardAxis = Axis.PositiveZ;
    [SerializeField]
    [Range(0, 1)]
    private float m_rotationFactor = 1.0f;
    [SerializeField]
    private string m_cameraTag;
    [SerializeField]
    private bool m_useDistanceVector;
    [SerializeField]
    private bool m_setXDistanceToZero;
    [SerializeField]
    private bool m_setYDistanceToZero;
    [SerializeField]
    private bool m_setZDistanceToZero;
    [SerializeField]
    private bool m_useLocalSpaceDirection;
    [SerializeField]
    private UpdateType m_updateBehaviour;
    [SerializeField]
    [Range(-180, 180)]
    private float m_forwardAxisRotation;

    
    private Camera m_targetCamera;
    private Transform m_transform;

    private Quaternion m_startQuaternion;


    #region Unity
    /// <summary>
    /// Init references
    /// </summary>
    private void Awake()
    {
        this.m_transform = this.transform;
        // The start rotation is the blend base for every later update, so a factor of 0 keeps it
        // unchanged.
        this.m_startQuaternion = this.m_transform.rotation;

        if (string.IsNullOrEmpty(this.m_cameraTag))
        {
            this.m_targetCamera = Camera.main;
            this.UpdateCamera();
            return;
        }

        this.FindCamera();
        this.UpdateCamera();
    }

    /// <summary>
    /// Falls back to Camera.main when the tag is empty, no object has the tag, or that object has
    /// no Camera.
    /// </summary>
    private void FindCamera()
    {
        if (string.IsNullOrEmpty(this.m_cameraTag))
        {
            this.m_targetCamera = Camera.main;
            return;
        }

        GameObject targetCamera = null;
        if (!string.IsNullOrEmpty(this.m_cameraTag))
        {
            targetCamera = GameObject.FindGameObjectWithTag(this.m_cameraTag);
        }

        if (targetCamera == null)
        {
            this.m_targetCamera = Camera.main;
            return;
        }

        this.m_targetCamera = targetCamera.GetComponent<Camera>();

        if (this.m_targetCamera == null)
        {
            this.m_targetCamera = Camera.main;
        }
    }

    /// <summary>
    /// On enable logic
    /// </summary>
    void OnEnable()
    {
        // On first enable this runs right after Awake's own update.
        if (this.m_updateBehaviour == UpdateType.OnEnable)
        {
            this.UpdateCamera();
            return;
        }
    }

    /// <summary>
    /// Update logic which is called every fram (if onUpdate is set)
    /// </summary>
    void Update()
    {
        if (this.m_updateBehaviour == UpdateType.OnEveryFrame)
        {
            this.UpdateCamera();
            return;
        }
    }
    #endregion
    #region Public

    /// <summary>
    /// Call this method to update the camera when onManualCall behaviour is set.
    /// </summary>
    public void CallUpdateCamera()
    {
        if (this.m_updateBehaviour == UpdateType.OnManualCall)
        {
            this.UpdateCamera();
            return;
        }
    }
    #endregion
    #region Helper

    /// <summary>
    /// Update the direction of the target to lookup with the game object forward vector
    /// </summary>
    protected virtual void UpdateCamera()
    {
        if (this.m_targetCamera != null)
        {
            Quaternion targetRotation;
            if (this.m_useDistanceVector)
            {
                targetRotation = this.DistanceVectorDirectionRotation();
            }
            else
            {
                targetRotation = this.CameraDirectionRotation();
            }

            // Rolls around the target's forward axis by m_forwardAxisRotation, before the axis
            // remap.
            targetRotation *= Quaternion.AngleAxis(-this.m_forwardAxisRotation, Vector3.forward);
            // Each case turns the rotation so the chosen local axis ends up along the target
            // forward; e.g. PositiveX uses -90 degrees about up, which carries local +X onto +Z.
            switch (this.m_forwardAxis)
            {
                case Axis.PositiveX:
                    targetRotation *= Quaternion.AngleAxis(-90, Vector3.up);
                    break;
                case Axis.PositiveY:
                    targetRotation *= Quaternion.AngleAxis(90, Vector3.right);
                    break;
                case Axis.NegativeX:
                    targetRotation *=  Quaternion.AngleAxis(90, Vector3.up);
                    break;
                case Axis.NegativeY:
                    targetRotation *= Quaternion.AngleAxis(-90, Vector3.right);
                    break;
                case Axis.NegativeZ:
                    targetRotation *= Quaternion.AngleAxis(180, Vector3.up);
                    break;
            }

            // Slerp by m_rotationFactor, e.g. 0.5 lands halfway between the start rotation and the
            // full target.
            targetRotation = Quaternion.Slerp(this.m_startQuaternion, targetRotation, this.m_rotationFactor);
            this.m_transform.rotation = targetRotation;
            return;
        }

        // Without a camera nothing rotates on this call; it searches again, and the next update
        // can use the result.
        this.FindCamera();
    }

    /// <summary>
    /// Calculate the camera rotation by the camera direction
    /// </summary>
    /// <returns>the camera rotation</returns>
    private Quaternion CameraDirectionRotation()
    {
        return this.m_targetCamera.transform.rotation;
    }
    /// <summary>
    /// Calculate the camera rotation by the distance vector between camera and this gameobject
    /// </summary>
    /// <returns>the camera rotation</returns>
    private Quaternion DistanceVectorDirectionRotation()
    {
        Vector3 direction = this.m_targetCamera.transform.position - this.m_transform.position;
        if (this.m_useLocalSpaceDirection)
        {
            // With local space on, the vector is expressed in the camera's axes before any
            // component is zeroed.
            direction = this.m_targetCamera.transform.InverseTransformDirection(direction);
        }

        // Zeroing a component flattens the aim, e.g. a camera at (0,5,10) and the object at the
        // origin with Y zeroed gives (0,0,10), facing +Z and staying upright.
        direction.x = this.m_setXDistanceToZero ? 0 : direction.x;
        direction.y = this.m_setYDistanceToZero ? 0 : direction.y;
        direction.z = this.m_setZDistanceToZero ? 0 : direction.z;

        // The look is computed by assigning forward on this transform, which UpdateCamera then
        // overwrites with the final blended rotation.
        this.m_transform.forward = direction;
        return this.m_transform.rotation;
    }

    #endregion
}
