// The shop's UI scenes (Shop, WarningPopup, SpecialOffer, DungeonKeys, AdChest, Toast), built like the
// other UI scenes (Scenes.BuildUiScene), with the scene objects their scripts use beyond blank
// placeholders: the shop's state with its blind root and offer blind, the shopkeeper's comment
// bubble, the buy feedback, the toasts.
using System.Collections.Generic;
using Chimera.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		// Called by BuildUIRoot: the shop's UI scenes.
		private static void AddShopUiScenes()
		{
			UiScenes["Shop"] = new UiSceneInfo { Script = typeof(ShopUI), Type = UISceneType.UIScene, State = UILoadingState.StartLoading };
			UiScenes["WarningPopup"] = new UiSceneInfo { Script = typeof(WarningPopupUI), Type = UISceneType.UIScene, State = UILoadingState.StartLoading };
			UiScenes["SpecialOffer"] = new UiSceneInfo { Script = typeof(SpecialOfferUI), Type = UISceneType.UIScene, State = UILoadingState.NotLoaded };
			UiScenes["DungeonKeys"] = new UiSceneInfo { Script = typeof(DungeonKeysUI), Type = UISceneType.UIScene, State = UILoadingState.NotLoaded };
			UiScenes["AdChest"] = new UiSceneInfo { Script = typeof(AdChestUI), Type = UISceneType.UIScene, State = UILoadingState.NotLoaded };
			UiScenes["Toast"] = new UiSceneInfo { Script = typeof(UIToastsElement), Type = UISceneType.UIElement, State = UILoadingState.StartLoading };
		}

		// Called by BuildUiScene for every UI scene: fills the shop's scenes.
		private static void FillShopScene(MonoBehaviour script)
		{
			if (script is ShopUI || script is WarningPopupUI || script is SpecialOfferUI || script is DungeonKeysUI || script is AdChestUI)
			{
				// Hidden while not shown (UILoader and UIChild switch it), as ShopInvoker tells an open shop by it.
				script.gameObject.AddComponent<BaseUIDisabler>();
			}
			if (script is ShopUI shop)
			{
				// The shop's invoker sits on the shop's screen (ScoutTargetMarker looks for it there).
				shop.gameObject.AddComponent<ShopInvoker>();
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
			}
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
			Placeholders(blind);
			return blind;
		}
	}
}
