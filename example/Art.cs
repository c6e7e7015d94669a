// The art the game's build would have shipped for what the start's screens show, as blank placeholders
// (no pictures), made reachable the way the client loads them: asset providers in Resources/AssetProviders/
// that AssetManager.Awake instantiates, each asset linked in memory (LoadingType.FromMemory).
// - "AssetProviderItemsUI": the item displays of menus that ItemAssetFactory and DailyLoginUI instantiate,
//   "Loot" (BasicUIItemDisplay) and "Loot_Flocker" (FlockerUIItemDisplay), each with the icon image and
//   labels their serialized fields name.
// - "AssetProviderSprites": one blank sprite per item asset name of the shipped balancing (the AssetBaseId of
//   every item record), the icons those displays look up.
using System.Collections.Generic;
using System.IO;
using Bellanor.AssetManagement;
using Chimera.AssetManagement;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.Interfaces;
using Chimera.Library.Components.Models;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using UnityEngine;
using UnityEngine.UI;

namespace PELVAVIO.Example
{
	internal static partial class Art
	{
		public const string ItemsUIProvider = "AssetProviderItemsUI";
		public const string SpritesProvider = "AssetProviderSprites";

		// Registers the providers; returns how many item sprites it listed.
		public static int Register(string directory, List<string> balancing)
		{
			Dictionary<string, Object> items = new Dictionary<string, Object>
			{
				{ "Loot", LootPrefab() },
				{ "Loot_Flocker", FlockerPrefab() }
			};
			AddProvider(ItemsUIProvider, items);

			Dictionary<string, Object> sprites = new Dictionary<string, Object>();
			foreach (string name in ItemAssetNames(directory, balancing))
			{
				sprites[name] = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
				sprites[name].name = name;
			}
			AddProfileSprites(sprites);
			AddProvider(SpritesProvider, sprites);
			AddProvider(ItemsMapProvider, MapItemAssets());
			AddProvider(MapProvider, WithSocialHotspot(WithClanEventPanels(WithAdventureHotspot(WithEventPanels(MapAssets())))));
			AddProvider(EventProvider, EventAssets());
			AddProvider("AssetProviderSocial", Scenes.SocialAssets());
			return sprites.Count;
		}

		internal static void AddProvider(string name, Dictionary<string, Object> assets)
		{
			GenericAssetProvider provider = EngineHost.CreateAsset(name).AddComponent<GenericAssetProvider>();
			foreach (KeyValuePair<string, Object> asset in assets)
			{
				provider.m_AssetInfos.Add(new EditorAssetInfo
				{
					NameId = asset.Key,
					AssetLoadingType = LoadingType.FromMemory,
					AssetLink = asset.Value
				});
			}
			EngineHost.AddResource("AssetProviders/" + name, provider);
		}

		// A reward icon of the menus: icon image and amount label; its animator knows the collect trigger
		// and whether the item flies to the currencies display.
		private static GameObject LootPrefab()
		{
			GameObject prefab = EngineHost.CreateAsset("Loot");
			prefab.AddComponent<RectTransform>();
			BasicUIItemDisplay display = prefab.AddComponent<BasicUIItemDisplay>();
			Host.Set(display, "m_image", Host.Child<Image>("Icon", prefab.transform));
			Host.Set(display, "m_text", Host.Label("Amount", prefab.transform));
			RuntimeAnimatorController controller = Host.Controller("Base", new[] { "Idle" }, "Collect");
			controller.AddParameter("IsCurrency", AnimatorControllerParameterType.Bool);
			LootCollection(prefab, controller);
			Host.Animated(prefab, controller);
			return prefab;
		}

		// A creature icon: icon image, the root of the shiny effect, and the amount label with its root.
		private static GameObject FlockerPrefab()
		{
			GameObject prefab = EngineHost.CreateAsset("Loot_Flocker");
			prefab.AddComponent<RectTransform>();
			FlockerUIItemDisplay display = prefab.AddComponent<FlockerUIItemDisplay>();
			Host.Set(display, "m_image", Host.Child<Image>("Icon", prefab.transform));
			Host.Set(display, "m_shinyRoot", Host.Obj("ShinyRoot", prefab.transform).transform);
			GameObject amountRoot = Host.Obj("AmountRoot", prefab.transform);
			Host.Set(display, "m_amountRoot", amountRoot);
			Host.Set(display, "m_amountLabel", Host.Label("AmountLabel", amountRoot.transform));
			Host.Animated(prefab, Host.Controller("Base", new[] { "Idle" }));
			return prefab;
		}

		// The asset names of the items in the balancing files (read with the client's own serializer), sorted.
		private static SortedSet<string> ItemAssetNames(string directory, List<string> balancing)
		{
			SortedSet<string> names = new SortedSet<string>(System.StringComparer.Ordinal);
			if (directory == null)
			{
				return names;
			}
			ISerializer serializer = DIContainerBalancing.GetBalancingDataSerializer();
			BalancingDataService service = new BalancingDataService();
			foreach (string asset in balancing)
			{
				byte[] bytes = File.ReadAllBytes(Path.Combine(directory, asset + ".bytes"));
				SerializedBalancingDataContainer container = serializer.DeserializeFromBytes<SerializedBalancingDataContainer>(bytes);
				if (container != null && container.AllBalancingData != null)
				{
					service.SetBalancingDataFromContainer(container, serializer);
				}
			}
			AddNames<BasicItemBalancingData>(service, names);
			AddNames<ContainerItemBalancingData>(service, names);
			AddNames<FlockerBalancingData>(service, names);
			AddNames<FlockerPartItemBalancingData>(service, names);
			AddNames<QuestItemBalancingData>(service, names);
			AddNames<NonStackableItemBalancingData>(service, names);
			AddNames<NpcItemBalancingData>(service, names);
			return names;
		}

		private static void AddNames<T>(BalancingDataService service, SortedSet<string> names) where T : IInventoryItemBalancingData
		{
			List<T> list = service.GetBalancingDataProvider<T>().GetBalancingDataList();
			if (list == null)
			{
				return;
			}
			foreach (T item in list)
			{
				if (!string.IsNullOrEmpty(item.AssetBaseId))
				{
					names.Add(item.AssetBaseId);
				}
			}
		}
	}
}
