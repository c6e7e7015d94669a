/*
 * Debug entry point that loads the game straight to the island. Start waits until the
 * infrastructure asset provider exists and reports initialized, then runs DelayedInit and
 * registers the loading bar. It then drives two LoadingChain runs: the first loads external
 * assets, balancing, the player profile and UI scenes, and the second loads the island scenes and
 * moves to the Map state. Afterwards it initializes accelerometer control if present. Last, it
 * applies the prop state named in m_propState to every PropStateSetter in the scene.
 */
using System;
using System.Collections;
using PELVAVIO.Client.AssetManagement;
using PELVAVIO.Shared.vLatest;
using UnityEngine;
using Diag = System.Diagnostics;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Chimera.UI;

public class DebugIslandStarter : ContentLoader
{
	#region public members
	/// <summary>
	/// Key looked up in the PropStateManager after loading. An unknown key logs an error and leaves
	/// the scene unchanged.
	/// </summary>
	[Space(10)]
	public string m_propState;

	#endregion

	#region private members
	#endregion

	#region MonoBehaviour method overrides

	/// <summary>
	/// The Start method initializes everything relevant to the Client and starts the load game method.
	/// </summary>
	protected IEnumerator Start()
	{
		#region 0) Init

		// Polls once per frame, with no timeout. A missing provider and an uninitialized provider
		// both keep it waiting.
		while (DIContainer.GetAssetProvider("AssetProviderInfrastructure") == null ||
				!DIContainer.GetAssetProvider("AssetProviderInfrastructure").m_Initialized)
		{
			yield return null;
		}

		// Yielding the started coroutine makes Start resume only after DelayedInit completes.
		yield return StartCoroutine(DelayedInit());

		// The loading bar is optional. It is only initialized and registered with DIContainer when
		// assigned.
		if (m_LoadingBar != null)
		{
			m_LoadingBar.Init();
			DIContainer.LoadingBar = m_LoadingBar;
		}

		DIContainer.GetLocaService().InitDefaultLoca(null, null, "startup_");

		#endregion
		#region 1) Load External Data

		// The chain is built with fluent calls, and Execute's result is run through
		// StartCoroutine, so Start continues only when that coroutine finishes.
		yield return StartCoroutine(
			m_LoadingChain
				.AddSynchronous(m_LoadingChain.InitFacebook())
				.AddSynchronous(m_LoadingChain.ConnectToHatch(HatchLoginMethod.FirstConnect))
				.AddSynchronous(m_LoadingChain.FetchHatchAccessToken())
				.AddSynchronous(m_LoadingChain.LoadExternalInfrastructureAssets(GetComponent<AssetManager>()))
				.AddSynchronous(m_LoadingChain.LoadExternalInfrastructureIntoCache(GetComponent<AssetManager>()))
				.AddSynchronous(m_LoadingChain.LoadExternalAdditionalAssetsProvider(GetComponent<AssetManager>()))
				.AddSynchronous(m_LoadingChain.LoadExternalAdditionalAssetsProviderIntoCache(GetComponent<AssetManager>()))
				.AddSynchronous(m_LoadingChain.LoadExternalAdditionalAssetsProviderContent(GetComponent<AssetManager>()))
				.AddSynchronous(m_LoadingChain.LoadExternalAdditionalAssetsProviderContentIntoCache(GetComponent<AssetManager>()))
				.AddSynchronous(() =>
				{
					// second init with other loca to be able to show error
					DIContainer.GetLocaService().InitDefaultLoca(null, null, string.Empty);
				})
				.AddSynchronous(m_LoadingChain.LoadBalancing())
				.AddSynchronous(() => m_LoadingChain.InitializeClientConfigBalancing())
				.AddParallel(m_LoadingChain.InitPaymentService())
				.AddParallel(m_LoadingChain.LoadExternalAssetBundles(GetComponent<AssetManager>()))
				.AddSynchronous(m_LoadingChain.LoadExternalAssetBundlesIntoCache(GetComponent<AssetManager>()))
				.AddSynchronous(m_LoadingChain.FetchPlayerProfile())
				.AddSynchronous(m_LoadingChain.LoadLevelCoroutine("UIRoot", true, true))
				.AddParallel(m_LoadingChain.InitUILoader())
				.AddChain(() => LoadNecessaryUIScenes(m_LoadingChain))
				.AddSynchronous (() => {
					// Sits after LoadBalancing and FetchPlayerProfile in the chain because it
					// reads the balancing providers and the player's inventory.
					DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);
					DIContainer.ItemAssetFactory.Initialize();
				})
				.Execute());

