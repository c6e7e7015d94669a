/*
 * Effect step that instantiates a prefab from a named asset provider at the invoker or at every
 * target. Play checks the settings and play data, fetches the prefab, resolves one anchor
 * transform per spawn object with GetTargetTransforms and schedules InstantiateEffect for each
 * anchor through ExecuteEffect's delay. InstantiateEffect places, parents, rotates and scales the
 * instance, lets its BaseVFXHandler components adjust themselves and passes the instance to the
 * play data callback. Copying covers the asset names and all placement settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//==============================================================================
[Serializable]
public class VisualEffectDataSpawn : VisualEffectDataBase
{
  /// <summary>
  /// Play looks up the provider and prefab by the name fields only; the GUID fields are just
  /// copied.
  /// </summary>
  public string m_SpawnEffectAssetProviderGUID;
  public string m_SpawnEffectGUID;
  public string m_SpawnEffectAssetProvider;
  public string m_SpawnEffect;
  public VisualEffectTarget m_SpawnTarget;
  public AssetControllerAnchor m_TargetAnchor;
  public bool m_UseCollisionPoint;
  public bool m_UseMovementTarget;
  public bool m_ParentToTarget;
  public VisualEffectRotation m_EffectRotation;
  public Vector3 m_LocalRotation;
  public VisualEffectScale m_EffectScale;
  public Vector3 m_LocalScale;
  public Vector3 m_LocalOffset;

  //--------------------------------------------------------------------------
  public VisualEffectDataSpawn() : base(){
    // A zero default scale matters only in Custom scale mode, where a step left at its defaults
    // spawns at scale zero.
    m_LocalRotation = Vector3.zero;
    m_LocalScale = Vector3.zero;
    m_LocalOffset = Vector3.zero;
    m_SpawnEffectAssetProviderGUID = string.Empty;
    m_SpawnEffectGUID = string.Empty;
    m_SpawnEffectAssetProvider = string.Empty;
    m_SpawnEffect = string.Empty;
  }

  //--------------------------------------------------------------------------
  public VisualEffectDataSpawn(VisualEffectDataBase visualData) : base(visualData) {
  }

  //--------------------------------------------------------------------------
  override protected void CopyData(VisualEffectDataBase visualData) {
    base.CopyData(visualData);

    // From another effect type only the base fields are copied; a copy built through the copying
    // constructor then keeps null asset names, and Play returns early on them.
    if (!(visualData is VisualEffectDataSpawn)) {
      return;
    }

    VisualEffectDataSpawn visualSpawnData = visualData as VisualEffectDataSpawn;
    // Clone on a string returns the same instance, so this is a reference copy; a null source
    // field throws here.
    m_SpawnEffectAssetProviderGUID = visualSpawnData.m_SpawnEffectAssetProviderGUID.Clone() as string;
    m_SpawnEffectGUID = visualSpawnData.m_SpawnEffectGUID.Clone() as string;
    m_SpawnEffectAssetProvider = visualSpawnData.m_SpawnEffectAssetProvider.Clone() as string;
    m_SpawnEffect = visualSpawnData.m_SpawnEffect.Clone() as string;
    // Calls this class's AddonCopy; the base one has already run inside base.CopyData.
    AddonCopy(visualData);
  }

  //============================================================================
  /* Private Methods */
   //--------------------------------------------------------------------------
  private void AddonCopy(VisualEffectDataBase visualData) {
    if (!(visualData is VisualEffectDataSpawn)) {
      return;
    }

    VisualEffectDataSpawn visualSpawnData = visualData as VisualEffectDataSpawn;
    m_SpawnTarget = visualSpawnData.m_SpawnTarget;
    m_TargetAnchor = visualSpawnData.m_TargetAnchor;
    m_UseCollisionPoint = visualSpawnData.m_UseCollisionPoint;
    m_UseMovementTarget = visualSpawnData.m_UseMovementTarget;
    m_ParentToTarget = visualSpawnData.m_ParentToTarget;
    m_EffectRotation = visualSpawnData.m_EffectRotation;
    m_LocalRotation = visualSpawnData.m_LocalRotation;
    m_EffectScale = visualSpawnData.m_EffectScale;
    m_LocalScale = visualSpawnData.m_LocalScale;
    m_LocalOffset = visualSpawnData.m_LocalOffset;
  }

