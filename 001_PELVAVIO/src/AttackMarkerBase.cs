/*
 * Base class for the components that turn ShootingHUD collision information into markers in the
 * scene. Init copies the two collision-marker lists from the ShootingHUD on the parent transform,
 * and it must run before Display can use them. Each subclass overrides Display and calls
 * DisableOldMarkers first, so markers from the previous call are hidden before the new list is
 * drawn.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest;
using System.Collections.Generic;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;

public class AttackMarkerBase : MonoBehaviour
{
    /// <summary>
    /// The self and target lists are the same List objects the parent ShootingHUD holds. Activating
    /// or hiding an entry here therefore affects every marker component that shares that HUD.
    /// </summary>
    protected List<GameObject> m_collisionMarkerSelfList;
    protected List<GameObject> m_collisionMarkerTargetList;
    protected GameObject m_collisionMarkerSelf;
    protected GameObject m_collisionMarkerTarget;
    [SerializeField]
    private bool m_useArrow = true;
    public bool UseArrow
    {
        get
        {
            return m_useArrow;
        }
    }

    public virtual void Init()
    {
        // The parent transform must carry a ShootingHUD. Without one, GetComponent returns null
        // and the next line throws.
        ShootingHUD parent = transform.parent.GetComponent<ShootingHUD>();

        m_collisionMarkerSelfList = parent.m_collisionMarkerSelfList;
        m_collisionMarkerTargetList = parent.m_collisionMarkerTargetList;

    }

    public virtual void Display(List<ShootingHUDCollisionInformationElement> collisionList, FlockerCharacterController character)
    {
    }

    /// <summary>
    /// Deactivates every marker in both shared lists. A list that is still null, as it is before
    /// Init, is skipped.
    /// </summary>
    protected void DisableOldMarkers ()
    {
        if(m_collisionMarkerSelfList!=null)
        {
            foreach (var marker in m_collisionMarkerSelfList)
            {
                marker.SetActive(false);
            }
        }
        
        if(m_collisionMarkerTargetList!=null)
        {
            foreach (var marker in m_collisionMarkerTargetList)
            {
                marker.SetActive(false);
            }
        }
    }
}
