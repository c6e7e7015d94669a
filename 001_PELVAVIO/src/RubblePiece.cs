/*
 * Lets a rubble piece be pushed. It registers with the core gameplay on Awake and unregisters on
 * destroy, and every push sets the velocity of each rigidbody under it. Speed readings come from
 * the first rigidbody found.
 */
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Combat;
using UnityEngine;

public class RubblePiece : MonoBehaviour, IPushable
{
    public void Awake()
    {
        if(MonoBehaviourRegistry.Instance != null)
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().AddRubble(this);
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null && MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() != null)
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().RemoveRubble(this);
    }

    public void ApplyForce(Vector3 direction, float magnitude)
    {
        List<Rigidbody> rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>().ToList();

        foreach (Rigidbody rb in rigidbodies)
        {
            if (rigidbodies == null)
            {
                Debug.LogError("no rigidbody found");
                continue;
            }
            // The velocity is replaced, not added to, so repeated pushes do not accumulate.
            rb.velocity = direction.normalized * magnitude;
        }
    }

    public void ApplyForce(BaseCharacterController character, float magnitude)
    {
        Vector3 direction = transform.position - character.transform.position;
        // The vertical part is replaced by a random lift of 0 to 1 before normalising, so rubble
        // pushed by a character flies away from it and upward by a random amount.
        direction.y = Random.Range(0f, 1f);
        ApplyForce(direction, magnitude);
    }

    public Vector3 GetForce()
    {
        List<Rigidbody> rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>().ToList();

        foreach (Rigidbody rb in rigidbodies)
        {
            if (rb == null)
            {
                continue;
            }
            // The first non-null rigidbody stands for the whole piece; with none, the speed is
            // zero.
            return rb.velocity;
        }
        return Vector3.zero;
    }

    public Transform Root => this.transform;

    public Vector3 CurrentSpeed => GetForce();
    
    public void ApplyForce(Vector3 force)
    {
        ApplyForce(force.normalized, force.magnitude);
    }

    public void UpdateForceDirection(Vector3 direction)
    {
        // Keeps the current speed and only turns it to the new direction.
        ApplyForce(direction, GetForce().magnitude);
    }

    public void TriggerPushAnimation(string trigger)
    {
        // no animation...
    }

}
