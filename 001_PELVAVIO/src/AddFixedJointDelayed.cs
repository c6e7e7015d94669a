/*
 * Adds a FixedJoint linking this object to the chosen Rigidbody each time the component is
 * enabled, after a short delay, and destroys it on disable so enable cycles don't stack joints.
 */
using System.Collections;
using Chimera.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AddFixedJointDelayed : MonoBehaviour
{
    [SerializeField]
    private Rigidbody m_targetedRigidbody;

    private IEnumerator Init()
    {
        // In the editor the wait happens only when a UIRoot exists; otherwise the joint is added
        // in the same frame as OnEnable.
        if (Application.isEditor)
        {
            //wait until UIRoot is fully initialized (in editor)
            UIRoot uiRoot = FindObjectOfType<UIRoot>();
            if (uiRoot != null)
            {
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }
        FixedJoint joint = gameObject.AddComponent<FixedJoint>();
        joint.connectedBody = m_targetedRigidbody;
    }

    void OnDisable()
    {
        FixedJoint joint = gameObject.GetComponent<FixedJoint>();
        Destroy(joint);
    }

    void OnEnable()
    {
        StartCoroutine(Init());
    }
}
