// The clan tasks' part of the event details screen: the task board's cards are prefabs carrying
// ClanTaskElement (its placeholders filled as the field table makes them), each with one member slot (a card
// shows a slot per member who resolved its task, as many as the clan event's PlayersNeededForTaskCompletions).
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static readonly bool s_clanTaskScenes =
			After("EventDetails", script => ClanTasksScene(script))
			&& FieldItems(typeof(ClanTaskElement), "m_playerElements", 1, typeof(ClanEventTaskPlayerItem));

		private static void ClanTasksScene(MonoBehaviour details)
		{
			foreach (ClanTaskMainUI tasks in details.GetComponentsInChildren<ClanTaskMainUI>(true))
			{
				Host.Set(tasks, "m_clanTaskPrefab", UiPrefab("ClanTaskElement", typeof(ClanTaskElement), -2));
			}
		}
	}
}
