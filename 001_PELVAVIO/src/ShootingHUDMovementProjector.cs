/*
 * Lays a dotted line of pooled dot objects along the ground between two points, one dot per world
 * unit.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShootingHUDMovementProjector : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> m_dotList;
    [SerializeField]
    private float m_heightOffset = 0.11f;

    public void SetData(Vector3 from, Vector3 to, bool reverseDotOrder = false, float offset = 0.0f)
    {
        // Both ends are flattened to m_heightOffset, and reversing swaps them so the dots run from
        // the "to" point back towards the "from" point. The start is then moved along the line by
        // the offset.
        Vector3 start = UnityHelper.WithY(reverseDotOrder ? to : from, m_heightOffset);
        Vector3 end = UnityHelper.WithY(reverseDotOrder ? from : to, m_heightOffset);
        Vector3 direction = (end - start).normalized;
        start += direction * offset;
        // For example, from X 0 to X 3.5 with offset 0 gives 5 dots at X 0 to 4, so the last one
        // lies past the end point.
        int numberOfDots = (int)(end - start).magnitude + 2;

        transform.position = start;
        transform.rotation = Quaternion.identity;

        Debug.DrawLine(start, end, Color.magenta);

        int dot = 0;
        for (int i = reverseDotOrder ? numberOfDots : 0; reverseDotOrder ? i > 0 : i < numberOfDots; i += reverseDotOrder ? -1 : 1)
        {
            if (m_dotList.Count <= dot)
            {
                // The pool grows by cloning the first dot, so the list needs at least one entry.
                GameObject newDot = Instantiate<GameObject>(m_dotList[0]);
                newDot.transform.SetParent(transform);
                newDot.transform.localEulerAngles = Vector3.zero;
                m_dotList.Add(newDot);
            }

            m_dotList[dot].SetActive(true);
            m_dotList[dot].transform.position = start;
            start += direction.normalized;
            dot++;
        }
        // Stepping back makes the last placed dot hide along with the unused ones, so placing 5
        // dots leaves 4 visible.
        if (dot > 0)
        {
            dot--;
        }
        for (; dot < m_dotList.Count; dot++)
        {
            m_dotList[dot].SetActive(false);
        }
    }
}
