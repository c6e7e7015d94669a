/*
 * Loads externally hosted assets and asset bundles through an Rcs.Assets service and keeps the
 * asset manager's list of external setups in step with its asset providers. InitAssetLoader comes
 * first: it sets the logger, restores the setups saved in PlayerPrefs, adds or refreshes one entry
 * per provider bundle and WWW asset, prunes stale entries and saves the result. Each Load
 * coroutine then picks a subset of those setups and waits on the shared m_loading flag so only one
 * service Load runs at a time. It starts the load and waits until OnSuccess or OnError clears the
 * flag, then reports Success or Failed through its callback. OnSuccess writes download paths and
 * checksums back into the setups and saves them again.
 */
using System;
using Bellanor.AssetManagement;
using Chimera.AssetManagement;
using System.Collections.Generic;
using Rcs;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;
using System.Collections;

namespace PELVAVIO.Client.AssetManagement
{
    public class HatchAssetsLoader : IExternalAssetLoader
    {
        /// <summary>
        /// True while a service Load is outstanding. Each coroutine waits while it is set, then
        /// sets it itself, so loads from this instance run one after another; OnSuccess, OnError
        /// and the early exits for empty selections clear it.
        /// </summary>
        private bool m_loading;
        /// <summary>
        /// Reset to null before each Load and filled only by OnError, so a non-null value after the
        /// wait means the batch just requested failed.
        /// </summary>
        private HatchAssetLoadError m_hatchAssetLoadError;
        /// <summary>
        /// Assigned by InitAssetLoader and used by the error paths of the Load coroutines.
        /// </summary>
        private Chimera.Library.Components.Interfaces.ILogger m_Logger;

        public HatchAssetsLoader()
        {
        }

        /// <summary>
        /// Created lazily by InitAssetsServiceIfNeeded, which every Load coroutine calls first;
        /// OnSuccess also reads checksums from it.
        /// </summary>
        Rcs.Assets m_assets;

        /// <summary>
        /// Loads every setup that is not a bundle and not marked OnDemand, in practice the WWW
        /// entries that SetupWWWExternalInfo creates under ids such as "name.bytes".
        /// </summary>
        public System.Collections.IEnumerator LoadExternalInfrastructureAssets(AssetManager assetManager, Action<ExternalAssetLoadingState> callback)
        {
            InitAssetsServiceIfNeeded();  

            // There is no yield between this check and setting the flag, so a second coroutine
            // stepped on the same thread finds the flag already set and keeps waiting.
            while(m_loading)
            {
                yield return null;
            }
            m_loading = true;

            List<string> assetNamesToLoad = new List<string>();
            foreach (var setup in assetManager.m_ExternalAssetManagment.ExternalAssetSetups.Values)
            {
                if(setup.ExternalAssetType!=ExternalAssetType.Bundle && setup.AssetLoadingStage!=AssetLoadingStage.OnDemand)
                {
                    assetNamesToLoad.Add(setup.AssetExternalReferenceId);
                }
            }

            m_hatchAssetLoadError = null;

            // With nothing selected, the flag is released at once so other coroutines can proceed,
            // and success is reported without calling the service.
            if(assetNamesToLoad.Count==0)
            {
                m_loading = false;
                callback(ExternalAssetLoadingState.Success);
                yield break;
            }

            // The service reports through three handlers. The success and error handlers both end
            // the wait below, and the progress handler forwards to OnProgress.
            m_assets.Load(assetNamesToLoad, (Dictionary<string, string> assets) =>
            {
                OnSuccess("startup_loadinfrastructure", assets, assetManager);
            }, OnError, (Dictionary<string, string> downloaded, List<string> loading, double download, double nowDownloaded) =>
            {
                OnProgress("startup_loadinfrastructure", downloaded, loading, download, nowDownloaded);
            });
            
            // Resumes once OnSuccess or OnError has cleared the flag, checking it again on every
            // frame it is stepped.
            while (m_loading)
            {
                yield return null;
            }

            // The error is logged and Failed is reported; otherwise Success is reported.
            if(m_hatchAssetLoadError!=null)
            {
                m_Logger.Error(this.GetType(), m_hatchAssetLoadError.ToString());
                if(callback!=null)
                {
                    callback(ExternalAssetLoadingState.Failed);    
                }
            }
            else
            {
                if(callback!=null)
                {
                    callback(ExternalAssetLoadingState.Success);
                }
            }
        }

