/*
 * Plays a sound asset through the AudioManager when the Animator state it is attached to is
 * entered or exited, as chosen by the two flags. Only the asset object's name is passed to
 * PlayFromAsset, and no emitter is given, so playback is not tied to the animator's object. Both
 * callbacks call the base method first and return early when no asset is assigned.
 */
using UnityEngine;

/// <summary>
/// BEWARE: do not attach this script directly to an animator. this case might work on some systems, but once the code is compiled into a standalone (e.g. iOs) it will crash.
/// </summary>
public class AudioBehaviour : StateMachineBehaviour
{
    // =====================================================================================================================
    // public
    // =====================================================================================================================
    public GameObject m_audioAsset;
    /// <summary>
    /// The two flags are independent, so setting both plays the sound on entry and again on exit.
    /// </summary>
    public bool m_playOnEnter;
    public bool m_playOnExit;

    // =====================================================================================================================
    // inherit
    // =====================================================================================================================

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        if (m_audioAsset == null)
        {
            return;
        }
        if (m_playOnEnter)
        {
            string objectHierarchyName = string.Empty;

            for (Transform currentTransform = animator.transform; currentTransform != null; currentTransform = currentTransform.parent)
            {
                objectHierarchyName = currentTransform.gameObject.name + "/" + objectHierarchyName;
            }

            AudioManager audioManager = DIContainer.GetAudioManager();
            audioManager.PlayFromAsset(m_audioAsset.name);
        }
    }

    // --------------------------------------------------

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        if (m_audioAsset == null)
        {
            return;
        }
        if (m_playOnExit)
        {
            string objectHierarchyName = string.Empty;

            // Builds the path from the root down, with a trailing slash: an object "Hero" under
            // "Arena" gives "Arena/Hero/".
            for (Transform currentTransform = animator.transform; currentTransform != null; currentTransform = currentTransform.parent)
            {
                objectHierarchyName = currentTransform.gameObject.name + "/" + objectHierarchyName;
            }

            Debug.LogError("Playing AudioBehaviour: " + objectHierarchyName + " Asset " + m_audioAsset.name);
            AudioManager audioManager = DIContainer.GetAudioManager();
            // As on entry, only the asset's name is used and no object is passed.
            audioManager.PlayFromAsset(m_audioAsset.name);
        }
    }
}
