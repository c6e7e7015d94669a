/// <summary>
/// Prop events an ArenaPropTriggerAnimation can fire its triggers on; combined as a bit mask.
/// </summary>
[System.Flags]
public enum ArenaPropTriggerAnimationEvent
{
    OnCollision = 1,
    OnHit = 2,
    OnStay = 4,
    OnLeave = 8,
    OnDestruction = 16,
}
