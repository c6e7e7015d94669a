/*
 * Previews a skill shot whose main line is drawn as a skill arrow rather than a movement
 * projector. Display hides the old collision markers and the bounce projector. It then sets the
 * arrow from the with-collision base line, the bounce projector from a BounceLine, and the
 * collision markers from the shared lists. BaseLineWithoutCollision has no case here and falls
 * through to the warning.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest;
using System.Collections.Generic;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;

public class AttackMarkerRed : AttackMarkerBase
{
    /// <summary>
    /// Despite its name, this field is a ShootingHUDSkillArrow and is set through Set, not SetData.
    /// </summary>
    [SerializeField]
    private ShootingHUDSkillArrow m_movementProjectorInitial;
    [SerializeField]
    private ShootingHUDMovementProjector m_movementProjectorBounce;

    public override void Display(List<ShootingHUDCollisionInformationElement> collisionList, FlockerCharacterController character)
    {
        DisableOldMarkers();
        m_movementProjectorBounce.gameObject.SetActive(false);
        foreach (ShootingHUDCollisionInformationElement collisionInformation in collisionList)
        {
            switch (collisionInformation.Type)
            {
                case ShootingHUDInformationEnum.BaseLineWithCollision:
                    // Both extra arguments to the arrow are 0 for every shot.
                    m_movementProjectorInitial.Set(collisionInformation.Start, collisionInformation.End, 0f, 0f);
                    m_movementProjectorInitial.gameObject.SetActive(true);
                    break;
                case ShootingHUDInformationEnum.BounceLine:
                    // The width argument is 0 here, where the other marker classes pass 0.5 plus
                    // the character radius.
                    m_movementProjectorBounce.SetData(collisionInformation.Start, collisionInformation.End, false, 0f);
                    m_movementProjectorBounce.gameObject.SetActive(true);
                    break;
                case ShootingHUDInformationEnum.CollisionMarkerSelf:
                    // The self marker index is the character's size enum value, which must be a
                    // valid index into the shared self list.
                    int collisionList0Id = (int)character.BalancingData.CharacterSize;
                    m_collisionMarkerSelf = m_collisionMarkerSelfList[collisionList0Id];
                    m_collisionMarkerSelf.transform.position = new Vector3(collisionInformation.Start.x, m_collisionMarkerSelf.transform.position.y, collisionInformation.Start.z);
                    m_collisionMarkerSelf.SetActive(true);
                    break;
                case ShootingHUDInformationEnum.CollisionMarkerOther:
                    // The element's Index picks the target marker and must be smaller than the
                    // shared target list's count.
                    int collisionList1Id = collisionInformation.Index;
                    m_collisionMarkerTarget = m_collisionMarkerTargetList[collisionList1Id];
                    m_collisionMarkerTarget.transform.position = new Vector3(collisionInformation.Start.x, m_collisionMarkerTarget.transform.position.y, collisionInformation.Start.z);
                    m_collisionMarkerTarget.gameObject.SetActive(true);
                    break;
                default:
                    Debug.LogWarning("AttackMarkerRed:Display: No suitable Method found to display CollisionInformationElement");
                    break;
            }
        }
    }
}
