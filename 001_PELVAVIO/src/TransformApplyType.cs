/// <summary>
/// Chooses which transform part is applied: world or local position or rotation, or local scale.
/// </summary>
public enum TransformApplyType
{
    WorldPos,
    LocalPos,
    WorldRot,
    LocalRot,
    LocalScale
}
