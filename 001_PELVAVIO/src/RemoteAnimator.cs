/*
 * Forwards Animator parameter reads and writes to an Animator assigned in the inspector, which may
 * sit on another object. When none is assigned, setters do nothing and getters return false or 0
 * instead of throwing.
 */
using UnityEngine;

public class RemoteAnimator : MonoBehaviour
{
    [SerializeField]
    private Animator m_animator;

    /// <summary>
    /// Read-only, so the animator can only be set through serialization.
    /// </summary>
    public Animator Target
    {
        get { return m_animator; }
    }

    public void SetTrigger(string name)
    {
        if (Target == null)
        {
            return;
        }
        Target.SetTrigger(name);
    }

    public void SetBool(string name, bool value)
    {
        if (Target == null)
        {
            return;
        }
        Target.SetBool(name, value);
    }

    public bool GetBool(string name)
    {
        if (Target == null)
        {
            return false;
        }
        return Target.GetBool(name);
    }

    public void SetFloat(string name, float value)
    {
        if (Target == null)
        {
            return;
        }
        Target.SetFloat(name, value);
    }

    public float GetFloat(string name)
    {
        if (Target == null)
        {
            return 0f;
        }
        return Target.GetFloat(name);
    }

    public void SetInteger(string name, int value)
    {
        if (Target == null)
        {
            return;
        }
        Target.SetInteger(name, value);
    }

    public int GetInteger(string name)
    {
        if (Target == null)
        {
            return 0;
        }
        return Target.GetInteger(name);
    }
}
