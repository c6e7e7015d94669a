/*
 * Recolors the sibling ColorBinding by position: SwitchBinding(i) passes m_SelectedIndexes[i],
 * which is a ColorData m_Index, to UpdateColor, and ignores i when it is out of range.
 */
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(ColorBinding))]
public class ColorBindingSwitcher : MonoBehaviour
{
    public int[] m_SelectedIndexes;
    ColorBinding m_binding;

    void Awake()
    {
        m_binding = GetComponent<ColorBinding>();
    }

    public void SwitchBinding(int index)
    {
        if (m_binding == null || index < 0 || index >= m_SelectedIndexes.Length) {
            return;
        }

        m_binding.UpdateColor(m_SelectedIndexes[index]);
    }
}
