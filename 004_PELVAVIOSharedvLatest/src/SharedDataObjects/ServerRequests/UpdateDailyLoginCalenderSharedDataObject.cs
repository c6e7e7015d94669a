using System.Linq;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    /// <summary>
    /// This data object is returned from WSA if a user chooses to update his daily login calender.
    /// </summary>
    [ProtoContract]
    public class UpdateDailyLoginCalenderSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public string ErrorText { get; set; }

        /// <summary>
        /// Sets or gets the calender information that is populated when a new month is being shown
        /// and/or a user chooses a day that can be opened to claim a reward.
        /// </summary>
        [ProtoMember(2)]
        public DailyLoginSharedDataObject DailyLoginCalender { get; set; }

        [ProtoMember(3)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(4)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(5)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        /// <summary>
        /// The change sets start empty so that ApplyChangesOnPlayer does not dereference null when
        /// the reply leaves them out. protobuf-net runs this constructor before it fills the
        /// fields.
        /// </summary>
        public UpdateDailyLoginCalenderSharedDataObject()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        /// <summary>
        /// Only the three change sets are written to the player. DailyLoginCalender is not applied
        /// here.
        /// </summary>
        public void ApplyChangesOnPlayer(PlayerSharedGameData player,
            IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }

        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // This reply has no error enum, so every reply maps to Success whatever ErrorText
            // holds.
            return RESTResultEnum.Success;
        }
    }
}
