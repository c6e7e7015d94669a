/// <summary>
/// Names the aiming HUD pieces: bounce line, collision markers, target marker and base lines.
/// </summary>
public enum ShootingHUDInformationEnum
{
    BounceLine,
    CollisionMarkerSelf,
    CollisionMarkerOther,
    TargetMarker,
    BaseLineWithCollision,
    BaseLineWithoutCollision
}
