// The developer starts in the scenes (--boot island | combat): the boot scene is built with DebugIslandStarter
// or DebugCombatStarter in place of ContentLoader (the same object and serialized fields, plus the starter's
// own), and the DeveloperConsole element the starters load carries the console's Debug* loaders, each on a
// child of its own. A loader of the ComboBoxAction kind sits beside its ComboBox, whose list prefab (ComboBoxList
// with its ComboBoxListItem prefab) the tap ComboBox.OnClick opens and ComboBoxListItem.OnClick picks from.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		// The boot object's script: ContentLoader, or a developer start's.
		private static Type s_bootStarter = typeof(ContentLoader);

		// The game state the start ends in, after which the taps play: the world map, or the combat developer start's battle.
		public static GameState StartState = GameState.Map;

		// The prop state the island developer start sets (an empty one: the placeholder island holds no props).
		public const string DebugPropState = "island_debug";

		// What the combat developer start fights: the battle's first template on its battleground, with its three flockers.
		public const string DebugTemplate = "template_battle_pigs_wave1";

		// The console's loaders, in the order their objects are made.
		private static readonly Type[] s_consoleLoaders =
		{
			typeof(DebugInventoryModification), typeof(DebugLootTableLoader), typeof(DebugQuestLoader), typeof(DebugShop),
			typeof(DebugCombatLoader), typeof(DebugDialogLoader), typeof(DebugOfferLoader), typeof(DebugTeamLoader),
			typeof(DebugFlockerLoader), typeof(DebugServerInvoker), typeof(DebugGameStateReset)
		};

		private static readonly bool s_consoleScenes =
			After("DeveloperConsole", script => ConsoleScene((DeveloperConsoleUIElement)script))
			&& FieldPrefab(typeof(ComboBox), "m_comboBoxListPrefab", typeof(ComboBoxList))
			&& FieldPrefab(typeof(ComboBoxList), "m_ComboBoxListItemPrefab", typeof(ComboBoxListItem));

		// --boot NAME: the developer start of that name; false for an unknown name.
		public static bool UseStarter(string name)
		{
			switch (name)
			{
				case "island":
					s_bootStarter = typeof(DebugIslandStarter);
					break;
				case "combat":
					s_bootStarter = typeof(DebugCombatStarter);
					StartState = GameState.Combat;
					break;
				default:
					return false;
			}
			Builder(Boot, scene => BuildDebugBoot());
			return true;
		}

		private static void BuildDebugBoot()
		{
			BuildBoot();
			if (Object.FindObjectOfType<ContentLoader>() is DebugIslandStarter island)
			{
				island.m_propState = DebugPropState;
				PropStateReferences props = (PropStateReferences)Host.Get(Navigation, "m_propStateReference");
				props.UpdateList(new List<PropStateData> { new PropStateData(0, DebugPropState, string.Empty) });
			}
			if (Object.FindObjectOfType<ContentLoader>() is DebugCombatStarter combat)
			{
				combat.m_Template = DebugTemplate;
				combat.m_Battleground = Battleground;
				combat.m_SelectedFlockerNames = new List<string> { "flocker_red", "flocker_yellow", "flocker_blue" };
			}
		}

		// The console's loaders, each on a child of the element; the drop-down loaders with their ComboBox.
		private static void ConsoleScene(DeveloperConsoleUIElement console)
		{
			foreach (Type loader in s_consoleLoaders)
			{
				GameObject go = Blank(loader.Name, console.transform);
				MonoBehaviour script = (MonoBehaviour)go.AddComponent(loader);
				if (script is DebugFlockerLoader)
				{
					// The flocker loader lists and grants through the console's own inventory cheats.
					Host.Set(script, "m_inventoryModifications", console.GetComponentInChildren<DebugInventoryModification>());
				}
				Placeholders(script);
				if (script is DebugInventoryModification)
				{
					// The flocker filter's labels before a filter is picked: every colour and evolution.
					((TMPro.TextMeshProUGUI)Host.Get(script, "m_colorFilterLabel")).text = "Color: All";
					((TMPro.TextMeshProUGUI)Host.Get(script, "m_evolutionFilterLabel")).text = "Evolution: All";
				}
				if (script is DebugQuestLoader)
				{
					// The quest loader of the story quests.
					Host.Set(script, "m_questType", PELVAVIO.Shared.vLatest.BalancingData.QuestType.Story);
				}
				if (script is ComboBoxAction)
				{
					Placeholders(go.AddComponent<ComboBox>());
				}
			}
		}
	}
}