        /// <summary>
        /// Builds the service once, configured for the segment backend and bound to the shared
        /// service session; later calls reuse the same instance.
        /// </summary>
        private void InitAssetsServiceIfNeeded()
        {
            if (m_assets == null)
            {
                var conf = new Rcs.Assets.AssetsConfiguration(Rcs.Assets.SegmentBackend.SegmentBackendSupermoon);
                m_assets = new Rcs.Assets(DIContainerHatch.ServiceSession, conf);
            }                        
        }
        
        /// <summary>
        /// Loads the single bundle whose setup key starts with "assetproviderinfrastructure" and is
        /// not OnDemand. When several keys match, dictionary enumeration order decides which one is
        /// taken.
        /// </summary>
        public System.Collections.IEnumerator LoadExternalAdditionalAssetsProvider(AssetManager assetManager, Action<ExternalAssetLoadingState> callback)
        {
            InitAssetsServiceIfNeeded();            

            while (m_loading)
            {
                yield return null;
            }
            m_loading = true;

            ExternalAssetSetup assetProviderSetup = null;
            foreach (var setup in assetManager.m_ExternalAssetManagment.ExternalAssetSetups)
            {
                // Keys are lower-cased provider names from SetupAssetBundleExternalInfo, so the
                // prefix compares against lower-case text.
                if(!setup.Key.StartsWith("assetproviderinfrastructure") || setup.Value.AssetLoadingStage==AssetLoadingStage.OnDemand)
                {
                    continue;
                }
                assetProviderSetup = setup.Value;
                break;
            }
            // Without a matching bundle setup there is nothing to load.
            if(assetProviderSetup==null || assetProviderSetup.ExternalAssetType!=ExternalAssetType.Bundle)
            {                
                m_loading = false;
                callback(ExternalAssetLoadingState.Success);
                yield break;
            }

            // Only the chosen provider's bundle id, for example
            // "assetproviderinfrastructure.bundle", goes into this request.
            List<string> assetNamesToLoad = new List<string>{assetProviderSetup.AssetExternalReferenceId};

            if (assetNamesToLoad.Count == 0)
            {
                m_loading = false;
                callback(ExternalAssetLoadingState.Success);
                yield break;
            }

            m_hatchAssetLoadError = null;

            m_assets.Load(assetNamesToLoad, (Dictionary<string, string> assets) =>
            {
                OnSuccess("startup_loadassetprovider", assets, assetManager);
            }, OnError, (Dictionary<string, string> downloaded, List<string> loading, double download, double nowDownloaded) =>
            {
                OnProgress("startup_loadassetprovider", downloaded, loading, download, nowDownloaded);
            });
            
            while (m_loading)
            {
                yield return null;
            }

            if (m_hatchAssetLoadError != null)
            {
                m_Logger.Error(this.GetType(), m_hatchAssetLoadError.ToString());
                if(callback!=null)
                {
                    callback(ExternalAssetLoadingState.Failed);
                }
            }
            else
            {
                if(callback!=null)
                {
                    callback(ExternalAssetLoadingState.Success);
                }
            }
        }

