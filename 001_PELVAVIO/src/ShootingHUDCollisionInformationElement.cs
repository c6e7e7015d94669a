/*
 * Carries one piece of aiming preview data from collision queries to the attack markers' Display
 * methods. Type decides how a marker reads it: lines use Start and End, while self and other
 * markers use only Start. Index is filled only for other-markers on pig characters, and the
 * factory methods leave unused fields at their defaults.
 */
using UnityEngine;

public class ShootingHUDCollisionInformationElement
{
    public ShootingHUDInformationEnum Type { get; set; }
    public Vector3 Start { get; set; }
    public Vector3 End { get; set; }
    public int Index { get; set; }

    public ShootingHUDCollisionInformationElement()
    {

    }

    public ShootingHUDCollisionInformationElement(ShootingHUDInformationEnum type, Vector3 start, Vector3 end)
    {
        this.Type = type;
        this.Start = start;
        this.End = end;
    }

    /// <summary>
    /// The type comes last here, unlike in the constructor.
    /// </summary>
    public static ShootingHUDCollisionInformationElement CreateLine(Vector3 start, Vector3 end, ShootingHUDInformationEnum type)
    {
        ShootingHUDCollisionInformationElement element = new ShootingHUDCollisionInformationElement();
        element.Type = type;
        element.Start = start;
        element.End = end;

        return element;
    }

    public static ShootingHUDCollisionInformationElement CreateCollisionMarkerSelf(Vector3 start)
    {
        ShootingHUDCollisionInformationElement element = new ShootingHUDCollisionInformationElement();
        element.Type = ShootingHUDInformationEnum.CollisionMarkerSelf;
        element.Start = start;

        return element;
    }

    public static ShootingHUDCollisionInformationElement CreateCollisionMarkerOther(Vector3 start, BaseCharacterController controller)
    {        
        ShootingHUDCollisionInformationElement element = new ShootingHUDCollisionInformationElement();
        element.Type = ShootingHUDInformationEnum.CollisionMarkerOther;
        element.Start = start;
        // For a null or non-pig controller, Index stays 0.
        if (controller != null && controller is PigCharacterController)
        {
            element.Index = (int)(controller as PigCharacterController).GetBalancing().SizeType;
            // Size values of 100 and above are folded down, so 102 and 2 select the same index.
            if (element.Index >= 100)
            {
                element.Index -= 100;
            }
        }
        return element;
    }
}
