/*
 * Adjusts a visual effect on an anchor object using named parameter values.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IVFXHandler
{
    void Adjust(GameObject anchorObject, Dictionary<string, object> parameters);
}