		#endregion

		#region 2) Load next level

		// go to island
		yield return StartCoroutine(
			m_LoadingChain
				.AddChain(() => GoToIsland(m_LoadingChain))
				.Execute());

		#endregion

		// start acc control
		AccelerometerControl accControl = GetComponent<AccelerometerControl>();
		// Unity's bool conversion skips this when the component is absent.
		if (accControl)
		{
			accControl.Init();
		}

		// Runs after both chains so that setters in the scenes loaded above can be found.
		SetPropStates();
	}

	#endregion

	#region Public Members

	/// <summary>
	/// Appends steps to the given chain and returns it. The order is: Loading state, island, town
	/// and gacha scenes, the Map UI, starting town and map, removing the splash screen, then the
	/// Map state.
	/// </summary>
	protected LoadingChain GoToIsland(LoadingChain loadingChain)
	{
		return loadingChain
			.AddSynchronous(m_GameStateNavigation.GoToGameState(GameState.Loading)) // needed so we get a fading
			.AddSynchronous(loadingChain.LoadLevelCoroutine("Island", false, true))
			.AddSynchronous(loadingChain.LoadLevelCoroutine("Town", true, true))
			.AddSynchronous(loadingChain.LoadLevelCoroutine("GachaInterior_New", true, true))
			.AddSynchronous(loadingChain.LoadUiScene("Map"))
			.AddSynchronous(loadingChain.StartTown())
			.AddSynchronous(loadingChain.StartMap(GameState.Initialization, false))
			.AddSynchronous(() =>
			{
				// The splash screen is removed only after town and map have started, just before
				// switching to the Map state.
				MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().DestroySplashScreen();
			})
			.AddSynchronous(m_GameStateNavigation.GoToGameState(GameState.Map));
	}

	/// <summary>
	/// Adds steps through m_LoadingChain but returns the parameter. These are the same object when
	/// Start calls this with m_LoadingChain.
	/// </summary>
	private LoadingChain LoadNecessaryUIScenes(LoadingChain loadingChain)
	{
		return loadingChain
			.AddSynchronous(m_LoadingChain.LoadUiScene("LoadingScreen"))
			.AddParallel(m_LoadingChain.LoadUiScene("DialogSequence"))
			.AddParallel(m_LoadingChain.LoadUiScene("DeveloperConsole"));
	}
	#endregion

	#region Private Members

	private void SetPropStates()
	{
		// Requires a GameStateNavigation on this same game object.
		GameStateNavigation worldMapNav = this.GetComponent<GameStateNavigation>();
		PropStateManager modelStateManager = worldMapNav.GetPropStateManager();
		PropState state = modelStateManager.GetPropState(m_propState);

		if (state == null)
		{
			DebugLog.Error(this.GetType(), "Unable to find a prop state for: " + m_propState);
			return;
		}

		// alter scene based on new state
		PropStateSetter[] setters = Object.FindObjectsOfType<PropStateSetter>();

		for (int i = 0; i < setters.Length; ++i)
		{
			// Setters are matched by game object name. Objects with no entry keep their current
			// state, and an object named Gate only changes if the state has a Gate entry.
			if (state.m_propStateEntries.ContainsKey(setters[i].gameObject.name))
			{
				setters[i].SetState(state.m_propStateEntries[setters[i].gameObject.name].m_stateName);
			}
		}
	}

	#endregion
}
