using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches a character between its static shadow meshes and its dynamic ones: whenever
/// _shadowType changes, the meshes of that type are switched on and the others off.
/// </summary>
public class ShadowManager : MonoBehaviour
{
    public enum ShadowType
    {
        StaticShadow,
        DynamicShadow
    }

    public ShadowType _shadowType = ShadowType.StaticShadow;

    public List<GameObject> _StaticShadowMesh = new List<GameObject>();

    public List<GameObject> _DynamicShadowMeshes = new List<GameObject>();

    private bool m_applied;
    private ShadowType m_appliedShadowType;

    protected void Start()
    {
        ApplyShadowType();
    }

    protected void Update()
    {
        if (!m_applied || m_appliedShadowType != _shadowType)
        {
            ApplyShadowType();
        }
    }

    private void ApplyShadowType()
    {
        foreach (GameObject mesh in _StaticShadowMesh)
        {
            if (mesh != null)
            {
                mesh.SetActive(_shadowType == ShadowType.StaticShadow);
            }
        }
        foreach (GameObject mesh in _DynamicShadowMeshes)
        {
            if (mesh != null)
            {
                mesh.SetActive(_shadowType == ShadowType.DynamicShadow);
            }
        }
        m_applied = true;
        m_appliedShadowType = _shadowType;
    }
}
