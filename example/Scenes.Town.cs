// The town's team and flocker screens (issue 16): the team manager as CoreTownState opens it (TeamManagerMainUI
// with its inventory list, team, fusion and evolution parts and their tab toggles), the collection's flocker
// list (its items, the colour tabs' new-reward signs and the hub animator the list waits on) and an NPC slot in the town with its NPC's blank
// model (provider AssetProviderTown).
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

		// The team manager's inventory list makes a proxy per flocker and lends it a full slot; the tabs
		// are toggled by the state's index (Team, Fusion, Evolution).
		private static void FinishTeamManager(MonoBehaviour script)
		{
			TeamManagerMainUI teamManager = (TeamManagerMainUI)script;
			FlockerInventoryUI inventory = teamManager.m_flockerInventory;
			Host.Set(inventory, "m_flockerSlotPrefab", Prefab("FlockerSlot", typeof(InventoryFlockerSlot)));
			Host.Set(inventory, "m_flockerSlotProxyPrefab", Prefab("FlockerSlotProxy", typeof(InventoryFlockerSlotProxy)));
			List<Toggle> tabs = new List<Toggle>();
			foreach (string tab in new[] { "Team", "Fusion", "Evolution" })
			{
				tabs.Add(Host.Child<Toggle>(tab + "Tab", script.transform));
			}
			Host.Set(teamManager, "m_tabToggleList", tabs);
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
}
