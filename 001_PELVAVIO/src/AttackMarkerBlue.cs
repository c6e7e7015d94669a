/*
 * Previews a movement path that can bounce any number of times. Display hides the previous
 * collision markers and all bounce projectors, then walks the collision list. It sets the
 * base-line projector, gives each BounceLine element its own projector from a pool, and places the
 * self and target collision markers taken from the lists shared through Init. Pooled projectors
 * stay parented under this object and are only hidden, never destroyed, so the pool keeps its
 * largest size across calls.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest;
using System.Collections.Generic;

public class AttackMarkerBlue : AttackMarkerBase
{
    [SerializeField]
    private ShootingHUDMovementProjector m_movementProjectorInitial;
    [SerializeField]
    private ShootingHUDMovementProjector m_movementProjectorBouncePrefab;

    /// <summary>
    /// Pool of bounce projectors, indexed by the order of BounceLine elements within one Display
    /// call.
    /// </summary>
    List<ShootingHUDMovementProjector> m_movementProjectorBounce = new List<ShootingHUDMovementProjector>();

    public override void Display(List<ShootingHUDCollisionInformationElement> collisionList, FlockerCharacterController character)
    {
        DisableOldMarkers();
        foreach (var projectorMarker in m_movementProjectorBounce)
        {
            projectorMarker.gameObject.SetActive(false);
        }

        // Counts the BounceLine elements handled so far in this call, which also makes it the pool
        // index for the next one.
        int bounceCounter = 0;

        foreach (ShootingHUDCollisionInformationElement collisionInformation in collisionList)
        {
            switch (collisionInformation.Type)
            {
                case ShootingHUDInformationEnum.BaseLineWithCollision:
                    // The last argument is 0.5 plus the character's radius, so a radius of 1.2
                    // passes 1.7. The third argument is true for the with-collision base line and
                    // false for every other line here.
                    m_movementProjectorInitial.SetData(collisionInformation.Start, collisionInformation.End, true, 0.5f + character.GetRadius());
                    m_movementProjectorInitial.gameObject.SetActive(true);
                    break;
                case ShootingHUDInformationEnum.BaseLineWithoutCollision:
                    m_movementProjectorInitial.SetData(collisionInformation.Start, collisionInformation.End, false, 0.5f + character.GetRadius());
                    m_movementProjectorInitial.gameObject.SetActive(true);
                    break;

                case ShootingHUDInformationEnum.BounceLine:

                    // Grows the pool just enough to contain index bounceCounter. Example: with 2
                    // projectors and bounceCounter 2, the loop adds exactly one.
                    if(bounceCounter >= m_movementProjectorBounce.Count)
                    {
                        for(int i = m_movementProjectorBounce.Count; i < bounceCounter + 1 ; i++)
                        {
                            m_movementProjectorBounce.Add(CreateBounceProjector());
                        }
                    }

                    // A pooled projector whose object was destroyed compares equal to null under
                    // Unity's object equality. It is replaced in its slot.
                    if (m_movementProjectorBounce[bounceCounter] == null)
                    {
                        m_movementProjectorBounce[bounceCounter] = CreateBounceProjector();
                    }

                    m_movementProjectorBounce[bounceCounter].SetData(collisionInformation.Start, collisionInformation.End, false, 0.5f + character.GetRadius());
                    m_movementProjectorBounce[bounceCounter].gameObject.SetActive(true);
                    bounceCounter++;
                    break;

                case ShootingHUDInformationEnum.CollisionMarkerSelf:
                    // The self marker is chosen by the character's size enum value as an index.
                    // The shared self list needs an entry for every size value used, or the
                    // indexer throws.
                    int collisionList0Id = (int)character.BalancingData.CharacterSize;
                    m_collisionMarkerSelf = m_collisionMarkerSelfList[collisionList0Id];
                    m_collisionMarkerSelf.transform.position = new Vector3(collisionInformation.Start.x, m_collisionMarkerSelf.transform.position.y, collisionInformation.Start.z);
                    m_collisionMarkerSelf.SetActive(true);
                    break;

                case ShootingHUDInformationEnum.CollisionMarkerOther:
                    // The target marker slot comes from the element's Index, so the shared target
                    // list must be longer than the largest index sent.
                    int collisionList1Id = collisionInformation.Index;
                    m_collisionMarkerTarget = m_collisionMarkerTargetList[collisionList1Id];
                    m_collisionMarkerTarget.transform.position = new Vector3(collisionInformation.Start.x, m_collisionMarkerTarget.transform.position.y, collisionInformation.Start.z);
                    m_collisionMarkerTarget.gameObject.SetActive(true);
                    break;

                default:
                    Debug.LogWarning("AttackMarkerBlue:Display: No suitable Method found to display CollisionInformationElement");
                    break;
            }
        }
    }

    /// <summary>
    /// Clones the bounce prefab under this object. The prefab's position and rotation become the
    /// clone's local position and rotation, and its local scale is copied as it is.
    /// </summary>
    ShootingHUDMovementProjector CreateBounceProjector ()
    {
        ShootingHUDMovementProjector newObject = Instantiate<ShootingHUDMovementProjector>(m_movementProjectorBouncePrefab);
        newObject.transform.SetParent(transform);
        newObject.transform.localPosition = m_movementProjectorBouncePrefab.transform.position;
        newObject.transform.localRotation = m_movementProjectorBouncePrefab.transform.rotation;
        newObject.transform.localScale = m_movementProjectorBouncePrefab.transform.localScale;

        return newObject;
    }
}
