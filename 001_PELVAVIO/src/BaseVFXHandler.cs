using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base implementation for a VFXHandler. Not used currently in a different context, but could be slightly handy when ever some 
///   static helper methods are required and the MonoBehaviour based approach is not considered sufficient.
/// Other Handlers are derived from this base class for all use cases.
/// </summary>

public abstract class BaseVFXHandler : MonoBehaviour, IVFXHandler
{
    /// <summary>
    /// This method gets called even for disabled objects. It is the responsibility of the handler implementation to avoid
    ///   unwanted effect emission even though the object is not the source of an effect.
    /// You can use the parameters sent along in the parameters dictionary to determine whether or not you shall do something.
    /// E.g. if the 'invoker' is null, you are on a standalone object (The player attack in Crossfire examples e.g. is handled this way).
    /// Once the effect has been disabled, the Adjust method gets the effect reactivated again.   
    /// </summary>
    /// <param name="anchorObject">Not used atm. But useful when the actual effect gets used through a parent/child mechanism.</param>
    public abstract void Adjust(GameObject anchorObject, Dictionary<string,object> parameters);
}