//--------------------------------------------------------------------------
  override public void Play(VisualEffectPlayData data) {
    // Nothing is spawned without both names, with Origin and no invoker, or with Target and no
    // targets; other target modes pass this check. The callback is not invoked on any of the early
    // returns.
    if (string.IsNullOrEmpty(m_SpawnEffect) || string.IsNullOrEmpty(m_SpawnEffectAssetProvider)
      || (m_SpawnTarget == VisualEffectTarget.Origin && data.Invoker == null)
      || (m_SpawnTarget == VisualEffectTarget.Target && (data.Targets == null || data.Targets.Count < 1))
      ) {
      return;
    }

    // The provider is found by name through DIContainer.
    Chimera.AssetManagement.GenericAssetProvider assetProvider = DIContainer.GetAssetProvider(m_SpawnEffectAssetProvider);
    if (assetProvider == null) {
      return;
    }

    GameObject effect = assetProvider.GetObject(m_SpawnEffect) as GameObject;
    if (effect == null) {
      return;
    }

    Dictionary<Transform, GameObject> targetTransforms = GetTargetTransforms(data.Invoker, data.Targets);

    // Iterates over a copy of the keys.
    List<Transform> anchorsKeys = new List<Transform>(targetTransforms.Keys);
    foreach (Transform anchor in anchorsKeys) {
      if (anchor == null) continue;

      // Per-iteration locals, so each lambda, which may run later from the delay coroutine, keeps
      // its own anchor and object.
      var localAnchor = anchor;
      var localAnchorObject = targetTransforms[localAnchor];
      // Each anchor gets its own ExecuteEffect call, and so its own delay coroutine.
      ExecuteEffect(() => InstantiateEffect(data, effect, localAnchor, localAnchorObject));
    }
  }

  //--------------------------------------------------------------------------
  protected Dictionary<Transform, GameObject> GetTargetTransforms(GameObject invoker, List<GameObject> targets) {
    // Keys are spawn transforms and values are the objects they belong to; a target mode other
    // than Origin or Target leaves it empty and nothing spawns.
    Dictionary<Transform, GameObject> targetTransforms = new Dictionary<Transform, GameObject>();

    if (m_SpawnTarget == VisualEffectTarget.Origin) {
      targetTransforms.Add(invoker.transform, invoker);

    } else if (m_SpawnTarget == VisualEffectTarget.Target) {
      for (int i = 0; i < targets.Count; ++i) {
        if (targets[i] == null) continue;
        // The same target listed twice makes Add throw, since its transform is already a key.
        targetTransforms.Add(targets[i].transform, targets[i]);
      }
    }

    // AnchorRoot keeps each object's own transform; any other anchor replaces it with the anchor
    // given by an AssetController on the object, its children or its parents, and failing that by
    // an ArenaProp found in the same order.
    if (m_TargetAnchor != AssetControllerAnchor.AnchorRoot) {
      List<Transform> targetTransformsKeys = new List<Transform>(targetTransforms.Keys);

      // Walking a key snapshot allows keys to be swapped in place; each swapped anchor still maps
      // to its original object, which InstantiateEffect needs for collision points.
      for (int i = targetTransformsKeys.Count-1; i >= 0; --i) {
        AssetController assetcontroller = targetTransforms[targetTransformsKeys[i]].GetComponent<AssetController>();
        if (assetcontroller == null) {
          assetcontroller = targetTransforms[targetTransformsKeys[i]].GetComponentInChildren<AssetController>();
        }

        if (assetcontroller == null) {
          assetcontroller = targetTransforms[targetTransformsKeys[i]].GetComponentInParent<AssetController>();
        }
        
        if (assetcontroller != null) {
          // A null anchor keeps the object's own transform; two objects resolving to the same
          // anchor make Add throw.
          Transform anchor = assetcontroller.GetAnchor(m_TargetAnchor);
          if (anchor != null) {
            GameObject target = targetTransforms[targetTransformsKeys[i]];
            targetTransforms.Remove(targetTransformsKeys[i]);
            targetTransforms.Add(anchor, target);
          }
          // An ArenaProp is checked only when the target has no AssetController.
          continue;
        }

        // Same three-step search as above.
        ArenaProp arenaProp = targetTransforms[targetTransformsKeys[i]].GetComponent<ArenaProp>();
        if (arenaProp == null) {
          arenaProp = targetTransforms[targetTransformsKeys[i]].GetComponentInChildren<ArenaProp>();
        }

        if (arenaProp == null) {
          arenaProp = targetTransforms[targetTransformsKeys[i]].GetComponentInParent<ArenaProp>();
        }
        
        if (arenaProp != null) {
          Transform anchor = arenaProp.GetAnchor(m_TargetAnchor);
          if (anchor != null) {
            GameObject target = targetTransforms[targetTransformsKeys[i]];
            targetTransforms.Remove(targetTransformsKeys[i]);
            targetTransforms.Add(anchor, target);
          }
        }
      }
    }

    return targetTransforms;
  }

  //--------------------------------------------------------------------------
  protected GameObject InstantiateEffect(VisualEffectPlayData data, GameObject prefab, Transform anchor, GameObject target) {
    // No anchor means no instance and no callback.
    if (anchor == null) return null;

    Vector3 overridePosition = anchor.position;
    // Priority: movement target, then the collision point recorded for this object, then the
    // anchor position.
    if (m_UseMovementTarget) {
      overridePosition = data.MovementTarget;

    } else if (m_UseCollisionPoint && data.CollisionPoints.ContainsKey(target)) {
      overridePosition = data.CollisionPoints[target];
    }

    // The offset is turned into the anchor's frame: (0,0,1) on an anchor yawed 90 degrees adds
    // (1,0,0). It also shifts movement targets and collision points.
    overridePosition += (anchor.rotation * m_LocalOffset);
    // Spawned unparented with identity rotation; rotation and scale are set below.
    GameObject effect = MonoBehaviour.Instantiate(prefab, overridePosition, Quaternion.identity) as GameObject;

    if (m_ParentToTarget) {
      // SetParent keeps the world pose by default; the position is written again to hold the
      // computed point.
      effect.transform.SetParent(anchor);
      effect.transform.position = overridePosition;
    }

    // All three modes write world rotation, so Custom applies m_LocalRotation as world Euler
    // angles.
    switch (m_EffectRotation) {
      case VisualEffectRotation.Custom:
        effect.transform.rotation = Quaternion.Euler(m_LocalRotation);
        break;
      case VisualEffectRotation.Target:
        effect.transform.rotation = anchor.rotation;
        break;
      default:
        effect.transform.rotation = prefab.transform.rotation;
        break;
    }
    
    // These write localScale, so with parenting the result also multiplies by the anchor's own
    // world scale.
    switch (m_EffectScale) {
      case VisualEffectScale.Custom:
        effect.transform.localScale = m_LocalScale;
        break;
      case VisualEffectScale.Target:
        effect.transform.localScale = anchor.localScale;
        break;
      default:
        effect.transform.localScale = prefab.transform.localScale;
        break;
    }

    // Handlers run before the callback, so the caller receives the adjusted instance.
    ApplyHandlerAdjustments(effect, target, data);

    if (data.Callback != null) {
      data.Callback(effect);
    }
    return effect;
  }

  //--------------------------------------------------------------------------
  protected void ApplyHandlerAdjustments(GameObject effect, GameObject anchorObject, VisualEffectPlayData data) {
    // Only components on the instance's root object are found, not on its children.
    BaseVFXHandler[] handlers = effect.GetComponents<BaseVFXHandler>();
    if (handlers == null || handlers.Length <= 0) {
      return;
    }

    // A copy, so the added keys never reach the shared play data; caller parameters named
    // "invoker" or "target" make Add throw.
    Dictionary<string, object> parameters = new Dictionary<string, object>(data.AdditionalParameters);
    parameters.Add("invoker", data.Invoker);
    // "target" is passed only when spawning on the invoker, and it is the first target; a Target
    // spawn already receives the target as its anchor object.
    if (anchorObject == data.Invoker && data.Targets != null && data.Targets.Count > 0) {
      parameters.Add("target", data.Targets[0]);
    }

    foreach (var handler in handlers) {
      handler.Adjust(anchorObject, parameters);
    }
  }
}
