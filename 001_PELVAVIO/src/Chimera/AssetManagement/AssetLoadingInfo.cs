using System;

namespace Chimera.AssetManagement
{
    /// <summary>
    /// How one asset of a GenericAssetProvider is loaded and whether it is: Asset is set once
    /// loaded is true; LastRequestTime tells when it was last asked for, for unloading unused
    /// assets.
    /// </summary>
    public class AssetLoadingInfo
    {
        public LoadingType AssetLoadingType;
        public string LoadPath;
        public string MainAssetName;
        public bool loaded;
        public UnityEngine.Object Asset;
        public DateTime LastRequestTime;
    }
}