        /// <summary>
        /// Same flow as LoadExternalAdditionalAssetsProvider, but it selects the first non-OnDemand
        /// bundle setup whose key starts with "assetprovideradditional".
        /// </summary>
        public System.Collections.IEnumerator LoadExternalAdditionalAssetsProviderContent(AssetManager assetManager, Action<ExternalAssetLoadingState> callback)
        {
            InitAssetsServiceIfNeeded();            

            while (m_loading)
            {
                yield return null;
            }
            m_loading = true;

            ExternalAssetSetup assetProviderSetup = null;
            foreach (var setup in assetManager.m_ExternalAssetManagment.ExternalAssetSetups)
            {
                if (!setup.Key.StartsWith("assetprovideradditional") || setup.Value.AssetLoadingStage == AssetLoadingStage.OnDemand)
                {
                    continue;
                }
                assetProviderSetup = setup.Value;
                break;
            }
            // As with the infrastructure provider, nothing to load when nothing matches.
            if (assetProviderSetup == null || assetProviderSetup.ExternalAssetType != ExternalAssetType.Bundle)
            {
                m_loading = false;
                callback(ExternalAssetLoadingState.Success);
                yield break;
            }

            List<string> assetNamesToLoad = new List<string> { assetProviderSetup.AssetExternalReferenceId };

            if (assetNamesToLoad.Count == 0)
            {
                m_loading = false;
                callback(ExternalAssetLoadingState.Success);
                yield break;
            }

            m_hatchAssetLoadError = null;

            m_assets.Load(assetNamesToLoad, (Dictionary<string, string> assets) =>
            {
                OnSuccess("startup_loadassetprovidercontent", assets, assetManager);
            }, OnError, (Dictionary<string, string> downloaded, List<string> loading, double download, double nowDownloaded) =>
            {
                OnProgress("startup_loadassetprovidercontent", downloaded, loading, download, nowDownloaded);
            });

            while (m_loading)
            {
                yield return null;
            }

            if (m_hatchAssetLoadError != null)
            {
                m_Logger.Error(this.GetType(), m_hatchAssetLoadError.ToString());
                if (callback != null)
                {
                    callback(ExternalAssetLoadingState.Failed);
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(ExternalAssetLoadingState.Success);
                }
            }
        }

        /// <summary>
        /// Loads the OnDemand bundles of one provider. The id is lower-cased to match the
        /// lower-case reference ids, and a failure is reported through the callback without being
        /// logged.
        /// </summary>
        public System.Collections.IEnumerator LoadOnDemandAssetsProvider(string assetProviderId, AssetManager assetManager, Action<ExternalAssetLoadingState> callback)
        {
            InitAssetsServiceIfNeeded();
            

            while (m_loading)
            {
                yield return null;
            }
            m_loading = true;

            List<string> assetNamesToLoad = new List<string>();
            foreach (var setup in assetManager.m_ExternalAssetManagment.ExternalAssetSetups.Values)
            {
                // This is a prefix match: an id of "Forest" selects "forest.bundle" and also any
                // other OnDemand bundle whose id starts with "forest".
                if (setup.ExternalAssetType == ExternalAssetType.Bundle && setup.AssetExternalReferenceId.StartsWith(assetProviderId.ToLower()) && setup.AssetLoadingStage == AssetLoadingStage.OnDemand)
                {
                    assetNamesToLoad.Add(setup.AssetExternalReferenceId);
                }
            }

            if (assetNamesToLoad.Count == 0)
            {
                m_loading = false;
                callback(ExternalAssetLoadingState.Success);
                yield break;
            }

            m_hatchAssetLoadError = null;

            m_assets.Load(assetNamesToLoad, (Dictionary<string, string> assets) =>
            {
                OnSuccess(string.Empty, assets, assetManager);
            }, OnError, (Dictionary<string, string> downloaded, List<string> loading, double download, double nowDownloaded) =>
            {
                OnProgress(string.Empty, downloaded, loading, download, nowDownloaded);
            });

            while (m_loading)
            {
                yield return null;
            }

            if (m_hatchAssetLoadError != null)
            {                
                if (callback != null)
                {
                    callback(ExternalAssetLoadingState.Failed);
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(ExternalAssetLoadingState.Success);
                }
            }
        }

