// The battle's scenes and art, built in code as the other scenes are (Scenes): the combat screens the
// loading chain loads by name (StartCombat, Combat, WaveCombatMap, CombatWon, CombatLost, CombatPause,
// AutoFight), the battleground scene named by the battle's CombatBackgroundBalancingData (its
// GamePlayInitalization with the player's team, the roots, input and camera), and the character art the
// combat factories instantiate: the "Flocker" and "Pig" base objects with their character controllers, one
// blank character asset per flocker and pig asset name of the balancing, and the HUD elements (turn timers,
// health bar). Characters are plain objects with a body and a capsule collider; their animators know the states the
// combat code waits on.
using System;
using System.Collections.Generic;
using Bellanor.AssetManagement;
using Chimera.AssetManagement;
using Chimera.UI;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		// The battleground scene of the battle's CombatBackgroundBalancingData.
		public const string Battleground = "Battleground_Pigs";

		private static readonly bool s_combatScenes =
			Builder(Battleground, scene => BuildBattleground())
			&& RegisterCombatArt()
			&& After("StartCombat", CombatScreen) && After("Combat", CombatScreen) && After("WaveCombatMap", CombatScreen)
			&& After("CombatWon", CombatScreen) && After("CombatLost", CombatScreen) && After("CombatPause", CombatScreen)
			&& After("AutoFight", CombatScreen)
			// A tap on a pig in the battle (PigCharacterController.Clicked) opens its details without loading them.
			&& UiScene("PigDetails", typeof(PigDetailsUI), UILoadingState.StartLoading)
			&& FieldItems(typeof(PigDetailsUI), "m_pigSkillBlinds", 2, typeof(SkillBlind));

		// A combat screen of the table: its rendered pictures (none), the parts the combat code reaches
		// through its script's fields (blank, two levels deep), the wave map's grid, the combo meter.
		private static void CombatScreen(MonoBehaviour script)
		{
			GameObject root = script.gameObject;
			UIChild child = root.GetComponent<UIChild>();
			if (child != null)
			{
				child.m_RenderTextureManager = Host.Child<RenderTextureManager>("RenderTextures", root.transform);
			}
			if (script is WaveCombatMapUI)
			{
				WaveMapTable(root);
			}
			if (script is AutoBattleUI)
			{
				AutoFightAnimators((AutoBattleUI)script);
			}
			if (script is CombatUI)
			{
				DeepPlaceholders(Host.Child<ComboMeter>("ComboMeter", root.transform), 1);
			}
			DeepPlaceholders(script, 2);
		}

		// ---- the combat art ----

		private static bool RegisterCombatArt()
		{
			// The character asset names of the balancing's flockers (with the town's flocker_white_e0) and pigs.
			string[] flockerAssets = { "Flocker_Red", "Flocker_Yellow", "Flocker_Blue", "flocker_white_e0" };
			string[] pigAssets = { "Pig_minion", "Pig_brute" };
			Dictionary<string, Object> flockers = new Dictionary<string, Object> { { "Flocker", CharacterBase<FlockerCharacterController>("Flocker") } };
			foreach (string name in flockerAssets)
			{
				flockers[name] = CharacterAsset(name);
			}
			Art.AddProvider("AssetProviderFlockers", flockers);

			Dictionary<string, Object> pigs = new Dictionary<string, Object> { { "Pig", CharacterBase<PigCharacterController>("Pig") } };
			foreach (string name in pigAssets)
			{
				pigs[name] = CharacterAsset(name);
			}
			Art.AddProvider("AssetProviderPigs", pigs);

			Dictionary<string, Object> hud = new Dictionary<string, Object>
			{
				{ "SkillTimer", Prefab<PigAttackTimerDisplay>("SkillTimer") },
				{ "AttackTimer", Prefab<PigAttackTimerDisplay>("AttackTimer") },
				{ "PigHealthBar", Prefab<PigHealthBarDisplay>("PigHealthBar") },
				{ "KOMarker", Prefab<Transform>("KOMarker") },
				{ "BackAttackPopup", Popup("BackAttackPopup") },
			};
			Art.AddProvider("AssetProviderHUDElements", hud);

			GameObject curves = EngineHost.CreateAsset("CurveManager");
			List<CurveEntry> entries = new List<CurveEntry>();
			// Rising curves for aiming, turning and speeding up; slowing down is even at every speed.
			foreach (string id in new[] { "default", "ai_aim", "pig_acceleration" })
			{
				entries.Add(new CurveEntry { ID = id, Curve = AnimationCurve.Linear(0f, 0f, 1f, 1f) });
			}
			foreach (string id in new[] { "pig_deceleration", "flocker_deceleration" })
			{
				entries.Add(new CurveEntry { ID = id, Curve = AnimationCurve.Linear(0f, 1f, 1f, 1f) });
			}
			Host.Set(curves.AddComponent<CurveManager>(), "m_CurveList", entries);
			Art.AddProvider("AssetProviderCombat", new Dictionary<string, Object>
			{
				{ "ShootingHUD", ShootingHud() },
				{ "CurveManager", curves },
				{ "AttackMarkerDefault", Prefab<AttackMarkerDefault>("AttackMarkerDefault") },
				{ "DamagePopup_Normal", Popup("DamagePopup_Normal") },
				{ "DamagePopup_BackAttack", Popup("DamagePopup_BackAttack") },
				{ "Tape_BR", Prefab<Transform>("Tape_BR") },
				{ "Tape_BL", Prefab<Transform>("Tape_BL") },
				{ "Tape_TR", Prefab<Transform>("Tape_TR") },
				{ "Tape_TL", Prefab<Transform>("Tape_TL") },
			});
			return true;
		}

		// A prefab-like object with the component T and blank placeholders for its scene references.
		private static GameObject Prefab<T>(string name) where T : Component
		{
			GameObject prefab = EngineHost.CreateAsset(name);
			prefab.AddComponent<RectTransform>();
			Component component = typeof(T) == typeof(Transform) ? prefab.transform : prefab.AddComponent<T>();
			Host.Animated(prefab, Host.Controller("Base", new[] { "Idle" }));
			if (component is MonoBehaviour script)
			{
				DeepPlaceholders(script, 2);
			}
			return prefab;
		}

		// The aiming HUD: with a collision marker of each character size (indexed by size) for the shooter
		// and the target.
		private static GameObject ShootingHud()
		{
			GameObject prefab = Prefab<ShootingHUD>("ShootingHUD");
			ShootingHUD hud = prefab.GetComponent<ShootingHUD>();
			hud.m_collisionMarkerSelfList = new List<GameObject>();
			hud.m_collisionMarkerTargetList = new List<GameObject>();
			for (int size = 0; size < 6; size++)
			{
				hud.m_collisionMarkerSelfList.Add(Host.Obj("CollisionMarkerSelf" + size, prefab.transform));
				hud.m_collisionMarkerTargetList.Add(Host.Obj("CollisionMarkerTarget" + size, prefab.transform));
			}
			return prefab;
		}

		// A number popping up over a character: its label and the animator's flight direction.
		private static GameObject Popup(string name)
		{
			GameObject prefab = EngineHost.CreateAsset(name);
			prefab.AddComponent<RectTransform>();
			Host.Label("Value", prefab.transform);
			RuntimeAnimatorController controller = Host.Controller("Base", new[] { "Idle" });
			controller.AddParameter("VerticalDirection", AnimatorControllerParameterType.Float);
			controller.AddParameter("HorizontalDirection", AnimatorControllerParameterType.Float);
			Host.Animated(prefab, controller);
			return prefab;
		}

		// The base object of a flocker or pig: its character controller and the motion tween it moves with.
		private static GameObject CharacterBase<T>(string name) where T : BaseCharacterController
		{
			GameObject prefab = EngineHost.CreateAsset(name);
			prefab.AddComponent<CurvedMotionTween>();
			prefab.AddComponent<TagHandler>();
			// The tap target of the character (a trigger: nothing bumps into it), tagged by its kind; a pig's
			// on the layer the battle's input reads (a flocker's team puts its flockers there).
			prefab.AddComponent<CapsuleCollider>().isTrigger = true;
			prefab.tag = name;
			if (typeof(T) == typeof(PigCharacterController))
			{
				prefab.layer = LayerMask.NameToLayer("UserInput");
			}
			T controller = prefab.AddComponent<T>();
			Host.Set(controller, "m_collisionVolumeMultiplier", AnimationCurve.Linear(0f, 1f, 1f, 1f));
			DeepPlaceholders(controller, 1);
			return prefab;
		}

		// A character's blank asset: its capsule collider, the asset controller with its animator and
		// anchors, and the jump settings the combat asks for by name.
		private static GameObject CharacterAsset(string name)
		{
			GameObject asset = EngineHost.CreateAsset(name);
			asset.AddComponent<Rigidbody>();
			CapsuleCollider capsule = asset.AddComponent<CapsuleCollider>();
			capsule.radius = 0.5f;
			capsule.height = 2f;
			capsule.center = new Vector3(0f, 1f, 0f);
			AssetController controller = asset.AddComponent<AssetController>();
			controller.m_Animator = Host.Animated(asset, CharacterAnimator());
			Placeholders(controller);
			List<JumpSettings> jumps = new List<JumpSettings>();
			foreach (string jump in new[] { "EnterCombat", "StatusChange", "JumpBack", "ForcedExhaustion", "BounceOff", "GoToPickUp", "RedJumpAttack", "RedBounce", "BlackJumpAttack" })
			{
				jumps.Add(new JumpSettings
				{
					m_Name = jump,
					m_MotionCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f),
					m_HeightCurve = AnimationCurve.Linear(0f, 0f, 1f, 0f),
					m_TimingValue = 10f
				});
			}
			Host.Set(asset.AddComponent<CharacterJumpHandler>(), "m_jumpSettings", jumps);
			return asset;
		}

		// The character animator: one base layer the combat code's triggers and bools act on.
		private static RuntimeAnimatorController CharacterAnimator()
		{
			RuntimeAnimatorController controller = new RuntimeAnimatorController();
			controller.AddLayer("Base", "Idle");
			return controller;
		}

		// Placeholders, and for each still empty serialized field of one of the client's own script
		// types a blank child object carrying that script (its fields filled the same way, depth levels
		// down); empty lists for list fields, one blank object in a list of objects.
		private static void DeepPlaceholders(MonoBehaviour script, int depth)
		{
			Placeholders(script);
			Fill(script, depth, new HashSet<MonoBehaviour>());
		}

		private static void Fill(MonoBehaviour script, int depth, HashSet<MonoBehaviour> done)
		{
			if (!done.Add(script))
			{
				return;
			}
			foreach (MonoBehaviour part in script.GetComponentsInChildren<MonoBehaviour>(true))
			{
				Fill(part, 0, done);
			}
			for (Type type = script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					bool serialized = field.IsPublic || field.GetCustomAttributes(typeof(SerializeField), false).Length > 0;
					object value = field.GetValue(script);
					if (value is MonoBehaviour referenced && referenced != null && referenced.GetType().Assembly == typeof(MapUI).Assembly)
					{
						// A part the placeholders made (or the scene holds): its lists filled too.
						Fill(referenced, 0, done);
					}
					bool emptyObjects = value is List<GameObject> objects && objects.Count == 0;
					if (!serialized || field.IsInitOnly || (value != null && !emptyObjects))
					{
						continue;
					}
					Type fieldType = field.FieldType;
					if (fieldType == typeof(List<GameObject>))
					{
						// A list of objects the script copies from its first: one blank object.
						string name = field.Name.StartsWith("m_") ? field.Name.Substring(2) : field.Name;
						field.SetValue(script, new List<GameObject> { EngineHost.CreateAsset(name) });
					}
					else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
					{
						field.SetValue(script, Activator.CreateInstance(fieldType));
					}
					else if (fieldType.IsArray)
					{
						field.SetValue(script, Array.CreateInstance(fieldType.GetElementType(), 0));
					}
					else if (depth > 0 && typeof(MonoBehaviour).IsAssignableFrom(fieldType) && !fieldType.IsAbstract && (fieldType.Assembly == typeof(MapUI).Assembly || fieldType.Assembly == typeof(CHMotionTween).Assembly) &&
					         !fieldType.IsInstanceOfType(script))
					{
						string name = field.Name.StartsWith("m_") ? field.Name.Substring(2) : field.Name;
						MonoBehaviour child = (MonoBehaviour)Host.Obj(name, script.transform).AddComponent(fieldType);
						field.SetValue(script, child);
						Placeholders(child);
						Fill(child, depth - 1, done);
					}
				}
			}
		}

		// The wave map's grid: the table and one node cell per node position of the battle's wave map
		// (column 0, rows 0 and 1), and the editor script that places the map's nodes on the cells.
		private static void WaveMapTable(GameObject root)
		{
			GameObject table = Host.Obj("Table", root.transform);
			table.AddComponent<RectTransform>();
			table.AddComponent<UITable>();
			for (int row = 0; row < 2; row++)
			{
				GameObject cell = Host.Obj("Node " + row, table.transform);
				cell.AddComponent<RectTransform>();
				UITableElement element = cell.AddComponent<UITableElement>();
				Host.Set(element, "x", 0);
				Host.Set(element, "y", row);
				cell.AddComponent<Button>();
				Host.Animated(cell, Host.Controller("Base", new[] { "Idle" }));
				WaveCombatMapNode node = cell.AddComponent<WaveCombatMapNode>();
				// The arrows and arrow tips toward the four neighbour cells.
				node.m_arrowList = new List<WaveCombatMapNodeArrow>();
				node.m_arrowTipList = new List<WaveCombatMapNodeArrow>();
				foreach (Vector2 direction in new[] { new Vector2(0f, 1f), new Vector2(0f, -1f), new Vector2(1f, 0f), new Vector2(-1f, 0f) })
				{
					node.m_arrowList.Add(Arrow("Arrow", direction, cell.transform));
					node.m_arrowTipList.Add(Arrow("ArrowTip", direction, cell.transform));
				}
				DeepPlaceholders(node, 1);
			}
			WaveGenerationEditor editor = root.AddComponent<WaveGenerationEditor>();
			editor.m_tableRoot = table.transform;
		}

		private static WaveCombatMapNodeArrow Arrow(string name, Vector2 direction, Transform parent)
		{
			WaveCombatMapNodeArrow arrow = Host.Child<WaveCombatMapNodeArrow>(name + " " + direction, parent);
			arrow.m_direction = direction;
			arrow.m_animator = Host.Animated(arrow.gameObject, Host.Controller("Base", new[] { "Idle" }));
			return arrow;
		}

		// ---- the battleground ----

		private static void BuildBattleground()
		{
			GameObject root = Host.Obj(Battleground);
			GamePlayInitalization init = root.AddComponent<GamePlayInitalization>();
			init.PigRoot = Host.Obj("PigTeam", root.transform).transform;
			init.ArenaPropRoot = Host.Obj("ArenaPropRoot", root.transform).transform;
			init.EffectZoneRoot = Host.Obj("EffectZoneRoot", root.transform).transform;
			init.ArenaBorderRoot = Host.Obj("ArenaBorderRoot", root.transform).transform;
			// The arena's walls the characters bounce off: left, right, back and front.
			int borders = LayerMask.NameToLayer("ArenaBorders");
			foreach (KeyValuePair<Vector3, Vector3> wall in new Dictionary<Vector3, Vector3>
			{
				{ new Vector3(-7f, 1f, 4f), new Vector3(1f, 2f, 24f) }, { new Vector3(7f, 1f, 4f), new Vector3(1f, 2f, 24f) },
				{ new Vector3(0f, 1f, -8f), new Vector3(15f, 2f, 1f) }, { new Vector3(0f, 1f, 16f), new Vector3(15f, 2f, 1f) },
			})
			{
				BoxCollider box = Host.Child<BoxCollider>("Wall", init.ArenaBorderRoot);
				box.gameObject.layer = borders;
				box.transform.localPosition = wall.Key;
				box.size = wall.Value;
			}
			// The ground the battle's input finds the finger on while aiming (a trigger on its layer).
			BoxCollider ground = Host.Child<BoxCollider>("Ground", root.transform);
			ground.gameObject.layer = LayerMask.NameToLayer("UserInput");
			ground.isTrigger = true;
			ground.center = new Vector3(0f, -0.05f, 4f);
			ground.size = new Vector3(40f, 0.1f, 60f);
			init.ShootingHelper = Host.Obj("ShootingHelper", root.transform);
			init.MiddleLine = Host.Obj("MiddleLine", root.transform);
			init.InputMgr = Host.Child<InputManager>("Input", root.transform);
			init.PlayerFlockerTeam = Team("PlayerFlockerTeam", root.transform, false);
			init.OpponentFlockerTeam = Team("OpponentTeam", root.transform, true);

			// The combat camera: controller > rotation > distance (animated: intro, outro) > camera; it looks
			// down 40 degrees at the field's middle from 20 behind it.
			GameObject cameraRoot = Host.Obj("CombatCamera", root.transform);
			cameraRoot.transform.localPosition = new Vector3(0f, 0f, 4f);
			GameObject rotation = Host.Obj("Rotation", cameraRoot.transform);
			rotation.transform.localEulerAngles = new Vector3(40f, 0f, 0f);
			GameObject distance = Host.Obj("Distance", rotation.transform);
			distance.transform.localPosition = new Vector3(0f, 0f, -20f);
			distance.AddComponent<Camera>();
			distance.tag = "MainCamera";
			Host.Animated(distance, Host.Controller("Base", new[] { "Idle" }, "CombatIntro_Default", "CombatOutro_Won", "CombatOutro_Lost", "Reset"));
			init.CameraController = cameraRoot.AddComponent<CombatCameraController>();
			Host.Set(init.CameraController, "m_rotationTransform", rotation.transform);
			Host.Set(init.CameraController, "m_distanceTransform", distance.transform);
			Host.Set(init.CameraController, "m_dist", -20f);
			Placeholders(init.CameraController);

			// Time scale (slow motion): its animator's parameters.
			RuntimeAnimatorController timeScale = Host.Controller("Base", new[] { "Idle" });
			timeScale.AddParameter("SlowMotion", AnimatorControllerParameterType.Bool);
			timeScale.AddParameter("SlowMotionFactor", AnimatorControllerParameterType.Float);
			TimeScaleMgr time = Host.Child<TimeScaleMgr>("TimeScale", root.transform);
			time.m_TimeScaleAnimator = Host.Animated(time.gameObject, timeScale);
			Host.Child<VisualEffectPlayer>("VisualEffects", root.transform);
			DeepPlaceholders(Host.Child<SpectatorManager>("Spectators", root.transform), 0);
			GameObject collectibles = Host.Obj("BattleCollectible", root.transform);
			Host.Obj("Spot", collectibles.transform);
		}

		// A team: its collider (where the flockers stand), the active and exhausted positions the
		// flockers are placed at.
		private static FlockerTeam Team(string name, Transform parent, bool opponent)
		{
			GameObject go = Host.Obj(name, parent);
			go.transform.localPosition = new Vector3(0f, 0f, opponent ? 20f : 0f);
			go.AddComponent<BoxCollider>();
			FlockerTeam team = go.AddComponent<FlockerTeam>();
			team.m_IsOpponent = opponent;
			Host.Set(team, "m_activePosition", Host.Obj("ActivePosition", go.transform).transform);
			GameObject exhausted = Host.Obj("ExhaustedPosition", go.transform);
			exhausted.transform.localPosition = new Vector3(0f, 0f, -3f);
			Host.Set(team, "m_exhaustedPosition", exhausted.transform);
			Host.Set(team, "m_sizeSpacings", new List<CharacterSizeSpacing>());
			Host.Obj("InactiveRoot", go.transform); // the team root the won screen turns for its snapshot
			return team;
		}
	}
}
