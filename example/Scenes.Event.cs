// The event's parts of the scenes. The first event points are given by the event's item on the map or by the
// debug panel's DebugInventoryModification (AddEventPoints), so that panel sits on the event details screen;
// the ranking's rows there are prefabs carrying RankingListElement with its friend row filled in full. The
// art's ranking panels (example/Art.Event.cs) are prefab items as the field table makes them (rect, the
// client's script with its placeholders, a visibility animator).
using System;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static readonly bool s_eventScenes =
			After("EventDetails", script => EventDetailsScene(script))
			&& After("Ranking", script => RankingScene(script));

		// The ranking board fades itself in through a CanvasGroup on its RankingContent.
		private static void RankingScene(MonoBehaviour ranking)
		{
			foreach (RankingContent content in ranking.GetComponentsInChildren<RankingContent>(true))
			{
				if (content.GetComponent<CanvasGroup>() == null)
				{
					content.gameObject.AddComponent<CanvasGroup>();
				}
			}
		}

		private static void EventDetailsScene(MonoBehaviour details)
		{
			Host.Obj("DebugInventoryModification", details.transform).AddComponent<DebugInventoryModification>();
			foreach (EventRankingUI ranking in details.GetComponentsInChildren<EventRankingUI>(true))
			{
				Host.Set(ranking, "m_RankingListElementPrefab", UiPrefab("RankingListElement", typeof(RankingListElement), -2));
				Host.Set(ranking, "m_ClanRankingListElementPrefab", UiPrefab("ClanRankingListElement", typeof(RankingListElement), -2));
			}
		}

		// A prefab item carrying the script; a negative depth fills its placeholders that many levels deeper.
		public static GameObject UiPrefab(string name, Type script, int depth = 0)
		{
			return (GameObject)Item(null, new FieldSpec { Carries = script, Prefab = true }, typeof(GameObject), name, depth);
		}
	}
}
