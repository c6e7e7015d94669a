/*
 * Scales positions per axis for a layout slot. GetAdjustedLocalPosition multiplies a position
 * component by component with the slot factor, and ApplyDependencies moves every child of each
 * listed target by the position scaled with that dependency's own factor.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class PositionSetupDependencyElement
{
    public Transform m_Target;

    public Vector3 m_Factor = Vector3.zero;
}

public class PositionSetupSlot : MonoBehaviour
{
    [SerializeField]
    [Space]
    private List<PositionSetupDependencyElement> m_dependencies;

    [SerializeField]
    private Vector3 m_Factor = Vector3.zero;

    /// <summary>
    /// For example, factor (1,0,0) turns (2,3,4) into (2,0,0), and the default zero factor always
    /// yields zero.
    /// </summary>
    public Vector3 GetAdjustedLocalPosition(Vector3 localPosition)
    {
        Vector3 adjustedPosition =
            new Vector3(
                localPosition.x * m_Factor.x,
                localPosition.y * m_Factor.y,
                localPosition.z * m_Factor.z
            );
        return adjustedPosition;
    }

    public void ApplyDependencies(Vector3 position)
    {
        foreach(var dependency in m_dependencies)
        {
            // Entries without a target are skipped.
            if(dependency.m_Target == null)
            {
                continue;
            }
            Vector3 shiftVector =
                new Vector3(
                    position.x * dependency.m_Factor.x,
                    position.y * dependency.m_Factor.y,
                    position.z * dependency.m_Factor.z
                );
            foreach (Transform child in dependency.m_Target)
            {
                // Shifts add up, so calling this twice moves the children twice as far.
                child.localPosition += shiftVector;
            }
        }
    }
}
