/*
 * Creates an effect step subclass from its type name by reflection, either with default settings
 * or as a copy of an existing step, logging and returning null when the class cannot be found or
 * created.
 */
using System;

//==============================================================================
public static class VisualEffectDataFactory
{
  //--------------------------------------------------------------------------
  public static VisualEffectDataBase CreateVisualEffectData(string typeName, VisualEffectDataBase original = null) {
    // "Spawn" becomes "VisualEffectDataSpawn"; Assembly.GetType with a bare name finds only a type
    // without a namespace in the base class's assembly.
    typeName = "VisualEffectData" + typeName;

    var assembly = typeof(VisualEffectDataBase).Assembly;
    var type = assembly.GetType(typeName);
    if (type == null) {
      UnityEngine.Debug.LogError("[VisualEffectDataFactory] Couldn't find type '" + typeName + "'");
      return null;
    }

    VisualEffectDataBase dataInstance = null;
    if (original == null) {
      dataInstance = Activator.CreateInstance(type) as VisualEffectDataBase;
    } else {
      // Activator needs a constructor that accepts the original's type, such as
      // VisualEffectDataSpawn's copying constructor; without one it throws instead of logging.
      dataInstance = Activator.CreateInstance(type, original) as VisualEffectDataBase;
    }

    // The cast yields null when the type found is not a VisualEffectDataBase.
    if (dataInstance == null) {
      UnityEngine.Debug.LogError("[VisualEffectDataFactory] Couldn't create instance of type '" + type + "'");
    }

    return dataInstance;
  }
}
