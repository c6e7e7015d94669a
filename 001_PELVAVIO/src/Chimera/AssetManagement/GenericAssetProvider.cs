/*
 * Builds a table of asset entries from m_AssetInfos in Initialize, keyed by lowercased name, and
 * then serves assets on request. Each asset is loaded lazily from Resources under the Generated
 * folder or from an AssetBundle, taken from a direct reference, or taken from a download. The
 * bundle must first be fetched with the LoadAssetBundleIfNecessary coroutine, and download entries
 * must be filled by SetWWWDownloadPaths; until then those entries return null. GetObject and the
 * asynchronous loaders work on the same entries: each load stamps LastRequestTime and sets loaded
 * only when an asset was found, so a failed load is tried again on the next request. Some lookups
 * fall back to merged providers after this provider's own table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;
using PELVAVIO.Shared;
using Bellanor.AssetManagement;


namespace Chimera.AssetManagement
{
    public class GenericAssetProvider : MonoBehaviour
    {
        public bool m_NeedsAssetBundle;
        [SerializeField]
        public bool m_OnDemandLoad;
        /// <summary>
        /// Bundle fetched by LoadAssetBundleIfNecessary; while it is null, bundle-typed entries are
        /// never loaded and stay unloaded.
        /// </summary>
        AssetBundle m_bundle;
        public int m_EditorBundleVersion;
        [SerializeField]
        public string m_AssetProviderToMergeWith = string.Empty;
        public int m_MinTimeForAssetUnload = 60;



        /// <summary>
        /// Providers added by MergeAssetProviders; GetObject, HasObject and GetAllObjects consult
        /// them after this provider's own entries, in the order they were added.
        /// </summary>
        private List<GenericAssetProvider> m_mergedAssetProviders = new List<GenericAssetProvider>();

        /// <summary>
        /// Source list that Initialize turns into m_UsedAssets; GetAllObjects also walks it, so
        /// after Initialize(clear: true) GetAllObjects returns nothing from this provider's own
        /// entries.
        /// </summary>
        public List<EditorAssetInfo> m_AssetInfos = new List<EditorAssetInfo>();

        public string m_Variant;

        public int m_Priority;

        /// <summary>
        /// Set at the end of Initialize so later calls return early; UnloadBundle clears it so the
        /// next Initialize rebuilds the table.
        /// </summary>
        public bool m_Initialized;
        private bool m_initializing;

        public Action<string> ReportError = Debug.Log;

        /// <summary>
        /// Entries keyed by NameId lowercased; the lookups lowercase the requested name first, so
        /// "Hero" and "hero" share one entry.
        /// </summary>
        public readonly Dictionary<string, AssetLoadingInfo> m_UsedAssets = new Dictionary<string, AssetLoadingInfo>();

        /// <summary>
        /// Guards LoadAssetBundleIfNecessary: a second call while a download runs returns at once
        /// instead of waiting for the first.
        /// </summary>
        private bool m_loadingBundle;

        /// <summary>
        /// Bundle download progress from 0 to 1, updated each frame while the bundle loads and
        /// reset to 1 by Initialize.
        /// </summary>
        public float m_LoadingProgress = 1f;

        [HideInInspector]
        public bool m_generateResources = true;

        /// <summary>
        /// NameIds of FromWWW entries in their original case, rebuilt by each Initialize.
        /// </summary>
        private List<string> m_WWWAssets = new List<string>();

        /// <summary>
        /// Returns the assets that have to be loaded from a server. These do not get added to any bundles and are not stored locally.
        ///   Can be used for e.g. user generated content.
        /// </summary>

        public List<string> GetWWWAssets
        {
            get { return m_WWWAssets; }
        }

        /// <summary>
        /// Setup Load Paths from outside provider. Typically used for user generated content.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="externalAssetSetup"></param>
        /// <returns></returns>

        public IEnumerator SetWWWDownloadPaths(string key, ExternalAssetSetup externalAssetSetup)
        {
            // Only FromWWW entries whose key equals the lowercased key are fetched, and at most
            // one can match because keys are unique; the coroutine yields across frames while the
            // download runs.
            foreach (var info in m_UsedAssets)
            {
                var type = info.Value.AssetLoadingType;
                var usedKey = info.Key;

                if (type != LoadingType.FromWWW || usedKey != key.ToLower())
                    continue;

                // The path is taken from the setup on every call and replaces the one set by
                // Initialize; an empty result skips the download.
                info.Value.LoadPath = externalAssetSetup.GetFilePathWithPixedFileTripleSlashes();

                if (string.IsNullOrEmpty(info.Value.LoadPath))
                    continue;

                using (WWW download = new WWW(info.Value.LoadPath))
                {
                    yield return download;
                    // A download that is not done or that failed leaves loaded false, so the entry
                    // stays pending until the next call.
                    if (!download.isDone || !string.IsNullOrEmpty(download.error))
                        continue;

                    // The downloaded bytes and text are wrapped in a new UnityTextObject named
                    // after the caller's key, the same shape GetUnityTextObject returns.
                    UnityTextObject textObject = ScriptableObject.CreateInstance<UnityTextObject>();
                    textObject.Data = download.bytes;
                    textObject.Text = download.text;
                    textObject.name = key;
                    info.Value.Asset = textObject;
                    info.Value.loaded = true;

                }
            }

        }

        /// <summary>
        /// Merges another GenericAssetProvider with this instance.
        /// This makes it possible to merge e.g. one with shaders for Windows-DirectX11, OpenGL and OSX.
        /// Additionally overrides of assets could be applied using this process.
        /// </summary>
        /// <param name="otherAssetProvider"></param>
        /// <returns></returns>

        public GenericAssetProvider MergeAssetProviders(GenericAssetProvider otherAssetProvider)
        {
            // Adds the provider without checking for duplicates; returning this lets calls be
            // chained.
            m_mergedAssetProviders.Add(otherAssetProvider);
            return this;
        }

        /// <summary>
        /// Takes care of loading any AssetBundle if necessary.
        /// </summary>
        /// <param name="externalAssetSetup"> The external setup required to load the AssetBundle from somewhere (Cache, Server...)</param>
        /// <returns> Coroutine </returns>
        /// 

        public IEnumerator LoadAssetBundleIfNecessary(ExternalAssetSetup externalAssetSetup)
        {
            if (externalAssetSetup == null)
                yield break;

            if (m_loadingBundle)
                yield break;

            m_loadingBundle = true;

            // Nothing is fetched when the setup reports no file, and the bundle then stays as it
            // was.
            if (externalAssetSetup.FileExistsCheck())
            {
                // LoadFromCacheOrDownload uses IncrementalVersionNumber as the cache version, so
                // raising that number makes Unity download the bundle again instead of using the
                // cached copy.
                using (WWW www = WWW.LoadFromCacheOrDownload(externalAssetSetup.GetFilePathWithPixedFileTripleSlashes(), externalAssetSetup.IncrementalVersionNumber))
                {
                    while (!www.isDone)
                    {
                        m_LoadingProgress = www.progress;
                        yield return null;
                    }

                    // A failed download leaves m_bundle null and is logged with the WWW error;
                    // nothing here retries it.
                    m_bundle = www?.assetBundle;

                    if (m_bundle == null)
                    {
                        DIContainer.Logger.Error(externalAssetSetup.AssetDownloadPath + " could not be loaded " + www.error );
                    }
                }
            }

            // Cleared on every path past the guard so a later call can try again.
            m_loadingBundle = false;
        }

        /// <summary>
        /// Initializes the AssetProvider with given setup.
        /// Setting up the ressources usage for GamePlay assets in editor e.g. uses direct AssetReferences.
        /// </summary>
        public void Initialize(bool clear = false, bool generateResources = true)
        {
            // Runs once until UnloadBundle clears m_Initialized, so repeated calls do not pick up
            // changes to m_AssetInfos.
            if (m_Initialized)
                return;
            

            m_UsedAssets.Clear();
            m_generateResources = generateResources;
            m_WWWAssets.Clear(); //List of paths for assets to be downloaded.

            /* Iterate over all assets we are supposed to handle.
                * Use the optimal loading type of each asset.
                * Store information on how to load them in the m_UsedAssets dictionary.
               */
            foreach (var info in m_AssetInfos)
            {
                var key = info.NameId.ToLower();

                // NameIds that differ only in case collapse to one key; the first entry in
                // m_AssetInfos wins and later ones are skipped.
                if (m_UsedAssets.ContainsKey(key))
                {
                    continue;
                }

                switch (info.AssetLoadingType)
                {
                    // Resources entries start unloaded and keep Path, which gets the Generated/
                    // prefix when the asset is loaded.
                    case LoadingType.FromResources:
                        {
                            string path = info.Path;
                            m_UsedAssets.Add(key, new AssetLoadingInfo
                            {
                                AssetLoadingType = info.AssetLoadingType,
                                LastRequestTime = DateTime.MinValue,
                                loaded = false,
                                LoadPath = path,
                                MainAssetName = info.MainAssetName
                            });
                        }
                        break;
                    case LoadingType.FromMemory:
                        {
                            // A missing link is logged but the entry is still added, so it exists
                            // with a null asset; its first GetObject call returns null and marks
                            // it unloaded.
                            if (info.AssetLink == null)
                            {
                                DebugLog.Error("Failed no Asset Link set!");
                            }

                            // Memory entries are the only ones marked loaded up front, since the
                            // asset object is already referenced.
                            m_UsedAssets.Add(key, new AssetLoadingInfo
                            {
                                AssetLoadingType = info.AssetLoadingType,
                                LastRequestTime = DateTime.MinValue,
                                loaded = true,
                                Asset = info.AssetLink,
                                MainAssetName = info.MainAssetName
                            });
                        }
                        break;
                    case LoadingType.FromBundle:
                        {
                            string path = info.Path;
                            m_UsedAssets.Add(key, new AssetLoadingInfo
                            {
                                AssetLoadingType = info.AssetLoadingType,
                                LastRequestTime = DateTime.MinValue,
                                loaded = false,
                                MainAssetName = info.MainAssetName,
                                LoadPath = path,
                            });
                        }
                        break;
                    case LoadingType.FromWWW:
                        {
                            // Download entries are also listed in m_WWWAssets for callers that
                            // fetch them; they get an asset only through SetWWWDownloadPaths.
                            m_WWWAssets.Add(info.NameId);
                            string path = info.Path;
                            m_UsedAssets.Add(key, new AssetLoadingInfo
                            {
                                AssetLoadingType = info.AssetLoadingType,
                                LastRequestTime = DateTime.MinValue,
                                loaded = false,
                                MainAssetName = info.MainAssetName,
                                LoadPath = path,
                            });
                        }
                        break;
                }
            }

            // clear drops the source list after the table is built; the table itself is
            // unaffected.
            if (clear)
                m_AssetInfos.Clear();

            m_Initialized = true;
            m_LoadingProgress = 1f;
        }


        /// <summary>
        /// Returns a unity text object by nameId
        /// </summary>
        /// <param name="nameId">The id/path of the asset to get.</param>
        /// <returns>The resulting text object.</returns>
        public UnityTextObject GetUnityTextObject(string nameId)
        {
            // Goes through GetObject, so this may load the asset and fall back to merged
            // providers.
            var asset = GetObject(nameId);

            // A TextAsset is copied into a new UnityTextObject on each call; a stored
            // UnityTextObject is returned as is, and any other type yields null.
            var text = asset as TextAsset;
            if (text != null)
            {
                var tmpText = ScriptableObject.CreateInstance<UnityTextObject>();
                tmpText.Data = text.bytes;
                tmpText.Text = text.text;
                tmpText.name = text.name;
                return tmpText;
            }

            return asset as UnityTextObject;
        }

        /// <summary>
        /// Requests every own asset through GetObject, which loads each unloaded one synchronously,
        /// then appends each merged provider's list; an asset known to several providers can appear
        /// more than once.
        /// </summary>
        public List<UnityEngine.Object> GetAllObjects()
        {
            var retVal = new List<UnityEngine.Object>();

            foreach (var info in m_AssetInfos)
            {
                UnityEngine.Object obj = GetObject(info.NameId);

                // Unity's implicit bool conversion skips null and destroyed objects.
                if (obj)
                {
                    retVal.Add(obj);
                }
            }

            foreach (var mergedInstance in m_mergedAssetProviders)
            {
                retVal.AddRange(mergedInstance.GetAllObjects());
            }

            return retVal;
        }

        /// <summary>
        /// Looks only one level deep into merged providers and loads nothing.
        /// </summary>
        public bool HasObject(string nameId)
        {
            var key = nameId.ToLower();
            if (m_UsedAssets.ContainsKey(key))
            {
                return true;
            }

            foreach (var mergedInstance in m_mergedAssetProviders)
            {
                if (mergedInstance.m_UsedAssets.ContainsKey(key))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns an object by its name id, also looking through the merged providers.
        /// </summary>
        /// <param name="nameId">The ID path of the asset you want</param>
        /// <returns>The object, or null if it is unknown or could not be loaded</returns>
        public UnityEngine.Object GetObject(string nameId)
        {
            if (string.IsNullOrEmpty(nameId))
            {
                return null;
            }

            string key = nameId.ToLower();
            AssetLoadingInfo info;
            if (!m_UsedAssets.TryGetValue(key, out info))
            {
                // On a miss here, the first merged provider that knows the key handles the request
                // through its own GetObject, which can search its own merged providers in turn.
                foreach (var mergedInstance in m_mergedAssetProviders)
                {
                    if (mergedInstance.m_UsedAssets.TryGetValue(key, out info))
                    {
                        return mergedInstance.GetObject(key);
                    }
                }

                return null;
            }

            // A loaded entry whose asset is null is marked unloaded and returns null now, and the
            // next call loads it again.
            if (info.loaded)
            {
                info.LastRequestTime = DateTime.Now;

                if (info.Asset == null)
                {
                    info.loaded = false;
                }

                return info.Asset;
            }

            // FromMemory has no case here, so an unloaded memory entry keeps its null asset.
            switch (info.AssetLoadingType)
            {
                case LoadingType.FromResources:
                    info = HandleLoadFromResources(nameId, info, key);
                    break;
                case LoadingType.FromBundle:
                    info = HandleLoadFromBundle(nameId, info, key);
                    break;
                case LoadingType.FromWWW:
                    info = HandleLoadFromWWW(nameId, info, key);
                    break;
            }

            // loaded stays true only if a loader produced an asset, so a failed load is tried
            // again on the next request.
            info.LastRequestTime = DateTime.Now;
            info.loaded = true;

            if (info.Asset == null)
            {
                info.loaded = false;
            }

            return info.Asset;
        }

        /// <summary>
        /// The callback stores the result in request, and the loop yields one frame at a time until
        /// it arrives; when the result is available immediately, the loop ends without yielding.
        /// </summary>
        public IEnumerator GetObjectAsynch(string nameId, AssetProviderRequest request)
        {
            request.isDone = false;
            var _receiveObjectFromAsynchRequest = new Action<UnityEngine.Object>((o) => {
                request.isDone = true;
                request.asset = o;
            });
            GetObjectAsynch(nameId, _receiveObjectFromAsynchRequest);

            while (!request.isDone) yield return null;
        }
        /// <summary>
        /// Unlike GetObject, this searches only this provider's own table.
        /// </summary>
        public void GetObjectAsynch(string nameId, Action<UnityEngine.Object> callback)
        {
            string key = nameId.ToLower();
            AssetLoadingInfo info;
            if (!m_UsedAssets.TryGetValue(key, out info))
            {
                callback.Invoke(null);
                return;
            }

            if (info.loaded)
            {
                info.LastRequestTime = DateTime.Now;

                if (info.Asset == null)
                {
                    info.loaded = false;
                }

                callback.Invoke(info.Asset);
                return;
            }

            // Loads run as coroutines on this component, so the callback arrives in a later frame
            // and this GameObject must be active.
            switch (info.AssetLoadingType)
            {
                case LoadingType.FromResources:
                    StartCoroutine(HandleLoadFromResourcesAsynch(key, info, callback));
                    break;
                case LoadingType.FromBundle:
                    StartCoroutine(HandleLoadFromBundleAsynch(key, info, callback));
                    break;
                case LoadingType.FromWWW:
                    StartCoroutine(HandleLoadFromWWWAsynch(key, info, callback));
                    break;
            }
        }

        /// <summary>
        /// nameId keeps the caller's case for matching sub-asset names; assetName is the lowercase
        /// table key.
        /// </summary>
        AssetLoadingInfo HandleLoadFromResources(string nameId, AssetLoadingInfo info, string assetName)
        {
            // For a sub-asset, the entry under the same key is read back, every object at its
            // LoadPath under Generated is loaded, and the first one whose name matches nameId,
            // ignoring case, is kept.
            if (IsSubasset(info))
            {
                AssetLoadingInfo fullAssetInfo;

                if (m_UsedAssets.TryGetValue(assetName, out fullAssetInfo))
                {
                    var allAssets = Resources.LoadAll("Generated/" + fullAssetInfo.LoadPath);

                    foreach (var actualSubAsset in allAssets)
                    {
                        // This comparison ignores case against the caller's nameId, as the bundle
                        // path does.
                        if (!actualSubAsset.name.EqualsIgnoreCase(nameId))
                            continue;

                        info.Asset = actualSubAsset;
                        break;
                    }
                }
            }
            else
            {
                // Plain assets load from the Generated folder; Resources.Load returns null when
                // nothing is there, leaving the entry unloaded.
                info.Asset = Resources.Load("Generated/" + info.LoadPath);
            }

            return info;
        }

        /// <summary>
        /// assetName is the lowercased key here, so sub-asset names are compared against it
        /// ignoring case.
        /// </summary>
        IEnumerator HandleLoadFromResourcesAsynch(string assetName, AssetLoadingInfo info, Action<UnityEngine.Object> callback)
        {
            if (!IsSubasset(info))
            {
                ResourceRequest request = Resources.LoadAsync("Generated/" + info.LoadPath);
                yield return request;
                if (request.isDone)
                {
                    info.Asset = request.asset;
                }

                FinalizeAsynchRequest(assetName, info, callback);
                yield break;
            }

            // This asynchronous sub-asset path loads everything under Generated/ plus
            // MainAssetName synchronously, instead of LoadPath, and takes the first name match.
            var allAssets = Resources.LoadAll("Generated/" + info.MainAssetName);

            foreach (var subAsset in allAssets)
            {
                if (!subAsset.name.EqualsIgnoreCase(assetName))
                    continue;

                info.Asset = subAsset;
                break;
            }

            FinalizeAsynchRequest(assetName, info, callback);
        }

        /// <summary>
        /// Shared tail of the asynchronous loaders: the same bookkeeping as the end of GetObject,
        /// followed by the callback with the asset or null.
        /// </summary>
        void FinalizeAsynchRequest(string assetName, AssetLoadingInfo info, Action<UnityEngine.Object> callback)
        {
            info.LastRequestTime = DateTime.Now;
            info.loaded = true;

            if (info.Asset == null)
            {
                info.loaded = false;
            }

            callback.Invoke(info.Asset);
        }

        AssetLoadingInfo HandleLoadFromBundle(string nameId, AssetLoadingInfo info, string assetName)
        {
            // Returns info unchanged while no bundle is present.
            if (m_bundle == null)
            {
                return info;
            }

            if (IsSubasset(info))
            {
                AssetLoadingInfo fullAssetInfo;

                if (m_UsedAssets.TryGetValue(assetName, out fullAssetInfo))
                {
                    // LoadAssetWithSubAssets returns the main asset together with its sub-assets;
                    // the first one named like nameId, ignoring case, is kept.
                    UnityEngine.Object[] allAssets = m_bundle.LoadAssetWithSubAssets(fullAssetInfo.LoadPath);

                    foreach (UnityEngine.Object actualSubAsset in allAssets)
                    {
                        if (!actualSubAsset.name.EqualsIgnoreCase(nameId))
                            continue;

                        info.Asset = actualSubAsset;
                        break;
                    }
                }
            }
            else
            {
                info.Asset = m_bundle.LoadAsset(info.LoadPath);
            }

            return info;
        }

        IEnumerator HandleLoadFromBundleAsynch(string assetName, AssetLoadingInfo info, Action<UnityEngine.Object> callback)
        {
            // As in the synchronous path, the entry stays unloaded while there is no bundle.
            if (m_bundle == null)
            {
                FinalizeAsynchRequest(assetName, info, callback);
                yield break;
            }

            if (!IsSubasset(info))
            {
                AssetBundleRequest request = m_bundle.LoadAssetAsync(info.LoadPath);

                yield return request;

                if (request.isDone)
                {
                    info.Asset = request.asset;
                }

                FinalizeAsynchRequest(assetName, info, callback);
                yield break;
            }

            // For sub-assets, all objects at LoadPath load asynchronously; with no break in the
            // loop, the last object whose name matches the key is kept.
            var allAssets = m_bundle.LoadAssetWithSubAssetsAsync(info.LoadPath);

            yield return allAssets;

            if (allAssets.isDone)
            {
                foreach (UnityEngine.Object actualSubAsset in allAssets.allAssets)
                {
                    if (!actualSubAsset.name.EqualsIgnoreCase(assetName))
                        continue;

                    info.Asset = actualSubAsset;
                }
            }

            FinalizeAsynchRequest(assetName, info, callback);
        }

        /// <summary>
        /// Download entries get their asset only from SetWWWDownloadPaths, so this returns info as
        /// it is and GetObject reports null until that download succeeds.
        /// </summary>
        AssetLoadingInfo HandleLoadFromWWW(string nameId, AssetLoadingInfo info, string assetName)
        {
            return info;
        }

        IEnumerator HandleLoadFromWWWAsynch(string assetName, AssetLoadingInfo info, Action<UnityEngine.Object> callback)
        {
            // Waits one frame, then reports whatever SetWWWDownloadPaths has stored.
            yield return null;
            FinalizeAsynchRequest(assetName, info, callback);
        }

        /// <summary>
        /// A non-empty MainAssetName marks the entry as a sub-asset to be picked by name out of a
        /// larger asset.
        /// </summary>
        bool IsSubasset(AssetLoadingInfo info)
        {
            return !string.IsNullOrEmpty(info.MainAssetName);
        }

        /// <summary>
        /// Checks only this provider's table, lowercasing the name, and logs the size of the source
        /// list on every call.
        /// </summary>
        public bool ContainsAsset(string assetName)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                return false;
            }

            if (m_AssetInfos == null)
                DebugLog.Log(GetType(), "ContainsAsset: AssetInfos == null");
            else
           DebugLog.Log(GetType(), "ContainsAsset: AssetInfos count -> " + m_AssetInfos.Count);

            return m_UsedAssets.ContainsKey(assetName.ToLower());
        }

        /// <summary>
        /// Resets all assets that are not one of the LoadingType.FromMemory type.
        /// This is usually used when the editor takes control again and the game is supposed to continue working as
        ///   the AssetReferences also could have been deleted or moved by the editor.
        /// This method tells the system to reload the asset next time it is requested.
        /// </summary>
        public void RemoveAssetLinks()
        {
            foreach (var info in m_UsedAssets)
            {
                if (info.Value.AssetLoadingType == LoadingType.FromMemory ||
                    !info.Value.loaded)
                {
                    continue;
                }

                info.Value.loaded = false;
                info.Value.Asset = null;
            }
        }

        /// <summary>
        /// Unloads a bundle.
        /// </summary>
        /// <returns>Unloaded or not (if nothing actually got unloaded)</returns>
        public bool UnloadBundle(bool unloadAllLoadedObjects = false)
        {
            // Requires both a loaded bundle and a completed Initialize.
            if (m_bundle == null || !m_Initialized)
            {
                DebugLog.Log(GetType(), "UnloadBundle: Bundle is null or not initialized => nothing to unload!");
                return false;
            }
            DebugLog.Log(GetType(), "UnloadBundle: Bundle undloaded! set initialized to false.");
            // Clearing m_Initialized lets the next Initialize rebuild every entry, which drops all
            // loaded state.
            m_Initialized = false;
           
            // unloadAllLoadedObjects is passed straight to AssetBundle.Unload; with true, objects
            // already loaded from the bundle are destroyed as well.
            m_bundle.Unload(unloadAllLoadedObjects);
            return true;
        }

        public void UnloadAsset(string assetId)
        {
            AssetLoadingInfo info;

            // assetId is looked up as given, without lowering, so it only matches the keys built
            // by Initialize when passed in lowercase.
            if (!m_UsedAssets.TryGetValue(assetId, out info))
            {
                return;
            }

            info.Asset = null;
            info.loaded = false;
        }
    }
}
