// The scenes of the game, built in code when the client (or the example, for the boot scene) loads them by
// name: each builder makes the objects, components and serialized fields the client's scripts expect of
// that scene. The art of the scenes is not here: where a script refers to a piece of it, the piece is a
// blank placeholder object.
//
// A job's own builders go in a file of their own, e.g. example/Scenes.Combat.cs, as another part of this
// partial class, hooked in by one static field there (no line here), e.g.
//     private static readonly bool s_combatScenes =
//         Builder("Combat", BuildCombat)                                     // builds that whole scene itself
//         && After("StartCombat", script => { ... })                         // finishes a UI scene of the table
//         && UiScene("Foo", typeof(FooUI), UILoadingState.NotLoaded)         // a UI scene the table lacks
//         && FieldPrefab(typeof(FooUI), "m_rowPrefab", typeof(FooRow));      // a field a blank does not serve
// (also FieldPart, FieldItems: see FieldTable).
// The registries below are made on first use, so such fields may run in any order.
using System;
using System.Collections.Generic;
using System.Reflection;
using Bellanor.UI;
using Chimera.UI;
using PELVAVIO.Client.AssetManagement;
using PELVAVIO.Client.Loot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		// The first scene, loaded by the example itself.
		public const string Boot = "Boot";

		// The boot object's navigation, to watch the game state.
		public static GameStateNavigation Navigation { get; private set; }

		// The UI scenes the UILoader knows (state name = scene name = name of the scene's root object): the
		// screen's script (the one the client finds on the scene's root), whether the scene is a screen
		// (UIChild) or an element shown over screens (BaseUIElement), whether UILoader.Init loads it at
		// start (else it is loaded when the client asks for it by name), and the client's other scripts on
		// the root (a scene's older screen script beside its main one).
		private sealed class UiSceneInfo
		{
			public Type Script;
			public UISceneType Type;
			public UILoadingState State;
			public List<Type> Also = new List<Type>();
		}

		// What a script's serialized field holds where a blank placeholder is not enough (by the script's
		// type and the field's name): an object carrying a script or component the client takes from it
		// (a slot; or a prefab, kept out of the scenes, that the script instantiates), or a number of items.
		private sealed class FieldSpec
		{
			public Type Carries;
			public bool Prefab;
			public int Count = -1;
		}

		private static Dictionary<Type, Dictionary<string, FieldSpec>> s_fields;

		private static Dictionary<string, UiSceneInfo> s_uiScenes;
		private static Dictionary<string, Action<Scene>> s_builders;
		private static Dictionary<string, List<Action<MonoBehaviour>>> s_after;

		private static Dictionary<string, UiSceneInfo> UiScenes
		{
			get
			{
				if (s_uiScenes == null)
				{
					s_uiScenes = new Dictionary<string, UiSceneInfo>();
					UiSceneTable();
				}
				return s_uiScenes;
			}
		}

		// The UI scenes: those the start shows, loaded blocking at start; those the client loads by name
		// before it opens them, loaded then; the others (which it opens or looks up without loading), at start.
		private static void UiSceneTable()
		{
			const UILoadingState blocking = UILoadingState.StartLoadingBlocking;
			const UILoadingState start = UILoadingState.StartLoading;
			const UILoadingState asked = UILoadingState.NotLoaded;
			UiScene("Map", typeof(MapUI), asked);
			UiScene("DailyReward", typeof(DailyLoginUI), asked);
			UiScene("LoadingScreen", typeof(LoadingScreenUI), blocking);
			UiScene("CurrenciesDisplay", typeof(UICurrenciesElement), blocking);
			UiScenes["CurrenciesDisplay"].Also.Add(typeof(ShopInvoker));   // its buttons open the currencies' shops
			UiScene("QuestLog", typeof(QuestLogUIElement), blocking);
			UiScene("Tutorial", typeof(TutorialUiElement), blocking);
			UiScene("AvailableScoutsDisplay", typeof(AvailableScoutsDisplay), start);
			UiScene("AsyncOperationsDisplay", typeof(AsynchOperationsDisplay), start);
			UiScene("Toast", typeof(UIToastsElement), start);
			UiScene("WarningPopup", typeof(WarningPopupUI), start);
			UiScene("FlockerDetails", typeof(FlockerDetailsUI), asked);
			UiScene("PlayerInfo", typeof(PlayerInfoMainUI), start);
			UiScene("StartCombat", typeof(BattlePreparationMainUI), start);
			UiScene("PvPArena", typeof(PvPArenaUI), asked);
			UiScene("AutoFight", typeof(AutoBattleUI), asked);
			UiScene("TeamManager", typeof(TeamManagerMainUI), start);
			UiScenes["TeamManager"].Also.Add(typeof(TeamManagerUIScene));
			UiScene("Shop", typeof(ShopUI), start);
			UiScenes["Shop"].Also.Add(typeof(ShopInvoker));
			UiScene("Ranking", typeof(RankingResultUI), asked);
			UiScene("ClanManager", typeof(ClanManagerUI), asked);
			UiScene("QuestDetails", typeof(QuestDetailsUI), start);
			UiScene("PvPLeagueResult", typeof(PvPLeagueResultUI), start);
			UiScene("EventResult", typeof(EventResultUI), start);   // ServerRequestInvoker looks it up without loading it
			UiScene("EventDetails", typeof(EventDetailsMainUI), asked);
			UiScene("CombatWon", typeof(CombatWonMainUI), asked);
			UiScene("SpecialOffer", typeof(SpecialOfferUI), asked);
			UiScene("NewsRadioStation", typeof(NewsSummaryUI), asked);
			UiScenes["NewsRadioStation"].Also.Add(typeof(ShopInvoker));
			UiScene("InvitePlayer", typeof(InviteFriendUI), start);
			UiScene("Gacha", typeof(GachaHutUI), asked);
			UiScenes["Gacha"].Also.Add(typeof(ShopInvoker));
			UiScene("EventPreview", typeof(EventPreviewUI), asked);
			UiScene("CombatPause", typeof(CombatPauseUI), asked);
			UiScene("CombatLost", typeof(CombatLostMainUI), asked);
			UiScene("ClanLevelUp", typeof(ClanLevelUp), asked);
			UiScene("Scouts", typeof(ScoutsUI), asked);
			UiScene("PlayerLevelUp", typeof(PlayerLevelUp), asked);
			UiScene("PigDetails", typeof(PigDetailsUI), asked);
			UiScene("FlockerEvolution", typeof(FlockerEvolutionUI), start);
			UiScene("DungeonKeys", typeof(DungeonKeysUI), asked);
			UiScene("ConnectionLost", typeof(NoInternetUI), asked);
			UiScene("Collection", typeof(CollectionUI), asked);
			UiScene("AdventureDetails", typeof(AdventureDetailsUI), start);
			UiScene("WaveCombatMap", typeof(WaveCombatMapUI), asked);
			UiScene("PvPLeagueInfo", typeof(PVPLeagueInfoUI), start);
			UiScene("GeneralInfoPopup", typeof(GeneralInfoPopup), start);
			UiScene("DialogSequence", typeof(DialogSequenceUI), asked);
			UiScene("Combat", typeof(CombatUI), asked);
			UiScene("BoosterEventDetails", typeof(BoosterEventDetailsUI), start);
			UiScene("AppRatingRequest", typeof(AppRatingRequest), start);
			UiScene("AgeVerification", typeof(AgeVerificationUI), start);
			UiScene("AdChest", typeof(AdChestUI), start);
			UiScene("DeveloperConsole", typeof(DeveloperConsoleUIElement), asked);
		}

		// The fields of the scenes' scripts that need more than a blank placeholder.
		private static void FieldTable()
		{
			FieldPrefab(typeof(ScoutsUI), "m_perkPrefab", typeof(ScoutPerkBlind));
			foreach (string slot in new[] { "m_evolvableFlockerRectSlot", "m_fusionTargetSlot", "m_fusionSourceSlot" })
			{
				FieldPart(typeof(TeamManagerUIScene), slot, typeof(TeamSlot));
			}
			FieldItems(typeof(TeamManagerMainUI), "m_tabToggleList", Enum.GetValues(typeof(TeamManagerState)).Length);
			FieldPrefab(typeof(SnapBanner), "m_bannerPrefab", typeof(LayoutElement));
			FieldItems(typeof(GachaHutUI), "m_rollOptions", 4);
			FieldItems(typeof(GachaHutUI), "m_eggSlotToggles", Enum.GetValues(typeof(GachaRoolOptionState)).Length);
			FieldItems(typeof(GachaHutUI), "m_flockerPreviewImage", 2);
			FieldItems(typeof(GachaHutUI), "m_flcokerPreviewStars", 5);
			FieldItems(typeof(GachaHutUI), "m_flcokerPreviewStarsOld", 5);
		}

		private static Dictionary<string, FieldSpec> Fields(Type script)
		{
			if (s_fields == null)
			{
				s_fields = new Dictionary<Type, Dictionary<string, FieldSpec>>();
				FieldTable();
			}
			if (!s_fields.ContainsKey(script))
			{
				s_fields[script] = new Dictionary<string, FieldSpec>();
			}
			return s_fields[script];
		}

		// The script's field holds a prefab whose copies carry that script or component.
		private static bool FieldPrefab(Type script, string field, Type carries)
		{
			Fields(script)[field] = new FieldSpec { Carries = carries, Prefab = true };
			return true;
		}

		// The script's field holds an object of the scene carrying that script or component.
		private static bool FieldPart(Type script, string field, Type carries)
		{
			Fields(script)[field] = new FieldSpec { Carries = carries };
			return true;
		}

		// The script's list or array field holds that many items (each carrying that script or component,
		// or a placeholder of the item type).
		private static bool FieldItems(Type script, string field, int count, Type carries = null)
		{
			Fields(script)[field] = new FieldSpec { Carries = carries, Count = count };
			return true;
		}

		// Adds (or replaces) a UI scene of the table: its root's script and when it is loaded; a screen
		// (UIChild at its root) unless the script is an element or an overlay.
		private static bool UiScene(string name, Type script, UILoadingState state)
		{
			UISceneType type = typeof(BaseUIElement).IsAssignableFrom(script) ? UISceneType.UIElement
				: typeof(BaseUIOverlay).IsAssignableFrom(script) ? UISceneType.Overlay : UISceneType.UIScene;
			UiScenes[name] = new UiSceneInfo { Script = script, Type = type, State = state };
			return true;
		}

		// A job's builder of a whole scene, used instead of the one here.
		private static bool Builder(string name, Action<Scene> build)
		{
			if (s_builders == null)
			{
				s_builders = new Dictionary<string, Action<Scene>>();
			}
			s_builders[name] = build;
			return true;
		}

		// A job's finish of a UI scene of the table, run on its root's script after the table's build.
		private static bool After(string name, Action<MonoBehaviour> finish)
		{
			if (s_after == null)
			{
				s_after = new Dictionary<string, List<Action<MonoBehaviour>>>();
			}
			if (!s_after.ContainsKey(name))
			{
				s_after[name] = new List<Action<MonoBehaviour>>();
			}
			s_after[name].Add(finish);
			return true;
		}

		// Builds the named scene's objects (EngineHost.SceneBuilder).
		public static void Build(Scene scene)
		{
			Program.Stamp("building scene " + scene.name);
			if (s_builders != null && s_builders.ContainsKey(scene.name))
			{
				s_builders[scene.name](scene);
				return;
			}
			switch (scene.name)
			{
				case Boot:
					BuildBoot();
					break;
				case "UIRoot":
					BuildUIRoot();
					break;
				case "UnloadBuffer":
					// An empty scene: loading it alone unloads what is not kept across loads.
					break;
				case "Island":
					BuildIsland();
					break;
				case "Town":
					BuildTown();
					break;
				case "GachaInterior_New":
					BuildGachaInterior();
					break;
				case "Map":
					BuildMapUI();
					break;
				default:
					if (UiScenes.ContainsKey(scene.name))
					{
						BuildUiScene(scene.name, UiScenes[scene.name]);
						break;
					}
					// Any other scene the client loads by name (for example the map's animation scenes
					// named in the balancing) is a root object of that name with an Animator, the shape
					// GameStateNavigation.LoadMapAnimations looks for.
					GameObject root = Host.Obj(scene.name);
					Host.Animated(root, new RuntimeAnimatorController());
					break;
			}
		}

		// ---- Boot ----

		// The boot scene: the registry first, the boot event system, and the ContentLoader object (kept across
		// scene loads) with the splash screen, its camera and the loading bar under it.
		private static void BuildBoot()
		{
			Host.Obj("MonoBehaviourRegistry").AddComponent<MonoBehaviourRegistry>();

			GameObject eventSystem = Host.Obj("EventSystem");
			eventSystem.AddComponent<EventSystem>();

			GameObject bootObject = Host.Obj("ContentLoader");
			ContentLoader contentLoader = (ContentLoader)bootObject.AddComponent(s_bootStarter);
			LoadingChain loadingChain = bootObject.AddComponent<LoadingChain>();
			GameStateNavigation navigation = bootObject.AddComponent<GameStateNavigation>();
			bootObject.AddComponent<AssetManager>();
			bootObject.AddComponent<CronJobInvoker>();
			bootObject.AddComponent<ServerRequestInvoker>();
			bootObject.AddComponent<QuestDialogHandler>();
			bootObject.AddComponent<AccelerometerControl>();
			bootObject.AddComponent<TimeSynchronizer>();
			NetworkConnectionFaker faker = bootObject.AddComponent<NetworkConnectionFaker>();
			HatchConnectionManager hatchConnectionManager = bootObject.AddComponent<HatchConnectionManager>();
			bootObject.AddComponent<TutorialMgr>();
			bootObject.AddComponent<NotificationMgr>();
			bootObject.AddComponent<HatchAdsManager>();
			bootObject.AddComponent<ItemAssetFactory>();
			bootObject.AddComponent<ShopHelper>();
			bootObject.AddComponent<SocialNetworkHandler>();
			bootObject.AddComponent<AppRatingHandler>();

			// The prop states of the map (none: the placeholder scenes hold no props).
			Host.Set(navigation, "m_propStateReference", ScriptableObject.CreateInstance<PropStateReferences>());

			// A shipped build fakes no connection errors.
			NetworkConnectionFakedError none = new NetworkConnectionFakedError
			{
				m_resolved = true,
				m_ServerError = PELVAVIO.Shared.vLatest.SharedDataObjects.SharedDataBaseObject.NetworkError.Success
			};
			Host.Set(faker, "m_generalConnectionFakedError", none);

			// The splash screen plays its logos and then stays on the title screen until "End".
			GameObject splash = Host.Obj("SplashScreen", bootObject.transform);
			splash.AddComponent<Canvas>();
			RuntimeAnimatorController splashController = new RuntimeAnimatorController();
			splashController.AddParameter("End", AnimatorControllerParameterType.Trigger);
			splashController.AddLayer("Visibility", "Logos", "TitleScreen", "Hidden");
			splashController.AddState("Visibility", "Logos", 1f);
			splashController.AddTransition("Visibility", "Logos", "TitleScreen", true);
			splashController.AddTransition("Visibility", "TitleScreen", "Hidden", false, "End");
			Host.Animated(splash, splashController);

			GameObject splashCamera = Host.Obj("SplashScreenCamera", bootObject.transform);
			splashCamera.AddComponent<Camera>();

			LoadingBar loadingBar = Host.Child<LoadingBar>("LoadingBar", splash.transform);
			BuildLoadingBar(loadingBar);

			GameObject loadingText = Host.Label("LoadingText", splash.transform).gameObject;

			contentLoader.m_LoadingChain = loadingChain;
			contentLoader.m_GameStateNavigation = navigation;
			contentLoader.m_HatchConnectionManager = hatchConnectionManager;
			contentLoader.m_NetworkConnectionFaker = faker;
			contentLoader.m_SplashScreenGameObject = splash;
			contentLoader.m_SplashScreenCamera = splashCamera;
			contentLoader.m_EventSystem = eventSystem;
			contentLoader.m_LoadingText = loadingText;
			contentLoader.m_LoadingBar = loadingBar;

			// Sounds (none: the audio asset references are empty); the audio manager keeps itself across
			// scene loads.
			AudioManager audioManager = Host.Obj("AudioManager").AddComponent<AudioManager>();
			audioManager.m_assetReference = ScriptableObject.CreateInstance<AudioAssetReferences>();

			Navigation = navigation;
		}

		// The loading bar's labels and containers: what the host prints as the client's progress and errors.
		private static void BuildLoadingBar(LoadingBar loadingBar)
		{
			Transform t = loadingBar.transform;
			GameObject info = Host.Obj("InfoContainer", t);
			GameObject error = Host.Obj("ErrorContainer", t);
			Host.Set(loadingBar, "m_InfoContainer", info);
			Host.Set(loadingBar, "m_InfoLabel", Host.Label("InfoLabel", info.transform));
			Host.Set(loadingBar, "m_InfoLabelCopy", Host.Label("InfoLabelCopy", info.transform));
			Host.Set(loadingBar, "m_InfoProgress", Host.Obj("InfoProgress", info.transform).AddComponent<Animator>());
			Host.Set(loadingBar, "m_InfoProgressLabel", Host.Label("InfoProgressLabel", info.transform));
			Host.Set(loadingBar, "m_ErrorLabel", Host.Label("ErrorLabel", error.transform));
			Host.Set(loadingBar, "m_ErrorContainer", error);
			GameObject button = Host.Obj("ErrorButton", error.transform);
			button.AddComponent<Button>();
			Host.Set(loadingBar, "m_ErrorButton", button);
			Host.Set(loadingBar, "m_ErrorWithActionLabel", Host.Label("ErrorWithActionLabel", error.transform));
			Host.Set(loadingBar, "m_ActionButtonLabel", Host.Label("ActionButtonLabel", button.transform));
			Host.Set(loadingBar, "m_wideScreenAnimator", Host.Obj("Background", t).AddComponent<Animator>());
		}

		// ---- UIRoot ----

		// The UI root (kept across scene loads by UIRoot.Awake): UIRoot and its UILoader, the root UI scenes
		// are parented under, the interface camera and the UI's event system.
		private static void BuildUIRoot()
		{
			GameObject root = Host.Obj("UIRoot");
			UILoader loader = root.AddComponent<UILoader>();
			UIRoot uiRoot = root.AddComponent<UIRoot>();
			root.AddComponent<UIGlobalVariables>();

			loader.m_SceneRoot = Host.Obj("Scenes", root.transform).transform;
			loader.m_LoadingRoot = Host.Obj("Loading", root.transform).transform;
			foreach (KeyValuePair<string, UiSceneInfo> scene in UiScenes)
			{
				loader.m_sceneLoadingInfos.Add(new UILoadingInfo
				{
					m_StateName = scene.Key,
					m_LevelName = scene.Key,
					m_LoadAsynch = true,
					m_BlockingLoad = scene.Value.State == UILoadingState.StartLoadingBlocking,
					m_LoadingState = scene.Value.State,
					m_UiSceneType = scene.Value.Type
				});
			}

			// The interface camera, tagged as the UI's scripts find it (FindGameObjectWithTag("UICamera")).
			uiRoot.m_InterfaceCamera = Host.Child<Camera>("InterfaceCamera", root.transform);
			uiRoot.m_InterfaceCamera.tag = "UICamera";
			// Orthographic, a world unit a pixel, so the interface's rects lie on screen where they are placed.
			uiRoot.m_InterfaceCamera.orthographic = true;
			uiRoot.m_InterfaceCamera.orthographicSize = Screen.height * 0.5f;
			uiRoot.m_RenderTextureManagerRoot = Host.Obj("RenderTextures", root.transform).transform;
			List<SortingLayerToZPosition> layers = new List<SortingLayerToZPosition>();
			string[] names = { "BaseLayer", "Layer1", "Layer2", "Layer3", "Layer4", "Layer5" };
			for (int i = 0; i < names.Length; i++)
			{
				layers.Add(new SortingLayerToZPosition { m_SortingLayer = names[i], m_ZPosition = 100f - 10f * i });
			}
			Host.Set(uiRoot, "m_sortingLayerToZPositions", layers);

			Host.Child<EventSystem>("UIEventSystem", root.transform);
		}

		// A UI scene's root: a canvas with its raycaster, the UIChild the UILoader registers (named as the
		// scene), the disabler that keeps it inactive while it is not shown, the screen's script, and an
		// animator with the screen's triggers.
		private static GameObject UiSceneRoot(string name, params string[] triggers)
		{
			GameObject root = Host.Obj(name);
			root.AddComponent<Canvas>();
			root.AddComponent<GraphicRaycaster>();
			root.AddComponent<UIChild>();
			root.AddComponent<BaseUIDisabler>();
			Host.Animated(root, Host.VisibilityController(triggers));
			return root;
		}

		// A UI scene of the table above: its root with the screen's or element's script, the prefabs the
		// script instantiates, the script's scene references as blank placeholders, then the jobs' finish.
		private static void BuildUiScene(string name, UiSceneInfo info)
		{
			GameObject root;
			if (info.Type == UISceneType.UIScene)
			{
				root = UiSceneRoot(name);
			}
			else
			{
				root = Host.Obj(name);
				root.AddComponent<Canvas>();
				root.AddComponent<GraphicRaycaster>();
				Host.Animated(root, Host.VisibilityController());
			}
			MonoBehaviour script = (MonoBehaviour)root.AddComponent(info.Script);
			if (root.GetComponent<UIChild>() != null)
			{
				Placeholders(root.GetComponent<UIChild>());
			}
			List<MonoBehaviour> scripts = new List<MonoBehaviour> { script };
			foreach (Type also in info.Also)
			{
				scripts.Add((MonoBehaviour)root.AddComponent(also));
			}
			if (script is QuestLogUIElement questLog)
			{
				// The quest buttons, event first (GetButtonFromEnum takes slot 0 as the event's).
				questLog.m_questButtons[0] = (QuestLogButton)Part("EventButton", root.transform, typeof(QuestLogEventButton));
			}
			if (script is ShopUI shop)
			{
				// One shop state (the one every shop falls back to): the root its offer blinds are laid
				// out under, in a scroll view, and the blind prefab.
				GameObject blinds = Blank("Blinds", root.transform);
				blinds.AddComponent<ScrollRect>();
				ShopState state = new ShopState { m_State = "Default", m_Root = blinds.transform };
				state.m_BlindPrefab = (BaseShopOfferBlind)Item(shop, new FieldSpec { Carries = typeof(LargeShopOfferBlind), Prefab = true }, typeof(BaseShopOfferBlind), "Blind", 0);
				Host.Set(state, "m_specialBlinds", new List<GameObject>());
				Host.Set(shop, "m_stateRootMappings", new List<ShopState> { state });
			}
			if (script is DailyLoginUI dailyLogin)
			{
				// The calendar's day tiles: a tile prefab and the tile of today's reward.
				GameObject tile = EngineHost.CreateAsset("RewardSmall");
				RewardTile(tile);
				Host.Set(dailyLogin, "m_rewardSmallPrefab", tile);
				GameObject activeTile = Host.Obj("ActiveReward", root.transform);
				Host.Set(dailyLogin, "m_activeReward", RewardTile(activeTile));
			}
			foreach (MonoBehaviour each in scripts)
			{
				Placeholders(each);
			}
			if (s_after != null && s_after.ContainsKey(name))
			{
				foreach (Action<MonoBehaviour> finish in s_after[name])
				{
					finish(script);
				}
			}
		}

		// A day tile of the daily login calendar (a UI object, laid out by its rect): its script, icon and
		// animator.
		private static SmallRewardElement RewardTile(GameObject tile)
		{
			tile.AddComponent<RectTransform>();
			Image icon = Host.Child<Image>("Icon", tile.transform);
			Host.Animated(tile, Host.Controller("Base", new[] { "Idle" }, "Claimed"));
			SmallRewardElement element = tile.AddComponent<SmallRewardElement>();
			Host.Set(element, "m_Icon", icon);
			return element;
		}

		// The world map's screen.
		private static void BuildMapUI()
		{
			GameObject root = UiSceneRoot("Map", "Island", "Town", "Scouting", "CameraTransition");
			// The player's icon in the map's corner (CoreMapState finds it by the registry).
			Placeholders(Host.Child<PlayerIcon>("PlayerIcon", root.transform));
			// The navigation buttons: shown (state "NavigationPossible" of the visibility layer, which
			// MapUI.HideNavigationButton waits for) while the bool of that name is set.
			RuntimeAnimatorController controller = root.GetComponent<Animator>().runtimeAnimatorController;
			foreach (string flag in new[] { "NavigationPossible", "HideNavigationButton", "Scouting" })
			{
				controller.AddParameter(flag, AnimatorControllerParameterType.Bool);
			}
			controller.AddTransition("Visibility", "Visible", "NavigationPossible", false, "NavigationPossible");
			controller.AddTransition("Visibility", "NavigationPossible", "Visible", false, "!NavigationPossible");
			controller.AddTransition("Visibility", "NavigationPossible", "Hidden", false, "Hide");
			MapUI mapUi = root.AddComponent<MapUI>();
			Host.Obj("MarkersDisplay", root.transform);
			Placeholders(mapUi);
		}

		// ---- the island (world map), the town and the gacha interior ----

		private static void BuildIsland()
		{
			GameObject root = Host.Obj("Island");
			CoreMapState map = root.AddComponent<CoreMapState>();

			// The map camera: root (controller) > rotation (tween) > pan and zoom (tween) > camera.
			GameObject cameraRoot = Host.Obj("CameraRoot", root.transform);
			GameObject rotation = Host.Obj("RotationRoot", cameraRoot.transform);
			CHRotationTween rotationTween = rotation.AddComponent<CHRotationTween>();
			GameObject panAndZoom = Host.Obj("PanAndZoomRoot", rotation.transform);
			CHMotionTween panTween = panAndZoom.AddComponent<CHMotionTween>();
			GameObject camera = Host.Obj("MapCamera", panAndZoom.transform);
			camera.AddComponent<Camera>();
			camera.tag = "MainCamera";   // the scene's main camera (the map's pickups find it by this tag)
			Host.Animated(camera, Host.Controller("Base", new[] { "Idle" }));
			MapCameraController cameraController = cameraRoot.AddComponent<MapCameraController>();
			Host.Set(cameraController, "m_rotationRoot", rotation.transform);
			Host.Set(cameraController, "m_panAndZoomRoot", panAndZoom.transform);

			Host.Set(map, "m_cameraRoot", cameraRoot);
			Host.Set(map, "m_townApproachMotionTween", cameraRoot.AddComponent<CHMotionTween>());
			Host.Set(map, "m_markerApproachMotionTween", Host.Child<CHMotionTween>("MarkerApproach", cameraRoot.transform));
			Host.Set(map, "m_cameraZoomCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
			Host.Set(map, "m_markerApproachZoomCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
			Host.Set(map, "m_scoutingSequenceController", Host.Child<ScoutingSequenceController>("ScoutingSequence", root.transform));

			// Where CoreMapState moves the town's scene object (transform.Find("Town/SceneRoot")).
			Host.Obj("SceneRoot", Host.Obj("Town", root.transform).transform);
			Placeholders(map);
		}

		private static void BuildTown()
		{
			GameObject root = Host.Obj("Town");
			CoreTownState town = root.AddComponent<CoreTownState>();
			Host.Animated(root, Host.Controller("Base", new[] { "Idle" }));

			// The town's camera system stays on while the rest of the town is hidden.
			GameObject cameraSystem = Host.Obj("CameraSystem", root.transform);
			CHRotationTween rotationTween = cameraSystem.AddComponent<CHRotationTween>();
			CHMotionTween motionTween = cameraSystem.AddComponent<CHMotionTween>();
			GameObject lookCamera = Host.Obj("LookAroundCamera", cameraSystem.transform);
			lookCamera.AddComponent<Camera>();
			Host.Set(town, "m_lookCamera", lookCamera.AddComponent<LookAroundCamera>());
			// The town's input sits on the look-around camera, whose camera and controller it takes.
			Host.Set(town, "m_inputManager", lookCamera.AddComponent<TownInputManager>());
			Host.Set(town, "m_cameraRotationTween", rotationTween);
			Host.Set(town, "m_cameraMotionTween", motionTween);
			Host.Set(town, "m_zoomFromMapCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
			Host.Set(town, "m_clanBanner", TownClanBanner(root.transform));
			Placeholders(town);
		}

		private static void BuildGachaInterior()
		{
			GameObject root = Host.Obj("GachaInterior_New");
			GachaInterior interior = root.AddComponent<GachaInterior>();
			// The flocker's root sits two levels under the spawner, whose animator CoreTownState waits on (Idle: hatch over).
			GameObject spawner = Host.Obj("Spawner", root.transform);
			Host.Animated(spawner, Host.Controller("Base Layer", new[] { "Idle" }));
			interior.m_GachaFlockerRoot = Host.Obj("GachaFlockerRoot", Host.Obj("Anchor", spawner.transform).transform).transform;
			interior.m_leavingGachaFlockerRoot = Host.Obj("LeavingGachaFlockerRoot", root.transform).transform;
			interior.m_gachaFlockerAnimator = Host.Obj("GachaFlocker", root.transform).AddComponent<Animator>();
			interior.m_gachaInteriorAnimator = root.AddComponent<Animator>();
			GameObject camera = Host.Obj("GachaCamera", root.transform);
			camera.AddComponent<Camera>();
			interior.m_Camera = camera;
		}

		// ---- placeholders ----

		// Every serialized field of the script that refers to a scene object of the engine's own kinds
		// (GameObject, Transform, or an engine or TextMeshPro component) and is still empty gets a blank
		// object of that kind under the script's object: the art the scene file would have linked. An
		// Animator gets the show/hide states of a screen. A field of one of the client's own scripts
		// refers to the one on the object or above it, else to a new child carrying it, whose fields are
		// filled the same way (to a small depth); a script the client already runs elsewhere and finds
		// through its registry (a manager, the map, the town) stays empty, as a scene cannot link it.
		private const int PlaceholderDepth = 3;

		private static void Placeholders(MonoBehaviour script)
		{
			Placeholders(script, 0);
		}

		private static void Placeholders(MonoBehaviour script, int depth)
		{
			for (Type type = script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = field.IsPublic || field.GetCustomAttribute<SerializeField>() != null;
					if (!serialized || field.IsInitOnly)
					{
						continue;
					}
					string name = field.Name.StartsWith("m_") ? field.Name.Substring(2) : field.Name;
					FieldSpec spec;
					if (Fields(type).TryGetValue(field.Name, out spec) || Fields(script.GetType()).TryGetValue(field.Name, out spec))
					{
						Specified(script, field, spec, name, depth);
					}
					else if (field.FieldType.IsArray && field.GetValue(script) is Array array)
					{
						// A fixed row of slots (an array the script sizes itself): each empty one filled.
						for (int i = 0; i < array.Length; i++)
						{
							if (array.GetValue(i) as Object == null)
							{
								array.SetValue(Placeholder(script, field.FieldType.GetElementType(), name + i, depth), i);
							}
						}
					}
					else if (field.GetValue(script) as Object == null)
					{
						Object placeholder = Placeholder(script, field.FieldType, name, depth);
						if (placeholder != null)
						{
							field.SetValue(script, placeholder);
						}
					}
				}
			}
		}

		// A field of the table above, when it is still empty.
		private static void Specified(MonoBehaviour script, FieldInfo field, FieldSpec spec, string name, int depth)
		{
			if (spec.Count < 0)
			{
				if (field.GetValue(script) as Object == null)
				{
					field.SetValue(script, Item(script, spec, field.FieldType, name, depth));
				}
				return;
			}
			if (field.FieldType.IsArray)
			{
				Array items = Array.CreateInstance(field.FieldType.GetElementType(), spec.Count);
				for (int i = 0; i < spec.Count; i++)
				{
					items.SetValue(Item(script, spec, field.FieldType.GetElementType(), name + i, depth), i);
				}
				field.SetValue(script, items);
				return;
			}
			System.Collections.IList list = field.GetValue(script) as System.Collections.IList;
			if (list == null || list.Count == 0)
			{
				list = (System.Collections.IList)Activator.CreateInstance(field.FieldType);
				for (int i = 0; i < spec.Count; i++)
				{
					list.Add(Item(script, spec, field.FieldType.GetGenericArguments()[0], name + i, depth));
				}
				field.SetValue(script, list);
			}
		}

		// One object of a field of the table, as the field's type holds it.
		private static Object Item(MonoBehaviour script, FieldSpec spec, Type type, string name, int depth)
		{
			if (spec.Carries == null)
			{
				return Placeholder(script, type, name, depth);
			}
			GameObject go;
			if (spec.Prefab)
			{
				go = EngineHost.CreateAsset(name);
				go.AddComponent<RectTransform>();
			}
			else
			{
				go = Blank(name, script.transform);
			}
			Host.Animated(go, Host.VisibilityController());
			Component carried = go.AddComponent(spec.Carries);
			if (carried is MonoBehaviour behaviour && depth < PlaceholderDepth)
			{
				Placeholders(behaviour, depth + 1);
			}
			if (type == typeof(GameObject))
			{
				return go;
			}
			return typeof(Transform).IsAssignableFrom(type) ? go.transform : carried;
		}

		// The placeholder of a field of that type, or null where it stays empty.
		private static Object Placeholder(MonoBehaviour script, Type fieldType, string name, int depth)
		{
			if (fieldType == typeof(GameObject))
			{
				return Blank(name, script.transform);
			}
			if (fieldType == typeof(Transform) || fieldType == typeof(RectTransform))
			{
				return Blank(name, script.transform).transform;
			}
			if (fieldType == typeof(Animator))
			{
				return Host.Animated(Blank(name, script.transform), Host.VisibilityController());
			}
			if (!typeof(Component).IsAssignableFrom(fieldType) || fieldType.IsAbstract)
			{
				return null;
			}
			if (IsEngineType(fieldType))
			{
				return Blank(name, script.transform).AddComponent(fieldType);
			}
			if (fieldType.Assembly != typeof(MapUI).Assembly)
			{
				return null;
			}
			Component own = script.GetComponentInParent(fieldType);
			if (own != null)
			{
				return own;
			}
			if (depth >= PlaceholderDepth || Registered(fieldType))
			{
				return null;
			}
			return Part(name, script.transform, fieldType, depth + 1);
		}

		// A child carrying one of the client's scripts and a show/hide animator (which scripts often take
		// from their own object), its fields filled as above.
		private static Component Part(string name, Transform parent, Type script, int depth = 1)
		{
			GameObject go = Blank(name, parent);
			Host.Animated(go, Host.VisibilityController());
			Component part = go.AddComponent(script);
			if (part is MonoBehaviour behaviour)
			{
				Placeholders(behaviour, depth);
			}
			return part;
		}

		// A blank child, laid out by its rect as every object of a UI scene is.
		private static GameObject Blank(string name, Transform parent)
		{
			GameObject go = Host.Obj(name, parent);
			go.AddComponent<RectTransform>();
			return go;
		}

		// Whether the client's registry already holds a script of that type.
		private static bool Registered(Type type)
		{
			if (MonoBehaviourRegistry.Instance == null)
			{
				return false;
			}
			System.Collections.IDictionary registered = (System.Collections.IDictionary)Host.Get(MonoBehaviourRegistry.Instance, "m_monoBehaviours");
			return registered.Contains(type) && registered[type] as Object != null;
		}

		private static bool IsEngineType(Type type)
		{
			string ns = type.Namespace ?? string.Empty;
			return ns == "UnityEngine" || ns.StartsWith("UnityEngine.", StringComparison.Ordinal) || ns == "TMPro";
		}
	}
}
