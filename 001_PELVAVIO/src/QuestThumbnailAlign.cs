using UnityEngine;

/// <summary>
/// Alternates alignment over active animated children only, so hidden or plain children do not
/// break the left/right pattern.
/// </summary>
public class QuestThumbnailAlign : MonoBehaviour
{
    public void Align()
    {
        int countEnabledChildren = 0;
        // Only active children with an animator are counted.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            
            // If our child has an animator, we assume it is a mission item and we align them.
            Animator anim = child.GetComponent<Animator>();
            if (anim == null)
            {
                continue;
            }

            // The first counted child gets false, the second true, and so on, regardless of its
            // sibling index.
            anim.SetBool("RightAligned", countEnabledChildren % 2 == 1);
            countEnabledChildren++;
        }
    }    
}
