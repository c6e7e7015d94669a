// The shop's UI scenes (Shop, Gacha, Toast) of the scene table,
// finished with the scene objects their scripts use beyond blank placeholders: the shop's state with its
// blind root and offer blind, the shopkeeper's comment bubble and render texture manager, the buy
// feedback, the toasts, the gacha's roll options, previews and egg.
using System.Collections.Generic;
using Chimera.UI;
using Bellanor.AssetManagement;
using Chimera.AssetManagement;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		// The shop's screens finished after their placeholders (ShopHelper is on the boot object).
		private static readonly bool s_shopScenes =
			After("Shop", FinishShopScene) && GachaFlockerModels() && After("Gacha", FinishShopScene) && After("Toast", FinishShopScene)
			// The example prints the player's currencies and flockers as they change.
			&& After("CurrenciesDisplay", script => script.gameObject.AddComponent<InventoryWatch>());

		private static void FinishShopScene(MonoBehaviour script)
		{
			if (script is ShopUI shop)
			{
				GameObject blinds = Host.Obj("Blinds", shop.transform);
				ShopState state = new ShopState
				{
					m_State = "Default",
					m_AnimationTrigger = "Default",
					m_Root = blinds.transform,
					m_BlindPrefab = OfferBlind(),
					m_InitialLocaId = "shop_comment_initial",
					m_EmptyLocaId = "shop_comment_empty"
				};
				Host.Set(state, "m_specialBlinds", new List<GameObject>());
				Host.Set(shop, "m_stateRootMappings", new List<ShopState> { state });
				// The shopkeeper's comment bubble, shown (purchases wait for its Visible state).
				Animator comment = Host.Animated(Host.Obj("Comment", shop.transform), Host.Controller("Base Layer", new[] { "Visible", "MoveOut" }, "MoveOut", "MoveIn"));
				Host.Set(shop, "m_shopCommentAnimator", comment);
				// Where the shopkeeper would be rendered (it renders nothing here).
				shop.GetComponent<UIChild>().m_RenderTextureManager = Host.Child<RenderTextureManager>("RenderTextures", shop.transform);
			}
			else if (script is GachaHutUI gacha)
			{
				// The roll options: premium, regular, premium ten, video (each with its buttons and labels).
				List<GachaRollOption> options = new List<GachaRollOption>();
				foreach (string option in new[] { "Premium", "Regular", "Premium10", "Video" })
				{
					GachaRollOption rollOption = Host.Child<GachaRollOption>(option, gacha.transform);
					Placeholders(rollOption);
					options.Add(rollOption);
				}
				Host.Set(gacha, "m_rollOptions", options);
				// The preview of the pool's flockers: three pictures, five stars now and five before.
				List<Image> previews = new List<Image>();
				List<GameObject> stars = new List<GameObject>();
				List<GameObject> oldStars = new List<GameObject>();
				for (int i = 0; i < 5; i++)
				{
					if (i < 3)
					{
						previews.Add(Host.Child<Image>("Preview" + i, gacha.transform));
					}
					stars.Add(Host.Obj("Star" + i, gacha.transform));
					oldStars.Add(Host.Obj("OldStar" + i, gacha.transform));
				}
				Host.Set(gacha, "m_flockerPreviewImage", previews);
				Host.Set(gacha, "m_flcokerPreviewStars", stars);
				Host.Set(gacha, "m_flcokerPreviewStarsOld", oldStars);
				// The egg the interior's hatch animation explodes (its animation event is EggExplodingSender.OnEggExplode).
				Host.Child<EggExplodingSender>("Egg", gacha.transform);
				// The egg tabs: premium, regular.
				Host.Set(gacha, "m_eggSlotToggles", new List<AnimatedToggle> { Host.Child<AnimatedToggle>("PremiumTab", gacha.transform), Host.Child<AnimatedToggle>("RegularTab", gacha.transform) });
			}
			else if (script is UIToastsElement toasts)
			{
				// One toast per kind the client shows: a generic one (header, text) and the missing currency one.
				GameObject generic = Host.Obj("GenericToast", toasts.transform);
				Chimera.UI.GenericUIToast genericToast = generic.AddComponent<Chimera.UI.GenericUIToast>();
				Host.Set(genericToast, "m_StateName", "Generic");
				Host.Set(genericToast, "m_genericHeader", Host.Label("Header", generic.transform));
				Host.Set(genericToast, "m_genericText", Host.Label("Text", generic.transform));
				GameObject missing = Host.Obj("MissingCurrencyToast", toasts.transform);
				MissingCurrencyUIToast missingToast = missing.AddComponent<MissingCurrencyUIToast>();
				Host.Set(missingToast, "m_StateName", "MissingCurrency");
				Host.Set(missingToast, "m_headerText", Host.Label("Header", missing.transform));
				Host.Set(missingToast, "m_text", Host.Label("Text", missing.transform));
				Host.Set(missingToast, "m_currencyImage", Host.Child<Image>("Currency", missing.transform));
				toasts.gameObject.AddComponent<ScreenTextWatch>().Label = "toast";
			}
		}

		// The models of the gacha's flockers (blank objects) in the flocker provider the town takes them
		// from (AssetProviderFlockers), added to it when another part of the example made it.
		private static bool GachaFlockerModels()
		{
			GenericAssetProvider provider = Resources.Load<GenericAssetProvider>("AssetProviders/AssetProviderFlockers");
			if (provider == null)
			{
				provider = EngineHost.CreateAsset("AssetProviderFlockers").AddComponent<GenericAssetProvider>();
				EngineHost.AddResource("AssetProviders/AssetProviderFlockers", provider);
			}
			foreach (string flocker in new[] { "flocker_gacha_green", "flocker_gacha_pink" })
			{
				provider.m_AssetInfos.Add(new EditorAssetInfo { NameId = flocker, AssetLoadingType = LoadingType.FromMemory, AssetLink = EngineHost.CreateAsset(flocker) });
			}
			return true;
		}

		// The shop's offer blind (a prefab the shop copies per offer): name, amount and price labels, the
		// price's icon (under its row), the old price row, and the buy feedback it spawns.
		private static BaseShopOfferBlind OfferBlind()
		{
			GameObject blindObject = EngineHost.CreateAsset("ShopOfferBlind");
			BaseShopOfferBlind blind = blindObject.AddComponent<BaseShopOfferBlind>();
			GameObject priceRow = Host.Obj("Price", blindObject.transform);
			IconPlacementHandler priceIcon = Host.Child<IconPlacementHandler>("PriceIcon", priceRow.transform);
			priceIcon.gameObject.AddComponent<Image>();
			// The blank item sprites (Art) are named by the item's asset name alone.
			Host.Set(priceIcon, "m_RelocationPattern", "{name}");
			Host.Set(blind, "m_priceIcon", priceIcon);
			Host.Set(blind, "m_priceAmountLabel", Host.Label("PriceAmount", priceRow.transform));
			GameObject feedback = EngineHost.CreateAsset("BuyFeedback");
			Host.Animated(feedback, Host.Controller("Base Layer", new[] { "Idle" }, "Pending", "Success", "Failure"));
			Host.Set(blind, "m_buyFeedbackPrefab", feedback);
			IconPlacementHandler offerIcon = Host.Child<IconPlacementHandler>("OfferIcon", blindObject.transform);
			offerIcon.gameObject.AddComponent<Image>();
			Host.Set(offerIcon, "m_RelocationPattern", "{name}");
			Host.Set(blind, "m_offerIconHandler", offerIcon);
			Placeholders(blind);
			return blind;
		}
	}

	// The example's print of the player's inventory: each currency's amount and the flockers, when they change.
	internal class InventoryWatch : MonoBehaviour
	{
		private string m_last;

		private void Update()
		{
			if (DIContainer.Player == null || DIContainer.Player.Inventory == null)
			{
				return;
			}
			List<string> parts = new List<string>();
			Dictionary<InventoryItemType, List<IInventoryItemSharedGameData>> items = DIContainer.Player.Inventory.Items;
			if (items.ContainsKey(InventoryItemType.Currency))
			{
				foreach (IInventoryItemSharedGameData item in items[InventoryItemType.Currency])
				{
					parts.Add(item.ItemData.NameId + " " + item.ItemValue);
				}
			}
			if (items.ContainsKey(InventoryItemType.Flocker))
			{
				foreach (IInventoryItemSharedGameData flocker in items[InventoryItemType.Flocker])
				{
					parts.Add(flocker.ItemData.NameId);
				}
			}
			string now = string.Join(", ", parts);
			if (now != m_last)
			{
				m_last = now;
				Program.Stamp("inventory: " + now);
			}
		}
	}
}
