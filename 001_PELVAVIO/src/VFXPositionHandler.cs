/*
 * Pins chosen axes of this object's world or local position to fixed values every frame, in
 * LateUpdate so that it wins over Update-driven movement in the same frame.
 */
using UnityEngine;

/// <summary>
/// Component to control position of an object.
/// </summary>
public class VFXPositionHandler : MonoBehaviour
{
    [SerializeField]
    private bool m_useLocalPosition;

    [SerializeField]
    private bool m_freezeX;

    [ShowIfEnabled("m_freezeX")]
    [SerializeField]
    private float m_staticXPosition;

    [SerializeField]
    private bool m_freezeY;

    [ShowIfEnabled("m_freezeY")]
    [SerializeField]
    private float m_staticYPosition;

    [SerializeField]
    private bool m_freezeZ;

    [ShowIfEnabled("m_freezeZ")]
    [SerializeField]
    private float m_staticZPosition;

    private void LateUpdate()
    {
        // Frozen axes are overwritten and the others keep their current value; with only Y frozen
        // at 0, (2, 5, 7) becomes (2, 0, 7).
        Vector3 position = m_useLocalPosition ? this.transform.localPosition : this.transform.position;

        if (m_freezeX)
        {
            position.x = m_staticXPosition;
        }

        if (m_freezeY)
        {
            position.y = m_staticYPosition;
        }

        if (m_freezeZ)
        {
            position.z = m_staticZPosition;
        }

        if (m_useLocalPosition)
        {
            this.transform.localPosition = position;
        }
        else
        {
            this.transform.position = position;
        }
    }
}
