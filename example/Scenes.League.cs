// The league's job in the scenes: the arena screen's rank bar (one flockershade the screen copies up to the
// league's size, each with its animator and rank label), the images of its icons and the debug panel giving points. Art stays blank placeholders; the arena's
// attention marker on the map is in Art.League.cs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static readonly bool s_leagueScenes =
			After("PvPArena", script => ArenaScene((PvPArenaUI)script))
			&& After("StartCombat", script => ArenaOpponentSlots((BattlePreparationMainUI)script))
			// The league's result opens the ranking without loading it first (the events load it): loaded at start.
			&& LoadAtStart("Ranking")
			&& After("Ranking", script => RankingScene((RankingResultUI)script));

		// The ranking's board: its rows are RankingListElement prefabs.
		private static void RankingScene(RankingResultUI ranking)
		{
			RankingContent content = (RankingContent)Host.Get(ranking, "m_rankingContent");
			Host.Set(content, "m_rankingEntryPrefab", UiPrefab("RankingListElement", typeof(RankingListElement), -2));
		}

		// The battle preparation's three arena opponent slots (one per matchmaking strategy, chosen
		// by the difficulty), each an avatar with its blank images, and the names under them.
		private static void ArenaOpponentSlots(BattlePreparationMainUI preparation)
		{
			List<AvatarDisplay> slots = new List<AvatarDisplay>();
			List<TMPro.TextMeshProUGUI> names = new List<TMPro.TextMeshProUGUI>();
			for (int i = 0; i < 3; i++)
			{
				AvatarDisplay slot = Host.Child<AvatarDisplay>("ArenaOpponent" + i, preparation.transform);
				Placeholders(slot);
				slots.Add(slot);
				names.Add(Host.Label("ArenaName" + i, preparation.transform));
			}
			Host.Set(preparation, "m_arenaOpponents", slots);
			Host.Set(preparation, "m_arenaNames", names);
		}

		private static void ArenaScene(PvPArenaUI arena)
		{
			ArenaUI ui = (ArenaUI)Host.Get(arena, "m_arenaUI");
			GameObject shade = Host.Obj("Flockershade", Host.Obj("RankBar", ui.transform).transform);
			Host.Animated(shade, Host.Controller("Base", new[] { "Idle" }, "ShowRank", "HideRank"));
			Host.Label("Rank", shade.transform);
			Host.Set(ui, "m_flockershadeList", new List<Transform> { shade.transform });
			// The icons the cost and the video reward show.
			foreach (string icon in new[] { "m_startBattleCostIcon", "m_videoReward" })
			{
				((IconPlacementHandler)Host.Get(ui, icon)).gameObject.AddComponent<Image>();
			}
			// League points are given only by a won arena battle and by the debug panel's
			// DebugInventoryModification (AddPvPPoints), so that panel sits on the arena screen.
			Host.Obj("DebugInventoryModification", arena.transform).AddComponent<DebugInventoryModification>();
		}
	}
}
