using System.Collections.Generic;
using UnityEngine;

public class AudioAssetManager : MonoBehaviour
{
    private Dictionary<string, AudioAsset> m_audioAssets = new Dictionary<string, AudioAsset>();

    /// <summary>
    /// Load the list of sound assets from AudioAssetReferences
    /// Create all the audioAsset instances
    /// </summary>
    /// <param name="reference"></param>
    public void Initialize(AudioAssetReferences reference)
    {
        for (int i = 0; i < reference.GetDataList().Count; i++)
        {
            // A fresh runtime instance is created for each config entry, so cycle state is never
            // shared between assets.
            AudioAsset ss = ScriptableObject.CreateInstance<AudioAsset>();
            ss.SetupData((AudioAssetData)reference.GetDataList()[i]);

            // The asset's own name is the key. A duplicate name makes Dictionary.Add throw and
            // stops the rest of the load.
            m_audioAssets.Add(ss.m_assetName, ss);
        }
    }

    /// <summary>
    /// Access an audioasset from dictionary
    /// </summary>
    /// <param name="assetName"></param>
    public AudioAsset GetAudioAsset(string assetName)
    {
        // Unknown names return null, so callers have to check for it.
        if (!m_audioAssets.ContainsKey(assetName))
        {
            return null;
        }

        return m_audioAssets[assetName];
    }
}
