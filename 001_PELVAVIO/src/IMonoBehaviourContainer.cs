/*
 * Lets a container add a MonoBehaviour and store it in the caller's field.
 */
using UnityEngine;

public interface IMonoBehaviourContainer
{
    void AddComponentSafely<T>(ref T member) where T : UnityEngine.MonoBehaviour;
}
