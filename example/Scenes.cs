// The scenes of the game, built in code when the client (or the example, for the boot scene) loads them by
// name: each builder makes the objects, components and serialized fields the client's scripts expect of
// that scene. The art of the scenes is not here: where a script refers to a piece of it, the piece is a
// blank placeholder object.
using System;
using System.Collections.Generic;
using System.Reflection;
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
		// screen's script, whether the scene is a screen (UIChild) or an element shown over screens
		// (BaseUIElement), and whether UILoader.Init loads it at start (else it is loaded when asked for).
		private sealed class UiSceneInfo
		{
			public Type Script;
			public UISceneType Type;
			public UILoadingState State;
		}

		private static readonly Dictionary<string, UiSceneInfo> UiScenes = new Dictionary<string, UiSceneInfo>
		{
			{ "Map", new UiSceneInfo { Script = typeof(MapUI), Type = UISceneType.UIScene, State = UILoadingState.NotLoaded } },
			{ "DailyReward", new UiSceneInfo { Script = typeof(DailyLoginUI), Type = UISceneType.UIScene, State = UILoadingState.NotLoaded } },
			{ "LoadingScreen", new UiSceneInfo { Script = typeof(LoadingScreenUI), Type = UISceneType.UIElement, State = UILoadingState.StartLoadingBlocking } },
			{ "CurrenciesDisplay", new UiSceneInfo { Script = typeof(UICurrenciesElement), Type = UISceneType.UIElement, State = UILoadingState.StartLoadingBlocking } },
			{ "QuestLog", new UiSceneInfo { Script = typeof(QuestLogUIElement), Type = UISceneType.UIElement, State = UILoadingState.StartLoadingBlocking } },
			{ "Tutorial", new UiSceneInfo { Script = typeof(TutorialUiElement), Type = UISceneType.UIElement, State = UILoadingState.StartLoadingBlocking } },
		};

		// Builds the named scene's objects (EngineHost.SceneBuilder).
		public static void Build(Scene scene)
		{
			Program.Stamp("building scene " + scene.name);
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
					if (BuildCombatScene(scene.name))
					{
						break;
					}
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
			ContentLoader contentLoader = bootObject.AddComponent<ContentLoader>();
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
		// scene), the screen's script, and an animator with the screen's triggers.
		private static GameObject UiSceneRoot(string name, params string[] triggers)
		{
			GameObject root = Host.Obj(name);
			root.AddComponent<Canvas>();
			root.AddComponent<GraphicRaycaster>();
			root.AddComponent<UIChild>();
			Host.Animated(root, Host.VisibilityController(triggers));
			return root;
		}

		// A UI scene of the table above: its root with the screen's or element's script, the script's scene
		// references as blank placeholders.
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
			if (script is DailyLoginUI dailyLogin)
			{
				// The calendar's day tiles: a tile prefab and the tile of today's reward.
				GameObject tile = EngineHost.CreateAsset("RewardSmall");
				RewardTile(tile);
				Host.Set(dailyLogin, "m_rewardSmallPrefab", tile);
				GameObject activeTile = Host.Obj("ActiveReward", root.transform);
				Host.Set(dailyLogin, "m_activeReward", RewardTile(activeTile));
			}
			Placeholders(script);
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
			Host.Set(town, "m_inputManager", Host.Child<TownInputManager>("Input", cameraSystem.transform));
			Host.Set(town, "m_cameraRotationTween", rotationTween);
			Host.Set(town, "m_cameraMotionTween", motionTween);
			Host.Set(town, "m_zoomFromMapCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
			Placeholders(town);
		}

		private static void BuildGachaInterior()
		{
			GameObject root = Host.Obj("GachaInterior_New");
			GachaInterior interior = root.AddComponent<GachaInterior>();
			interior.m_GachaFlockerRoot = Host.Obj("GachaFlockerRoot", root.transform).transform;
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
		// object of that kind under the script's object: the art the scene file would have linked.
		private static void Placeholders(MonoBehaviour script)
		{
			for (Type type = script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = field.IsPublic || field.GetCustomAttribute<SerializeField>() != null;
					if (!serialized || field.IsInitOnly || field.GetValue(script) as Object != null)
					{
						continue;
					}
					Type fieldType = field.FieldType;
					string name = field.Name.StartsWith("m_") ? field.Name.Substring(2) : field.Name;
					if (fieldType == typeof(GameObject))
					{
						field.SetValue(script, Host.Obj(name, script.transform));
					}
					else if (fieldType == typeof(Transform))
					{
						field.SetValue(script, Host.Obj(name, script.transform).transform);
					}
					else if (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract && IsEngineType(fieldType))
					{
						field.SetValue(script, Host.Obj(name, script.transform).AddComponent(fieldType));
					}
				}
			}
		}

		private static bool IsEngineType(Type type)
		{
			string ns = type.Namespace ?? string.Empty;
			return ns == "UnityEngine" || ns.StartsWith("UnityEngine.", StringComparison.Ordinal) || ns == "TMPro";
		}
	}
}
