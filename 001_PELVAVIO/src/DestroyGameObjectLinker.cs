/*
 * Destroys the linked GameObject when this component's own GameObject is destroyed.
 */
using UnityEngine;

public class DestroyGameObjectLinker : MonoBehaviour
{
    public GameObject DestroyGameObject;

    private void OnDestroy()
    {
        Destroy(DestroyGameObject);
    }
}
