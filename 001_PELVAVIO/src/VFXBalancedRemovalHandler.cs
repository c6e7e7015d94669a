using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared;
using UnityEngine.Events;


/// <summary>
/// The balanced removal handler provides a mechanism to remove effects when a special balanced duration has passed.
///   It must be used with care, as triggering effects linked to VFXTrigger.Impact and used on none instant particle effects is only useful in special purpose cases.
/// </summary>
public class VFXBalancedRemovalHandler : BaseVFXHandler
{
    [SerializeField]
    string m_parameterName = "Duration";
    public override void Adjust (GameObject anchorObject , Dictionary<string,object> parameters)
    {
        object queryResult = null;
        
        // Looks up the lower-cased name. If no duration is present, the object is never removed by
        // this handler.
        if(!parameters.TryGetValue(m_parameterName.ToLower() , out queryResult))
        {
            return;
        }

        float duration = (float)queryResult;

        StartCoroutine(Removal(duration));
    }

    IEnumerator Removal(float delay)
    {
        // A duration of zero or less removes the object on the first step of the coroutine.
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        Animator anim = gameObject.GetComponent<Animator>();

        if (anim != null)
        {
            // With an Animator present, removal is handed to a "Remove" trigger and the object is
            // not destroyed here.
            anim.SetTrigger("Remove");
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
