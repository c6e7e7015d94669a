/*
 * Positions and scales a single impact marker for a beam-style attack, using the flocker's skill
 * data. Display first clears earlier markers through the base class. It then handles each
 * collision element: TargetMarker entries place the marker at the character, and any other type is
 * only logged as an error. GetSweeptTestVolume returns this same marker's Rigidbody, so that
 * volume has whatever rotation, position and scale Display last set.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AttackMarkerWhite : AttackMarkerBase
{
    /// <summary>
    /// There is only one marker, so several TargetMarker entries in one list overwrite it and the
    /// last one wins.
    /// </summary>
    [SerializeField] private Transform m_impactMarker;

    public AttackMarkerWhite()
        : base()
    {
    }

    public override void Display(List<ShootingHUDCollisionInformationElement> collisionList, FlockerCharacterController character)
    {
        DisableOldMarkers();

        foreach (ShootingHUDCollisionInformationElement e in collisionList)
        {
            switch (e.Type)
            {
                case ShootingHUDInformationEnum.TargetMarker:
                    {
                        // The radius falls back to 4 when the skill has no "Radius" parameter. It
                        // only stretches the marker along its local X axis, and the marker keeps
                        // its own height when it is moved to the character.
                        float radius = 4.0f;
                        if (character.SkillBalancingData.Parameters.ContainsKey("Radius"))
                        {
                            // The balancing value is a string, parsed with the invariant culture
                            // so a decimal point reads the same on any locale. It is then scaled
                            // by 0.2: for example "10" gives an X scale of 2.
                            radius = float.Parse(character.SkillBalancingData.Parameters["Radius"], CultureInfo.InvariantCulture) * 0.2f;
                        }
                        else
                        {
                            Debug.LogError($"{nameof(AttackMarkerWhite)}:{nameof(Display)}: Try to display beam attack but there is no radius - setting fallback to range 4");
                        }

                        // set rotation to looking direction
                        m_impactMarker.transform.rotation = character.transform.rotation;
                        // set position to current character position
                        m_impactMarker.transform.position = UnityHelper.WithY(character.transform.position, m_impactMarker.transform.position.y);
                        // scale according to radius
                        m_impactMarker.transform.localScale = new Vector3(radius, 1, 1);
                        m_impactMarker.gameObject.SetActive(true);
                        break;
                    }

                default:
                    Debug.LogError($"{nameof(AttackMarkerWhite)}:{nameof(Display)}: No suitable Method found to display CollisionInformationElement {e.Type.ToString()}");
                    break;
            }
        }
    }

    /// <summary>
    /// Returns null if the marker has no Rigidbody, as GetComponent does for a missing component.
    /// </summary>
    public Rigidbody GetSweeptTestVolume()
    {
        return m_impactMarker.GetComponent<Rigidbody>();
    }
}
