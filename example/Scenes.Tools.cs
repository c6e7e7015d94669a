// The designers' level tools (--edit wavemap): the engine's editor with the project open. The project's folder
// (Application.dataPath) is the example's --data folder; its Content/SerializedBalancingData holds the shipped
// balancing (copied there once) and what the tools write, each file an asset the editor reimports when it is
// written (TextAsset.FromFile), and the client's balancing (DIContainerBalancing) is loaded from them. The wave map
// tool's scene: the tool's object "WaveGenerationEditor" (WaveCombatMapUI and WaveGenerationEditor) with its table
// "Table" of three nodes in a row, "Node_1" to "Node_3" (table x 1..3, y 1), each with its arrows and arrow tips
// "Arrow_Right", "Arrow_Left", "Arrow_Up", "Arrow_Down", "Tip_Right", ... (direction (1,0), (-1,0), (0,1), (0,-1)).
// The taps play the inspector's part: `--tap <object path>.<field>=<value>` sets a serialized field of a script on
// that object (e.g. WaveGenerationEditor.m_nameID=..., WaveGenerationEditor/Table/Node_1.m_IsEntrance=true) and then
// calls its OnValidate, as the inspector does; any other tap is a script's handler as on the map (Taps). After the
// taps, the wave maps the client's balancing reads from the project are printed.
// CombatTemplateEditor is not here: nothing in the code reaches it (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Chimera.AssetManagement;
using Bellanor.AssetManagement;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		public const string WaveMapTool = "WaveGenerationEditor";
		private const string WaveMapFile = "SerializedWaveCombatMapBalancingData";

		private static string s_tool;

		private static readonly bool s_toolScenes = Builder(WaveMapTool, scene => BuildWaveMapTool());

		// --edit NAME: the level tool of that name; false for an unknown name.
		public static bool UseTool(string name)
		{
			if (name != "wavemap")
			{
				return false;
			}
			s_tool = WaveMapTool;
			return true;
		}

		public static bool Editing
		{
			get { return s_tool != null; }
		}

		// Opens the project in the editor stand-in, builds the tool's scene, plays the taps and prints the wave maps
		// the balancing reads back; 0, or 1 when a tap was not delivered.
		public static int RunTool(string dataPath, List<string> taps)
		{
			Application.dataPath = dataPath;
			Application.isEditor = true;
			Application.isPlaying = false;
			string folder = Path.Combine(dataPath, "Content", "SerializedBalancingData");
			Directory.CreateDirectory(folder);
			foreach (string file in Directory.GetFiles(Path.Combine(Content.Directory, "SerializedBalancingData"), "*.bytes"))
			{
				string to = Path.Combine(folder, Path.GetFileName(file));
				if (!File.Exists(to))
				{
					File.Copy(file, to);
				}
			}
			List<string> names = new List<string>();
			foreach (string file in Directory.GetFiles(folder, "*.bytes"))
			{
				names.Add(Path.GetFileNameWithoutExtension(file));
			}
			if (!names.Contains(WaveMapFile))
			{
				names.Add(WaveMapFile);
			}
			names.Sort(StringComparer.Ordinal);
			GenericAssetProvider provider = EngineHost.CreateAsset("AssetProviderProject").AddComponent<GenericAssetProvider>();
			foreach (string name in names)
			{
				provider.m_AssetInfos.Add(new EditorAssetInfo
				{
					NameId = name,
					AssetLoadingType = LoadingType.FromMemory,
					AssetLink = TextAsset.FromFile(Path.Combine(folder, name + ".bytes"))
				});
			}
			provider.Initialize();
			DIContainerBalancing.Init(provider, null, null, null, null);

			SceneManager.LoadScene(s_tool);
			for (int i = 0; i < 10; i++)
			{
				Program.Frame();
			}
			foreach (string tap in taps)
			{
				if (!Inspect(tap) && Taps.Play(new List<string> { tap }) != 0)
				{
					EngineHost.Shutdown();
					return 1;
				}
			}

			DIContainerBalancing.Balancing = null;
			foreach (WaveCombatMapBalancing map in DIContainerBalancing.WaveCombatMapBalancingDataProvider.GetBalancingDataList())
			{
				List<string> nodes = new List<string>();
				foreach (WaveCombatMapNodeBalancing node in map.Nodes)
				{
					List<string> next = new List<string>();
					foreach (WaveCombatMapNodeBalancing followUp in node.FollowUpNodes ?? new List<WaveCombatMapNodeBalancing>())
					{
						next.Add(followUp.UID.ToString(CultureInfo.InvariantCulture));
					}
					nodes.Add(node.UID + " (" + node.Position.X + "," + node.Position.Y + ") " + node.Type + (node.IsEntranceNode ? " entrance" : "") +
					          (next.Count > 0 ? " -> " + string.Join(",", next) : ""));
				}
				Program.Stamp("balancing wave map " + map.NameId + ": " + string.Join("; ", nodes));
			}
			EngineHost.Shutdown();
			return 0;
		}

		// "<object path>.<field>=<value>": sets that serialized field of a script on the object and calls the
		// script's OnValidate, as the inspector does; false when the tap is not of that form.
		private static bool Inspect(string tap)
		{
			int eq = tap.IndexOf('=');
			int dot = eq < 0 ? -1 : tap.LastIndexOf('.', eq);
			if (dot < 0)
			{
				return false;
			}
			// The object by its path from a root object, inactive ones too (the inspector edits any object).
			string path = tap.Substring(0, dot);
			int slash = path.IndexOf('/');
			GameObject go = GameObject.Find(slash < 0 ? path : path.Substring(0, slash));
			if (go != null && slash >= 0)
			{
				Transform child = go.transform.Find(path.Substring(slash + 1));
				go = child != null ? child.gameObject : null;
			}
			string member = tap.Substring(dot + 1, eq - dot - 1);
			if (go == null)
			{
				return false;
			}
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
			{
				FieldInfo field = script.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (field == null)
				{
					continue;
				}
				string text = tap.Substring(eq + 1);
				object value = field.FieldType.IsEnum ? Enum.Parse(field.FieldType, text)
					: field.FieldType == typeof(string) ? text : Convert.ChangeType(text, field.FieldType, CultureInfo.InvariantCulture);
				field.SetValue(script, value);
				MethodInfo validate = script.GetType().GetMethod("OnValidate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (validate != null)
				{
					validate.Invoke(script, null);
				}
				Program.Stamp("inspector " + tap.Substring(0, dot) + ": " + script.GetType().Name + "." + member + " = " + text);
				return true;
			}
			return false;
		}

		// The wave map tool's object, its table and three nodes in a row.
		private static void BuildWaveMapTool()
		{
			GameObject root = Host.Obj(WaveMapTool);
			root.AddComponent<RectTransform>();
			GameObject table = Blank("Table", root.transform);
			table.AddComponent<UITable>();
			for (int x = 1; x <= 3; x++)
			{
				WaveMapNode(table.transform, x);
			}
			WaveCombatMapUI ui = root.AddComponent<WaveCombatMapUI>();
			Placeholders(ui);
			WaveGenerationEditor editor = root.AddComponent<WaveGenerationEditor>();
			editor.m_tableRoot = table.transform;
			editor.m_filters = new List<string>();
		}

		private static readonly KeyValuePair<string, Vector2>[] s_directions =
		{
			new KeyValuePair<string, Vector2>("Right", new Vector2(1, 0)), new KeyValuePair<string, Vector2>("Left", new Vector2(-1, 0)),
			new KeyValuePair<string, Vector2>("Up", new Vector2(0, 1)), new KeyValuePair<string, Vector2>("Down", new Vector2(0, -1))
		};

		private static void WaveMapNode(Transform table, int x)
		{
			GameObject go = Blank("Node_" + x, table);
			UITableElement element = go.AddComponent<UITableElement>();
			Host.Set(element, "x", x);
			Host.Set(element, "y", 1);
			go.AddComponent<Button>();
			Host.Animated(go, Host.Controller("Base", new[] { "Idle" }, "Type_Enemy", "Type_Boss", "Type_Health", "Type_Chest", "Show", "Hide"));
			WaveCombatMapNode node = go.AddComponent<WaveCombatMapNode>();
			node.m_arrowList = new List<WaveCombatMapNodeArrow>();
			node.m_arrowTipList = new List<WaveCombatMapNodeArrow>();
			node.m_secretePathList = new List<WaveCombatMapNodeArrow>();
			foreach (KeyValuePair<string, Vector2> direction in s_directions)
			{
				node.m_arrowList.Add(WaveMapArrow("Arrow_" + direction.Key, go.transform, direction.Value));
				node.m_arrowTipList.Add(WaveMapArrow("Tip_" + direction.Key, go.transform, direction.Value));
			}
			// The node's type icon, on an image.
			GameObject icon = Blank("Icon", go.transform);
			icon.AddComponent<Image>();
			node.m_iconPlacement = icon.AddComponent<IconPlacementHandler>();
			foreach (FieldInfo field in typeof(WaveCombatMapNode).GetFields())
			{
				if (field.FieldType == typeof(Sprite))
				{
					field.SetValue(node, Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f)));
				}
			}
			Placeholders(node);
		}

		private static WaveCombatMapNodeArrow WaveMapArrow(string name, Transform node, Vector2 direction)
		{
			GameObject go = Blank(name, node);
			WaveCombatMapNodeArrow arrow = go.AddComponent<WaveCombatMapNodeArrow>();
			arrow.m_direction = direction;
			arrow.m_animator = Host.Animated(go, Host.Controller("Base", new[] { "Idle" }, "SetEnabled", "SetDisabled", "Finished"));
			return arrow;
		}
	}
}
