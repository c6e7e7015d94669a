/*
 * Forwards UpdateColor to a list of other ColorBindings, so one call recolors several graphics.
 * Its Awake replaces the base one, so the group never looks for a Graphic of its own, and it
 * removes nested groups from the list.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[DisallowMultipleComponent]
public class ColorBindingGroup : ColorBinding
{
    public List<ColorBinding> m_colorBindings;

    public override void Awake()
    {
        // NOTE: Remove any recursive color bind componentes
        for (int i = m_colorBindings.Count - 1; i >= 0; --i) {
            if (m_colorBindings[i] is ColorBindingGroup) {
                m_colorBindings.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Only the int overload is overridden, but the inherited string overload resolves the name and
    /// then calls this virtual method, so it forwards too.
    /// </summary>
    public override void UpdateColor(int index = -1)
    {
        if (m_colorBindings == null || m_colorBindings.Count < 1) {
            return;
        }
        for (int i = 0; i < m_colorBindings.Count; i++) {
            if (m_colorBindings[i] == null || m_colorBindings[i] == this) {
                continue;
            }
            m_colorBindings[i].UpdateColor(index);
        }
    }
}
