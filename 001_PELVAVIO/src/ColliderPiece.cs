/*
 * Forwards trigger events from this collider to callbacks that another component installs through
 * SetActions. When m_staticSetup is on, it also relays OnCollision to a fixed target. Any callback
 * left null is skipped, so an owner can listen to enter, stay or exit alone.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class ColliderPiece : MonoBehaviour
{
    [SerializeField]
    private bool m_staticSetup = false;

    [ShowIfEnabled("m_staticSetup")]
    [SerializeField]
    private GameObject m_target = null;

    Action<Collider> m_onEnter = null;
    Action<Collider> m_onStay = null;
    Action<Collider> m_onExit = null;

    /// <summary>
    /// All three callbacks are replaced at once. Passing null for one of them turns that event off.
    /// </summary>
    public void SetActions(Action<Collider> onEnter, Action<Collider> onStay, Action<Collider> onExit)
    {
        m_onEnter = onEnter;
        m_onStay = onStay;
        m_onExit = onExit;
    }

    public void OnTriggerEnter(Collider collider)
    {
        if (m_onEnter == null)
            return;

        m_onEnter(collider);
    }

    public void OnTriggerStay(Collider collider)
    {
        if (m_onStay == null)
            return;

        m_onStay(collider);
    }

    public void OnTriggerExit(Collider collider)
    {
        if (m_onExit == null)
            return;

        m_onExit(collider);
    }

    public void OnCollision(RaycastHitInfo hitInfo)
    {
        // Relaying happens only with the static setup and an assigned target. Otherwise the hit is
        // dropped.
        if ((!m_staticSetup) || (m_target == null))
            return;

        // With DontRequireReceiver, a target that has no OnCollision method is simply passed over.
        m_target.SendMessage("OnCollision", hitInfo, SendMessageOptions.DontRequireReceiver);
    }
}
