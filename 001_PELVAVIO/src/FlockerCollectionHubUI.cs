using UnityEngine;

/// <summary>
/// Hub of the flocker collection. Its animator moves between the collection's pages; the lists
/// inside reach it through s_animator while the hub exists.
/// </summary>
public class FlockerCollectionHubUI : MonoBehaviour
{
    public static Animator s_animator;

    private void Awake()
    {
        s_animator = GetComponent<Animator>();
    }

    private void OnDestroy()
    {
        if (s_animator == GetComponent<Animator>())
        {
            s_animator = null;
        }
    }
}
