/*
 * Abstract MonoBehaviour base for the AnimationEventControl components, adding no members.
 */
using UnityEngine;

//*************************************************************************

public abstract class AnimationEventBase : MonoBehaviour
{
    protected AnimationEventBase()
    {
    }
}
