/*
 * A static cache of the palette asset loaded from Resources, plus parallel lists of each entry's
 * m_Index and m_ObjectName that ColorBinding uses for name lookup. The static constructor runs
 * Initialize on first use, and later calls rebuild the lists from the cached asset without loading
 * it again.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
public static class ColorReferencesAccessor
{
    public static readonly string m_ResourcesPath = "Assets/CPL_MantiCoreTools/Resources/";
    public static readonly string m_ReferenceListPath = "UI/ColorManager/ColorReferences";
    static string m_filePath;

    public static ColorReferences m_ColorReferences = null;
    /// <summary>
    /// Position i in m_Indexes and m_Names describes the same palette entry.
    /// </summary>
    public static List<int> m_Indexes = new List<int>();
    public static List<string> m_Names = new List<string>();

    static ColorReferencesAccessor()
    {
        Initialize();
    }
    
    public static bool Initialize()
    {
        // Cleared first so repeated calls do not duplicate entries.
        m_Indexes.Clear();
        m_Names.Clear();

        // The asset is loaded only while the cache is empty, so later calls reuse the same
        // instance.
        if (m_ColorReferences == null) {
            m_ColorReferences = Resources.Load(m_ReferenceListPath) as ColorReferences;
        }

        if (m_ColorReferences == null) {
            return false;
        }

        for (int i = 0; i < m_ColorReferences.m_ColorDatas.Count; i++) {
            ColorData data = m_ColorReferences.m_ColorDatas[i];

            m_Indexes.Add(data.m_Index);
            m_Names.Add(data.m_ObjectName);
        }

        return true;
    }
}
