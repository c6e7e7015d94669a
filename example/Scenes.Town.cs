// The town's team and flocker screens: the team manager's inventory list (its slot prefabs and
// markers), team, fusion and evolution parts, the flocker details (loaded at start), the collection's flocker
// list (its items, the colour tabs' new-reward signs, the hub animator the list waits on, the gift box in the
// map's provider), and an NPC slot in the town with its NPC's blank model (provider AssetProviderTown).
using System.Collections.Generic;
using Chimera.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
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
			// The inventory list makes a proxy per flocker and lends it a full slot.
			&& FieldPrefab(typeof(FlockerInventoryUI), "m_flockerSlotPrefab", typeof(InventoryFlockerSlot))
			&& FieldPrefab(typeof(FlockerInventoryUI), "m_flockerSlotProxyPrefab", typeof(InventoryFlockerSlotProxy))
			&& FieldItems(typeof(InventoryFlockerSlot), "m_rarityStars", 5)
			// The fusion's target and source slots, the team's slots, the evolution's material displays (red,
			// yellow, white, black, blue) and its result name buttons.
			&& FieldItems(typeof(FusionUI), "m_fusionSlots", 2, typeof(FusionSlot))
			&& FieldItems(typeof(FusionSlot), "m_rarityStars", 5)
			&& FieldItems(typeof(TeamUI), "m_teamSlots", 5, typeof(SelectedFlockerSlot))
			&& FieldItems(typeof(SelectedFlockerSlot), "m_rarityStars", 5)
			&& FieldItems(typeof(EvolutionUI), "m_evolutionMaterialsDisplays", 5, typeof(UICurrency))
			&& FieldItems(typeof(EvolutionUI), "m_nameSelectionButtons", 2)
			&& After("TeamManager", FinishTeamManager)
			// The team manager's and the collection's slots open the details without loading them first.
			&& UiScene("FlockerDetails", typeof(FlockerDetailsUI), UILoadingState.StartLoading)
			&& After("FlockerDetails", FinishFlockerDetails)
			&& FieldPrefab(typeof(CollectionFlockersUI), "m_itemListPrefab", typeof(FlockerListItem))
			&& FieldItems(typeof(CollectionFlockersUI), "m_subTabNewSigns", 6)
			&& After("Collection", FinishCollection);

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

		private static void FinishTeamManager(MonoBehaviour script)
		{
			TeamManagerMainUI teamManager = (TeamManagerMainUI)script;
			FlockerInventoryUI inventory = teamManager.m_flockerInventory;
			// The markers a slot copies for new, fusion and team flockers, shown by their animators.
			foreach (GameObject marker in new[] { inventory.m_NewMarker, inventory.m_FusionMarker, inventory.m_TeamMarker })
			{
				Host.Animated(marker, Host.VisibilityController("SetVisible", "SetHidden"));
			}
			RenderTextures(script);
			// The inventory's entries lie in its scroll rect, which hands their up or down drags to the handler.
			MonoBehaviour scrollHandler = (MonoBehaviour)Host.Get(inventory, "m_scrollHandler");
			SeperatedAxisScrollRect scrollRect = scrollHandler.GetComponent<SeperatedAxisScrollRect>() ?? scrollHandler.gameObject.AddComponent<SeperatedAxisScrollRect>();
			Host.Set(scrollRect, "m_inputHandler", scrollHandler);
			((Transform)Host.Get(inventory, "m_flockerRoot")).SetParent(scrollHandler.transform, false);
			// An entry is pressed through its button (the scroll rect takes the pressed button's entry).
			object slotPrefab = Host.Get(inventory, "m_flockerSlotPrefab");
			GameObject slotObject = slotPrefab as GameObject ?? ((Component)slotPrefab).gameObject;
			if (slotObject.GetComponent<UnityEngine.UI.Button>() == null)
			{
				slotObject.AddComponent<UnityEngine.UI.Button>();
			}
			// The colour bonus marker a slot copies over the fusion target's colour mates, shown by its animator.
			Host.Animated((GameObject)Host.Get(slotObject.GetComponent<InventoryFlockerSlot>(), "m_colorBonusXPMarkerPrefab"),
				Host.VisibilityController("SetHidden", "Red", "Yellow", "White", "Black", "Blue"));
			// The fusion's target slot is index 0, its source index 1.
			List<FusionSlot> fusionSlots = (List<FusionSlot>)Host.Get(teamManager.m_FusionUI, "m_fusionSlots");
			for (int i = 0; i < fusionSlots.Count; i++)
			{
				Host.Set(fusionSlots[i], "m_index", i);
			}
			// The team's, fusion's and evolution's slots lie above the inventory list (at the centre), side by
			// side, so a drag from an inventory entry goes up onto one of them.
			List<SelectedFlockerSlot> teamSlots = (List<SelectedFlockerSlot>)Host.Get(teamManager.m_TeamUI, "m_teamSlots");
			for (int i = 0; i < teamSlots.Count; i++)
			{
				teamSlots[i].transform.localPosition = new Vector3(-400f + 200f * i, 250f, 0f);
			}
			for (int i = 0; i < fusionSlots.Count; i++)
			{
				fusionSlots[i].transform.localPosition = new Vector3(-150f + 300f * i, 250f, 0f);
			}
			((Component)Host.Get(teamManager.m_EvolutionUI, "m_evolutionSlot")).transform.localPosition = new Vector3(0f, 250f, 0f);
			Nest(teamManager.m_FusionUI, "m_FusionTargetLevelUpAmountLabel");
			Nest(teamManager.m_FusionUI, "m_FusionTargetPreviewLevelUpAmountLabel");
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

		// The hub whose animator the flocker list waits on: trigger "Flockers" moves its "States" layer to
		// "ToFlockers".
		private static void FinishCollection(MonoBehaviour script)
		{
			RuntimeAnimatorController hubController = Host.Controller("States", new[] { "Idle", "ToFlockers" }, "Flockers");
			hubController.AddTransition("States", "Idle", "ToFlockers", false, "Flockers");
			GameObject hub = Host.Obj("FlockerCollectionHub", script.transform);
			Host.Animated(hub, hubController);
			hub.AddComponent<FlockerCollectionHubUI>();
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
