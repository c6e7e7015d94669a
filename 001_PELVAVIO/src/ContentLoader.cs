/*
 * Boots the game client and then moves it between its main states, all by building step sequences
 * on a shared LoadingChain and running them as coroutines. Start waits for the infrastructure
 * asset provider and the behaviour registry, then runs two chains: the first connects services,
 * loads assets, localisation, balancing and the player profile, and the second enters the game and
 * stops the load timers. RestartGame clears the UI, the player and several service references,
 * then reconnects with a chosen login method and rebuilds player-bound handlers before entering
 * the game again. The remaining public methods move to map, town or combat, and send client quest
 * triggers to the server, applying the answer to the local player.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using Rcs;
using PELVAVIO.Client.AssetManagement;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.UI;
using Bellanor.UI;
using Application = UnityEngine.Application;
using Debug = UnityEngine.Debug;
using UIRoot = Chimera.UI.UIRoot;
using Object = UnityEngine.Object;

/// <summary>
/// Lives for the whole session because Awake marks it DontDestroyOnLoad, so its coroutines keep
/// running across the scene loads done by the loading chain. The inspector fields must be assigned
/// in the scene; the splash fields may be destroyed later by DestroySplashScreen.
/// </summary>
public class ContentLoader : MonoBehaviour
{
    private bool m_balancingInitialized;
	public LoadingChain m_LoadingChain;
	public GameStateNavigation m_GameStateNavigation;
	public HatchConnectionManager m_HatchConnectionManager;
	public NetworkConnectionFaker m_NetworkConnectionFaker;
	public GameObject m_SplashScreenGameObject;
	public GameObject m_SplashScreenCamera;
	public GameObject m_EventSystem;

	public GameObject m_LoadingText;
	public LoadingBar m_LoadingBar;
	private Animator m_SplashScreenAnimator;
	
	/// <summary>
	/// Holds the splash teardown coroutine once started; it is never set back to null, so the
	/// teardown runs at most once per component.
	/// </summary>
	private Coroutine m_destorySplashCoroutine;
	/// <summary>
	/// Seconds of unscaled time to wait, once a service session exists, before Update starts
	/// pumping Rcs.Application. Nothing in this class sets it back, so the delay applies only once
	/// per component lifetime.
	/// </summary>
	private float m_timeTillHatchUpdateStarts = 1f;

	protected void Awake()
	{
	    // Cached here because WaitTillLogoScreensFinished polls the animator every frame and
	    // DestroySplashScreenAfterAnimation triggers its end animation.
	    m_SplashScreenAnimator = m_SplashScreenGameObject.GetComponent<Animator>();

	    // Devices flagged by the compatibility service run at 30 frames per second, all others at
	    // 60.
	    Application.targetFrameRate = DIContainer.DeviceCompatibilityService.Use30FPSCap() ? 30 : 60;
        DontDestroyOnLoad(gameObject);
	}
	/// <summary>
	/// Tears down in order: ends the analytics session if a chain is assigned, disposes the Hatch
	/// services, destroys the Rcs application, then unregisters from the registry if it still
	/// exists.
	/// </summary>
	public void OnDestroy()
	{
		if (m_LoadingChain != null) {
			m_LoadingChain.StopAnalyticsSession();
		}
		DIContainerHatch.DisposeAllServices();
		Rcs.Application.Destroy();
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<ContentLoader>();
        }
	}

    /// <summary>
    /// Polls once per frame until the registry singleton exists, then registers this loader so
    /// other code, including LoadNextWaveCombat and StartBattleEnumerator, can look it up.
    /// </summary>
    protected IEnumerator DelayedInit() {
        while (MonoBehaviourRegistry.Instance == null) {
            yield return null;
        }
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<ContentLoader>(this);
    }

    /// <summary>
    /// Returns the stored language code, or null after logging an error when none was saved;
    /// callers pass it on to the localisation service as is.
    /// </summary>
    private string GetLanguageCodeFromPlayerPrefs() {
        if (PlayerPrefs.HasKey("selectedLanguage")) {
            return PlayerPrefs.GetString("selectedLanguage");
        }
        Debug.LogError("selected language not found");
        return null;
    }

	/// <summary>
	/// Unity runs this IEnumerator Start as a coroutine, so each yield spreads startup over frames.
	/// If a loading bar is assigned it is initialised and published through DIContainer so the
	/// progress updates in the chains below reach it.
	/// </summary>
	protected IEnumerator Start()
	{
		if (m_LoadingBar != null) {
			m_LoadingBar.Init();
			DIContainer.LoadingBar = m_LoadingBar;
		}


		m_LoadingChain.StartTrackLoadingTime("total");
		m_LoadingChain.StartTrackLoadingTime("external");

		// The null test comes first so the m_Initialized read never happens on a missing provider;
		// the loop yields once per frame until the provider has finished initialising.
		while (DIContainer.GetAssetProvider("AssetProviderInfrastructure") == null || DIContainer.GetAssetProvider("AssetProviderInfrastructure").m_Initialized == false) {
			yield return null;
		}



	    // Must finish before the chain, since InitTutorials and the Tutorial step read UIRoot
	    // through the registry.
	    yield return StartCoroutine(DelayedInit());

        Social.Active = DIContainer.SocialPlatform;

	    // Loads only the strings with the "startup_" prefix so the wait prompt below can be
	    // translated before the full localisation is loaded later in the chain.
	    DIContainer.GetLocaService().InitDefaultLoca(null, GetLanguageCodeFromPlayerPrefs(), "startup_");
	    DIContainer.LoadingBar.QueueNewLoadingInfo("startup_loading", 10, DIContainer.GetLocaService().Tr("startup_waitprompt"), 0.0f, string.Empty);

		// Steps run in the order added. The device check comes first so an unsupported device
		// stops here; balancing must be loaded before the analytics step reads the tracking id
		// from ClientConfig; the event system object is removed before the UIRoot level loads; and
		// the player profile must be fetched before the event state setup, which reads
		// DIContainer.Player. Progress moves 0.05, 0.15, 0.2, 0.25, 0.3.
		yield return StartCoroutine(m_LoadingChain
            .AddSynchronous(CheckDeviceSupport())
			.AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_waitprompt"), 0.05f))
			.AddSynchronous(m_LoadingChain.InitFacebook())
			.AddSynchronous(m_LoadingChain.ConnectToHatch(HatchLoginMethod.FirstConnect))
			.AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadinfrastructure"), 0.15f))
			.AddSynchronous(m_LoadingChain.InitTimingService())
			.AddParallel(m_LoadingChain.InitializePersistanceStorage())
			.AddParallel(m_LoadingChain.LoadExternalInfrastructureAssets(GetComponent<AssetManager>()))
			.AddSynchronous(m_LoadingChain.LoadExternalInfrastructureIntoCache(GetComponent<AssetManager>()))
			.AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadloca"), 0.2f))
			.AddSynchronous(DIContainer.GetLocaService().InitLocaAsynch(null, GetLanguageCodeFromPlayerPrefs()))
			.AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadloca"), 0.25f))
            .AddSynchronous(m_LoadingChain.LoadBalancing())
            .AddSynchronous(() => m_LoadingChain.InitializeClientConfigBalancing())
			.AddSynchronous(()=>m_LoadingChain.InitAnalytics(DIContainerBalancing.ClientConfig.FlurryTrackingId))
            .AddSynchronous(() => m_LoadingChain.StartAnalyticsSession())
			.AddParallel(m_LoadingChain.InitPaymentService())
            .AddSynchronous(() => m_LoadingChain.EndTrackLoadingTime("external"))
            .AddSynchronous(() => m_LoadingChain.StartTrackLoadingTime("internal"))
			.AddSynchronous(WaitTillLogoScreensFinished())
			.AddSynchronous(() =>
			{
				if (m_EventSystem != null)
				{
					DestroyImmediate(m_EventSystem);
				}
			})
			.AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr(""), 0.3f))
			.AddSynchronous(m_LoadingChain.LoadLevelCoroutine("UIRoot", true, true))
			.AddParallel(m_LoadingChain.FetchPlayerProfile())
			.AddParallel(m_LoadingChain.InitUILoader())
			.AddSynchronous(() =>
			{
				DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);
			})
			.AddSynchronous(() => m_LoadingChain.InitTutorials(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>(), this))
			.AddSynchronous(OnSocialInitialized)
            .AddSynchronous(m_LoadingChain.InitializeNotificationService())
            .AddSynchronous(m_LoadingChain.InitializeNotificationManager())
			.AddSynchronous(() => DIContainer.ItemAssetFactory.Initialize())
			.AddSynchronous(() => GetComponent<QuestDialogHandler>().RegisterOnPlayer(DIContainer.Player))
			.AddSynchronous(m_LoadingChain.ShowTutorial("Init"))
			.AddSynchronous(() => MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowUIElement("Tutorial"))
			.AddSynchronous(m_LoadingChain.AuthenticateToAchievementPlattform())
			.Execute());
		// Runs once the first chain is done, so the player profile exists for the fetch-messages,
		// friends, clan and event-competitor jobs started here.
		var cronJob = GetComponent<CronJobInvoker>().Init();
		VersionNumberDisplay.ParseVersionNumber();
		cronJob.InvokeFetchMessagesJob();
		cronJob.InvokeUpdateAcceptedFriendsJob();
		cronJob.InvokeUpdateClan();
		cronJob.InvokeUpdateEventCompetitors();
		var serverRequestInvoker = GetComponent<ServerRequestInvoker>();
		var accelerometerControl = GetComponent<AccelerometerControl>();

        // Chat is started as a separate coroutine and not yielded on, so loading continues while
        // it initialises.
        StartCoroutine(m_LoadingChain.InitializeChat());

 		if (accelerometerControl)
		{
			accelerometerControl.Init();
		}
		else
		{
			Debug.LogError("could not initalize accelerometerControl");
		}
		if (serverRequestInvoker != null)
		{
			serverRequestInvoker.Init();
		}

		// An exception from the ad session is logged and swallowed so it cannot stop the rest of
		// startup.
		try
		{
			DIContainerHatch.HatchAdsManager.StartSession();
		}
		catch (System.Exception e)
		{
			DebugLog.Error(e);
		}

		// The second chain loads the UnloadBuffer level, enters the game through the navigation's
		// own chain, then closes the total and internal timers that were opened earlier.
		yield return StartCoroutine(m_LoadingChain
			.AddSynchronous(m_LoadingChain.LoadLevelCoroutine("UnloadBuffer"))
			.AddChain(() => m_GameStateNavigation.GoToGame(m_LoadingChain))
			.AddSynchronous(() => m_LoadingChain.EndTrackLoadingTime("total"))
            .AddSynchronous(() => m_LoadingChain.EndTrackLoadingTime("internal"))
			.Execute());


        // Runs only after the game state is entered; the three timer names match the
        // StartTrackLoadingTime calls made at the top of Start.
        DIContainerHatch.PaymentService.ConsumeVouchersInWallet();
        DIContainerWeb.AnalyticsHelper.TrackLoadingTimes(DIContainer.Player, m_LoadingChain.GetLoadingTime("external"),m_LoadingChain.GetLoadingTime("internal"),m_LoadingChain.GetLoadingTime("total"));
        DIContainerWeb.AnalyticsHelper.TrackFlockerTeam(DIContainer.Player);
        Debug.LogError("TrackLoadingTimes");
		DebugLog.Log("Loading finished!");
	}
    
	/// <summary>
	/// On a supported device the method returns at once and the chain goes on. On an unsupported
	/// one it queues an error text and then yields forever, so the loading chain never reaches its
	/// next step.
	/// </summary>
	public IEnumerator CheckDeviceSupport() {
		if (!DIContainer.DeviceCompatibilityService.IsThisDeviceSupported() ) {

			
			m_LoadingBar.QueueErrorText("not_supported", 0, DIContainer.GetLocaService().Tr("startup_notsupported_device"));


			while (true) {
				yield return null;
			}
			
		}
	}

	/// <summary>
	/// Waits until the title screen state is current on the animator's Visibility layer, or until
	/// the animator is gone, so a destroyed splash never blocks loading.
	/// </summary>
	private IEnumerator WaitTillLogoScreensFinished()
	{
		yield return new WaitUntil(()=>m_SplashScreenAnimator == null || m_SplashScreenAnimator.GetCurrentAnimatorStateInfo(m_SplashScreenAnimator.GetLayerIndex("Visibility")).IsName("TitleScreen"));
	}

	/// <summary>
	/// Restarts with the FirstConnect login method, the same one Start uses.
	/// </summary>
	public void Restart()
	{
	    Restart(HatchLoginMethod.FirstConnect);
	}

	public void Restart(HatchLoginMethod loginMethod)
	{
		StartCoroutine(RestartGame(loginMethod));
	}

	/// <summary>
	/// Ad data and the service session are cleared first, which also stops Update from pumping Rcs.
	/// An empty base state lets the loop pop every UI state, waiting for each transition to end
	/// before removing the next.
	/// </summary>
	public IEnumerator RestartGame(HatchLoginMethod loginMethod)
	{
        DIContainerHatch.HatchAdsManager.Clear();
        DIContainerHatch.ServiceSession = null;
		var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		uiRoot.BaseRootState = string.Empty;
		while (!uiRoot.IsInBaseState())
		{
			uiRoot.RemoveUiState(false);
			yield return new WaitWhile(uiRoot.IsInTransition);
		}

		foreach (var baseUIElement in uiRoot.GetComponentsInChildren<BaseUIElement>())
		{
			baseUIElement.HideUIElement();
		}

		// Detached before the player is replaced so the icon does not stay bound to the old
		// player; Reset after the chain binds it again.
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerIcon>().DetachEvents();

		// Handlers are deregistered before DIContainer.Player is set to null so they release the
		// old player, and services are nulled before ConnectToHatch rebuilds them. Balancing is
		// not reloaded, so the analytics key is read from the already loaded global balancing
		// entry "flurry_key".
		yield return StartCoroutine(m_LoadingChain

			.AddChain(() => m_GameStateNavigation.GoToLoadingState(m_LoadingChain))
			.AddSynchronous(() => GetComponent<CronJobInvoker>().DeRegisterFromPlayer())
			.AddSynchronous(() => GetComponent<ServerRequestInvoker>().DeregisterFromPlayer())
			.AddSynchronous(() => GetComponent<QuestDialogHandler>().DeregisterFromPlayer())
			.AddSynchronous(() => DIContainer.PersistantKeyValueStorage.Clear())
			.AddSynchronous(() => DIContainer.Player = null)
			.AddSynchronous(() => DIContainerWeb.LogicLayer = null)
			.AddSynchronous(() => DIContainerHatch.HatchTokenRetriever = null)
			.AddSynchronous(() => DIContainerWeb.WebServiceClient = null)
			.AddSynchronous(() => DIContainerHatch.PaymentService = null)
			.AddSynchronous(m_LoadingChain.ConnectToHatch(loginMethod))
            .AddSynchronous(m_LoadingChain.InitializePersistanceStorage())
			.AddParallel(m_LoadingChain.FetchHatchAccessToken())
			.AddParallel(m_LoadingChain.InitTimingService())
			.AddSynchronous(m_LoadingChain.FetchPlayerProfile())
			.AddSynchronous(() => m_LoadingChain.InitAnalytics(DIContainerBalancing.GlobalBalancingDataProvider.GetBalancingData("flurry_key").Value))
            .AddSynchronous(() => m_LoadingChain.StartAnalyticsSession())
			.AddSynchronous(m_LoadingChain.InitPaymentService())
			.AddSynchronous(() => 
                DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger))
			.AddSynchronous(() => GetComponent<CronJobInvoker>().Init())
			.AddSynchronous(() => GetComponent<ServerRequestInvoker>().Init())
            
			.AddSynchronous(() => m_LoadingChain.InitTutorials(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>(), this))
			.AddSynchronous(OnSocialInitialized)
            .AddSynchronous(() => DIContainer.ItemAssetFactory.Initialize())
			.AddSynchronous(() => GetComponent<QuestDialogHandler>().RegisterOnPlayer(DIContainer.Player))
			.AddSynchronous(m_LoadingChain.ShowTutorial("Init"))
			.AddSynchronous(() => MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowUIElement("Tutorial"))
			.Execute());

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerIcon>().Reset();
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerUI>().SetPlayerInfo();
        

        StartCoroutine(m_LoadingChain.InitializeChat());

        // Refreshes the hard and soft currency displays without the change indicator, since the
        // new values come from a fresh profile and not from a purchase.
        var currencies = uiRoot.GetUIElementForState("CurrenciesDisplay").GetComponent<UICurrenciesElement>();
		currencies.RefreshCurrenciesWithoutChangeIndikator("item_currency_hard");
		currencies.RefreshCurrenciesWithoutChangeIndikator("item_currency_soft");
        try
		{
			DIContainerHatch.HatchAdsManager.StartSession();
		}
		catch (System.Exception e)
		{
			DebugLog.Error(e);
		}
		// Enters the game skipping the town, sets the startup bar to full (1.0) and starts the
		// splash teardown; DestroySplashScreen does nothing if the splash was already torn down.
		yield return StartCoroutine(m_LoadingChain
			.AddChain(() => m_GameStateNavigation.GoToGame(m_LoadingChain, ignoreTown: true))
			.AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadisland"), 1.0f))
			.AddSynchronous(DestroySplashScreen)
			.Execute());

	}


	private void OnSocialUnityHide(bool isUnityShown)
	{
		DIContainer.Logger.Log(GetType(), "Unity is shown: " + isUnityShown + " caused by facebook init");
	}

	/// <summary>
	/// Runs as a step in both the startup and restart chains, after tutorials are set up, to check
	/// for the Facebook login reward.
	/// </summary>
	private void OnSocialInitialized()
	{
		DIContainer.Logger.Log(GetType(), "Facebook initialized");
		EvaluateFacebookLoginBonus();
	}

	/// <summary>
	/// Does nothing unless the social platform reports a login. The reward offer is bought only
	/// when the shop service says the player can buy it; the purchase answer comes back
	/// asynchronously through OnFacebookBonusOfferBuyed.
	/// </summary>
	public void EvaluateFacebookLoginBonus()
	{
		if (!DIContainer.SocialInfrastructureService.IsLoggedIn()) {
			return;
		}
        var ingredients = new List<Requirement>();        
        if (DIContainerLogic.ShopService.IsOfferBuyable(DIContainer.Player, DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData("offer_misc_facebook_login_reward"), out ingredients))
		{
            DIContainer.AppAttributionTracker.TrackCompletedLevel("fb_login");
            DIContainerWeb.LogicLayer.BuyOfferFromShop("offer_misc_facebook_login_reward", OnFacebookBonusOfferBuyed);
		}
	}

	/// <summary>
	/// A false return from GetAndHandleServerErrors means the request failed; the error is logged
	/// and nothing is applied.
	/// </summary>
	private void OnFacebookBonusOfferBuyed(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject buyShopOfferSharedDataObject)
	{
		if (!DIContainerWeb.GetAndHandleServerErrors(buyShopOfferSharedDataObject.ServerError))
		{
		    DIContainer.Logger.Error(GetType(),"ServerError while evaluating facebook login bonus: "+buyShopOfferSharedDataObject.ServerError);
			return;
		}
        buyShopOfferSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,DIContainerBalancing.TaskBalancingDataProvider);

		// One refresh per changed currency, e.g. a soft currency change refreshes
		// "CurrenciesDisplay.item_currency_soft".
		var resourceChanges = buyShopOfferSharedDataObject.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider);
		foreach (var resourceId in resourceChanges)
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + resourceId.Key);
		}
		// The player UI may not be registered, so its social info is updated only when it is
		// found.
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerUI>() != null)
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerUI>().SetSocialInfo();
		}
	}

	/// <summary>
	/// Pumps Rcs.Application only while a service session exists and after the start delay has run
	/// down; RestartGame nulls the session, which pauses pumping until a new one exists.
	/// </summary>
	void Update()
	{
        if (DIContainerHatch.ServiceSession != null)
        {
            if (m_timeTillHatchUpdateStarts > 0)
            {
                m_timeTillHatchUpdateStarts -= Time.unscaledDeltaTime;
            }
            else
            {
                Rcs.Application.Update();
            }
        }
	}

	/// <summary>
	/// Load main game.
	/// </summary>
	public virtual void LoadMap()
	{
		// Input is disabled instantly only when leaving the town; from other states the navigation
		// chain handles input itself.
		if (m_GameStateNavigation.CurrentGameState == GameState.Town)
		{
			m_LoadingChain.EnableInputInstantly(false);
		}
		StartCoroutine(m_LoadingChain
			.AddChain(() => m_GameStateNavigation.GoToMap(m_LoadingChain))
			.Execute());
	}

	public virtual void LoadMapAndEnterArena()
	{
		StartCoroutine(LoadMapAndEnterArenaCoroutine());
	}

	/// <summary>
	/// Waits for the map chain to finish before pushing the PvPArena UI state, so the state is
	/// added on top of the loaded map.
	/// </summary>
	private IEnumerator LoadMapAndEnterArenaCoroutine()
	{
		if (m_GameStateNavigation.CurrentGameState == GameState.Town)
		{
			m_LoadingChain.EnableInputInstantly(false);
		}
		yield return StartCoroutine(m_LoadingChain
			.AddChain(() => m_GameStateNavigation.GoToMap(m_LoadingChain))
			.Execute());
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("PvPArena");
	}

	public void LoadTown()
	{
		m_LoadingChain.EnableInputInstantly(false);
		StartCoroutine(m_LoadingChain
			.AddChain(() => m_GameStateNavigation.GoToTown(m_LoadingChain))
			.Execute());
	}

    public void LoadTownAndGachaAfterwards(GachaRoolOptionState gachaRollOption)
	{
		m_LoadingChain.EnableInputInstantly(false);
        StartCoroutine(LoadTownAndGachaAfterwardsCoroutine(gachaRollOption));
    }

    /// <summary>
    /// The town must be fully loaded before CoreTownState can be found in the registry and asked to
    /// open the gacha with the given roll option.
    /// </summary>
    private IEnumerator LoadTownAndGachaAfterwardsCoroutine(GachaRoolOptionState gachaRollOption)
    {
		m_LoadingChain.EnableInputInstantly(false);
		yield return StartCoroutine(m_LoadingChain
			.AddChain(() => m_GameStateNavigation.GoToTown(m_LoadingChain))
			.Execute());
		var townState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        townState.OpenGacha(gachaRollOption, false);
    }

    public void LoadTownAndClanAfterwards()
    {
		m_LoadingChain.EnableInputInstantly(false);
        StartCoroutine(LoadTownAndClansAfterwardsCoroutine());
    }

    /// <summary>
    /// Same order as the gacha variant: the town loads first, then the clan view opens through
    /// CoreTownState.
    /// </summary>
    private IEnumerator LoadTownAndClansAfterwardsCoroutine()
    {
		m_LoadingChain.EnableInputInstantly(false);
		yield return StartCoroutine(m_LoadingChain
			.AddChain(() => m_GameStateNavigation.GoToTown(m_LoadingChain))
			.Execute());
		var townState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        townState.OpenClan(false);
    }

    public void LoadTownAndFusionAfterwards()
    {
		m_LoadingChain.EnableInputInstantly(false);
        StartCoroutine(LoadTownAndFusionAfterwardsCoroutine());
    }

    /// <summary>
    /// Same order as the gacha variant: the town loads first, then the fusion view opens through
    /// CoreTownState.
    /// </summary>
    private IEnumerator LoadTownAndFusionAfterwardsCoroutine()
    {
		m_LoadingChain.EnableInputInstantly(false);
		yield return StartCoroutine(m_LoadingChain
			.AddChain(() => m_GameStateNavigation.GoToTown(m_LoadingChain))
			.Execute());
		var townState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        townState.OpenFusion(false);
    }

	public void GoToTownFromCombat(System.Action finishAction)
	{
		m_LoadingChain.EnableInputInstantly(false);
		StartCoroutine(GoToTownFromCombatCoroutine(finishAction));
	}

	/// <summary>
	/// KeepLoadingScreen stays true for the whole coroutine so the map-then-town sequence shows one
	/// continuous loading screen. When no UIRoot is registered, every UI wait and screen change is
	/// skipped and only the navigation runs.
	/// </summary>
	private IEnumerator GoToTownFromCombatCoroutine(System.Action finishAction)
	{
        m_GameStateNavigation.KeepLoadingScreen = true;
		var root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (root != null)
		{
			yield return new WaitWhile(root.IsInTransition);
			root.ShowUIElement("LoadingScreen");
		}
		// Blocks the next app rating prompt, if a rating handler is registered, so it does not
		// appear during the return from combat.
		var rating = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();
		if (rating != null)
		{
			rating.BlockNextPrompt();
		}
		// Goes through the map with ignoreArena set and then to the town, waiting for UI
		// transitions after each step before the next.
		yield return StartCoroutine(m_LoadingChain
			.AddChain(() => m_GameStateNavigation.GoToMap(m_LoadingChain, ignoreArena:true))
			.Execute());

		if (root != null) {
			yield return new WaitWhile(root.IsInTransition);
		}
		yield return StartCoroutine(m_LoadingChain
			.AddChain(() => m_GameStateNavigation.GoToTown(m_LoadingChain))
			.Execute());

		if (root != null) {
			yield return new WaitWhile(root.IsInTransition);
		}
		// Input comes back and the caller's action runs only after both scene changes have
		// finished.
		m_LoadingChain.EnableInputInstantly(true);
		if (finishAction != null)
		{
			finishAction.Invoke();
		}
		// Resets the base state to Map and turns off the gacha shortcut on the map UI before the
		// loading screen is hidden.
		if (root != null) {
			root.BaseRootState = "Map";
			yield return new WaitWhile(root.IsInTransition);
			var map = root.GetUiChildForState("Map").GetComponent<MapUI>();
			if (map != null) {
			    map.SetGachaShortCut(false);
			}
			root.HideUIElement("LoadingScreen");
		}

        m_GameStateNavigation.KeepLoadingScreen = false;
	}

    /// <summary>
    /// Uses the chain and navigation of the loader found in the registry, not necessarily this
    /// instance. It moves to the loading state, unloads the current combat (its UI too when
    /// unloadCombatUI is true), then restarts combat from the mission id and difficulty stored in
    /// the container, with hotspot 0 and no coop partner.
    /// </summary>
    public IEnumerator LoadNextWaveCombat(PersistentCombatContainer combatContainer, bool unloadCombatUI = false)
    {
        var loadingChain = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_LoadingChain;
        yield return StartCoroutine(loadingChain
            .AddSynchronous(MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.GoToGameState(GameState.Loading))
            .AddSynchronous(loadingChain.UnloadCombat(unloadCombatUI))
            .AddChain(() => MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.GoToCombat(combatContainer.CombatStartSharedDataObject.MissionBalancingId, 0, combatContainer.CombatStartSharedDataObject.DifficultyLevel, DIContainer.Player.SelectedFlockerList, null, loadingChain, string.Empty, combatContainer))
 			.Execute());
    }

	/// <summary>
	/// A null or empty mission id falls back to "mission_debug_level_01"; the other defaults are
	/// hotspot 0 and difficulty 1.
	/// </summary>
	public void StartBattleOnPlayground(string missionBalancing = null, int hotspotUID = 0, int difficulty = 1, FriendSharedGameData coopPartner = null)
	{
		StartCoroutine(StartBattleEnumerator(string.IsNullOrEmpty(missionBalancing) ? "mission_debug_level_01" : missionBalancing, hotspotUID, difficulty, coopPartner));
	}

	/// <summary>
	/// Polls once per frame until the UI root is back at its base state, then starts combat with
	/// the player's selected flockers.
	/// </summary>
	private IEnumerator StartBattleEnumerator(string missionBalancing, int hotspotUID, int difficulty, FriendSharedGameData coopPartner)
	{
		var loadingChain = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_LoadingChain;
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        while (uiRoot.CurrentState != uiRoot.BaseRootState)
        {
            yield return null;
        }
        yield return StartCoroutine(loadingChain
			.AddChain(() => MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.GoToCombat(missionBalancing, hotspotUID, difficulty, DIContainer.Player.SelectedFlockerList, coopPartner, loadingChain))
			.Execute());
	}

	/// <summary>
	/// Destroys Splash Screen GameObject
	/// </summary>
	public void DestroySplashScreen()
	{
		// Starts the teardown only once and only while the splash object still exists; later calls
		// see the stored coroutine and return.
		if (m_destorySplashCoroutine == null && m_SplashScreenGameObject != null)
		{
			m_destorySplashCoroutine = StartCoroutine(DestroySplashScreenAfterAnimation());
		}
	}

	/// <summary>
	/// The 0.5 second wait lets the End animation play before the camera and splash object are
	/// destroyed; unused assets are unloaded only when the splash object was there to destroy.
	/// </summary>
	private IEnumerator DestroySplashScreenAfterAnimation()
	{
		m_SplashScreenAnimator.SetTrigger("End");
		yield return new WaitForSeconds(0.5f);
		if (m_SplashScreenCamera != null)
		{
			Destroy(m_SplashScreenCamera);
		}
		if (m_SplashScreenGameObject != null)
		{
			Destroy(m_SplashScreenGameObject);
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// The quest service counts the trigger locally first; the server is asked only when it reports
	/// that a quest changed.
	/// </summary>
	public void RegisterClientTrigger(QuestTriggerSetup questTriggerSetup) {

        if (!DIContainerLogic.QuestService.RegisterClientTriggerAndCheckForQuestUpdate(DIContainer.Player, questTriggerSetup)) {
            return;
        }
        StartCoroutine(ExecuteRegisterClientTriggerOnServer(questTriggerSetup));
    }

    /// <summary>
    /// The server answer arrives through the callback; the loop polls each frame until the callback
    /// has stored a non-null result.
    /// </summary>
    private IEnumerator ExecuteRegisterClientTriggerOnServer(QuestTriggerSetup questTriggerSetup) {
        RegisterClientQuestTriggerSharedDataObject registerClientQuestTriggerSharedDataObject = null;    
        DIContainerWeb.LogicLayer.RegisterClientQuestTrigger(questTriggerSetup.m_TriggerTargetType, questTriggerSetup.m_TriggerTargetName, questTriggerSetup.m_OperationType, questTriggerSetup.m_Value, (o) => {
            registerClientQuestTriggerSharedDataObject = o;
        });
        while (registerClientQuestTriggerSharedDataObject == null) {
            yield return null;
        }
        bool succes = DIContainerWeb.GetAndHandleServerErrors(registerClientQuestTriggerSharedDataObject.ServerError);

        if (succes) {
            // None and NotAllowedTrigger both continue to the apply step; any other error value
            // throws ArgumentOutOfRangeException.
            switch (registerClientQuestTriggerSharedDataObject.Error) {
                case RegisterClientQuestTriggerError.None :
                    break;
                case RegisterClientQuestTriggerError.NotAllowedTrigger :
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        // A failed request ends the coroutine without changing the player.
        if (!succes) {
            yield break;
        }

        // The trigger is counted on the client's quest log already (RegisterClientTrigger); the
        // answer brings the server's status and loot of that same count, not a second count.
        foreach (QuestSharedDataObject questChange in registerClientQuestTriggerSharedDataObject.QuestChanges.QuestChanges) {
            foreach (TaskSharedDataObject taskChange in questChange.Tasks) {
                taskChange.TriggersDone = 0;
            }
        }
        // Applies the server's quest, task and inventory changes, then refreshes the hard and soft
        // currency displays, since a completed quest may have paid out either.
        registerClientQuestTriggerSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,DIContainerBalancing.TaskBalancingDataProvider);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + "item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + "item_currency_soft");

    }



}
