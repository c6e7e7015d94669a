/*
 * Component whose OnDestroy is empty, so destroying it runs nothing extra.
 */
using UnityEngine;

public class AudioListenerRoot : MonoBehaviour
{
    public void OnDestroy()
    {
    }
}