        /// <summary>
        /// Loads every remaining non-OnDemand bundle. It excludes ids starting with
        /// "assetproviderinfrastructure" and the exact id "assetprovideradditional.bundle", which
        /// the two provider coroutines fetch separately.
        /// </summary>
        public System.Collections.IEnumerator LoadExternalAssetBundles(AssetManager assetManager, Action<ExternalAssetLoadingState> callback)
        {
            InitAssetsServiceIfNeeded();
            
            while (m_loading)
            {
                yield return null;
            }
            m_loading = true;

            List<string> assetNamesToLoad = new List<string>();
            foreach (var setup in assetManager.m_ExternalAssetManagment.ExternalAssetSetups.Values)
            {
                if (setup.ExternalAssetType == ExternalAssetType.Bundle && 
                    !setup.AssetExternalReferenceId.StartsWith("assetproviderinfrastructure")&&
                    setup.AssetExternalReferenceId != "assetprovideradditional.bundle" &&
                    setup.AssetLoadingStage != AssetLoadingStage.OnDemand)
                {
                    assetNamesToLoad.Add(setup.AssetExternalReferenceId);
                }
            }

            if (assetNamesToLoad.Count == 0)
            {
                m_loading = false;
                callback(ExternalAssetLoadingState.Success);
                yield break;
            }

            m_hatchAssetLoadError = null;

            m_assets.Load(assetNamesToLoad, (Dictionary<string, string> assets) =>
            {
                // Here the success tag is passed through the localization service's Tr, while the
                // progress handler gets the raw key.
                OnSuccess(DIContainer.GetLocaService().Tr("startup_loadassetbundles"), assets, assetManager);
            }, OnError, (Dictionary<string, string> downloaded, List<string> loading, double download, double nowDownloaded) =>
            {
                OnProgress("startup_loadassetbundles", downloaded, loading, download, nowDownloaded);
            });

            while (m_loading)
            {
                yield return null;
            }

            if (m_hatchAssetLoadError != null)
            {
                m_Logger.Error(this.GetType(), m_hatchAssetLoadError.ToString());
                if (callback != null)
                {
                    callback(ExternalAssetLoadingState.Failed);
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(ExternalAssetLoadingState.Success);
                }
            }
        }                

        /// <summary>
        /// Receives the progress reports of every Load along with the caller's tag; the body does
        /// nothing with them.
        /// </summary>
        private void OnProgress(string infoTag, Dictionary<string, string> downloaded, List<string> loading, double totalToDownload, double nowDownloaded)
        {
        }

        /// <summary>
        /// Records why a batch failed and then clears the flag, which releases the waiting
        /// coroutine. That coroutine sees the non-null error and reports Failed.
        /// </summary>
        private void OnError(List<string> assetList, List<string> assetsMissing, Rcs.Assets.ErrorCode status, string message)
        {
            // The missing-asset list is copied into a new list, so the stored error keeps its own
            // entries.
            m_hatchAssetLoadError = new HatchAssetLoadError
            {
                m_AssetsFailed = new List<string>(assetsMissing),
                m_ErrorCode = status,
                m_ErrorMessage = message
            };

            m_loading = false;
        }

        /// <summary>
        /// For each setup in the returned batch, stores the download path and bumps
        /// IncrementalVersionNumber when the service checksum differs from LastChecksum. For
        /// example, version 3 becomes 4 when the checksum changed and stays 3 when it did not. The
        /// whole setup list is then saved to PlayerPrefs so the next InitAssetLoader starts from
        /// these checksums.
        /// </summary>
        private void OnSuccess(string infoTag, Dictionary<string, string> assets, AssetManager assetManager)
        {
            foreach (ExternalAssetSetup assetSetup in assetManager.m_ExternalAssetManagment.ExternalAssetSetups.Values)
            {
                // The map is keyed by reference id. Setups outside this batch keep their previous
                // path, checksum and version.
                if(!assets.ContainsKey(assetSetup.AssetExternalReferenceId))
                {
                    continue;
                }

                assetSetup.AssetDownloadPath = assets[assetSetup.AssetExternalReferenceId];
                string newChecksum = m_assets.GetChecksum(assetSetup.AssetExternalReferenceId);
                if (assetSetup.LastChecksum != newChecksum)
                {
                    assetSetup.IncrementalVersionNumber++;
                }
                assetSetup.LastChecksum = newChecksum;
            }

            string jsonExternalAssetManagment = DIContainer.GetPlayerPrefsSerializer().Serialize(assetManager.m_ExternalAssetManagment);
            PlayerPrefs.SetString("ExternalAssetSetups", jsonExternalAssetManagment);

            // The flag is cleared only after the save, so the waiting coroutine reports success
            // once the updated state is stored.
            m_loading = false;
        }

#region INFRASTRUCTURE

