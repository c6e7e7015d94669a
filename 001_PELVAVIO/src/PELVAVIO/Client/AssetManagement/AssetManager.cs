/*
 * Keeps one instantiated asset provider per lowercased name, builds that set in Awake from the
 * provider prefabs under Resources, and parents each instance to the manager. The coroutines then
 * load bundles in stages driven by the external asset setups table. The infrastructure bundle
 * yields the additional provider, whose bundle yields further providers that may merge into
 * existing ones, before the remaining bundles and WWW paths are handled. EditorAssetsLoader builds
 * that table from PlayerPrefs, adds entries for every registered provider under the current stage,
 * prunes stale ones and saves it back. Its load steps report success at once. HatchAssetLoadError
 * gathers failed asset names into one message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Chimera.AssetManagement;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

namespace PELVAVIO.Client.AssetManagement
{
    public class AssetManager : MonoBehaviour
    {
        /// <summary>
        /// Keys are always lowercased provider names, so lookups must lowercase too; Dictionary.Add
        /// throws on a duplicate key, so two providers whose names differ only in case cannot both
        /// register.
        /// </summary>
        private Dictionary<string, GenericAssetProvider> m_assetProviderDictionary = new Dictionary<string, GenericAssetProvider>();
        public bool GenerateResources;
        public ExternalAssetManagment m_ExternalAssetManagment;
        
        public void Awake()
        {
			// Makes Awake a no-op while providers are registered; after DestroyAssetProviders
			// clears the dictionary, a later Awake rebuilds it.
			if (m_assetProviderDictionary.Count > 0) return;
            GenericAssetProvider[] providers = Resources.LoadAll<GenericAssetProvider>("AssetProviders/");
            foreach (GenericAssetProvider provider in providers)
            {
                GenericAssetProvider assetProvider = Instantiate(provider);
                // Instantiate appends "(Clone)", so a prefab named "AssetProviderAudio" gives a
                // clone of that same name and the key "assetprovideraudio".
                assetProvider.name = assetProvider.name.Replace("(Clone)", string.Empty);
                m_assetProviderDictionary.Add(provider.name.ToLower(), assetProvider);
                assetProvider.transform.SetParent(transform);
                // GenerateResources comes from the inspector field and is handed to every provider
                // created here and in the staged loads below.
                assetProvider.Initialize(false, GenerateResources);
            }
            // Runs after all providers are registered, because the loader builds setup entries
            // from GetAllAssetProviders; the stage passed is the enum's default value.
            DIContainer.ExternalAssetLoader.InitAssetLoader(this, default(AssetLoadingStage), DIContainer.Logger);
        }
        
        public void DestroyAssetProviders()
        {
            foreach(GenericAssetProvider assetProvider in m_assetProviderDictionary.Values)
                DestroyImmediate(assetProvider.gameObject);
            m_assetProviderDictionary.Clear();
        }

        public List<GenericAssetProvider> GetAllAssetProviders()
        {
            // ToList copies the values, so callers can keep iterating this list while providers
            // are added during later loading stages.
            return m_assetProviderDictionary.Values.ToList<GenericAssetProvider>();
        }

		public IEnumerator InitializeInfrastructureAssetProviderAndLoadAssetBundle()
        {
            ExternalAssetSetup externalAssetSetup = null;
            // Takes the first key with the infrastructure prefix in dictionary enumeration order;
            // OnDemand entries are skipped, so an on-demand infrastructure bundle is never loaded
            // by this step.
            foreach(KeyValuePair<string, ExternalAssetSetup> setup in m_ExternalAssetManagment.ExternalAssetSetups)
            {
                if(setup.Key.StartsWith("assetproviderinfrastructure") && setup.Value.AssetLoadingStage != AssetLoadingStage.OnDemand)
                {
                    externalAssetSetup = setup.Value;
                    break;
                }
            }
            // With no matching setup, or a setup that is not a bundle, the coroutine ends without
            // loading or logging anything.
            if(externalAssetSetup != null && externalAssetSetup.ExternalAssetType == ExternalAssetType.Bundle)
            {
                GenericAssetProvider assetProvider;
                if(m_assetProviderDictionary.TryGetValue("assetproviderinfrastructure", out assetProvider))
                {
                   // Yielding the nested coroutine waits until the bundle has loaded, so GetObject
                   // below can find assets inside it.
                   yield return StartCoroutine(assetProvider.LoadAssetBundleIfNecessary(externalAssetSetup));

                   // The cast yields null both when the object is absent and when it is not a
                   // GameObject, and either case takes the error branch.
                   GameObject additionalAssetProvider = assetProvider.GetObject("AssetProviderAdditional") as GameObject;
                   if(additionalAssetProvider != null)
                    {
                        GenericAssetProvider ap = Instantiate(additionalAssetProvider).GetComponent<GenericAssetProvider>();
                        ap.name = ap.name.Replace("(Clone)", string.Empty);
                        // The key is the instance's lowercased name;
                        // InitializeInfrastructureAssetProviderContentAndLoadAssetBundle looks
                        // this provider up as "assetprovideradditional", so this step must finish
                        // first.
                        m_assetProviderDictionary.Add(ap.name.ToLower(), ap);
                        ap.transform.SetParent(transform);
                        ap.Initialize(false, GenerateResources);
                        // Reinitializing with AdditionalFirstPass lets the loader add setup
                        // entries for the provider just registered, tagged with that stage.
                        DIContainer.ExternalAssetLoader.InitAssetLoader(this, AssetLoadingStage.AdditionalFirstPass, DIContainer.Logger);
                    }
                    else
                    {
						DebugLog.Error(GetType(), "Infrastructure Asset Provider not found!");
                    }
                    
                }
                else
                {
					DebugLog.Error(GetType(), "Infrastructure Asset Provider not found!");
                }               
            }
        }

        /// <summary>
        /// Second staged step: loads the additional provider's bundle, then instantiates and
        /// registers every provider prefab found in it.
        /// </summary>
        public IEnumerator InitializeInfrastructureAssetProviderContentAndLoadAssetBundle()
        {
            ExternalAssetSetup externalAssetSetup = null;
            foreach(KeyValuePair<string, ExternalAssetSetup> setup in m_ExternalAssetManagment.ExternalAssetSetups)
            {
                if(setup.Key.StartsWith("assetprovideradditional") && setup.Value.AssetLoadingStage != AssetLoadingStage.OnDemand)
                {
                    externalAssetSetup = setup.Value;
                    break;
                }
            }
            if(externalAssetSetup != null && externalAssetSetup.ExternalAssetType == ExternalAssetType.Bundle)
            {
                GenericAssetProvider assetProvider;
                if(m_assetProviderDictionary.TryGetValue("assetprovideradditional", out assetProvider))
                {
                   yield return StartCoroutine(assetProvider.LoadAssetBundleIfNecessary(externalAssetSetup));

                   // Objects that are not GameObjects, or lack a GenericAssetProvider component,
                   // are logged as not found and skipped.
                   List<UnityEngine.Object> additionalAssetProviders = assetProvider.GetAllObjects();
                   foreach(UnityEngine.Object additionalAssetProviderObject in additionalAssetProviders)
                   {
                        GameObject additionalAssetProviderGameObject = additionalAssetProviderObject as GameObject;
                        if(additionalAssetProviderGameObject != null)
                        {
                            GenericAssetProvider additionalAssetProvider = additionalAssetProviderGameObject.GetComponent<GenericAssetProvider>();
                            if(additionalAssetProvider != null)
                            {
                                GenericAssetProvider ap = Instantiate(additionalAssetProvider);
                                ap.name = ap.name.Replace("(Clone)", string.Empty);
                                m_assetProviderDictionary.Add(ap.name.ToLower(), ap);
                                ap.transform.SetParent(transform);
                                ap.Initialize(false, GenerateResources);

                                // A provider naming a merge target is still registered under its
                                // own key; its content is also merged into the target, and a
                                // missing target is skipped without a log.
                                if(!string.IsNullOrEmpty(ap.m_AssetProviderToMergeWith))
                                {
                                    GenericAssetProvider providerToMergeWith = GetAssetProvider(ap.m_AssetProviderToMergeWith);
                                    if (providerToMergeWith == null) continue;
                                    DebugLog.Log(GetType(), $"{providerToMergeWith.name} merged with {ap}");                                    
                                    providerToMergeWith.MergeAssetProviders(ap);
                                }
                            }
                            else
                            {
								DebugLog.Error(GetType(), $"{additionalAssetProviderObject.name} not found!");
                            }
                        }
                        else
                        {
							DebugLog.Error(GetType(), $"{additionalAssetProviderObject.name} not found!");
                        }
                   }

                    // Runs once after every provider from the bundle is registered, so the loader
                    // sees all of them for the AdditionalSecondPass stage.
                    DIContainer.ExternalAssetLoader.InitAssetLoader(this, AssetLoadingStage.AdditionalSecondPass, DIContainer.Logger);
                }
                else
                {
					DebugLog.Error(GetType(), "Additional Assets Provider not found!");
                }               
            }
        }
        
        /// <summary>
        /// Loads every remaining non-on-demand bundle whose provider is registered, one after
        /// another; the filter leaves out the two keys handled by the staged methods above.
        /// </summary>
        public IEnumerator InitializeAssetProvidersAndLoadAssetBundles()
        {
            // Precondition: the setups table must already be assigned, normally by InitAssetLoader
            // during Awake; a null table ends the coroutine at once.
            if(m_ExternalAssetManagment.ExternalAssetSetups == null) yield break;
            
            
            ContentLoader loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
            float total = 0;
            float done = 0;

            // Counts filtered bundle entries that have a registered provider, including on-demand
            // entries that the loop below does not load; this runs only when a ContentLoader is
            // registered.
            if (loader != null)
            {
                foreach (KeyValuePair<string, ExternalAssetSetup> externalAssetSetup in m_ExternalAssetManagment.ExternalAssetSetups)
                {
                    if (externalAssetSetup.Value.ExternalAssetType != ExternalAssetType.Bundle
                        || externalAssetSetup.Key == "assetprovideradditional" || (externalAssetSetup.Key == "assetproviderinfrastructure" && externalAssetSetup.Value.AssetLoadingStage != AssetLoadingStage.OnDemand))
                        continue;

                    GenericAssetProvider assetProvider;
                    if (m_assetProviderDictionary.TryGetValue(externalAssetSetup.Key, out assetProvider))
                    {
                        total++;
                    }

                }
            }

            foreach(KeyValuePair<string, ExternalAssetSetup> externalAssetSetup in m_ExternalAssetManagment.ExternalAssetSetups)
            {
                if(externalAssetSetup.Value.ExternalAssetType != ExternalAssetType.Bundle 
                || externalAssetSetup.Key == "assetprovideradditional" || (externalAssetSetup.Key == "assetproviderinfrastructure" && externalAssetSetup.Value.AssetLoadingStage != AssetLoadingStage.OnDemand))
                continue;
                
                GenericAssetProvider assetProvider;
                if(m_assetProviderDictionary.TryGetValue(externalAssetSetup.Key, out assetProvider))
                {
                    
                    // OnDemand entries pass the key filter but are skipped here, so they load only
                    // through LoadAssetProviderOnDemandIntoCache.
                    if( externalAssetSetup.Value.AssetLoadingStage != AssetLoadingStage.OnDemand)
                    {
                        yield return StartCoroutine(assetProvider.LoadAssetBundleIfNecessary(externalAssetSetup.Value));
                        
                        // Merging happens only after this provider's bundle has loaded, so its
                        // content is available to the target; for a merge name "Base"
                        // GetAssetProvider looks up "base".
                        if(!string.IsNullOrEmpty(assetProvider.m_AssetProviderToMergeWith))
                        {
                            GenericAssetProvider providerToMergeWith = GetAssetProvider(assetProvider.m_AssetProviderToMergeWith);
                            // When the target is missing, continue moves to the next entry before
                            // done is incremented.
                            if (providerToMergeWith == null) continue;
                            DebugLog.Log(GetType(), $"{providerToMergeWith.name} merged with {assetProvider}");
                            providerToMergeWith.MergeAssetProviders(assetProvider);
                        }
                        
                        done++;   

                    } 
                }
            }
        }

        /// <summary>
        /// For each provider, every WWW asset name that has a setup entry gets its download path
        /// set from that entry, strictly one at a time.
        /// </summary>
        public IEnumerator InitializeWWWAssets()
        {
            if(m_ExternalAssetManagment.ExternalAssetSetups == null) yield break;

            ContentLoader loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
            float total = 0;
            float done = 0;

            // The provider list is captured once, so providers registered while this coroutine
            // yields are not visited.
            List<GenericAssetProvider> allAssetProviders = GetAllAssetProviders();
            if (loader != null)
            {
                foreach (GenericAssetProvider assetProvider in allAssetProviders)
                {
                    // The if below is the whole loop body; WWW names are looked up as given, not
                    // lowercased.
                    foreach(string wwwAsset in assetProvider.GetWWWAssets)
                    if(m_ExternalAssetManagment.ExternalAssetSetups.ContainsKey(wwwAsset))
                    {
                        total++;
                    } 
                }
            }
            
            foreach(GenericAssetProvider assetProvider in allAssetProviders)
            {
                foreach(string wwwAsset in assetProvider.GetWWWAssets)
                if(m_ExternalAssetManagment.ExternalAssetSetups.ContainsKey(wwwAsset))
                {
                    yield return StartCoroutine(assetProvider.SetWWWDownloadPaths(wwwAsset, m_ExternalAssetManagment.ExternalAssetSetups[wwwAsset]));
                } 
            } 
        }

        public List<GenericAssetProvider> GetAssetBundleUsingAssetProvidersByPriority()
        {
            return null;
        }
        
        /// <summary>
        /// Lowercases the name, so any casing matches; a null name throws at ToLower.
        /// </summary>
        public bool HasAssetProvider(string providerName)
        {
            return m_assetProviderDictionary.ContainsKey(providerName.ToLower());
        }

        /// <summary>
        /// Case-insensitive by lowercasing, the same as HasAssetProvider.
        /// </summary>
        public GenericAssetProvider GetAssetProvider(string providerName)
        {
            if(m_assetProviderDictionary.ContainsKey(providerName.ToLower()))
            {
                return m_assetProviderDictionary[providerName.ToLower()];
            }
            
            // When no provider matches, this returns null, so callers checking for null can
            // tell that the provider is missing.
            return null;
        }
        
        /// <summary>
        /// Returns immediately; the coroutine runs on this component and stops if its GameObject is
        /// deactivated or destroyed, and callback is invoked only after both load steps have
        /// finished.
        /// </summary>
        public void InvokeLoadAssetProviderOnDemand(string providerName, Action callback)
        {
            StartCoroutine(LoadAssetProviderOnDemand(providerName, callback));
        }
        
        public void InvokeLoadAssetProviderOnDemandFromWebOnly(string providerName, Action callback)
        {
            StartCoroutine(LoadAssetProviderOnDemandFromWebOnly(providerName, callback));
        }
        
        /// <summary>
        /// Only the external loader's on-demand step runs; the bundle is not loaded into the
        /// provider before the callback.
        /// </summary>
        private IEnumerator LoadAssetProviderOnDemandFromWebOnly(string providerName, Action callback)
        {
            yield return StartCoroutine(LoadAssetProviderOnDemandFromWeb(providerName));
            callback.Invoke();
        }

		public void InvokeLoadAssetProviderOnDemandFromCacheOnly(string providerName, Action callback)
		{
			StartCoroutine(LoadAssetProviderOnDemandFromCacheOnly(providerName, callback));
		}

		/// <summary>
		/// Loads the bundle from the existing setup entry without running the external loader's
		/// on-demand step first.
		/// </summary>
		private IEnumerator LoadAssetProviderOnDemandFromCacheOnly(string providerName, Action callback)
		{
			yield return StartCoroutine(LoadAssetProviderOnDemandIntoCache(providerName));
			callback.Invoke();
		}

        /// <summary>
        /// The external loader's on-demand step finishes before the bundle load, so the bundle load
        /// sees whatever setup that step leaves; a null callback throws after both steps.
        /// </summary>
        private IEnumerator LoadAssetProviderOnDemand(string providerName, Action callback)
        {
            yield return StartCoroutine(LoadAssetProviderOnDemandFromWeb(providerName));
            yield return StartCoroutine(LoadAssetProviderOnDemandIntoCache(providerName));
            callback.Invoke();
        }
        
        /// <summary>
        /// Precondition: m_ExternalAssetManagment and its setups table must be set, since both are
        /// enumerated for the log before any lookup.
        /// </summary>
        public IEnumerator LoadAssetProviderOnDemandIntoCache(string providerName)
        {
            string assetProviderLog = $"Provider Name: {providerName} Asset Providers before on demand load: ";
            foreach (KeyValuePair<string, GenericAssetProvider> genericAssetProvider in m_assetProviderDictionary)
            {
                assetProviderLog += genericAssetProvider.Key + "\n";
            }
            
            DebugLog.Log(GetType(), assetProviderLog);

            string assetSetupLog = $"Provider Name: {providerName} Asset Setups before on demand load: ";
            foreach (KeyValuePair<string, ExternalAssetSetup> externalSetup in m_ExternalAssetManagment.ExternalAssetSetups)
            {
                assetSetupLog += externalSetup.Key + "\n";
            }
            
            DebugLog.Log(GetType(), assetSetupLog);
            
            GenericAssetProvider assetProvider;
            ExternalAssetSetup externalAssetSetup;
            // Both the provider and a setup entry must exist under the lowercased name; if either
            // is missing, nothing is loaded and no error is logged.
            if (m_assetProviderDictionary.TryGetValue(providerName.ToLower(), out assetProvider) && m_ExternalAssetManagment.ExternalAssetSetups.TryGetValue(providerName.ToLower(), out externalAssetSetup))
            {
				DebugLog.Log(GetType(), "Found Asset Provider and External Setup!");
                yield return StartCoroutine(assetProvider.LoadAssetBundleIfNecessary(externalAssetSetup));
            }
        }

        public IEnumerator LoadAssetProviderOnDemandFromWeb(string providerName)
        {
            // The state passed back to the callback is ignored, so completion only means the
            // loader's coroutine has ended.
            yield return StartCoroutine(DIContainer.ExternalAssetLoader.LoadOnDemandAssetsProvider(providerName, this, (state) =>
            {

            }));
        }
    }

    /// <summary>
    /// Loader whose load steps report Success at once and finish in the same frame; its real work
    /// is maintaining the persisted setups table in InitAssetLoader.
    /// </summary>
    public class EditorAssetsLoader : IExternalAssetLoader
    {
        public IEnumerator LoadExternalInfrastructureAssets(AssetManager assetManager, Action<ExternalAssetLoadingState> callback)
        {
            // The null-conditional makes the callback optional.
            callback?.Invoke(ExternalAssetLoadingState.Success);
            yield break;
        }

        public IEnumerator LoadExternalAssetBundles(AssetManager assetManager, Action<ExternalAssetLoadingState> callback)
        {
            callback?.Invoke(ExternalAssetLoadingState.Success);
            yield break;
        }

        public IEnumerator LoadExternalAdditionalAssetsProvider(AssetManager assetManager, Action<ExternalAssetLoadingState> callback)
        {
            callback?.Invoke(ExternalAssetLoadingState.Success);
            yield break;
        }

        public IEnumerator LoadExternalAdditionalAssetsProviderContent(AssetManager assetManager, Action<ExternalAssetLoadingState> callback)
        {
            callback?.Invoke(ExternalAssetLoadingState.Success);
            yield break;
        }
        
        /// <summary>
        /// Reads the saved table or starts an empty one, adds or refreshes entries for each
        /// registered provider, prunes stale entries of this stage, then saves the table and
        /// returns this loader.
        /// </summary>
        public IExternalAssetLoader InitAssetLoader(AssetManager assetManager, AssetLoadingStage loadingStage,
            Chimera.Library.Components.Interfaces.ILogger logger)
        {
            if(PlayerPrefs.HasKey("ExternalAssetSetups"))
            {
                string serializedData = PlayerPrefs.GetString("ExternalAssetSetups");

                ExternalAssetManagment externalAssetManagement = DIContainer.GetPlayerPrefsSerializer().Deserialize<ExternalAssetManagment>(serializedData);

                // A null result from deserializing leaves the manager's current table in place
                // instead of replacing it.
                if(externalAssetManagement != null)
                {
                    assetManager.m_ExternalAssetManagment = externalAssetManagement;
                    if(assetManager.m_ExternalAssetManagment.ExternalAssetSetups == null)
                        assetManager.m_ExternalAssetManagment.ExternalAssetSetups = new Dictionary<string, ExternalAssetSetup>();
                }
            }
            else
            {
                assetManager.m_ExternalAssetManagment = new ExternalAssetManagment
                {
                    ExternalAssetSetups = new Dictionary<string, ExternalAssetSetup>()
                };
            }
            
            // Bundle and WWW entries are refreshed for every provider registered so far, so later
            // stages also refresh entries from earlier stages.
            foreach(GenericAssetProvider assetProvider in assetManager.GetAllAssetProviders())
            {
                SetupAssetBundleExternalInfo(assetManager, loadingStage, assetProvider);

                SetupWWWExternalInfo(assetManager, loadingStage, assetProvider);
            }

            // Keys are collected first because removing from a Dictionary while enumerating it
            // throws InvalidOperationException.
            List<string> keysToRemove = new List<string>();
            foreach(KeyValuePair<string, ExternalAssetSetup> assetSetupPair in assetManager.m_ExternalAssetManagment.ExternalAssetSetups)
            {
                // Removed only when the entry is not OnDemand, belongs to this stage, has no
                // registered provider and is not WWW; a Bundle entry tagged AdditionalFirstPass
                // without a provider is dropped on the AdditionalFirstPass call and kept on calls
                // for other stages.
                if(assetSetupPair.Value.AssetLoadingStage != AssetLoadingStage.OnDemand)
                {
                    if(assetSetupPair.Value.AssetLoadingStage == loadingStage)
                    {
                        if(!assetManager.HasAssetProvider(assetSetupPair.Key))
                        {
                            if(assetSetupPair.Value.ExternalAssetType != ExternalAssetType.WWW)
                                keysToRemove.Add(assetSetupPair.Key);
                        }
                    }  
                }
            }

            foreach(string keyToRemove in keysToRemove)
            {
                assetManager.m_ExternalAssetManagment.ExternalAssetSetups.Remove(keyToRemove);
            }


            foreach (KeyValuePair<string, ExternalAssetSetup> pair in assetManager.m_ExternalAssetManagment.ExternalAssetSetups)
            {
                DebugLog.Log(GetType(), pair.ToString());
            }
            
            // Saving the table lets the next run start from these entries, including their stages
            // and version numbers.
            string serializedDataToSet = DIContainer.GetPlayerPrefsSerializer().Serialize<ExternalAssetManagment>(assetManager.m_ExternalAssetManagment);
            PlayerPrefs.SetString("ExternalAssetSetups", serializedDataToSet);
            return this;
        }

        /// <summary>
        /// New entries take the current stage; existing entries keep their stage, and only path,
        /// id, type and a zero version are reset.
        /// </summary>
        private void SetupWWWExternalInfo(AssetManager assetManager, AssetLoadingStage loadingStage, GenericAssetProvider assetProvider)
        {
            foreach (string wwwItem in assetProvider.GetWWWAssets)
            {
                if (!assetManager.m_ExternalAssetManagment.ExternalAssetSetups.ContainsKey(wwwItem))
                {
                    assetManager.m_ExternalAssetManagment.ExternalAssetSetups.Add(wwwItem,
                        new ExternalAssetSetup
                        {
                            AssetDownloadPath = GetWWWDownloadPath(wwwItem),
                            AssetExternalReferenceId = wwwItem,
                            IncrementalVersionNumber = 0,
                            ExternalAssetType = ExternalAssetType.WWW,
                            AssetLoadingStage = loadingStage
                        });
                }
                else
                {
                    ExternalAssetSetup assetSetup = assetManager.m_ExternalAssetManagment.ExternalAssetSetups[wwwItem];
                    assetSetup.AssetDownloadPath = GetWWWDownloadPath(wwwItem);
                    assetSetup.AssetExternalReferenceId = wwwItem;
                    assetSetup.IncrementalVersionNumber = 0;
                    assetSetup.ExternalAssetType = ExternalAssetType.WWW;
                }
            }
        }

        private void SetupAssetBundleExternalInfo(AssetManager assetManager, AssetLoadingStage loadingStage, GenericAssetProvider assetProvider)
        {
            // Providers that do not need a bundle get no entry here.
            if(!assetProvider.m_NeedsAssetBundle) return;

            // Keyed by the lowercased provider name, matching the manager dictionary, so
            // HasAssetProvider finds the provider during pruning.
            if (!assetManager.m_ExternalAssetManagment.ExternalAssetSetups.ContainsKey(assetProvider.name.ToLower()))
            {
                assetManager.m_ExternalAssetManagment.ExternalAssetSetups.Add(assetProvider.name.ToLower(),
                    new ExternalAssetSetup
                    {
                        AssetDownloadPath = GetAssetBundlePath(assetProvider.name.ToLower()),
                        AssetExternalReferenceId = assetProvider.name.ToLower(),
                        IncrementalVersionNumber = assetProvider.m_EditorBundleVersion,
                        ExternalAssetType = ExternalAssetType.Bundle,
                        AssetLoadingStage = assetProvider.m_OnDemandLoad ? AssetLoadingStage.OnDemand : loadingStage
                    });
            }
            else
            {
                // An existing entry keeps its stage, so a change to m_OnDemandLoad does not move
                // an entry that is already saved.
                ExternalAssetSetup assetSetup = assetManager.m_ExternalAssetManagment.ExternalAssetSetups[assetProvider.name.ToLower()];
                assetSetup.AssetDownloadPath = GetAssetBundlePath(assetProvider.name.ToLower());
                assetSetup.AssetExternalReferenceId = assetProvider.name.ToLower();
                assetSetup.IncrementalVersionNumber = assetProvider.m_EditorBundleVersion;
                assetSetup.ExternalAssetType = ExternalAssetType.Bundle;
            }
        }

        /// <summary>
        /// "assetprovideraudio" maps to Application.dataPath followed by
        /// "/AssetManagement/AssetBundles/assetprovideraudio".
        /// </summary>
        public string GetAssetBundlePath(string assetProviderName)
        {
            return $"{Application.dataPath}/AssetManagement/AssetBundles/{assetProviderName}";
        }

        /// <summary>
        /// The item name gets a ".bytes" suffix under the WWWAssets folder, so "intro" maps to
        /// ".../WWWAssets/intro.bytes".
        /// </summary>
        public string GetWWWDownloadPath(string wwwItemName)
        {
            return $"{Application.dataPath}/AssetManagement/WWWAssets/{wwwItemName}.bytes";
        }


        /// <summary>
        /// Succeeds at once, so LoadAssetProviderOnDemandFromWeb returns without loading anything
        /// when this loader is in use.
        /// </summary>
        public IEnumerator LoadOnDemandAssetsProvider(string assetProviderId, AssetManager assetManager, Action<ExternalAssetLoadingState> callback)
        {
            callback?.Invoke(ExternalAssetLoadingState.Success);
            yield break;
        }
    }


    public class HatchAssetLoadError
    {
        public Rcs.Assets.ErrorCode m_ErrorCode;
        public string m_ErrorMessage = string.Empty;
        public List<string> m_AssetsFailed = new List<string>();

        /// <summary>
        /// With failed names "a" and "b" the result is "Assets failed to download: a b with error "
        /// followed by the code and the message; an empty list leaves only the prefix before " with
        /// error".
        /// </summary>
        public override string ToString()
        {
            string returnString = "Assets failed to download:";
            foreach (string assetName in m_AssetsFailed)
            {
                returnString += $" {assetName}";
            }

            returnString += $" with error {m_ErrorCode} and message: {m_ErrorMessage}";

            return returnString;
        }
    }
}
