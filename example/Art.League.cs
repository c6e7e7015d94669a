// The league's art as blank placeholders: the arena's attention marker on the map's canvas (in the asset
// provider "AssetProviderMap", where ArenaPositionController loads it).
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Art
	{
		private static GameObject ArenaAttentionMarkerPrefab()
		{
			GameObject prefab = EngineHost.CreateAsset("Arena_Attention_Marker");
			prefab.AddComponent<RectTransform>();
			return prefab;
		}
	}
}
