/*
 * Colors the Graphic on the same object from the shared palette that ColorReferencesAccessor
 * loads, and runs in edit mode as well. UpdateColor by name maps the name to its stored m_Index,
 * then UpdateColor by index finds the ColorData with that m_Index and copies its color.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[AddComponentMenu("Chimera/Color Binding")]
[DisallowMultipleComponent]
public class ColorBinding : MonoBehaviour
{
    /// <summary>
    /// Once this is set, Awake returns early and does not re-apply the color.
    /// </summary>
    Graphic m_targetGraphic;
    ColorReferences m_colorReferences;

    [HideInInspector]
    [SerializeField]
    public int m_SelectedIndex = -1;

    public virtual void Awake()
    {
        if (m_targetGraphic == null) {
            m_targetGraphic = GetComponent<Graphic>();
        } else {
            return;
        }
        if (m_targetGraphic == null)
            Debug.LogWarning(GetType() + " - Awake: There is no Text/Image/RawImage component attached!", gameObject);
        else {
            if (ColorReferencesAccessor.Initialize()) {
                UpdateColor(-1);
            }
        }
    }

    public virtual void UpdateColor(string str)
    {
        if (ColorReferencesAccessor.m_ColorReferences == null) {
            return;
        }
        // m_Names and m_Indexes are parallel lists, so the first matching name selects its index;
        // an unknown name changes nothing.
        for (int i = 0; i < ColorReferencesAccessor.m_Names.Count; i++) {
            if (str == ColorReferencesAccessor.m_Names[i]) {
                UpdateColor(ColorReferencesAccessor.m_Indexes[i]);
                return;
            }
        }
    }

    public virtual void UpdateColor(int index = -1)
    {
        if (ColorReferencesAccessor.m_ColorReferences == null) {
            return;
        }
        m_colorReferences = ColorReferencesAccessor.m_ColorReferences;

        if (m_targetGraphic != null && m_colorReferences.m_ColorDatas.Count > 0) {
            // For example, with index -1 and m_SelectedIndex -1, the index becomes 0 and the entry
            // whose m_Index is 0 is used.
            if (index == -1) {
                index = m_SelectedIndex;
                if (index < 0) {
                    index = 0;
                }
            }
            ColorData data = m_colorReferences.GetDataByIndex(index);
            // If no entry has that m_Index, the current color is left as it is.
            if (data == null){
                return;
            }
            m_targetGraphic.color = m_colorReferences.GetDataByIndex(index).m_Color;
        }
    }
}
