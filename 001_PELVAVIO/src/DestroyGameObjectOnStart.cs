/*
 * Removes its game object in Awake in a build, and in the editor when a UIRoot already exists in
 * the scene.
 */
using Chimera.UI;

using UnityEngine;

public class DestroyGameObjectOnStart : MonoBehaviour
{
    private void Awake()
    {
        if (!Application.isEditor)
        {
            Destroy(gameObject);
            return;
        }
        
        UIRoot root = FindObjectOfType<UIRoot>();
        if (root != null)
        {
            Destroy(gameObject);
        }
    }
}
