/// <summary>
/// Names the anchor points an asset controller can attach to, from root to bones.
/// </summary>
public enum AssetControllerAnchor
{
    AnchorRoot,
    AnchorTop,
    AnchorFace,
    AnchorCenter,
    AnchorProjectile,
    AnchorSpineBone,
    AnchorHeadBone,
    AnchorSpecial
}
