/*
 * Contract for loading external assets in stages, mostly as Unity coroutines. InitAssetLoader
 * takes the asset manager, the loading stage and a logger, and returns a loader. Each Load method
 * returns an IEnumerator and reports its outcome through a callback that receives an
 * ExternalAssetLoadingState. The on-demand loader also takes an asset provider id.
 * GetAssetBundlePath is the only synchronous lookup, and it maps a provider name to a path string.
 */
using System.Collections;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Client.AssetManagement
{
    public enum ExternalAssetLoadingState
    {
        Running,
        Success,
        Failed
    }


    public interface IExternalAssetLoader
    {
        IExternalAssetLoader InitAssetLoader(AssetManager assetManager, AssetLoadingStage loadingStage, ILogger logger);

        IEnumerator LoadExternalInfrastructureAssets(AssetManager assetManager, System.Action<ExternalAssetLoadingState> callback);

        IEnumerator LoadExternalAssetBundles(AssetManager assetManager, System.Action<ExternalAssetLoadingState> callback);

        string GetAssetBundlePath(string assetProviderName);

        IEnumerator LoadExternalAdditionalAssetsProvider(AssetManager assetManager, System.Action<ExternalAssetLoadingState> callback);

        IEnumerator LoadExternalAdditionalAssetsProviderContent(AssetManager assetManager, System.Action<ExternalAssetLoadingState> callback);

        IEnumerator LoadOnDemandAssetsProvider(string assetProviderId, AssetManager assetManager, System.Action<ExternalAssetLoadingState> callback);
    }
}
