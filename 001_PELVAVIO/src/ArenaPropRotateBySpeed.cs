/*
 * Spins a prop's rotation transform in place each frame at a rate tied to its horizontal speed, so
 * it looks as if it were rolling. The speed comes from the AssetController's character controller
 * when there is one, otherwise from ArenaPropMoveable. Awake caches both sources and the capsule
 * circumference that Update divides by.
 */
using UnityEngine;

public class ArenaPropRotateBySpeed : MonoBehaviour
{
    [SerializeField]
    private Transform m_rotationCenterTransform;
    [SerializeField]
    private float m_rotationModifier = 1f;
    [SerializeField]
    private bool m_ignoreXAxis = false;
    [SerializeField]
    private bool m_ignoreZAxis = false;

    AssetController m_assetController;
    ArenaPropMoveable m_arenaProp;
    float m_capsuleExtends;

    public void Awake()
    {
        m_assetController = gameObject.GetComponent<AssetController>();
        m_arenaProp = gameObject.GetComponent<ArenaPropMoveable>();

        CapsuleCollider capsule = gameObject.GetComponent<CapsuleCollider>();

        if (capsule != null)
        {
            // Circumference of the capsule's cross-section; stays 0 without a capsule, in which
            // case Update does not rotate the prop.
            m_capsuleExtends = 2 * Mathf.PI * capsule.radius;
        }

        if (m_rotationCenterTransform == null)
        {
            m_rotationCenterTransform = transform;
        }
    }

    internal void UpdateRotationSpeed(float speed)
    {

    }

    /// <summary>
    /// Skips the frame when there is no speed source or no capsule, when the controller lacks a
    /// character controller, or when ApplyFrameTrap is set.
    /// </summary>
    public void Update()
    {
        if (m_assetController == null && m_arenaProp == null)
            return;
        if (m_capsuleExtends <= 0f)
            return;
        if (m_assetController != null && m_assetController.GetCharacterController() == null)
            return;
        // if the movement is handled by the frame movement of the character controller
        if (m_assetController != null && m_assetController.ApplyFrameTrap)
            return;

        Vector3 speed = Vector3.zero;

        if (m_assetController != null)
        {
            speed = m_assetController.GetCharacterController().MoveSpeed;
            speed.y = 0f;
        }
        else
        {
            speed = m_arenaProp.GetSpeed();
        }

        Vector3 direction = speed.normalized;
        direction.x = -direction.x;
        // Example: a capsule radius of 1 gives a circumference of about 6.28, so a speed of 6.28
        // yields 180 degrees per second before delta time and the modifier scale it.
        float angle = speed.magnitude / m_capsuleExtends * 180;

        angle = angle * Time.deltaTime * m_rotationModifier;

        // m_ignoreXAxis wins if both flags are set.
        if (m_ignoreXAxis)
        {
            m_rotationCenterTransform.Rotate(Vector3.forward, angle, Space.World);
        }
        else if (m_ignoreZAxis)
        {
            m_rotationCenterTransform.Rotate(Vector3.right, angle, Space.World);
        }
        else
        {
            // The axis is horizontal and perpendicular to the motion: moving along +z gives axis
            // (1,0,0), and moving along +x gives (0,0,-1) because x was negated first. Rotating
            // about its own position keeps the transform in place.
            m_rotationCenterTransform.RotateAround(m_rotationCenterTransform.position, new Vector3(direction.z, 0, direction.x), angle);
        }
    }
}
