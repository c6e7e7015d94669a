using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Infrastructure.Hatch;
using Bellanor.AssetManagement;
using Chimera.AssetManagement;
using Chimera.Library.Components.Interfaces;
using Chimera.Library.Components.Models;
using Chimera.UI;
using PELVAVIO.Client.AssetManagement;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    /// <summary>
    /// The start's own steps on the engine stand-in: the balancing loaded from the infrastructure
    /// asset provider, the texts of the start, the registry of scene components. The engine
    /// stand-in is one static engine, so these run in the "EngineHost" collection, never in
    /// parallel with other tests that drive it.
    /// </summary>
    [Collection("EngineHost")]
    public class StartTests
    {
        public StartTests()
        {
            EngineHost.Reset();
            // Persistent data goes to a fixed folder under the system temp path rather than a
            // device location.
            EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "PELVAVIO.Tests.Start");
        }

        [Fact]
        public void LoadBalancingFillsTheBalancingFromTheInfrastructureProvider()
        {
            // The same serializer writes the inner list and the outer container, matching what
            // LoadBalancing reads back.
            var serializer = DIContainerBalancing.GetBalancingDataSerializer();
            // Entries are keyed by the balancing type's full name; each value is the serialized
            // list of that type.
            var container = new SerializedBalancingDataContainer
            {
                Version = "0001",
                AllBalancingData = new Dictionary<string, byte[]>
                {
                    {
                        typeof(GlobalBalancingData).FullName,
                        serializer.SerializeToBytes(new List<GlobalBalancingData>
                        {
                            new GlobalBalancingData { NameId = "max_friends", Type = GlobalGamePlayValuesType.Integer, Value = "42" }
                        })
                    }
                }
            };

            // The provider as the engine ships it: an asset under Resources/AssetProviders that
            // AssetManager instantiates on Awake, holding the balancing container in memory.
            GenericAssetProvider provider = EngineHost.CreateAsset("AssetProviderInfrastructure").AddComponent<GenericAssetProvider>();
            // A FromMemory entry whose TextAsset carries the container's bytes, named as the
            // balancing asset the loader looks up.
            provider.m_AssetInfos.Add(new EditorAssetInfo
            {
                NameId = "SerializedTestBalancingData",
                AssetLoadingType = LoadingType.FromMemory,
                AssetLink = new TextAsset(serializer.SerializeToBytes(container))
            });
            // Registered under the Resources path from which AssetManager instantiates the
            // provider.
            EngineHost.AddResource("AssetProviders/AssetProviderInfrastructure", provider);

            var boot = new GameObject("ContentLoader");
            // The AssetManager is installed in DIContainer before the loading chain runs.
            DIContainer.SetAssetManager(boot.AddComponent<AssetManager>());
            LoadingChain loadingChain = boot.AddComponent<LoadingChain>();

            loadingChain.StartCoroutine(loadingChain.LoadBalancing());
            // Two frames give the coroutine time to get the asset and fill the providers.
            EngineHost.RunFrame(0.02f);
            EngineHost.RunFrame(0.02f);

            // The raw provider keeps the value as the string "42".
            Assert.Equal("42", DIContainerBalancing.GlobalBalancingDataProvider.GetBalancingData("max_friends").Value);
            int maxFriends;
            // The gameplay values provider parses it because its Type is Integer, giving 42.
            Assert.True(DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("max_friends", out maxFriends));
            Assert.Equal(42, maxFriends);
        }

        [Fact]
        public void AFailedTokenFetchShowsTheRetryPromptInsteadOfWaitingForever()
        {
            bool promptShown = false;
            Action<LogType, string> sink = EngineHost.LogSink;
            // Using |= keeps the flag true once the prompt's key has been logged, whatever
            // messages follow.
            EngineHost.LogSink = (type, message) => promptShown |= message.Contains("startup_hatch_token_failed");
            Rcs.RCSSDK.Initialize("com.cytavik", "TNT");
            // A session without client id and secret: each token fetch fails and leaves the token empty.
            DIContainerHatch.HatchTokenRetriever = new HatchTokenRetriever(new Rcs.Session(new Rcs.IdentitySessionParameters()), TimeSpan.FromMinutes(25), DIContainer.Logger);
            // A fresh LoadingBar is put into DIContainer for the chain to use during this step.
            DIContainer.LoadingBar = new GameObject("LoadingBar").AddComponent<LoadingBar>();
            LoadingChain loadingChain = new GameObject("ContentLoader").AddComponent<LoadingChain>();
            try
            {
                loadingChain.StartCoroutine(loadingChain.FetchHatchAccessToken());
                EngineHost.RunFrame(0.02f);
                EngineHost.RunFrame(0.02f);
            }
            finally
            {
                // The sink is restored before asserting, so a failure cannot leave the fake sink
                // in place for later tests.
                EngineHost.LogSink = sink;
            }

            Assert.True(promptShown);
        }

        [Fact]
        public void ATimeRequestThatNeverAnswersShowsTheRetryPrompt()
        {
            bool promptShown = false;
            Action<LogType, string> sink = EngineHost.LogSink;
            EngineHost.LogSink = (type, message) => promptShown |= message.Contains("startup_inittiming");
            ITimingService clock = DIContainer.TimingService;
            // Every call to this proxy answers as if trusted time never came; the real service is
            // kept in clock.
            DIContainer.TimingService = System.Reflection.DispatchProxy.Create<ITimingService, Offline>();
            DIContainer.LoadingBar = new GameObject("LoadingBar").AddComponent<LoadingBar>();
            LoadingChain loadingChain = new GameObject("ContentLoader").AddComponent<LoadingChain>();
            try
            {
                loadingChain.StartCoroutine(loadingChain.InitTimingService());
                // The prompt depends on elapsed real time, so frames are pumped in a wall-clock
                // loop. The loop ends once the prompt is seen or after 12 seconds.
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (!promptShown && watch.Elapsed < TimeSpan.FromSeconds(12))
                {
                    EngineHost.RunFrame(0.02f);
                    // The 50 ms sleep between 0.02 s frames lets real time pass.
                    System.Threading.Thread.Sleep(50);
                }
            }
            finally
            {
                EngineHost.LogSink = sink;
                DIContainer.TimingService = clock;
            }

            Assert.True(promptShown);
        }

        /// <summary>A clock whose trusted time never arrives, as when the device is offline.</summary>
        public class Offline : System.Reflection.DispatchProxy
        {
            protected override object Invoke(System.Reflection.MethodInfo targetMethod, object[] args)
            {
                // TryGetTrustedTime's first argument is its out DateTime; DispatchProxy copies
                // args back to the caller, so it receives the default value.
                if (targetMethod.Name == "TryGetTrustedTime")
                    args[0] = default(DateTime);
                // Bool-returning methods answer false; all others answer null.
                return targetMethod.ReturnType == typeof(bool) ? (object)false : null;
            }
        }

        [Fact]
        public void ALoginWhoseProfileFetchFailedShowsTheProfileErrorOnTheLoadingBar()
        {
            bool errorShown = false;
            Action<LogType, string> sink = EngineHost.LogSink;
            // EndsWith matches only a message ending in the profile error key.
            EngineHost.LogSink = (type, message) => errorShown |= message.EndsWith("startup_error_playerprofile");
            System.Reflection.FieldInfo layerField = typeof(DIContainerWeb).GetField("m_logicLayer", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            System.Reflection.FieldInfo configField = typeof(DIContainerBalancing).GetField("m_clientConfig", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            // Both private static fields are saved so the finally block can restore them.
            object previousLayer = layerField.GetValue(null), previousConfig = configField.GetValue(null);
            layerField.SetValue(null, System.Reflection.DispatchProxy.Create<ILogicLayer, ProfileFetchFailed>());
            // A default ClientConfigBalancingData is installed for the login step to read.
            configField.SetValue(null, new ClientConfigBalancingData());
            // The registry exists before ContentLoader is added to it below.
            new GameObject("MonoBehaviourRegistry").AddComponent<MonoBehaviourRegistry>();
            // The login asks the boot object's connection manager for the player's ids; kept inactive so its start does not run.
            var boot = new GameObject("ContentLoader");
            boot.SetActive(false);
            ContentLoader contentLoader = boot.AddComponent<ContentLoader>();
            contentLoader.m_HatchConnectionManager = boot.AddComponent<HatchConnectionManager>();
            // Registered so the login can find the ContentLoader and its connection manager
            // through the registry.
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(contentLoader);
            DIContainer.LoadingBar = new GameObject("LoadingBar").AddComponent<LoadingBar>();
            LoadingChain loadingChain = new GameObject("LoadingChain").AddComponent<LoadingChain>();
            try
            {
                loadingChain.StartCoroutine(loadingChain.FetchPlayerProfile());
                // Five frames let the login callback run and the error reach the loading bar.
                for (int frame = 0; frame < 5; frame++)
                {
                    EngineHost.RunFrame(0.02f);
                }
            }
            finally
            {
                EngineHost.LogSink = sink;
                layerField.SetValue(null, previousLayer);
                configField.SetValue(null, previousConfig);
            }

            Assert.True(errorShown);
        }

        /// <summary>A logic layer whose login succeeds but whose player profile fetch failed on the server.</summary>
        public class ProfileFetchFailed : System.Reflection.DispatchProxy
        {
            protected override object Invoke(System.Reflection.MethodInfo targetMethod, object[] args)
            {
                // Only Login answers, through its callback at index 6, and at once: the login
                // succeeds but the profile fetch reports TryAgain. Every other method returns
                // null.
                if (targetMethod.Name == "Login")
                    ((Action<ILoginResult>)args[6])(new LoginResult { Success = true, FetchPlayerSharedData = new FetchPlayerSharedDataObject { ServerError = SharedDataBaseObject.NetworkError.TryAgain } });
                return null;
            }
        }

        [Fact]
        public void ASingleLevelLoadWithoutAnAudioManagerStillLoadsTheLevel()
        {
            bool finished = false;
            string built = null;
            Action<LogType, string> sink = EngineHost.LogSink;
            Action<UnityEngine.SceneManagement.Scene> builder = EngineHost.SceneBuilder;
            // The log line is the sign that the load ran to its end.
            EngineHost.LogSink = (type, message) => finished |= message.Contains("Load Level finished: Island");
            // SceneBuilder is called with the loaded scene, so its name shows which level was
            // built.
            EngineHost.SceneBuilder = scene => built = scene.name;
            new GameObject("MonoBehaviourRegistry").AddComponent<MonoBehaviourRegistry>();
            var boot = new GameObject("ContentLoader");
            // DontDestroyOnLoad keeps the boot object and its coroutine alive across the level
            // load.
            UnityEngine.Object.DontDestroyOnLoad(boot);
            LoadingChain loadingChain = boot.AddComponent<LoadingChain>();
            try
            {
                loadingChain.StartCoroutine(loadingChain.LoadLevelCoroutine("Island"));
                EngineHost.RunFrame(0.02f);
                EngineHost.RunFrame(0.02f);
            }
            finally
            {
                EngineHost.LogSink = sink;
                EngineHost.SceneBuilder = builder;
            }

            Assert.True(finished);
            Assert.Equal("Island", built);
        }

        [Fact]
        public void AMissingTextAnswersWithItsKeyOrTheDefaultText()
        {
            var locaAsset = ScriptableObject.CreateInstance<UnityTextObject>();
            // The language asset holds one start text and one shop text, written with the loca
            // serializer.
            locaAsset.Data = DIContainer.GetLocaSerializer().SerializeToBytes(new SerializedLocalizedTextsSharedDataObject
            {
                LanguageId = "en",
                Texts = new Dictionary<string, string>
                {
                    { "startup_waitprompt", "Please wait..." },
                    { "shop_title", "Shop" }
                }
            });
            var loca = new TNTLocaService(new ProtobufSerializedLocaLoaderImpl().Init(DIContainer.GetLocaSerializer()), new LocaHelper());

            // The "startup_" prefix limits this default load to keys starting with it.
            loca.InitDefaultLoca(new List<UnityTextObject> { locaAsset }, "en", "startup_");

            Assert.Equal("Please wait...", loca.Tr("startup_waitprompt"));
            // A key with no text answers with the key itself.
            Assert.Equal("startup_notsupported_device", loca.Tr("startup_notsupported_device"));
            // With a default given, the missing key answers with that default instead.
            Assert.Equal("Not supported", loca.Tr("startup_notsupported_device", "Not supported"));
            // Only the start's texts are loaded before the whole language.
            Assert.Equal("shop_title", loca.Tr("shop_title"));
        }

        [Fact]
        public void AnAsynchRequestForABundleAssetBeforeAnyBundleIsLoadedEndsWithNothing()
        {
            GenericAssetProvider provider = new GameObject("AssetProviderCombat").AddComponent<GenericAssetProvider>();
            // A FromBundle entry; no asset bundle has been loaded in this test.
            provider.m_AssetInfos.Add(new EditorAssetInfo { NameId = "TextureRenderer_Chest", AssetLoadingType = LoadingType.FromBundle, Path = "TextureRenderer_Chest" });
            provider.Initialize();
            var request = new AssetProviderRequest();

            // Asks for the bundle asset through the provider's coroutine, then pumps two frames.
            provider.StartCoroutine(provider.GetObjectAsynch("TextureRenderer_Chest", request));
            EngineHost.RunFrame(0.02f);
            EngineHost.RunFrame(0.02f);

            // The request is marked done, so a caller waiting on isDone stops waiting, but it
            // holds no asset.
            Assert.True(request.isDone);
            Assert.Null(request.asset);
        }

        [Fact]
        public void AnInitializedProviderStillListsItsAssets()
        {
            GenericAssetProvider provider = new GameObject("AssetProviderItems").AddComponent<GenericAssetProvider>();
            // An empty TextAsset is enough; only its identity is checked.
            var loot = new TextAsset(new byte[0]);
            provider.m_AssetInfos.Add(new EditorAssetInfo { NameId = "Loot", AssetLoadingType = LoadingType.FromMemory, AssetLink = loot });
            provider.Initialize();

            // After Initialize, GetAllObjects lists exactly the one FromMemory asset, the same
            // instance.
            Assert.Same(loot, Assert.Single(provider.GetAllObjects()));
        }

        [Fact]
        public void AnOverlayMovedOnToAScreenWithoutSlotStillGoesBackToItsEarlierPlace()
        {
            var root = new GameObject("UIRoot");
            var overlay = new GameObject("Overlay").AddComponent<UIOverlayPreviousStateHookedTransparent>();
            overlay.transform.SetParent(root.transform);
            UIChild shop = new GameObject("Shop").AddComponent<UIChild>();
            // Only the shop has an overlay slot; the popup has none.
            shop.m_overlaySlot = new GameObject("OverlaySlot").transform;
            UIChild popup = new GameObject("Popup").AddComponent<UIChild>();

            overlay.SetDepthTo(shop);
            overlay.SetDepthTo(popup);
            // After the moves to the shop and then the popup, returning to the previous state must
            // bring the overlay back under UIRoot.
            overlay.SetDepthToPrevious();

            Assert.Same(root.transform, overlay.transform.parent);
        }

        [Fact]
        public void AGlobalRotationTurnsATiltedObjectAboutTheWorldAxis()
        {
            var windmill = new GameObject("Windmill");
            // Tilted 90 degrees about X, so its local Y axis no longer points up in the world.
            windmill.transform.localRotation = Quaternion.Euler(90, 0, 0);
            // Y axis in Global space; the axis goes to Transform.Rotate in Self space.
            RotationController rotation = windmill.AddComponent<RotationController>();

            // TransformDirection turns the returned axis from local into world space; it must be
            // world up within 0.001.
            Vector3 axis = windmill.transform.TransformDirection(rotation.GetAxis());

            Assert.True(Vector3.Distance(Vector3.up, axis) < 0.001f);
        }

        [Fact]
        public void TheRegistryHandsBackTheComponentThatRegisteredItself()
        {
            new GameObject("MonoBehaviourRegistry").AddComponent<MonoBehaviourRegistry>();
            // TimeScaleMgr puts itself into the registry when it is created, with no explicit
            // call.
            TimeScaleMgr timeScaleMgr = new GameObject("TimeScale").AddComponent<TimeScaleMgr>();

            Assert.Same(timeScaleMgr, MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>());
            // A type that never registered gives back null.
            Assert.Null(MonoBehaviourRegistry.Instance.GetMonoBehaviour<LoadingChain>());
        }
    }
}
