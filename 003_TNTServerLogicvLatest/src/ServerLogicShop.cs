/*
 * Runs the shop for one player on the server: it checks offers against their show and buy
 * requirements, charges the player, rolls loot and grants it, then reports the outcome through a
 * return value or a callback. Every purchase path ends in BuyShopOffers or
 * BuyShopOffersWithoutExecution. These run the offers' summed buy requirements first and generate
 * loot only after that succeeds. The entry points are purchase by offer id, by shop slot, by
 * quantity, or through consumed external vouchers. Player changes run inside a delegate passed to
 * the player's ObservePlayerChanges, together with the change objects of the result that later
 * goes to the callback. Requirement execution, loot rewarding and quest updates are handed to
 * components of the owning ServerLogic.
 */
using Chimera.Library.Components.Interfaces;
using Chimera.Library.Components.DotNet.Interfaces;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using System;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;


namespace TNTServerLogic.vLatest
{

	/// <summary>
	/// Keeps no per-player state; each method reads the player from the context it is given, and
	/// the only stored data are services, balancing providers and one filtered list.
	/// </summary>
	public class ServerLogicShop
	{
		private ServerLogic m_serverLogic;
		private ILogger m_logger;
		private ILootService m_lootService;
		private IShopService m_shopService;
		private readonly ITimingService m_timingService;
		private readonly IRequirementService m_requirementService;
		private IBalancingDataProvider<OfferBalancingData> m_offerBalancing;
		private IBalancingDataProvider<ThirdPartyBalancingData> m_thirdPartyBalancing;
		private GlobalGamePlayValues m_globalGamePlayValues;
		private readonly IInventoryService m_inventoryService;
		/// <summary>
		/// Filled once in the constructor and read only by UpdateSpecialOfferEnvironment.
		/// </summary>
		private List<ConditionalInventoryBalancingData> m_conditionalInventoryShopUpdateBalancing = new List<ConditionalInventoryBalancingData>();

		public ServerLogicShop(ServerLogic serverLogic, ILogger logger, ILootService lootService, IShopService shopService, ITimingService timingService
		                       , IRequirementService requirementService, IBalancingDataService balancing, IInventoryService inventoryService, GlobalGamePlayValues globalGamePlayValues)
		{
			m_serverLogic = serverLogic;
			m_logger = logger;
			m_lootService = lootService;
			m_shopService = shopService;
			m_timingService = timingService;
			m_requirementService = requirementService;
			// Providers are fetched once here, so later lookups in this class all go through these
			// same two instances.
			m_offerBalancing = balancing.GetBalancingDataProvider<OfferBalancingData>();
			m_thirdPartyBalancing = balancing.GetBalancingDataProvider<ThirdPartyBalancingData>();
			m_globalGamePlayValues = globalGamePlayValues;
			m_inventoryService = inventoryService;
			m_conditionalInventoryShopUpdateBalancing.Clear();
			// Only entries whose Trigger is UpdateSpecialOfferEnvironment are kept, so the
			// special-offer refresh applies just those conditional inventory rules.
			foreach (ConditionalInventoryBalancingData conditionalInventoryBalancingData in balancing.GetBalancingDataProvider<ConditionalInventoryBalancingData>().GetBalancingDataList())
			{
			    if (conditionalInventoryBalancingData.Trigger == ConditionalLootTableDropTrigger.UpdateSpecialOfferEnvironment)
			    {
			    	m_conditionalInventoryShopUpdateBalancing.Add(conditionalInventoryBalancingData);
			    }
			}
		}

