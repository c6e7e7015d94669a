/*
 * Mutable bundle given to every Play call: invoker, targets, a callback for each spawned object or
 * null, movement target, per-object collision points and extra handler parameters. The main
 * constructor fills in defaults, while the copying constructor shares the same targets list and
 * dictionaries instead of duplicating them.
 */
using System.Collections.Generic;
using UnityEngine;

//============================================================================
public class VisualEffectPlayData
{
  public GameObject Invoker { get; set; }
  public List<GameObject> Targets { get; set; }
  public System.Action<GameObject> Callback { get; set; }
  public Vector3 MovementTarget { get; set; }
  public Dictionary<GameObject, Vector3> CollisionPoints { get; set; }
  public Dictionary<string, object> AdditionalParameters { get; set; }

  public VisualEffectPlayData(GameObject invoker, List<GameObject> targets, System.Action<GameObject> callback = null)
  {
    Invoker = invoker;
    Targets = targets;
    Callback = callback;
    AddonInit();
  }

  public VisualEffectPlayData(VisualEffectPlayData data)
  {
    Invoker = data.Invoker;
    Targets = data.Targets;
    Callback = data.Callback;
    AddonCopy(data);
  }

  //============================================================================
  /* Private Methods */
  private void AddonInit()
  {
    // Captured once, when the object is built; without an invoker the default is the origin.
    MovementTarget = Invoker != null ? Invoker.transform.position : Vector3.zero;
    CollisionPoints = new Dictionary<GameObject, Vector3>();
    AdditionalParameters = new Dictionary<string, object>();
  }

  //--------------------------------------------------------------------------
  private void AddonCopy(VisualEffectPlayData data)
  {
    MovementTarget = data.MovementTarget;
    // The same dictionary instances, so changes made through either object appear in both.
    CollisionPoints = data.CollisionPoints;
    AdditionalParameters = data.AdditionalParameters;
  }
}
