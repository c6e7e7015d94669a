// The town's team and flocker screens (issue 16): the team manager as CoreTownState opens it
// (TeamManagerMainUI with its inventory list, team, fusion and evolution parts and their tab toggles), the
// flocker details, the collection's flocker list (its items, the colour tabs' new-reward signs, the hub
// animator the list waits on, the gift box in the map's provider), the generic toast whose labels the run
// prints, and an NPC slot in the town with its NPC's blank model (provider AssetProviderTown).
using System.Collections.Generic;
using Chimera.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		// The NPC models the town's NPC balancing names (AssetBaseId).
		private static readonly string[] NpcAssets = { "npc_town_white" };

		private static readonly bool s_townScenes =
			TownArt()
			&& Builder("Town", BuildTownWithNpcSlot)
			&& UiScene("TeamManager", typeof(TeamManagerMainUI), UILoadingState.StartLoading)
			&& After("TeamManager", FinishTeamManager)
			// The team manager's and the collection's slots open the details without loading them first.
			&& UiScene("FlockerDetails", typeof(FlockerDetailsUI), UILoadingState.StartLoading)
			&& After("FlockerDetails", FinishFlockerDetails)
			&& After("Collection", FinishCollection)
			&& After("Toast", FinishToast);

		private static bool TownArt()
		{
			Dictionary<string, Object> npcs = new Dictionary<string, Object>();
			foreach (string name in NpcAssets)
			{
				npcs[name] = EngineHost.CreateAsset(name);
			}
			Art.AddProvider("AssetProviderTown", npcs);
			return true;
		}

		private static void BuildTownWithNpcSlot(Scene scene)
		{
			BuildTown();
			// The slot the NPC balancing lists in PossibleSpawnSlots, under the town's root.
			TownNpcSlot slot = Host.Child<TownNpcSlot>("NpcSlot1", Object.FindObjectOfType<CoreTownState>().transform);
			Host.Set(slot, "m_assetProvider", "AssetProviderTown");
		}

		// The team manager's inventory list makes a proxy per flocker and lends it a full slot; the tabs
		// are toggled by the state's index (Team, Fusion, Evolution).
		private static void FinishTeamManager(MonoBehaviour script)
		{
			TeamManagerMainUI teamManager = (TeamManagerMainUI)script;
			FlockerInventoryUI inventory = teamManager.m_flockerInventory;
			GameObject flockerSlot = Prefab("FlockerSlot", typeof(InventoryFlockerSlot));
			Stars(flockerSlot.GetComponent<InventoryFlockerSlot>(), "m_rarityStars");
			Host.Set(inventory, "m_flockerSlotPrefab", flockerSlot);
			// The markers a slot copies for new, fusion and team flockers, shown by their animators.
			foreach (GameObject marker in new[] { inventory.m_NewMarker, inventory.m_FusionMarker, inventory.m_TeamMarker })
			{
				Host.Animated(marker, Host.VisibilityController("SetVisible", "SetHidden"));
			}
			Host.Set(inventory, "m_flockerSlotProxyPrefab", Prefab("FlockerSlotProxy", typeof(InventoryFlockerSlotProxy)));
			List<Toggle> tabs = new List<Toggle>();
			foreach (string tab in new[] { "Team", "Fusion", "Evolution" })
			{
				tabs.Add(Host.Child<Toggle>(tab + "Tab", script.transform));
			}
			Host.Set(teamManager, "m_tabToggleList", tabs);
			RenderTextures(script);

			// The fusion's target (index 0) and source (index 1) slots, the team's slots, the evolution's
			// material displays (red, yellow, white, black, blue) and its result name buttons.
			List<FusionSlot> fusionSlots = Parts<FusionSlot>("FusionSlot", teamManager.m_FusionUI.transform, 2);
			for (int i = 0; i < fusionSlots.Count; i++)
			{
				Host.Set(fusionSlots[i], "m_index", i);
				Stars(fusionSlots[i], "m_rarityStars");
			}
			Host.Set(teamManager.m_FusionUI, "m_fusionSlots", fusionSlots);
			Nest(teamManager.m_FusionUI, "m_FusionTargetLevelUpAmountLabel");
			Nest(teamManager.m_FusionUI, "m_FusionTargetPreviewLevelUpAmountLabel");
			List<SelectedFlockerSlot> teamSlots = Parts<SelectedFlockerSlot>("TeamSlot", teamManager.m_TeamUI.transform, 4);
			foreach (SelectedFlockerSlot slot in teamSlots)
			{
				Stars(slot, "m_rarityStars");
			}
			Host.Set(teamManager.m_TeamUI, "m_teamSlots", teamSlots);
			Host.Set(teamManager.m_EvolutionUI, "m_evolutionMaterialsDisplays", Parts<UICurrency>("EvolutionMaterial", teamManager.m_EvolutionUI.transform, 5));
			Host.Set(teamManager.m_EvolutionUI, "m_nameSelectionButtons", Blanks("NameSelection", teamManager.m_EvolutionUI.transform, 2));
		}

		// count children of parent, each with the script and its placeholders.
		private static List<T> Parts<T>(string name, Transform parent, int count) where T : MonoBehaviour
		{
			List<T> parts = new List<T>();
			for (int i = 0; i < count; i++)
			{
				T part = Host.Child<T>(name + i, parent);
				part.gameObject.AddComponent<RectTransform>();
				Host.Animated(part.gameObject, Host.VisibilityController());
				Placeholders(part);
				parts.Add(part);
			}
			return parts;
		}

		private static List<GameObject> Blanks(string name, Transform parent, int count)
		{
			List<GameObject> blanks = new List<GameObject>();
			for (int i = 0; i < count; i++)
			{
				blanks.Add(Host.Obj(name + i, parent));
			}
			return blanks;
		}

		// A slot's five rarity stars.
		private static void Stars(MonoBehaviour slot, string field)
		{
			Host.Set(slot, field, Blanks("Star", slot.transform, 5));
		}

		// The generic toast (the client's refusals and notices: header and text), whose labels the run
		// prints when they change.
		private static void FinishToast(MonoBehaviour script)
		{
			GenericUIToast toast = Host.Child<GenericUIToast>("GenericToast", script.transform);
			Host.Set(toast, "m_StateName", "Generic");
			Placeholders(toast);
			LabelEcho echo = toast.gameObject.AddComponent<LabelEcho>();
			echo.Prefix = "toast";
			echo.Labels = new[] { (TMPro.TextMeshProUGUI)Host.Get(toast, "m_genericHeader"), (TMPro.TextMeshProUGUI)Host.Get(toast, "m_genericText") };
		}

		// The details' shiny markers share a panel of their own (the screen shows or hides their parent).
		private static void FinishFlockerDetails(MonoBehaviour script)
		{
			RenderTextures(script);
			Transform panel = Host.Obj("ShinyPanel", script.transform).transform;
			foreach (string field in new[] { "m_shinyGoldObj", "m_shinyExpObj" })
			{
				((GameObject)Host.Get(script, field)).transform.SetParent(panel, false);
			}
		}

		// A placeholder moved into a panel of its own under the script, for a script that shows or hides
		// the placeholder's parent.
		private static void Nest(MonoBehaviour script, string field)
		{
			Component placeholder = (Component)Host.Get(script, field);
			placeholder.transform.SetParent(Host.Obj(placeholder.name + "Panel", script.transform).transform, false);
		}

		// The screen's render-texture manager (the flockers' 3D models shown in the UI), with no setups.
		private static void RenderTextures(MonoBehaviour script)
		{
			script.GetComponent<UIChild>().m_RenderTextureManager = Host.Child<RenderTextureManager>("RenderTextureManager", script.transform);
		}

		// The flocker list's items and a new-reward sign per colour tab and the set tab.
		private static void FinishCollection(MonoBehaviour script)
		{
			CollectionFlockersUI flockers = script.GetComponentInChildren<CollectionFlockersUI>(true);
			Host.Set(flockers, "m_itemListPrefab", Prefab("FlockerListItem", typeof(FlockerListItem)));
			List<GameObject> signs = new List<GameObject>();
			foreach (string tab in new[] { "Red", "Yellow", "White", "Black", "Blue", "Set" })
			{
				signs.Add(Host.Obj("NewSign" + tab, flockers.transform));
			}
			Host.Set(flockers, "m_subTabNewSigns", signs);
			// The hub whose animator the lists wait on: trigger "Flockers" moves its "States" layer to "ToFlockers".
			RuntimeAnimatorController hubController = Host.Controller("States", new[] { "Idle", "ToFlockers" }, "Flockers");
			hubController.AddTransition("States", "Idle", "ToFlockers", false, "Flockers");
			GameObject hub = Host.Obj("FlockerCollectionHub", script.transform);
			Host.Animated(hub, hubController);
			hub.AddComponent<FlockerCollectionHubUI>();
		}
	}

	// Prints its labels' texts (what the screen shows) each time they change.
	internal class LabelEcho : MonoBehaviour
	{
		public string Prefix;
		public TMPro.TextMeshProUGUI[] Labels;
		private string m_shown = string.Empty;

		public void Update()
		{
			string[] texts = new string[Labels.Length];
			for (int i = 0; i < Labels.Length; i++)
			{
				texts[i] = Labels[i].text;
			}
			string shown = string.Join(" / ", texts);
			if (shown != m_shown && shown.Trim(' ', '/').Length > 0)
			{
				Program.Stamp(Prefix + ": " + shown);
			}
			m_shown = shown;
		}
	}

	internal static partial class Art
	{
		// The collection's gift box on an unclaimed portrait (from the map's provider), whose tap claims it.
		private static GameObject GiftBoxPrefab()
		{
			GameObject prefab = EngineHost.CreateAsset("GiftBox");
			prefab.AddComponent<RectTransform>();
			prefab.AddComponent<GiftBox>();
			return prefab;
		}
	}
}