		/// <summary>
		/// Charges all offers together using requirements summed by the shop service. If executing
		/// them fails, nothing is rolled and an empty list is returned. On success, each offer's
		/// contents are rolled at a level derived from the player's progression level and granted.
		/// The granted items of all offers are returned in offer order.
		/// </summary>
		public List<IInventoryItemSharedGameData> BuyShopOffers(IServerContext context, List<OfferBalancingData> offers, string reason = "buyShopOffers")
		{
			PlayerSharedGameData player = context.Player;
			List<Requirement> executeRequirements = m_shopService.GetSummedBuyRequirements(player, offers);
			// Payment comes before any loot is generated, so no offer contents are rolled unless
			// the whole summed cost was executed successfully.
			if (m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, executeRequirements, reason))
			{
				var summedBoughtEquipment = new List<IInventoryItemSharedGameData>();
				foreach (OfferBalancingData offer in offers)
				{
					// The generated drops are rewarded with an empty tracking dictionary and the
					// offer's own EquipmentSourceType as their source.
					List<IInventoryItemSharedGameData> boughtEquipment = m_serverLogic.ServerLogicInventory.RewardLoot(context, m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, offer.OfferContents,
						m_shopService.GetOfferLevel(player.GetProgressionLevel(m_inventoryService), offer), player), new Dictionary<string, string>(), offer.EquipmentSourceType);
					summedBoughtEquipment.AddRange(boughtEquipment);
					// Only Gacha offers are scanned for Flocker items that may trigger a global
					// announcement.
					if (offer.OfferType == OfferType.Gacha)
					{
						List<FlockerSharedDataObject> boughtFlockers = new List<FlockerSharedDataObject>();
						// Check all Flockers bought from GACHA to send out notification if any Star level is in it
						foreach (var equipment in boughtEquipment)
						{
							FlockerSharedGameData flocker = equipment as FlockerSharedGameData;
							if (flocker != null)
							{
								boughtFlockers.Add(flocker.Data);
								int threshold = 0;
								// Falls back to 5 when the global value is missing. With the
								// default, a 4-star Flocker is skipped by the next check and a
								// 5-star one is announced.
								if(!m_globalGamePlayValues.TryGetInt("global_notification_flocker_rating_threshold", out threshold))
								{
									threshold = 5;
								}
								if (flocker.BalancingData.RarityStars < threshold) continue;
								MailboxMessageSharedDataObject msgObj = new MailboxMessageSharedDataObject();
								msgObj.NameId = "message_chat_global_rare_bird_gacha";
								// Parameter1 is the player's social name and the Flocker's NameId,
								// each followed by a semicolon, as in "<player name>;<flocker
								// NameId>;".
								string parameter = context.Player.SocialEnvironment.Data.SocialPlayerName + ";";
								parameter += flocker.BalancingData.NameId + ";";
								msgObj.Parameter1 = parameter;
								context.SendGameNotificationToGlobalRoom(msgObj);
							}
						}
					}
				}
				return summedBoughtEquipment;
			}
			else
			{
				return new List<IInventoryItemSharedGameData>();
			}
		}

		/// <summary>
		/// Uses the same summed charging step as BuyShopOffers but returns the rolled drop results
		/// without rewarding them. The caller must grant them, as BuyOfferWithCountFromShop does
		/// under its own reason. An empty list means the charge failed.
		/// </summary>
		public List<LootDropResult> BuyShopOffersWithoutExecution(IServerContext context, List<OfferBalancingData> offers, string reason = "buyShopOffers")
		{
			PlayerSharedGameData player = context.Player;
			List<Requirement> executeRequirements = m_shopService.GetSummedBuyRequirements(player, offers);
			if (m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, executeRequirements, reason))
			{
				List<LootDropResult> summedBoughtEquipment = new List<LootDropResult>();
				foreach (OfferBalancingData offer in offers)
				{
					summedBoughtEquipment.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, offer.OfferContents
						, m_shopService.GetOfferLevel(player.GetProgressionLevel(m_inventoryService), offer), player));
				}
				return summedBoughtEquipment;
			}
			else
			{
				return new List<LootDropResult>();
			}
		}

		/// <summary>
		/// Grants one loot table at the given level outside any purchase, so no requirements are
		/// checked or paid. The roll and grant run inside ObservePlayerChanges. Quest status is
		/// then re-evaluated so loot-driven quest progress is picked up before the result goes to
		/// the callback.
		/// </summary>
		public void AddLootTable(IServerContext context, LootDropTable lootTable, Dictionary<string, string> trackingDictionary, int lootTableLevel, Action<GenericSharedDataObject> callback)
		{
			GenericSharedDataObject result = new GenericSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject()
			};
			
			var inputPlayer = context.Player;
			{
				inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, delegate()
				{
					m_serverLogic.ServerLogicInventory.RewardLoot(context, 
						m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, new List<LootDropTable>{lootTable}, lootTableLevel, inputPlayer), trackingDictionary);
					m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
					return true;
				}, m_logger);
			}
			callback(result);
		}
		
		/// <summary>
		/// Applies the conditional inventory rules filtered in the constructor. When refreshNews is
		/// set, it stamps the news summary timer with the current timestamp. When triggeredForced
		/// is set, it also stamps the special-offer update timer. The payment history update then
		/// runs outside the observed delegate, before the callback.
		/// </summary>
		public void UpdateSpecialOfferEnvironment(IServerContext context, bool refreshNews, Action<GenericSharedDataObject> callback, bool triggeredForced)
		{
			GenericSharedDataObject result = new GenericSharedDataObject();
			
			var inputPlayer = context.Player;
			{
				inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, delegate()
				{
					m_serverLogic.ServerLogicInventory.ApplyConditionalInventoryChanges(context, m_conditionalInventoryShopUpdateBalancing, m_requirementService, m_lootService, m_inventoryService);
					if (refreshNews) m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, "timer_news_summary", m_timingService.GetCurrentTimestamp());
					if (triggeredForced)
					{
						m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, ServerLogicManagedFrequentUpdate.TIMER_UPDATE_SPECIALOFFERS_ID, m_timingService.GetCurrentTimestamp());
					}
					return true;
				}, m_logger);
			}
			//after adding the news timer so its included in the sharedDaat
			UpdatePaymentHistorySpecialOffers(context);
			// Invoked synchronously once both the observed changes and the payment history update
			// are done.
			callback(result);
		}

		/// <summary>
		/// Builds one payment history entry for each special offer whose show requirements the
		/// player currently meets, then hands the list to the player's payment history to merge.
		/// ReferencePrice is always 0 here.
		/// </summary>
		private void UpdatePaymentHistorySpecialOffers(IServerContext context)
		{
			List<PaymentHistoryElementDataObject> paymentHistoryElementsToAdd = new List<PaymentHistoryElementDataObject>();
			List<OfferBalancingData> specialOfferList = m_shopService.GetAllShopOffers("shop_specialoffers", true);
			foreach (OfferBalancingData offerBalancingData in specialOfferList)
			{
				if (m_requirementService.CheckGenericRequirements(context.Player, offerBalancingData.ShowRequirements))
				{
					long specialOfferTimeStampFrom = 0;
					foreach (Requirement requirement in offerBalancingData.ShowRequirements)
					{
						// Date is the Value of a CheckTimestamp requirement named "after", or 0
						// when there is none. If several match, the last one in the list wins.
						if (requirement.RequirementType == RequirementType.CheckTimestamp && requirement.NameId == "after") specialOfferTimeStampFrom = (long)requirement.Value;
					}
					// The third-party entry is looked up under the offer's own NameId, and its
					// PaymentProductId becomes the HatchProductID.
					ThirdPartyBalancingData thirdPartyBalancing = m_thirdPartyBalancing.GetBalancingData(offerBalancingData.NameId);
					paymentHistoryElementsToAdd.Add(new PaymentHistoryElementDataObject()
					{
						OfferProductID = offerBalancingData.NameId,
						HatchProductID = thirdPartyBalancing.PaymentProductId,
						ReferencePrice = 0f,
						Date = specialOfferTimeStampFrom
					});
				}

			}
			context.Player.PaymentHistory.UpdatePaymentHistory(context.Player, paymentHistoryElementsToAdd, m_offerBalancing, m_timingService, m_requirementService);
		}

		/// <summary>
		/// Resolves the slot index against the player's current offer list for that shop, then buys
		/// that offer by NameId through BuyOfferFromShop. An index past the end returns InvalidSlot
		/// without buying. With 4 offers, slot 3 is the last valid one and slot 4 fails because 4
		/// &gt; 3.
		/// </summary>
		public void BuyOfferFromShopWithSpecificSlot(IServerContext context, string shopId, int slotId
			, Action<BuyShopOfferSharedDataObject> callback)
		{
			PlayerSharedGameData player = context.Player;
			List<OfferBalancingData> shopOffers = m_shopService.GetShopOffers(player, shopId, true);
			if (slotId > (shopOffers.Count-1))
			{
				BuyShopOfferSharedDataObject result = new BuyShopOfferSharedDataObject()
				{
					InventoryChanges = new InventoryChangesSharedDataObject(),
					QuestChanges = new QuestChangesSharedDataObject(),
					Error = BuyShopOfferError.InvalidSlot
				};
				//should actually not happen as the balancing should be the same on client and server
				m_logger.Error(this.GetType(), "Shop: " + shopId +" not enough slots " + slotId);
				callback(result);
			}
			else
			{
				BuyOfferFromShop(context, shopOffers[slotId].NameId, callback);
			}
		}

		/// <summary>
		/// Same slot resolution as BuyOfferFromShopWithSpecificSlot, but delegates to the quantity
		/// purchase with count passed through unchanged.
		/// </summary>
		public void BuyOfferWithCountFromShopWithSpecificSlot(IServerContext context, string shopId, int slotId, int count
			, Action<BuyShopOfferSharedDataObject> callback)
		{
			PlayerSharedGameData player = context.Player;
			List<OfferBalancingData> shopOffers = m_shopService.GetShopOffers(player, shopId, true);
			if (slotId > (shopOffers.Count-1))
			{
				BuyShopOfferSharedDataObject result = new BuyShopOfferSharedDataObject()
				{
					InventoryChanges = new InventoryChangesSharedDataObject(),
					QuestChanges = new QuestChangesSharedDataObject(),
					Error = BuyShopOfferError.InvalidSlot
				};
				//should actually not happen as the balancing should be the same on client and server
				m_logger.Error(this.GetType(), "Shop: " + shopId +" not enough slots " + slotId);
				callback(result);
			}
			else
			{
				BuyOfferWithCountFromShop(context, shopOffers[slotId].NameId, count, callback);
			}
		}

		/// <summary>
		/// Starts the voucher chain with empty lists for consumed products and payment history, and
		/// registers RcsVoucherConsumed as the continuation. The callback is not called here; it
		/// travels along the chain.
		/// </summary>
		public void BuyExternalOfferFromShop(IServerContext context, List<string> voucherIds, List<float> voucherReferencePrices, string provider
			, Action<BuyShopOfferSharedDataObject> callback)
		{
			context.ConsumeRCSVoucher(voucherIds, voucherReferencePrices, provider, new List<string>()
				, new List<PaymentHistoryElementDataObject>(), RcsVoucherConsumed, callback);
		}

		/// <summary>
		/// Continuation called after each voucher consumption step. While voucherIds still has
		/// entries, it asks the context to consume again and passes itself as the next
		/// continuation, so the accumulated product and payment lists carry through. The chain ends
		/// only when a call arrives with voucherIds null or empty.
		/// </summary>
		public void RcsVoucherConsumed(IServerContext context, bool success
			, List<string> voucherIds, List<float> voucherReferencePrices, string provider, List<string> consumedVoucherProducts
			, List<PaymentHistoryElementDataObject> paymentHistoryList
			, Action<BuyShopOfferSharedDataObject> callback)
		{
			if(voucherIds != null && voucherIds.Count > 0)
			{
				context.ConsumeRCSVoucher(voucherIds, voucherReferencePrices, provider, consumedVoucherProducts, paymentHistoryList, RcsVoucherConsumed, callback);
				return;
			}
			// A failed consumption leaves offerList empty, so no offer contents are rolled. The
			// result still carries Error None and the accumulated payment history.
			List<OfferBalancingData> offerList = success ? GetOffersFromExternalProductIds(consumedVoucherProducts) : new List<OfferBalancingData>();
			PlayerSharedGameData player = context.Player;
			BuyShopOfferSharedDataObject result = new BuyShopOfferSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject(),
				Error = BuyShopOfferError.None,
				AddedPaymentHistoryElement = paymentHistoryList
			};
			player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, delegate()
			{
				// Goes through the owning ServerLogic's shop component. The delegate returns true
				// whether or not anything was granted.
				List<IInventoryItemSharedGameData> equipmentList = m_serverLogic.ServerLogicShop.BuyShopOffers(context, offerList, "buyShopOffers");
				return true;
			}, m_logger);

			// Unlike the other entry points, a null callback is tolerated here.
			if(callback != null) callback(result);
		}

		/// <summary>
		/// Products with no matching offer are left out, so the list can be shorter than the input.
		/// A product listed twice yields its offer twice, and that offer is bought twice.
		/// </summary>
		private List<OfferBalancingData> GetOffersFromExternalProductIds(List<string> voucherProducts)
		{
			List<OfferBalancingData> list = new List<OfferBalancingData>();
			foreach(var vouch in voucherProducts)
			{
				var data = GetOfferBalancingFromExternalProductId(vouch);
				if(data != null) list.Add(data);
			}
			return list;
		}
		
		/// <summary>
		/// Scans the third-party balancing linearly. The first entry whose PaymentProductId equals
		/// the product decides the offer, fetched by that entry's NameId. If nothing matches, it
		/// logs an error and returns null.
		/// </summary>
		public OfferBalancingData GetOfferBalancingFromExternalProductId(string voucherProduct)
		{
			List<ThirdPartyBalancingData> thirdPartyBalancingList = m_thirdPartyBalancing.GetBalancingDataList();
			foreach (ThirdPartyBalancingData billingList in thirdPartyBalancingList)
			{
				if (billingList.PaymentProductId != voucherProduct)
				{
					continue;
				}
				else
				{
					return m_offerBalancing.GetBalancingData(billingList.NameId);
				}
			}
			m_logger.ErrorFormat("{0}.GetOfferBalancingFromExternalProductId: no offer found for product {1}",
				this.GetType(), voucherProduct);
			return null;
		}

		/// <summary>
		/// Buys one unit of a named offer. The checks run in order: balancing exists, offer is
		/// showable, offer is buyable. The first check that fails sets its error, and the first
		/// failed requirement if there is one, and calls back without buying. On success, the
		/// purchase, a BuyOffer quest trigger and a quest status update run inside
		/// ObservePlayerChanges.
		/// </summary>
		public void BuyOfferFromShop(IServerContext context, string offer, Action<BuyShopOfferSharedDataObject> callback)
		{
			BuyShopOfferSharedDataObject result = new BuyShopOfferSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject(),
				Error = BuyShopOfferError.None
			};

			PlayerSharedGameData inputPlayer = context.Player;
			OfferBalancingData offerBalancing = null;
			if (!m_offerBalancing.TryGetBalancingData(offer, out offerBalancing))
			{
				m_logger.Error(this.GetType(), "Offer: " + offer +" not in Balancing!");
				result.Error = BuyShopOfferError.BalancingMissing;
				callback(result);
			}
			else
			{
				// The arena hard-currency offer is priced dynamically. Its hard-currency PayItem
				// requirement is set to the configured arena price (100 if unset) times one plus
				// today's paid entries, so 100 with 2 paid entries gives 300. The value is written
				// into the balancing data's Requirement before the buyable check, so both the
				// check and the charge see it.
				if (offerBalancing.NameId == "offer_arena_hardcurrency")
				{
					foreach (Requirement requirement in offerBalancing.BuyRequirements)
					{
						if (requirement.NameId == "item_currency_hard" && requirement.RequirementType == RequirementType.PayItem)
						{
							int cost = m_globalGamePlayValues.TryGetInt("arena_hc_price",
							out cost) ? cost : 100;
							requirement.Value = cost * (m_inventoryService.GetItemValue(inputPlayer.Inventory, "item_payed_arena_entrys_today")+1);
						}
					}
				}
				List<Requirement> failedRequirements = null;
				if (!m_shopService.IsOfferShowable(inputPlayer, offerBalancing, out failedRequirements))
				{
					// Only the first failed requirement is logged and returned to the client.
					if (failedRequirements.Count > 0)
					{
						m_logger.Error(this.GetType(), "Offer: " + offer + " not shown with reason: " + failedRequirements[0].RequirementType);
						result.FailedRequirement = failedRequirements[0];
					}
					result.Error = BuyShopOfferError.OfferNotShowable;
					callback(result);
				}
				else
				{
					if (!m_shopService.IsOfferBuyable(inputPlayer, offerBalancing, out failedRequirements))
					{
						if (failedRequirements.Count > 0)
						{
							m_logger.Error(this.GetType(), "Offer: " + offer + " not buyable with reason: " + failedRequirements[0].RequirementType);
							result.FailedRequirement = failedRequirements[0];
						}
						result.Error = BuyShopOfferError.OfferNotBuyable;
						callback(result);
					}
					else
					{
						inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, delegate()
						{
							List<IInventoryItemSharedGameData> equipmentList = BuyShopOffers(context, new List<OfferBalancingData>{offerBalancing}, "buyShopOffers");
						
							// Builds the quest trigger parameter from the granted item NameIds and
							// then the offer NameId, each followed by a semicolon, as in
							// "item_a;item_b;offer_x;".
							string itemString = "";
							foreach (IInventoryItemSharedGameData data in equipmentList)
							{
								itemString += data.ItemData.NameId;
								itemString += ";";
							}
							itemString += offerBalancing.NameId+ ";";
							m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.BuyOffer, itemString));
							m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
							// Reports false to ObservePlayerChanges when nothing was granted, for
							// example when the charge in BuyShopOffers failed.
							return (equipmentList != null) && (equipmentList.Count > 0);
						}, m_logger);
						callback(result);
					}
				}
			}
		}

		/// <summary>
		/// Buys count units as one scaled purchase. PayItem requirement values and loot table
		/// amounts are multiplied by count, and a temporary offer built from the scaled lists is
		/// bought once.
		/// </summary>
		public void BuyOfferWithCountFromShop(IServerContext context, string offer, int count, Action<BuyShopOfferSharedDataObject> callback)
		{
			BuyShopOfferSharedDataObject result = new BuyShopOfferSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject(),
				Error = BuyShopOfferError.None
			};

			// A count of zero or less is rejected as OfferNotBuyable before the balancing lookup,
			// so nothing is charged or granted.
			if (count < 1)
			{
				m_logger.Error(this.GetType(), "Offer: " + offer + " invalid count " + count);
				result.Error = BuyShopOfferError.OfferNotBuyable;
				callback(result);
				return;
			}

			PlayerSharedGameData inputPlayer = context.Player;
			OfferBalancingData offerBalancing = null;
			if (!m_offerBalancing.TryGetBalancingData(offer, out offerBalancing))
			{
				m_logger.Error(this.GetType(), "Offer: " + offer +" not in Balancing!");
				result.Error = BuyShopOfferError.BalancingMissing;
				callback(result);
			}
			else
			{
				if (offerBalancing.NameId == "offer_arena_hardcurrency")
				{
					foreach (Requirement requirement in offerBalancing.BuyRequirements)
					{
						if (requirement.NameId == "item_currency_hard" && requirement.RequirementType == RequirementType.PayItem)
						{
							int cost = m_globalGamePlayValues.TryGetInt("arena_hc_price",
							out cost) ? cost : 100;
							requirement.Value = cost * (m_inventoryService.GetItemValue(inputPlayer.Inventory, "item_payed_arena_entrys_today")+1);
						}
					}
				}
				List<Requirement> failedRequirements = null;
				if (!m_shopService.IsOfferShowable(inputPlayer, offerBalancing, out failedRequirements))
				{
					if (failedRequirements.Count > 0)
					{
						m_logger.Error(this.GetType(), "Offer: " + offer + " not shown with reason: " + failedRequirements[0].RequirementType);
						result.FailedRequirement = failedRequirements[0];
					}
					result.Error = BuyShopOfferError.OfferNotShowable;
					callback(result);
				}
				else
				{
					// Copies the requirements so that scaling never alters the balancing data.
					// Only PayItem values are multiplied: 50 with count 3 becomes 150, and other
					// requirement types keep their values. When the operands are integers, checked
					// makes overflow throw OverflowException instead of wrapping.
					List<Requirement> scaledBuyRequirements = new List<Requirement>();
					foreach (Requirement req in offerBalancing.BuyRequirements)
					{
						var newReq = new Requirement();
						newReq.NameId = req.NameId;
						newReq.RequirementType = req.RequirementType;
						newReq.Value = req.Value;
						if (newReq.RequirementType == RequirementType.PayItem)
						{
							newReq.Value = checked(newReq.Value * count);
						}
						scaledBuyRequirements.Add(newReq);
					}

					List<LootDropTable> offerContents = offerBalancing.OfferContents;
					List<LootDropTable> scaledOfferContents = new List<LootDropTable>();

					// Each scaled table carries only NameId and the multiplied Amount, so Amount 2
					// with count 3 becomes 6.
					foreach (var table in offerContents)
					{
						scaledOfferContents.Add(new LootDropTable()
						{
							Amount= checked(table.Amount * count),
							NameId = table.NameId
						});
					}

					// This scaled offer lives only for this purchase. It keeps NameId, Level and
					// LevelType so the offer level is computed as for the real offer.
					OfferBalancingData scaledOffer = new OfferBalancingData()
					{
						NameId = offerBalancing.NameId,
						Level = offerBalancing.Level,
						LevelType = offerBalancing.LevelType,
						BuyRequirements = scaledBuyRequirements,
						OfferContents = scaledOfferContents
					};

					// Buyability is checked against the scaled requirement list, so the player
					// must afford the full count at once.
					if (!m_shopService.IsOfferBuyable(inputPlayer, scaledBuyRequirements, out failedRequirements))
					{
						if (failedRequirements.Count > 0)
						{
							m_logger.Error(this.GetType(), "Offer: " + offer + " not buyable with reason: " + failedRequirements[0].RequirementType);
							result.FailedRequirement = failedRequirements[0];
						}
						result.Error = BuyShopOfferError.OfferNotBuyable;
						callback(result);
					}
					else
					{
						//first we execute the requirements to check if we have everything
						//when executing the requirements, we are actually buying the offer
						inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, delegate()
						{
							// The WithoutExecution variant charges and rolls once. The drops are
							// then granted here under the "offerPurchase" reason, and their
							// NameIds feed the quest trigger string in the same format as in
							// BuyOfferFromShop.
							List<LootDropResult> scaledItemList = BuyShopOffersWithoutExecution(context, new List<OfferBalancingData>{scaledOffer}, "buyShopOffers");
							m_serverLogic.ServerLogicInventory.RewardLoot(context, scaledItemList, "offerPurchase");
								string itemString = "";
								foreach (LootDropResult data in scaledItemList)
								{
									itemString += data.NameId;
									itemString += ";";
								}
								itemString += offerBalancing.NameId+ ";";
								m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.BuyOffer, itemString));
								m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
								return scaledItemList != null && scaledItemList.Count > 0;
						}, m_logger);
						callback(result);
					}
				}
			}
		}

		/// <summary>
		/// Converts hard currency into another currency at a price from the shop service. If the
		/// price exceeds the player's hard-currency balance, the result gets RequestError and
		/// nothing changes. Otherwise both changes run inside ObservePlayerChanges. A cost of 30
		/// fails against a balance of 25 and passes against a balance of 30.
		/// </summary>
		public void InstantBuyCurrency(IServerContext context, string currencyType, int currencyAmount
			, Action<GenericSharedDataObject> callback)
		{
			GenericSharedDataObject result = new GenericSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject()
			};

			PlayerSharedGameData inputPlayer = context.Player;

			int cost = m_shopService.GetInstantBuyPrice(context.Player, currencyType, currencyAmount);

			if (cost > m_inventoryService.GetItemValue(context.Player.Inventory, "item_currency_hard"))
			{
				result.Error = GenericSharedError.RequestError;
				callback(result);
			}
			else
			{
				inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, delegate()
				{
					// The bought currency is added before the hard currency is removed, within the
					// same observed delegate.
					m_serverLogic.ServerLogicInventory.AddItem(context, 1, currencyType, currencyAmount, "bought currency");
					m_serverLogic.ServerLogicInventory.RemoveItem(context, "item_currency_hard", cost, "buying currency");
					
					return true;
				}, m_logger);

				callback(result);
			}
		}
	}
}
