using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene-wide lookup of MonoBehaviours by type. The registry is itself a component; Instance is
/// the one that woke last and stays null until one exists, so callers wait for it or check it.
/// One behaviour is kept per type: adding another of the same type replaces the first.
/// </summary>
public class MonoBehaviourRegistry : MonoBehaviour
{
    public static MonoBehaviourRegistry Instance { get; private set; }

    private readonly Dictionary<Type, MonoBehaviour> m_monoBehaviours = new Dictionary<Type, MonoBehaviour>();

    protected void Awake()
    {
        Instance = this;
        // Only root objects can be kept across scene loads.
        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    protected void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void AddMonoBehaviour<T>(T monoBehaviour) where T : MonoBehaviour
    {
        m_monoBehaviours[typeof(T)] = monoBehaviour;
    }

    /// <summary>
    /// The behaviour registered under T, or null when none is, or when it has been destroyed.
    /// </summary>
    public T GetMonoBehaviour<T>() where T : MonoBehaviour
    {
        MonoBehaviour monoBehaviour;
        if (!m_monoBehaviours.TryGetValue(typeof(T), out monoBehaviour) || monoBehaviour == null)
        {
            return null;
        }
        return (T)monoBehaviour;
    }

    public void RemoveMonoBehaviour<T>() where T : MonoBehaviour
    {
        m_monoBehaviours.Remove(typeof(T));
    }
}
