/*
 * Scales this object, a list of child transforms and some texture tilings from one size value
 * taken from the Adjust parameter dictionary. Adjust doubles the value into a factor and writes it
 * into every non-ignored local-scale axis of this transform. Each child gets a factor derived
 * through its own GetFactor. Last, the factor is multiplied into the selected tiling axes of the
 * listed renderers.
 */
using System.Collections.Generic;
using UnityEngine;

public class VFXBalancedSizeHandler : BaseVFXHandler
{
    [SerializeField]
    [Space(5)]
    private bool m_ignoreX;

    [SerializeField]
    private bool m_ignoreZ;

    [SerializeField]
    private string m_parameterName = "Radius";

    [SerializeField]
    private bool m_ignoreY = true;

    [SerializeField]
    [Space(5)]
    private List<VFXTilingAdjustment> m_tilingAdjustments = new List<VFXTilingAdjustment>();

    [Space(5)]
    [SerializeField]
    private List<VFXBalancedSizeChild> m_targetChildren = new List<VFXBalancedSizeChild>();

    public override void Adjust(GameObject anchorObject, Dictionary<string, object> parameters)
    {
        object value = null;
        // The key is the lowercased parameter name, so with the default "Radius" the dictionary
        // must hold "radius"; if it is absent, nothing is changed.
        if (!parameters.TryGetValue(m_parameterName.ToLower(), out value))
        {
            return;
        }

        // The stored value must be a boxed float for this unboxing cast to succeed; a radius of
        // 1.5 gives a factor of 3, the diameter.
        float factor = (float)value * 2f;
        AdjustScale(transform, factor);

        if (m_targetChildren != null && m_targetChildren.Count > 0)
        {
            foreach (VFXBalancedSizeChild child in m_targetChildren)
            {
                if (child == null)
                {
                    continue;
                }

                AdjustScale(child.m_Child, child.GetFactor(factor));
            }
        }

        AdjustTextureTilings(factor);
    }

    private void AdjustScale(Transform target, float factor)
    {
        if (target == null)
        {
            return;
        }

        // Ignored axes keep their current local scale; with the defaults (only Y ignored) a factor
        // of 3 turns (1, 2, 1) into (3, 2, 3).
        Vector3 scale = target.localScale;
        scale.x = m_ignoreX ? scale.x : factor;
        scale.y = m_ignoreY ? scale.y : factor;
        scale.z = m_ignoreZ ? scale.z : factor;
        target.localScale = scale;
    }

    private void AdjustTextureTilings(float factor)
    {
        foreach (VFXTilingAdjustment tiling in m_tilingAdjustments)
        {
            if (tiling.m_Renderer == null)
            {
                continue;
            }

            // Reading Renderer.material gives this renderer its own material instance, so tiling
            // changes do not alter the shared material asset.
            Vector2 tilingValue = tiling.m_Renderer.material.mainTextureScale;
            // Tiling is replaced, not multiplied: an X factor of 2 with a factor of 3 gives an X
            // tiling of 6 whatever the previous value was.
            tilingValue.x = tiling.m_AdjustX ? tiling.m_XFactor * factor : tilingValue.x;
            tilingValue.y = tiling.m_AdjustY ? tiling.m_YFactor * factor : tilingValue.y;
            tiling.m_Renderer.material.mainTextureScale = tilingValue;
        }
    }
}
