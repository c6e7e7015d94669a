/*
 * Carries the server's answer to the end of a combat: inventory, quest and social change sets, the
 * raw loot drops, an error code and text, whether the battle was won, a hotspot id and bonus clan
 * egg drops. ApplyChangesOnPlayer applies only the three change sets, in inventory, quest, social
 * order. The drop lists, Victory and HotspotIdToRemove are not applied to the player here and are
 * left to whoever reads this object. ServerLogicErrorToRestResult maps the error code to a REST
 * result.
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

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat
{
    /// <summary>
    /// Lists start empty, as in the other data objects, so a fresh instance or a message without
    /// entries gives an empty list rather than null.
    /// </summary>
    [ProtoContract]
    public class CombatEndSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        /// <summary>
        /// The loot as dropped. This class does not add it to the inventory; the player's items
        /// change here only through InventoryChanges.
        /// </summary>
        [ProtoMember(4)]
        public List<LootDropResult> RawDrops { get; set; } = new List<LootDropResult>();

        [ProtoMember(5)]
        public CombatEndError Error { get; set; }

        [ProtoMember(6)]
        public string ErrorText { get; set; }

        /// <summary>
        /// Defaults to false when the message omits it; this class does not read it.
        /// </summary>
        [ProtoMember(7)]
        public bool Victory { get; set; }

        /// <summary>
        /// An int, so 0 when the message omits it; this class does not read it.
        /// </summary>
        [ProtoMember(8)]
        public int HotspotIdToRemove { get; set; }

        /// <summary>
        /// Kept apart from RawDrops and, like it, not applied to the player by this class.
        /// </summary>
        [ProtoMember(9)]
        public List<LootDropResult> BonusClanEgg { get; set; } = new List<LootDropResult>();

        /// <summary>
        /// Empty change sets let ApplyChangesOnPlayer run without null checks when the message
        /// omits them.
        /// </summary>
        public CombatEndSharedDataObject()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, ILogger logger)
        {
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }

        /// <summary>
        /// An Error value this switch does not list throws instead of mapping to a result.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // Example: all three validation errors map to SemanticError, while AddLootFailed maps
            // to DatabaseError.
            switch (Error)
            {
                case CombatEndError.None:
                    return RESTResultEnum.Success;
                case CombatEndError.InvalidBattleOutcome:
                case CombatEndError.InvalidVIPLevel:
                case CombatEndError.InvalidTemplate:
                    return RESTResultEnum.SemanticError;
                case CombatEndError.AddLootFailed:
                    return RESTResultEnum.DatabaseError;
                default:
                    throw new InvalidOperationException(String.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }
        }
    }
}
