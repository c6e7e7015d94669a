/*
 * Shows an area-of-effect impact marker. For each TargetMarker element, Display moves one impact
 * marker to the element's start point and scales it from the skill's Radius parameter. Any other
 * element type only logs a warning.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest;
using System.Collections.Generic;
using System.Globalization;

public class AttackMarkerBlack : AttackMarkerBase
{

    [SerializeField]
    private Transform m_impactMarker;

    public override void Display(List<ShootingHUDCollisionInformationElement> collisionList, FlockerCharacterController character)
    {
        // This hides the shared collision markers too, even though this class never shows them
        // again.
        DisableOldMarkers();
        float impactRange;
        foreach (ShootingHUDCollisionInformationElement collisionInformation in collisionList)
        {
            switch (collisionInformation.Type)
            {
                case ShootingHUDInformationEnum.TargetMarker:

                    // Only x and z come from the collision point. The marker keeps its own height.
                    m_impactMarker.transform.position = new Vector3(collisionInformation.Start.x, m_impactMarker.transform.position.y, collisionInformation.Start.z);

                    // With no "Radius" parameter a fixed scale of 4 is used. float.Parse uses
                    // the invariant culture and throws on text that is not a number.
                    impactRange = 4f;//fallback
                    // Example: a Radius parameter of "10" gives 10 * 0.28 = 2.8 for both the x and
                    // z scale.
                    if (character.SkillBalancingData.Parameters.ContainsKey("Radius"))
                        impactRange = float.Parse(character.SkillBalancingData.Parameters["Radius"], CultureInfo.InvariantCulture) * 0.28f;
                    else
                        Debug.LogError("AttackMarkerBlack:Display: Try to display explosion but there is no radius - setting fallback to range 4");
                    // The y scale stays 1, so only the footprint grows with the radius.
                    m_impactMarker.transform.localScale = new Vector3(impactRange, 1, impactRange);
                    break;
                default:
                    Debug.LogWarning("AttackMarkerBlack:Display: No suitable Method found to display CollisionInformationElement");
                    break;
            }
        }
    }

    /// <summary>
    /// Gives callers direct access to the impact marker's transform, for example to read its
    /// position.
    /// </summary>
    public Transform GetImpactMarker()
    {
        return m_impactMarker;
    }
}
