/*
 * Carries the server's answer to buying a shop offer: change sets for inventory, quests and social
 * data, an error code with the requirement that failed, and the payments to record. The receiver
 * calls ApplyChangesOnPlayer to replay these changes on its player data in a fixed order:
 * inventory first, then quests, then messages, then the payment entries.
 * ServerLogicErrorToRestResult turns the error code into a REST result.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    /// <summary>
    /// Lists start empty, as in the other data objects, so a fresh instance or a message without
    /// entries gives an empty list rather than null.
    /// </summary>
    [ProtoContract]
    public class BuyShopOfferSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(4)]
        public BuyShopOfferError Error { get; set; }

        /// <summary>
        /// The requirement that blocked the purchase; nothing in this class reads it, so it only
        /// travels to the receiver.
        /// </summary>
        [ProtoMember(5)]
        public Requirement FailedRequirement { get; set; }

        /// <summary>
        /// ApplyChangesOnPlayer adds each entry to the player's payment history, in list order.
        /// </summary>
        [ProtoMember(6)]
        public List<PaymentHistoryElementDataObject> AddedPaymentHistoryElement { get; set; } = new List<PaymentHistoryElementDataObject>();

        /// <summary>
        /// Empty change sets let ApplyChangesOnPlayer run without null checks when the message
        /// omits them.
        /// </summary>
        public BuyShopOfferSharedDataObject()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            // The three change sets are used without null checks, so a setter or deserializer that
            // assigns null to any of them makes this method throw.
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            // The list also starts empty, but a setter can still assign null, so it is checked
            // here while the change sets above are not.
            if (AddedPaymentHistoryElement != null)
            {
                foreach (PaymentHistoryElementDataObject payment in AddedPaymentHistoryElement)
                {
                    player.PaymentHistory.AddBoughtOffer(payment, null, player);
                }
            }
        }

        /// <summary>
        /// An Error value this switch does not list throws instead of mapping to a result.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // Example: OfferNotBuyable falls through with OfferNotShowable to SemanticError, while
            // InvalidSlot maps to MissingArgument.
            switch (Error)
            {
                case BuyShopOfferError.None:
                    return RESTResultEnum.Success;
                case BuyShopOfferError.BalancingMissing:
                    return RESTResultEnum.DataNotFound;
                case BuyShopOfferError.OfferNotShowable:
                case BuyShopOfferError.OfferNotBuyable:
                    return RESTResultEnum.SemanticError;
                case BuyShopOfferError.InvalidSlot:
                    return RESTResultEnum.MissingArgument;
                default:
                    throw new InvalidOperationException(String.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }
        }
    }
}
