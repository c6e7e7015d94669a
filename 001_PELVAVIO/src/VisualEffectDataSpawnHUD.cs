using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data container for visual effects which spawn an element into the combat HUD, placed on the
/// screen over the invoker or over each target.
/// </summary>
[Serializable]
public class VisualEffectDataSpawnHUD : VisualEffectDataBase
{
    /// <summary>
    /// HUD element to spawn.
    /// </summary>
    public GameObject m_HUDAsset;

    /// <summary>
    /// Who the element is placed over.
    /// </summary>
    public VisualEffectTarget m_SpawnTarget;

    /// <summary>
    /// Anchor of the target's AssetController the element is placed over.
    /// </summary>
    public AssetControllerAnchor m_TargetAnchor;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public VisualEffectDataSpawnHUD()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="visualData">Source object to copy from</param>
    public VisualEffectDataSpawnHUD(VisualEffectDataBase visualData) : base(visualData)
    {
    }

    /// <summary>
    /// Copies data from other source.
    /// </summary>
    /// <param name="visualData">Source object to copy from</param>
    protected override void CopyData(VisualEffectDataBase visualData)
    {
        // On a type mismatch only the base data is copied.
        base.CopyData(visualData);
        VisualEffectDataSpawnHUD hudData = visualData as VisualEffectDataSpawnHUD;
        if (hudData == null)
        {
            DIContainer.Logger.Log(GetType(), "Can't copy data!");
            return;
        }

        m_HUDAsset = hudData.m_HUDAsset;
        m_SpawnTarget = hudData.m_SpawnTarget;
        m_TargetAnchor = hudData.m_TargetAnchor;
    }

    /// <summary>
    /// Spawns the HUD element over each chosen target.
    /// </summary>
    /// <param name="data">Data to execute this visual effect</param>
    public override void Play(VisualEffectPlayData data)
    {
        // Validate data
        if (m_HUDAsset == null || MonoBehaviourRegistry.Instance == null)
        {
            return;
        }

        CombatUI combatUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
        if (combatUI == null)
        {
            return;
        }

        // Figure out which objects the element is placed over
        List<GameObject> targets = new List<GameObject>();
        if (m_SpawnTarget == VisualEffectTarget.Origin)
        {
            if (data.Invoker != null)
            {
                targets.Add(data.Invoker);
            }
        }
        else if (data.Targets != null)
        {
            foreach (GameObject target in data.Targets)
            {
                if (target != null)
                {
                    targets.Add(target);
                }
            }
        }

        foreach (GameObject target in targets)
        {
            // Save as local variable to safe its value during anonymous call
            Transform anchor = GetAnchor(target);
            ExecuteEffect(() => this.SpawnHUDElement(data, combatUI, anchor));
        }
    }

    private Transform GetAnchor(GameObject target)
    {
        if (m_TargetAnchor == AssetControllerAnchor.AnchorRoot)
        {
            return target.transform;
        }

        AssetController assetController = target.GetComponent<AssetController>();
        if (assetController == null)
        {
            assetController = target.GetComponentInChildren<AssetController>();
        }

        if (assetController == null)
        {
            assetController = target.GetComponentInParent<AssetController>();
        }

        Transform anchor = assetController != null ? assetController.GetAnchor(m_TargetAnchor) : null;
        return anchor != null ? anchor : target.transform;
    }

    private void SpawnHUDElement(VisualEffectPlayData data, CombatUI combatUI, Transform anchor)
    {
        // The target may have been destroyed while the effect was delayed.
        if (anchor == null || combatUI == null)
        {
            return;
        }

        GameObject element = UnityEngine.Object.Instantiate(m_HUDAsset) as GameObject;
        combatUI.AddDamagePopup(element, anchor);

        if (data.Callback != null)
        {
            data.Callback(element);
        }
    }
}
