/*
 * Spins the object about its own up axis every frame, at m_speed degrees per second.
 */
using UnityEngine;

public class RotateAroundY : MonoBehaviour
{
    private Transform m_transform;

    [SerializeField]
    private float m_speed = 1;


    private void Awake()
    {
        m_transform = transform;
    }

    private void Update()
    {
        m_transform.Rotate(Vector3.up, Time.deltaTime * m_speed);
    }

}
