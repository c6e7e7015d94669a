/*
 * Holds only a serialized Transform reference, m_directionObject, with no behaviour of its own.
 */
using UnityEngine;

public class ArenaPropCustomDirectionVector : MonoBehaviour
{
    public Transform m_directionObject;
}
