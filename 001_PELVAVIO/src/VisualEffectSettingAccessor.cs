/*
 * Loads the VisualEffectReferences asset from Resources and answers lookups by ident through
 * TryGetData. Init runs from the static constructor and again from TryGetData whenever
 * m_fullyInitialized is still false, so each failed lookup retries the load and logs again.
 * Lookups reach the loaded asset only after a successful Init.
 */
using UnityEngine;
using System.IO;

public static class VisualEffectSettingAccessor
{
    /// <summary>
    /// Used only for the on-disk check; Resources.Load takes m_ReferenceListPath relative to a
    /// Resources folder and without an extension.
    /// </summary>
    public static readonly string m_ResourcesPath = "Assets/CPL_BraleVelTools/Resources/";
    public static readonly string m_ReferenceListPath = "AssetManagement/VisualEffectManager/VisualEffectReferences";
    private static string m_filePath = null;

    private static VisualEffectReferences m_visualEffectReferences = null;
    private static bool m_fullyInitialized = false;

    //*************************************************************************

    static VisualEffectSettingAccessor()
    {
        VisualEffectSettingAccessor.Init();
    }

    private static void Init()
    {
        // The file check runs only in the Windows editor, against the process working directory. A
        // missing file aborts before Resources.Load is tried.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            m_filePath = Path.Combine(Directory.GetCurrentDirectory(), (m_ResourcesPath + m_ReferenceListPath + ".asset"));
            if (!File.Exists(m_filePath))
            {
                DebugLog.Error("VisualEffectReferencesAccessor", "File '" + m_filePath + "' doesn't exist!");
                m_visualEffectReferences = null;
                m_fullyInitialized = false;
                return;
            }
        }

        // The as cast yields null for an asset of another type, which is handled like a failed
        // load.
        m_visualEffectReferences = Resources.Load(m_ReferenceListPath) as VisualEffectReferences;
        if (m_visualEffectReferences == null)
        {
            DebugLog.Error("VisualEffectReferencesAccessor", "Visual effect references couldn't be loaded!");
            m_fullyInitialized = false;
            return;
        }

        m_fullyInitialized = true;
    }

    //*************************************************************************

    public static bool TryGetData(string ident, out VisualEffectReferenceData effectData)
    {
        if (!m_fullyInitialized)
        {
            VisualEffectSettingAccessor.Init();

            if (!m_fullyInitialized)
            {
                DebugLog.Error("VisualEffectReferencesAccessor", "Can't return vfxData setting because the accessor hasn't been fully initialized!");
                effectData = null;
                return false;
            }
        }

        return m_visualEffectReferences.TryGetData<VisualEffectReferenceData>(ident, out effectData);
    }
}