        /// <summary>
        /// Must run before the Load coroutines: it sets the logger their error paths use and builds
        /// the setup dictionary they read. It returns this instance so the call can be chained.
        /// </summary>
        public IExternalAssetLoader InitAssetLoader(AssetManager assetManager, AssetLoadingStage loadingStage, Chimera.Library.Components.Interfaces.ILogger logger)
        {
            m_Logger = logger;

            //Loads previous setup from player prefs
            if (PlayerPrefs.HasKey("ExternalAssetSetups"))
            {
                string previousSetupJson = PlayerPrefs.GetString("ExternalAssetSetups");
                ExternalAssetManagment loandExternalAssetManagment = DIContainer.GetPlayerPrefsSerializer().Deserialize<ExternalAssetManagment>(previousSetupJson);
                // If deserialization yields null, whatever m_ExternalAssetManagment the asset
                // manager already held is kept.
                if (loandExternalAssetManagment != null)
                {
                    assetManager.m_ExternalAssetManagment = loandExternalAssetManagment;
                    if (assetManager.m_ExternalAssetManagment.ExternalAssetSetups == null)
                    {
                        assetManager.m_ExternalAssetManagment.ExternalAssetSetups = new Dictionary<string, ExternalAssetSetup>();
                    }
                }
            }
            else
            {
                // With no saved state, the setups start from an empty dictionary.
                assetManager.m_ExternalAssetManagment = new ExternalAssetManagment { ExternalAssetSetups = new Dictionary<string, ExternalAssetSetup>() };
            }

            //Create external references for asset providers
            foreach (GenericAssetProvider assetProvider in assetManager.GetAllAssetProviders())
            {
                // Each provider contributes at most one bundle entry keyed by its lower-cased name
                // and one WWW entry per name in GetWWWAssets.
                SetupAssetBundleExternalInfo(assetManager, loadingStage, assetProvider);
                SetupWWWExternalInfo(assetManager, loadingStage, assetProvider);
            }

            //Remove all external references that does not has asset provider            
            List<string> toRemove = new List<string>();
            foreach(var assetSetup in assetManager.m_ExternalAssetManagment.ExternalAssetSetups)
            {
                // Prunes entries of the current stage whose key no longer names an asset provider.
                // OnDemand entries, entries of other stages and WWW entries are kept; WWW entries
                // are keyed by asset name rather than provider name.
                if(assetSetup.Value.AssetLoadingStage!=AssetLoadingStage.OnDemand && assetSetup.Value.AssetLoadingStage==loadingStage &&
                    !assetManager.HasAssetProvider(assetSetup.Key) && assetSetup.Value.ExternalAssetType != ExternalAssetType.WWW)
                {
                    toRemove.Add(assetSetup.Key);
                }
            }

            // Removal happens in a second pass because changing a Dictionary while enumerating it
            // throws InvalidOperationException.
            foreach(string assetName in toRemove)
            {
                assetManager.m_ExternalAssetManagment.ExternalAssetSetups.Remove(assetName);
            }

            // The refreshed setups are saved under the same PlayerPrefs key that is read above.
            string jsonExternalAssetManagment = DIContainer.GetPlayerPrefsSerializer().Serialize(assetManager.m_ExternalAssetManagment);
            PlayerPrefs.SetString("ExternalAssetSetups", jsonExternalAssetManagment);

            return this;
        }

