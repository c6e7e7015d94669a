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
			After("PvPArena", script => ArenaScene((PvPArenaUI)script));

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
