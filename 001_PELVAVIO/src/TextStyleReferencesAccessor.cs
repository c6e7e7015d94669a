/*
 * A static cache of the TextStyleReferences asset from Resources, with parallel lists of region
 * m_Index values and names, and of the style m_Index values and names for the one region passed to
 * Initialize. GetUsedRegionIndex and GetSelectedRegionIndex turn the asset's region m_Index fields
 * into list positions by searching m_RegionIndexes, so Initialize must run first. LoadingFunc
 * resolves a font path to an object; the static constructor swaps the default Resources loader for
 * one that asks an asset provider by file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

[ExecuteInEditMode]
public static class TextStyleReferencesAccessor
{
    public static readonly string m_ResourcesPath = "Assets/CPL_MantiCoreTools/Resources/";
    public static readonly string m_ReferenceListPath = "UI/TextStyleManager/TextStyleReferences";
    /// <summary>
    /// Built on the first Initialize call from the working directory and the two paths above, then
    /// reused.
    /// </summary>
    static string m_filePath;

    public static TextStyleReferences m_TextStyleReferences = null;
    public static List<int> m_Indexes = new List<int>();
    public static List<string> m_Names = new List<string>();

    public static List<int> m_RegionIndexes = new List<int>();
    public static List<string> m_RegionNames = new List<string>();
    /// <summary>
    /// The largest region m_Index seen so far; it is never reset, so it only grows across calls.
    /// </summary>
    public static int m_RegionMaxIndex;

    public static Func<string,Object> LoadingFunc = (s)=>{
        string tempStr = s.Substring(17); //假定 所有Font都存放在工程Resources文件夹
		tempStr = tempStr.Remove(tempStr.LastIndexOf('.'));  //去后缀
        return Resources.Load(tempStr);
    };

    static TextStyleReferencesAccessor()
    {
        // Field initializers run before the static constructor body, so this assignment is the
        // loader that stays in effect.
        LoadingFunc = TNTLoadingFunc;
    }

    private static Object TNTLoadingFunc(string assetPath){
        // For example, "Assets/Fonts/Title.ttf" is cut at the first dot to "Assets/Fonts/Title",
        // and its last segment "Title" becomes the asset name.
        string[] s = assetPath.Split('.')[0].Split('/');
        string assetName = s[s.Length - 1];
        return DIContainer.GetAssetProvider("AssetProviderFonts").GetObject(assetName);
    }
    
    /// <summary>
    /// In the editor, returns false and clears the cached asset when the asset file is missing on disk
    /// under the working directory.
    /// </summary>
    public static bool Initialize(int regionIndex = 0)
    {
        // Cleared on every call so the style lists reflect only the requested region.
        m_Indexes.Clear();
        m_Names.Clear();
        m_RegionIndexes.Clear();
        m_RegionNames.Clear();

        if (string.IsNullOrEmpty(m_filePath)) {
            m_filePath = Path.Combine(Directory.GetCurrentDirectory(), m_ResourcesPath + m_ReferenceListPath + ".asset");
        }
        // Outside the editor this disk check is skipped, and only Resources.Load decides.
        if (Application.isEditor && !File.Exists(m_filePath)) {
            m_TextStyleReferences = null;
            return false;
        }

        // The asset is loaded once; later calls reuse the cached instance.
        if (m_TextStyleReferences == null) {
            m_TextStyleReferences = Resources.Load(m_ReferenceListPath) as TextStyleReferences;
            if (m_TextStyleReferences == null) return false;
        }

        for (int i = 0; i < m_TextStyleReferences.m_TextStyleRegions.Count; i++)
        {
            TextStyleRegion region = m_TextStyleReferences.m_TextStyleRegions[i];

            m_RegionIndexes.Add(region.m_Index);
            m_RegionNames.Add(region.m_ObjectName);
            m_RegionMaxIndex = Mathf.Max(m_RegionMaxIndex, region.m_Index);
        }

        // regionIndex is a list position, not a region m_Index, and must be within
        // m_TextStyleRegions.
        for (int i = 0; i < m_TextStyleReferences.m_TextStyleRegions[regionIndex].m_TextStyleDatas.Count; i++)
        {
            TextStyleData data = m_TextStyleReferences.m_TextStyleRegions[regionIndex].m_TextStyleDatas[i];

            m_Indexes.Add(data.m_Index);
            m_Names.Add(data.m_ObjectName);
        }

        return true;
    }

    public static int GetUsedRegionIndex()
    {
        if (m_TextStyleReferences == null){
            return 0;
        }
        // For example, with region m_Index values [0, 2, 5], a used index of 5 gives position 2,
        // and 3 is not found and falls back to 0.
        int regionIndex = m_RegionIndexes.IndexOf(m_TextStyleReferences.m_UsedRegionIndex);
        if (regionIndex < 0) {
            regionIndex = 0;
        }
        return regionIndex;
    }

    public static int GetSelectedRegionIndex()
    {
        if (m_TextStyleReferences == null){
            return 0;
        }
        int regionIndex = m_RegionIndexes.IndexOf(m_TextStyleReferences.m_SelectedRegionIndex);
        if (regionIndex < 0) {
            regionIndex = 0;
        }
        return regionIndex;
    }

    /// <summary>
    /// Returns "Default" while no asset is loaded.
    /// </summary>
    public static string GetSelectedRegionName()
    {
        if (m_TextStyleReferences == null)
        {
            return "Default";
        }
        return m_RegionNames[GetSelectedRegionIndex()];
    }
}
