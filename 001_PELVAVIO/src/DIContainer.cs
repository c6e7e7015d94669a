/*
 * Acts as a static service locator for the game client, where each member hands out one shared
 * instance that is created on first access and cached in a private static field. Plain services
 * are constructed directly with a fixed implementation. Scene objects such as the asset manager,
 * audio manager or cron invoker are found with UnityEngine.Object.FindObjectOfType, and the search
 * repeats while the cache is still null. Setters let startup code swap an implementation before or
 * after first use. Some getters chain: the hotspot factory pulls MarkerMapping, which reads
 * persistent storage through the player-prefs serializer, and the analytics helper pulls services
 * from DIContainerLogic and DIContainerBalancing.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Services.Serializer;
using Chimera.AssetManagement;
using Chimera.Library.Components.Interfaces;
using Chimera.Library.Components.Services;
using Chimera.UI;
using Interfaces.Notification;
using PELVAVIO.Client;
using PELVAVIO.Client.AssetManagement;
using PELVAVIO.Client.Loot;
using PELVAVIO.Client.Social;
using PELVAVIO.Shared.Models;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Misc;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;


/// <summary>
/// All members are static, so cached instances stay alive for the life of the app domain unless a
/// setter replaces them.
/// </summary>
public class DIContainer
{
    /// <summary>
    /// Returns null rather than throwing when Player has not been assigned; otherwise it returns
    /// the Data of the current PlayerSharedGameData.
    /// </summary>
    public static PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject GetPlayerProfile()
    {
        return Player == null ? null : Player.Data;
    }

    /// <summary>
    /// True once Player holds a non-null value; assigning null to Player makes it false again.
    /// </summary>
    public static bool IsPlayerInitilized
    {
        get
        {
            return Player != null;
        }
    }

    private static PlayerSharedGameData m_player;
    /// <summary>
    /// Player is never created lazily and stays null until some caller assigns it; GetPlayerProfile
    /// and IsPlayerInitilized both read this same field.
    /// </summary>
    public static PlayerSharedGameData Player
    {
        get { return m_player; }
        set { m_player = value; }
    }
    
    private static ISerializer m_playerPrefsSerializer;
    /// <summary>
    /// Builds one string serializer for player prefs on the first call and returns that cached
    /// instance afterwards; MarkerMapping uses it to turn the stored string back into an object.
    /// </summary>
    public static ISerializer GetPlayerPrefsSerializer()
    {
        ISerializer serializer = m_playerPrefsSerializer;
        if (serializer == null)
        {
            // The logging lambdas tag each message with the serializer type, so its output can be
            // told apart from the other serializers.
            serializer = new StringSerializerProtoBufPrecompiledImpl
                {
                    Log = str => DebugLog.Log(typeof(StringSerializerProtoBufPrecompiledImpl), str),
                    LogError = str => DebugLog.Error(typeof(StringSerializerProtoBufPrecompiledImpl), str)
                };
            m_playerPrefsSerializer = serializer;
        }
        return serializer;
    }
    
    /// <summary>
    /// One protobuf type model, created at type initialization and cast to TypeModel, is shared by
    /// the web-request and loca binary serializers.
    /// </summary>
    public static readonly PELVAVIO.Shared.Models.Serialization TNTSerializerModel = new PELVAVIO.Shared.Models.Serialization();
    private static ISerializer m_webRequestSerializer;
    /// <summary>
    /// The logger hooks are set after construction through IHasLogger. The lambdas read
    /// m_webRequestSerializer only when a message is logged, so they tag output with whatever type
    /// the field holds at that moment.
    /// </summary>
    public static ISerializer GetWebRequestSerializer()
    {
		if( m_webRequestSerializer == null )
		{
			m_webRequestSerializer = new Chimera.Library.Components.DotNet.Services.Serializer.BinarySerializerProtoBufPrecompiledImpl( (TypeModel)TNTSerializerModel );
			( (IHasLogger)m_webRequestSerializer ).Log = str => DebugLog.Log( m_webRequestSerializer.GetType (), str );
			( (IHasLogger)m_webRequestSerializer ).LogError = str => DebugLog.Error( m_webRequestSerializer.GetType (), str );
		}
		return m_webRequestSerializer;
 	}
	
	/// <summary>
	/// Constant false, so any caller that branches on it takes the uncompressed path.
	/// </summary>
	public static bool UseCompressedWebRequests 
	{
		get
		{
			return false;
		}
	}
    
    public static LoadingBar LoadingBar { get; set; }

    private static IPersistentKeyValueStorage m_persistantKeyValueStorage;

    /// <summary>
    /// Defaults to the Hatch player storage implementation on the first read. Because of the
    /// null-coalescing assignment, setting null makes the next read create a fresh default.
    /// </summary>
    public static IPersistentKeyValueStorage PersistantKeyValueStorage
    {
        get { return m_persistantKeyValueStorage ?? ( m_persistantKeyValueStorage = new PersistantStorageHatchPlayerImpl() ); }
        set { m_persistantKeyValueStorage = value; }
    }

    private static IDeviceCompatibilityService m_deviceCompatibilityService;

    /// <summary>
    /// Falls back to the Android compatibility implementation unless a caller has assigned one
    /// first.
    /// </summary>
    public static IDeviceCompatibilityService DeviceCompatibilityService
    {
        get
        {
            if( m_deviceCompatibilityService == null )
            {
                m_deviceCompatibilityService = new DeviceCompatibilityServiceAndroidImpl();
            }

            return m_deviceCompatibilityService;
        }
        set { m_deviceCompatibilityService = value; }
    }

    private static IClientUpdateService m_clientUpdateService;

    /// <summary>
    /// There is no setter, so the Google Play implementation created here cannot be replaced from
    /// outside.
    /// </summary>
    public static IClientUpdateService ClientUpdateService
    {
        get
        {
            return m_clientUpdateService ?? ( m_clientUpdateService = new ClientUpdateServiceGooglePlayImpl() );
        }
    }

    private static ISocialService m_socialInfrastructureService;

    public static ISocialService SocialInfrastructureService
    {
        // Defaults to the Facebook implementation; assigning null causes a new Facebook instance
        // to be created on the next read.
        get { return m_socialInfrastructureService ?? ( m_socialInfrastructureService = new SocialServiceFacebookImpl() ); }
        set { m_socialInfrastructureService = value; }
    }

    private static ScoutTargetFactory m_scoutMarkerFactory;

    public static ScoutTargetFactory ScoutTargetFactory
    {
        get { return m_scoutMarkerFactory ?? ( m_scoutMarkerFactory = new ScoutTargetFactory() ); }
        set { m_scoutMarkerFactory = value; }
    }

    private static ScoutTargetHotspotFactory m_scoutMissionFactory;

    public static ScoutTargetHotspotFactory ScoutTargetHotspotFactory
    {
        get
        {
            // The default factory is built with MarkerMapping, so the first read here can also
            // trigger loading the stored marker mapping from persistent storage.
            return m_scoutMissionFactory ?? ( m_scoutMissionFactory = new ScoutTargetHotspotFactory(MarkerMapping) );
        }
        set
        {
            m_scoutMissionFactory = value;
        }
    }

    private static ICompressionService m_compressionService;

    public static ICompressionService GetCompressionService()
    {
        // Lazily creates the DotNetZip-based compression service; there is no setter, so it cannot
        // be replaced.
        return m_compressionService ?? ( m_compressionService = new CompressionDotNetZipImpl() );
    }

    private static ILogger m_logger;

    /// <summary>
    /// Defaults to the release Unity logger. GetLocaSerializer binds to whichever instance this
    /// returns at that moment.
    /// </summary>
    public static ILogger Logger
    {
        get
        {
            if( m_logger != null )
            {
                return m_logger;
            }
            
            m_logger = new UnityLoggerReleaseImpl();
            
            return m_logger;
        }
        set { m_logger = value; }
    }

    private static NumberFormatProviderImpl m_numberFormatProvider;

    public static NumberFormatProviderImpl NumberFormatProvider
    {
        get { return m_numberFormatProvider ?? ( m_numberFormatProvider = new NumberFormatProviderImpl() ); }
        set { m_numberFormatProvider = value; }
    }

    private static ITimingService m_timingService;

    public static ITimingService TimingService
    {
        // Defaults to the realtime-since-startup timing implementation with server sync; a setter
        // can replace it.
        get { return m_timingService ?? ( m_timingService = new TimingServiceRealtimeSinceStartupWithServerSynchImpl() ); }
        set { m_timingService = value; }
    }

    private static AssetManager m_assetManager;

    /// <summary>
    /// Lets startup code register the manager directly. The three asset-provider getters fall back
    /// to a scene search only while this field is null.
    /// </summary>
    public static void SetAssetManager( AssetManager manager )
    {
        m_assetManager = manager;
    }
    
    /// <summary>
    /// Returns null when no AssetManager is registered or found in the scene; otherwise it
    /// delegates the lookup by provider name. The scene search repeats on every call until a
    /// manager turns up.
    /// </summary>
    public static GenericAssetProvider GetAssetProvider( string providerName )
    {
        if( m_assetManager == null )
        {
            m_assetManager = UnityEngine.Object.FindObjectOfType<AssetManager>();
        }
        
        if( m_assetManager == null )
        {
            return null;
        }
        
        return m_assetManager.GetAssetProvider( providerName );
    }
    
    /// <summary>
    /// Follows the same lookup rule as GetAssetProvider and returns null, not an empty list, when
    /// there is no manager.
    /// </summary>
    public static List<GenericAssetProvider> GetAllActiveAssetProviders()
    {
        if( m_assetManager == null )
        {
            m_assetManager = UnityEngine.Object.FindObjectOfType<AssetManager>();
        }
        
        if( m_assetManager == null )
        {
            return null;
        }
        
        return m_assetManager.GetAllAssetProviders();
    }
    
    private static ItemAssetFactory m_itemAssetFactory;

    /// <summary>
    /// Found in the scene rather than constructed. It returns null while no ItemAssetFactory
    /// exists, and the search is retried on the next read.
    /// </summary>
    public static ItemAssetFactory ItemAssetFactory
    {
        get
        {
            if( m_itemAssetFactory == null )
            {
                m_itemAssetFactory = UnityEngine.Object.FindObjectOfType<ItemAssetFactory>();
            }

            return m_itemAssetFactory;
        }
    }

    private static IExternalAssetLoader m_externalAssetLoader;

    public static IExternalAssetLoader ExternalAssetLoader
    {
        // There is no setter; the Hatch assets loader is created on first read and kept.
        get { return m_externalAssetLoader ??  ( m_externalAssetLoader = new HatchAssetsLoader() ); }
    }

    private static ISerializer m_locaSerializer;

    /// <summary>
    /// Creates the loca binary serializer on the first call over the shared type model.
    /// </summary>
    public static ISerializer GetLocaSerializer()
    {
        ISerializer serializer = m_locaSerializer;
        if( serializer == null )
        {
            // Log and LogError are bound as method groups to the Logger instance current at the
            // first call, so assigning a different Logger later does not redirect this
            // serializer's output.
            serializer = new Chimera.Library.Components.DotNet.Services.Serializer.BinarySerializerProtoBufPrecompiledImpl( (TypeModel)TNTSerializerModel ) { Log = Logger.Log, LogError = Logger.Error };
            m_locaSerializer = serializer;
        }
        return serializer;
    }

    private static TNTLocaService m_locaService;

    /// <summary>
    /// Caches the loca service after the first call.
    /// </summary>
    public static TNTLocaService GetLocaService()
    {
        if( m_locaService != null )
        {
            return m_locaService;
        }

        // The loader is initialized with the loca serializer before it is passed to the service.
        // The first call can therefore also create that serializer and, through it, the default
        // Logger if none was set.
        m_locaService = new TNTLocaService( new ProtobufSerializedLocaLoaderImpl().Init( GetLocaSerializer() ), new LocaHelper() );
        return m_locaService;
    }
    
    
    private static INotificationService m_notificationService;

    /// <summary>
    /// Defaults to a null implementation until a caller assigns a real notification service.
    /// </summary>
    public static INotificationService NotificationService
    {
        get
        {
            if( m_notificationService != null )
            {
                return m_notificationService;
            }

            m_notificationService = new NotificationServiceNullImpl();
            return m_notificationService;
        }
        set { m_notificationService = value; }
    }
    
    
    private static IAnalyticsHelper m_analyticsHelper;

    /// <summary>
    /// The first call asks for an analytics system with Facebook off and Flurry on, which takes the
    /// combined branch of GetAnalyticsSystem. It also pulls inventory, loot and balancing providers
    /// from the other containers. Later calls return the cached helper unchanged.
    /// </summary>
    public static IAnalyticsHelper GetAnalyticsHelper()
    {
        return m_analyticsHelper ?? ( m_analyticsHelper = new AnalyticsHelper( GetAnalyticsSystem( false, true ), 
                                                                               DIContainerLogic.InventoryService,
                                                                               DIContainerLogic.LootService,
                                                                               DIContainerBalancing.GlobalGamePlayValuesProvider,
                                                                               DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider,
                                                                               DIContainerBalancing.CombatValueProgressionBalancingDataProvider,
                                                                               DIContainerBalancing.FlockerBalancingDataProvider,
                                                                               DIContainerBalancing.PigProgressionBalancingDataProvider) );
    }
    
    /// <summary>
    /// Holds the multi-system wrapper returned whenever either flag is set.
    /// </summary>
    private static IAnalyticsSystem m_analyticsSystemCombo;
    /// <summary>
    /// Holds the Skynest or null system. The same instance may also be added to the combo, so both
    /// paths can share it.
    /// </summary>
    private static IAnalyticsSystem m_analyticsSystemHatchonly;

    
    /// <summary>
    /// Picks between a combined system and a single hatch-only system, and caches each the first
    /// time it is built.
    /// </summary>
    public static IAnalyticsSystem GetAnalyticsSystem( bool includeFacebookAnalytics = false, bool includeFlurryAnalytics = true )
    {
        // Either flag selects the combined system. Both flags take effect only when the combo is
        // first built; a later call with different flags gets the cached combo unchanged.
        if( includeFacebookAnalytics || includeFlurryAnalytics )
        {
            if( m_analyticsSystemCombo == null )
            {
                m_analyticsSystemCombo = new AnalyticsSystemMultipleImpl();
                if( includeFacebookAnalytics )
                {
                    ( (AnalyticsSystemMultipleImpl)m_analyticsSystemCombo ).Add( new AnalyticsSystemFacebookImpl() );
                }
                
                // The Skynest system is added only if a Hatch service session exists when the
                // combo is first built. Without one, the combo is kept without it and an error is
                // logged.
                if( DIContainerHatch.ServiceSession != null )
                {
                    if( m_analyticsSystemHatchonly == null )
                    {
                        m_analyticsSystemHatchonly = new AnalyticsSystemSkynestImpl();
                    }

                    ( (AnalyticsSystemMultipleImpl)m_analyticsSystemCombo ).Add( m_analyticsSystemHatchonly );
                }
                else
                {
                    UnityEngine.Debug.LogError( "could not initalize hatch analytics" );
                }
            }

            return m_analyticsSystemCombo;
        }

        // With both flags false, as in GetAnalyticsSystem(false, false), the hatch-only system is
        // returned. It is Skynest when a session exists at first creation and the null
        // implementation otherwise, and it is cached either way.
        if( m_analyticsSystemHatchonly == null )
        {
            if( DIContainerHatch.ServiceSession != null )
            {
                m_analyticsSystemHatchonly = new AnalyticsSystemSkynestImpl();
            }
            else
            {
                m_analyticsSystemHatchonly = new AnalyticsSystemNullImpl();
            }
        }

        return m_analyticsSystemHatchonly;
    }


    private static IChWebServiceClient m_serviceClient;

    private static CronJobInvoker m_cronJobInvoker;

    public static CronJobInvoker CronJobInvoker
    {
        get
        {
            if( m_cronJobInvoker == null )
            {
                // Scene lookup: returns null while no CronJobInvoker exists and retries on every
                // read.
                m_cronJobInvoker = UnityEngine.Object.FindObjectOfType<CronJobInvoker>();
            }

            return m_cronJobInvoker;
        }
    }

    private static UIGlobalVariables m_globalUiVariables;

    public static UIGlobalVariables GlobalUiVariables
    {
        get
        {
            if( m_globalUiVariables == null )
            {
                // Scene lookup with the same null and retry behaviour as the other
                // FindObjectOfType getters.
                m_globalUiVariables = UnityEngine.Object.FindObjectOfType<UIGlobalVariables>();
            }

            return m_globalUiVariables;
        }
    }

    private static MarkerPositionMapping m_markerMapping;

    public static MarkerPositionMapping MarkerMapping
    {
        get
        {
            if( m_markerMapping == null )
            {
                // Restores the mapping saved as a string under the markermapping key through the
                // player-prefs serializer, or starts an empty mapping when the key is absent. The
                // result is cached, so later changes to storage are not reread.
                if( PersistantKeyValueStorage.HasKey( "markermapping" ) )
                {
                    m_markerMapping =
                        GetPlayerPrefsSerializer().Deserialize<MarkerPositionMapping>(
                            PersistantKeyValueStorage.GetString( "markermapping", string.Empty ) );
                }
                else
                {
                    m_markerMapping = new MarkerPositionMapping();
                }
            }

            return m_markerMapping;
        }
    }

    private static AudioManager m_audioManager;

    public static AudioManager GetAudioManager()
    {
        if( m_audioManager == null )
        {
            // Scene lookup: returns null while no AudioManager exists and searches again on the
            // next call.
            m_audioManager = UnityEngine.Object.FindObjectOfType<AudioManager>();
        }

        return m_audioManager;
    }

    /// <summary>
    /// This field is public, so callers can set the cached provider directly. Once it is non-null,
    /// GetAudioAssetProvider returns it without touching the asset manager.
    /// </summary>
    public static GenericAssetProvider m_audioAssetProvider;

    public static GenericAssetProvider GetAudioAssetProvider()
    {
        if( m_audioAssetProvider != null )
        {
            return m_audioAssetProvider;
        }
        
        // Shares m_assetManager with the other asset getters. It returns null when no manager
        // exists and tries again on later calls.
        if( m_assetManager == null )
        {
            m_assetManager = UnityEngine.Object.FindObjectOfType<AssetManager>();
        }

        if( m_assetManager != null )
        {
            m_audioAssetProvider = m_assetManager.GetAssetProvider("AssetProviderAudio" );
        }

        return m_audioAssetProvider;
    }

    private static VisualEffectPlayer m_visualEffectPlayer;

    public static VisualEffectPlayer GetVisualEffectPlayer()
    {
        if( m_visualEffectPlayer == null )
        {
            m_visualEffectPlayer = UnityEngine.Object.FindObjectOfType<VisualEffectPlayer>();
        }
        
        // The conditional turns a destroyed Unity object, which equals null under
        // UnityEngine.Object's == overload, into a real null reference for the caller.
        return m_visualEffectPlayer != null ? m_visualEffectPlayer : null;
    }

    private static TimeScaleMgr m_timeScaleManager;

	// can return null.
    public static TimeScaleMgr GetTimeScaleManager()
    {
        // Uses the same scene lookup and null conversion as GetVisualEffectPlayer.
        if( m_timeScaleManager == null )
        {
            m_timeScaleManager = UnityEngine.Object.FindObjectOfType<TimeScaleMgr>();
        }

        return m_timeScaleManager != null ? m_timeScaleManager : null;
    }

    private static VersionLoader m_versionLoader;

    public static VersionLoader StaticClientVersions
    {
        // Creates the version loader on first read; there is no setter.
        get { return m_versionLoader ?? ( m_versionLoader = new VersionLoader() ); }
    }

    private static IAppAttribution m_appAttributionTracker = null;

    public static IAppAttribution AppAttributionTracker
    {
        // Defaults to the Hatch attribution tracker and cannot be replaced from outside.
        get { return m_appAttributionTracker ?? ( m_appAttributionTracker = new AppAttributionHatchImpl() ); }
    }

    private static UnityEngine.SocialPlatforms.ISocialPlatform m_socialPlatform;

    public static UnityEngine.SocialPlatforms.ISocialPlatform SocialPlatform
    {
        get
        {
            if( m_socialPlatform == null )
            {
                m_socialPlatform = new SocialPlatformNullImpl();
                m_socialPlatform = new SocialPlatformGooglePlaystoreImpl();
                // The chosen platform is also installed as UnityEngine.Social.Active, so Unity's
                // static Social API routes calls to it.
                UnityEngine.Social.Active = m_socialPlatform;
            }

            return m_socialPlatform;
        }
    }

    private static ITutorialMgr m_tutorialMgr;

    public static ITutorialMgr TutorialMgr
    {
        get
        {
            if ( m_tutorialMgr == null )
            {
                // Creation depends on a ContentLoader being registered with MonoBehaviourRegistry.
                // Until one is, the getter returns null and tries again on the next read.
                var contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
                if ( contentLoader != null )
                {
                    // The manager is attached as a component on the ContentLoader's GameObject, so
                    // it is destroyed together with that object.
                    m_tutorialMgr = contentLoader.gameObject.AddComponent<TutorialMgrNullImpl>();
                }
            }
            return m_tutorialMgr;
        }
        set { m_tutorialMgr = value; }
    }

    private static ShinyFXManager m_shinyFxManager;

    public static ShinyFXManager ShinyFxManager
    {
        get
        {
            if( m_shinyFxManager == null )
            {
                // Scene lookup with retry while null. The setter lets a caller inject a manager or
                // clear the cache to force a new search.
                m_shinyFxManager = UnityEngine.Object.FindObjectOfType<ShinyFXManager>();
            }

            return m_shinyFxManager;
        }
        set { m_shinyFxManager = value; }
    }
}
