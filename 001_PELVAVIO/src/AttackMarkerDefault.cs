/*
 * Previews a movement path with at most one visible bounce. Display hides the old collision
 * markers and the single bounce projector, then updates the base-line projector, the bounce
 * projector or a shared collision marker for each element. Several BounceLine elements all write
 * to the same projector, so the last one in the list is what shows.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest;
using System.Collections.Generic;

public class AttackMarkerDefault : AttackMarkerBase
{
    [SerializeField]
    private ShootingHUDMovementProjector m_movementProjectorInitial;
    [SerializeField]
    private ShootingHUDMovementProjector m_movementProjectorBounce;

    public override void Display(List<ShootingHUDCollisionInformationElement> collisionList, FlockerCharacterController character)
    {
        DisableOldMarkers();
        // Hidden up front so the bounce projector only appears when this call's list contains a
        // BounceLine.
        m_movementProjectorBounce.gameObject.SetActive(false);
        foreach (ShootingHUDCollisionInformationElement collisionInformation in collisionList)
        {
            switch (collisionInformation.Type)
            {
                case ShootingHUDInformationEnum.BaseLineWithCollision:
                    // The last argument is 0.5 plus the character radius. The third argument is
                    // true only for the with-collision base line.
                    m_movementProjectorInitial.SetData(collisionInformation.Start, collisionInformation.End, true, 0.5f + character.GetRadius());
                    m_movementProjectorInitial.gameObject.SetActive(true);
                    break;
                case ShootingHUDInformationEnum.BaseLineWithoutCollision:
                    m_movementProjectorInitial.SetData(collisionInformation.Start, collisionInformation.End, false, 0.5f + character.GetRadius());
                    m_movementProjectorInitial.gameObject.SetActive(true);
                    break;
                case ShootingHUDInformationEnum.BounceLine:
                    // A later BounceLine overwrites this one, because there is only one bounce
                    // projector.
                    m_movementProjectorBounce.SetData(collisionInformation.Start, collisionInformation.End, false, 0.5f + character.GetRadius());
                    m_movementProjectorBounce.gameObject.SetActive(true);
                    break;
                case ShootingHUDInformationEnum.CollisionMarkerSelf:
                    // A null self list, as before Init, skips the self marker without error.
                    if(m_collisionMarkerSelfList!=null)
                    {
                        // The index is the character's size enum value, so the self list needs an
                        // entry for that value.
                        int collisionList0Id = (int)character.BalancingData.CharacterSize;
                        m_collisionMarkerSelf = m_collisionMarkerSelfList[collisionList0Id];
                        m_collisionMarkerSelf.transform.position = new Vector3(collisionInformation.Start.x, m_collisionMarkerSelf.transform.position.y, collisionInformation.Start.z);
                        m_collisionMarkerSelf.SetActive(true);
                    }
                    break;
                case ShootingHUDInformationEnum.CollisionMarkerOther:
                    // The element's Index selects the target marker and must be within the shared
                    // target list.
                    int collisionList1Id = collisionInformation.Index;
                    m_collisionMarkerTarget = m_collisionMarkerTargetList[collisionList1Id];
                    m_collisionMarkerTarget.transform.position = new Vector3(collisionInformation.Start.x, m_collisionMarkerTarget.transform.position.y, collisionInformation.Start.z);
                    m_collisionMarkerTarget.gameObject.SetActive(true);
                    break;
                default:
                    Debug.LogWarning("AttackMarkerDefault:Display: No suitable Method found to display CollisionInformationElement");
                    break;
            }
        }
    }
}
