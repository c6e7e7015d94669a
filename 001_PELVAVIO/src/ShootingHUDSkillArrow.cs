/*
 * Stretches a two-bone arrow between two points by placing its base and tip bones. Set turns the
 * arrow toward the end point and shifts both bones along that direction.
 */
using UnityEngine;
public class ShootingHUDSkillArrow : MonoBehaviour
{
    [SerializeField]
    private Transform tipBone;
    [SerializeField]
    private Transform baseBone;
    private float heightOffset;

    private void Start()
    {
        // The height at Start is reused as a vertical lift for both bones.
        heightOffset = transform.position.y;
    }

    /// <summary>
    /// startOffset pushes the base forward and endOffset pulls the tip back.
    /// </summary>
    public void Set(Vector3 start, Vector3 end, float startOffset = 0.0f, float endOffset = 0.0f)
    {
        transform.rotation = Quaternion.LookRotation(end - start, Vector3.up);
        baseBone.transform.position = start + Vector3.up * heightOffset + transform.forward * startOffset;
        tipBone.transform.position = end + Vector3.up * heightOffset - transform.forward * endOffset;
    }
}
