/*
 * Relays this object's collision and trigger callbacks, plus explicit Forward calls, to every
 * GameObject in m_ObjectsToSend via SendMessage. Exit callbacks go through the public
 * OnCollisionLeave and OnTriggerLeave, which still send the standard OnCollisionExit and
 * OnTriggerExit message names to the targets.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaPropForwardCollision : MonoBehaviour
{
    /// <summary>
    /// A list of objects that should receive the hit info.
    /// </summary>
    public List<GameObject> m_ObjectsToSend;

    public void OnCollisionEnter(Collision collision)
    {
        foreach (var item in m_ObjectsToSend)
        {
            // DontRequireReceiver lets targets without a matching method be skipped instead of
            // raising an error.
            item.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnCollisionStay(Collision collision)
    {
        foreach (var item in m_ObjectsToSend)
        {
            item.SendMessage("OnCollisionStay", collision, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        // The relay itself lives in the public OnCollisionLeave, which sends the standard
        // OnCollisionExit name to the targets.
        OnCollisionLeave(collision);
    }

    public void OnCollisionLeave(Collision collision)
    {
        foreach (var item in m_ObjectsToSend)
        {
            item.SendMessage("OnCollisionExit", collision, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnTriggerEnter(Collider collision)
    {
        foreach (GameObject item in m_ObjectsToSend)
        {
            item.SendMessage("OnTriggerEnter", collision, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnTriggerStay(Collider collision)
    {
        foreach (GameObject item in m_ObjectsToSend)
        {
            item.SendMessage("OnTriggerStay", collision, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        OnTriggerLeave(collision);
    }

    public void OnTriggerLeave(Collider collision)
    {
        foreach (GameObject item in m_ObjectsToSend)
        {
            item.SendMessage("OnTriggerExit", collision, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void Forward(GameObject go)
    {
        foreach (var item in m_ObjectsToSend)
        {
            // Sends the given object as a "Hit" message rather than as a physics callback.
            item.SendMessage("Hit", go, SendMessageOptions.DontRequireReceiver);
        }
    }
}
