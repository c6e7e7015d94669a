/*
 * Forces a full garbage collection every frame when the flag is set.
 */
using UnityEngine;

public class GCCollector : MonoBehaviour
{
    public bool m_gCCollectEveryFrame = false;

    void Update()
    {
        if (m_gCCollectEveryFrame)
        {
            System.GC.Collect();
        }
    }
}
