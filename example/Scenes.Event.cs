// The event's parts for the art (example/Art.Event.cs): its ranking panels are prefab-like UI items made as
// the other UI items are (Prefab: rect, the client's script with its placeholders, a visibility animator).
// The first event points are given only by the debug panel's DebugInventoryModification (AddEventPoints), so
// that panel sits on the event details screen.
using System;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static readonly bool s_eventScenes =
			After("EventDetails", script => Host.Obj("DebugInventoryModification", script.transform).AddComponent<DebugInventoryModification>());

		public static GameObject UiPrefab(string name, Type script)
		{
			return Prefab(name, script);
		}
	}
}
