/*
 * Draws the aiming preview for a moving attack: an initial path arrow, an optional bounce arrow,
 * and a size-specific marker at a point taken from the collision data. Display clears old markers
 * through the base class and hides the bounce arrow. It then sets up whichever parts the collision
 * list contains; elements of any other type only produce a warning.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackMarkerYellow : AttackMarkerBase
{
    [SerializeField] private ShootingHUDSkillArrow m_movementProjectorInitial;
    [SerializeField] private ShootingHUDSkillArrow m_movementProjectorBounce;

    public AttackMarkerYellow()
        : base()
    {
    }

    public override void Display(List<ShootingHUDCollisionInformationElement> collisionList, FlockerCharacterController character)
    {
        DisableOldMarkers();

        // The bounce arrow is hidden up front so that a list without a BounceLine element leaves
        // no stale bounce arrow from an earlier call.
        m_movementProjectorBounce.gameObject.SetActive(false);
        foreach (ShootingHUDCollisionInformationElement e in collisionList)
        {
            switch (e.Type)
            {
                case ShootingHUDInformationEnum.BaseLineWithCollision:
                    // The initial arrow's tip is pulled back from its end by the character radius
                    // plus 0.5. The bounce arrow's base is pushed past its start by the radius
                    // plus 1.2.
                    m_movementProjectorInitial.Set(e.Start, e.End, 0.0f, character.GetRadius() + 0.5f);
                    m_movementProjectorInitial.gameObject.SetActive(true);
                    break;

                case ShootingHUDInformationEnum.BounceLine:
                    m_movementProjectorBounce.Set(e.Start, e.End, character.GetRadius() + 1.2f, 0.0f);
                    m_movementProjectorBounce.gameObject.SetActive(true);
                    break;

                case ShootingHUDInformationEnum.CollisionMarkerSelf:
                    {
                        // The integer value of CharacterSize indexes m_collisionMarkerSelfList.
                        // Every other entry is switched off so only one size shows, and an index
                        // past the end of the list throws.
                        int index = (int)character.BalancingData.CharacterSize;
                        for (int i = 0; i < m_collisionMarkerSelfList.Count; i++)
                        {
                            m_collisionMarkerSelfList[i].SetActive(i == index);
                        }

                        m_collisionMarkerSelf = m_collisionMarkerSelfList[index];
                        // Only X and Z come from the element; the marker keeps its own height.
                        m_collisionMarkerSelf.transform.position = new Vector3(e.Start.x, m_collisionMarkerSelf.transform.position.y, e.Start.z);
                        m_collisionMarkerSelf.SetActive(true);
                        break;
                    }

                default:
                    Debug.LogWarning($"{nameof(AttackMarkerYellow)}:{nameof(Display)}: No suitable Method found to display CollisionInformationElement");
                    break;
            }
        }
    }
}
