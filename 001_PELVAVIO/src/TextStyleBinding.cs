/*
 * Applies a style from the TextStyleReferences asset to the Text on the same object, and runs in
 * edit mode as well. Awake initializes the accessor for region 0 and then for the used region, so
 * the accessor's style index list describes the region whose styles will be applied.
 * UpdateTextStyle reads the chosen style from the used region and copies its font, style, sizes
 * and line spacing onto the Text, with best fit turned on.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[AddComponentMenu("Chimera/Text Style Binding")]
[DisallowMultipleComponent]
public class TextStyleBinding : MonoBehaviour
{
    Text m_targetText;
    TextStyleReferences m_textStyleReferences;

    [SerializeField]
    public int m_SelectedIndex = -1;

    /// <summary>
    /// Initializes with region 0, then with the region in use when it differs.
    /// </summary>
    void Awake()
    {
        m_targetText = GetComponent<Text>();
        if (m_targetText == null)
        {
            Debug.LogWarning(GetType() + " - Awake: There is no Text component attached!", gameObject);
        }
        else
        {
            // Region 0 comes first because GetUsedRegionIndex searches m_RegionIndexes, which
            // Initialize builds.
            if (TextStyleReferencesAccessor.Initialize(0))
            {
                int usedRegion = TextStyleReferencesAccessor.GetUsedRegionIndex();
                // Short-circuits so that region 0 is not initialized a second time.
                if (usedRegion == 0 || TextStyleReferencesAccessor.Initialize(usedRegion))
                {
                    UpdateTextStyle();
                }
            }
        }
    }

    public void UpdateTextStyle(int index = -1)
    {
        if (TextStyleReferencesAccessor.m_TextStyleReferences == null)
        {
            return;
        }
        m_textStyleReferences = TextStyleReferencesAccessor.m_TextStyleReferences;
        // This is a list position within m_TextStyleRegions, not a region m_Index.
        int regionIndex = TextStyleReferencesAccessor.GetUsedRegionIndex();

        if (m_targetText != null && m_textStyleReferences.m_TextStyleRegions[regionIndex].m_TextStyleDatas.Count > 0)
        {
            // With -1, the stored m_Index becomes a position: m_Indexes [5, 9] with
            // m_SelectedIndex 9 gives 1, and a value that is not found gives 0. An explicit index
            // is used directly as a position.
            if (index == -1)
            {
                index = TextStyleReferencesAccessor.m_Indexes.IndexOf(m_SelectedIndex);
                if (index < 0)
                {
                    index = 0;
                }
            }

            TextStyleData data = m_textStyleReferences.m_TextStyleRegions[regionIndex].m_TextStyleDatas[index];
            // An empty path keeps the font the Text already has.
            if(!string.IsNullOrEmpty(data.m_FontPath))
                m_targetText.font = TextStyleReferencesAccessor.LoadingFunc.Invoke(data.m_FontPath) as Font;
            m_targetText.fontStyle = data.m_FontStyle;

            // Setting the best-fit maximum to the font size means best fit can only shrink the
            // text, down to m_MinSize.
            m_targetText.resizeTextMaxSize = m_targetText.fontSize = data.m_FontSize;
            m_targetText.resizeTextMinSize = data.m_MinSize;
            m_targetText.lineSpacing = data.m_LineSpacing;
            m_targetText.resizeTextForBestFit = true;
        }
    }
}
