/*
 * Carries a configurable state name on an Animator state; no callbacks.
 */
using UnityEngine;

public class DisplayCurrentAnimationStateBehavior : StateMachineBehaviour
{
    public string stateName;
}
