/*
 * Reads a string of the form "ObjectName.TriggerName", finds the named scene object or, failing
 * that, its "(Clone)" instance, and sets that trigger on the object's Animator. If the object or
 * its Animator is missing, it logs an error and stops.
 */
using UnityEngine;

/// <summary>
/// Triggers an animation on an object found by name.
/// </summary>
public class AnimationObjectTrigger : MonoBehaviour
{
    public void ActivateObjectAnimationTrigger(string objectNameAndTriggerName)
    {
        string[] nameTokens = objectNameAndTriggerName.Replace(" ", string.Empty).Split('.'); // Formatted as: ObjectName.AnimationTriggerName with no whitespaces

        // Only spaces are stripped before the split, so "Door . Open" gives ["Door","Open"]; a
        // string with any other number of parts, such as "A.B.C" or "Door", is ignored without a
        // log.
        if (nameTokens.Length != 2)
        {
            return;
        }

        GameObject objectToTrigger = GameObject.Find(nameTokens[0]);

        if (objectToTrigger == null)
        {
            objectToTrigger = GameObject.Find(nameTokens[0] + "(Clone)");
        }

        if (objectToTrigger == null)
        {
            DebugLog.Error("Unable to find the object to trigger the animation: " + nameTokens[0]);
            return;
        }

        Animator objectAnimator = objectToTrigger.GetComponent<Animator>();

        if (objectAnimator == null)
        {
            DebugLog.Error("Unable to find an animator on object: " + nameTokens[0]);
            return;
        }

        objectAnimator.SetTrigger(nameTokens[1]);
    }
}