        /// <summary>
        /// For an asset named "intro", the entry key is "intro" and the reference id is
        /// "intro.bytes". An existing entry gets its id, type and version reset, but keeps its
        /// loading stage, checksum and download path.
        /// </summary>
        private void SetupWWWExternalInfo(AssetManager assetManager, AssetLoadingStage loadingStage, GenericAssetProvider assetProvider)
        {
            // Setup the extenral info to all assets that are not in built, and need to be downloaded externally
            foreach (string wwwExternalAssetName in assetProvider.GetWWWAssets)
            {
                if (!assetManager.m_ExternalAssetManagment.ExternalAssetSetups.ContainsKey(wwwExternalAssetName))
                {
                    // Create a new external asset setup
                    assetManager.m_ExternalAssetManagment.ExternalAssetSetups.Add(wwwExternalAssetName, new ExternalAssetSetup
                    {
                        AssetExternalReferenceId = wwwExternalAssetName + ".bytes",
                        IncrementalVersionNumber = 0,
                        ExternalAssetType = ExternalAssetType.WWW,
                        AssetLoadingStage = loadingStage
                    });
                }
                else
                {
                    // Force an update of the asset setup from the one located on the server
                    // This is needed to maintain in sync client with the server asset manager state
                    ExternalAssetSetup assetProviderExternalSetup = assetManager.m_ExternalAssetManagment.ExternalAssetSetups[wwwExternalAssetName];
                    assetProviderExternalSetup.AssetExternalReferenceId = wwwExternalAssetName + ".bytes";
                    // Every init resets WWW entries to version 0, so an increment made by
                    // OnSuccess lasts only until the next InitAssetLoader.
                    assetProviderExternalSetup.IncrementalVersionNumber = 0;
                    assetProviderExternalSetup.ExternalAssetType = ExternalAssetType.WWW;
                }
            }
        }

        /// <summary>
        /// Only providers with m_NeedsAssetBundle get an entry. A provider named "ForestProps" is
        /// keyed "forestprops" with id "forestprops.bundle". A new entry is OnDemand when
        /// m_OnDemandLoad is set and otherwise takes the given stage, while an existing entry keeps
        /// its stage, version and checksum.
        /// </summary>
        private void SetupAssetBundleExternalInfo(AssetManager assetManager, AssetLoadingStage loadingStage, GenericAssetProvider assetProvider)
        {
            if (assetProvider.m_NeedsAssetBundle)
            {
                if (!assetManager.m_ExternalAssetManagment.ExternalAssetSetups.ContainsKey(assetProvider.name.ToLower()))
                {
                    assetManager.m_ExternalAssetManagment.ExternalAssetSetups.Add(assetProvider.name.ToLower(), new ExternalAssetSetup
                    {
                        AssetExternalReferenceId = assetProvider.name.ToLower() + ".bundle",
                        ExternalAssetType = ExternalAssetType.Bundle,
                        AssetLoadingStage = assetProvider.m_OnDemandLoad ? AssetLoadingStage.OnDemand : loadingStage
                    });
                }
                else
                {
                    // Force update of the asset setup from the one located on the server
                    // This is needed to maintain in sync client with the server asset manager state
                    assetManager.m_ExternalAssetManagment.ExternalAssetSetups[assetProvider.name.ToLower()].AssetExternalReferenceId = assetProvider.name.ToLower() + ".bundle";
                    assetManager.m_ExternalAssetManagment.ExternalAssetSetups[assetProvider.name.ToLower()].ExternalAssetType = ExternalAssetType.Bundle;
                }
            }
        }
        
        /// <summary>
        /// Returns an empty string for any provider name; download locations are stored on each
        /// setup's AssetDownloadPath by OnSuccess.
        /// </summary>
        public string GetAssetBundlePath(string assetProviderName)
        {
            return string.Empty;
        }
#endregion
    }
}
