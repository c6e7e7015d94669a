using System.Linq;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;


namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    ///<summary>
    /// This is the response got back from the server.
    ///</summary>
    [ProtoContract]
    public class SetPlayerAvatarSharedDataObject : SharedDataBaseObject
    {
        /// <summary>
        /// The changes in the inventory of the player.
        /// </summary>
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        /// <summary>
        /// The changes in the quest log of the player.
        /// </summary>
        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        /// <summary>
        /// The changes in the social environment of the player.
        /// </summary>
        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }


        /// <summary>
        /// Any error that might have happened on the server.
        /// </summary>
        [ProtoMember(4)]
        public GenericSharedError Error { get; set; }

        /// <summary>
        /// A text string that represents more information on an error.
        /// </summary>
        [ProtoMember(5)]
        public string ErrorText { get; set; }

        /// <summary>
        /// The new Avatar source (External/Internal)
        /// </summary>
        [ProtoMember(6)]
        public AvatarSource Source { get; set; }

        /// <summary>
        /// the name of the external source (Facebook/GooglePlus/...)
        /// </summary>
        [ProtoMember(7)]
        public string ExternalSource { get; set; }

        /// <summary>
        /// Internal Source (clown, ...)
        /// </summary>
        [ProtoMember(8)]
        public string InternalSource { get; set; }

        /// <summary>
        /// the name of the selected avatar frame
        /// </summary>
        [ProtoMember(9)]
        public string SelectedFrameSprite { get; set; }


        /// <summary>
        /// Applies the changes to the player.
        /// </summary>
        /// <param name="player">The player.</param>
        /// <param name="inventoryService">The inventory service.</param>
        /// <param name="timingService">The timing service.</param>
        /// <param name="questBalancingDataProvider">The quest balancing data provider.</param>
        /// <param name="taskBalancingDataProvider">The task balancing data provider.</param>
        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            // The change sets are applied before the avatar fields, so the avatar values written
            // below take precedence.
            this.InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            this.QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            this.SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
            // The source is stored without a check. The branch below then updates only the name
            // field that belongs to that source.
            player.SocialEnvironment.Data.Source = this.Source;

            // Every source other than External is treated as internal. The field for the source
            // not chosen keeps its previous value.
            if (this.Source == AvatarSource.External)
            {
                // ExternalSource goes into the ExternalSocialId field. It is written both to the
                // social environment data and to the player data, so the two copies agree.
                player.SocialEnvironment.Data.ExternalSocialId = this.ExternalSource;
                player.Data.SocialEnvironment.ExternalSocialId = this.ExternalSource;
            }
            else
            {
                // The internal avatar name is written to both copies as well, keeping them in
                // step.
                player.SocialEnvironment.Data.InternalAvatarName = this.InternalSource;
                player.Data.SocialEnvironment.InternalAvatarName = this.InternalSource;
            }

            // The frame is written without a check, so a null frame clears the selection in both
            // copies.
            player.SocialEnvironment.Data.SelectedAvatarFrame = this.SelectedFrameSprite;
            player.Data.SocialEnvironment.SelectedAvatarFrame = this.SelectedFrameSprite;

            // Finally clear the cache because it will have the old avatar cached
            player.ResetFriendData();
        }


        public SetPlayerAvatarSharedDataObject()
        {
            // Only to allow the default serializing of the passed data object in case the other side e.g. server side does
            // no know it explicitly
            this.InventoryChanges = new InventoryChangesSharedDataObject();
            this.QuestChanges = new QuestChangesSharedDataObject();
            this.SocialChanges = new SocialChangesSharedDataObject();
        }

        /// <summary>
        /// Error is a GenericSharedError, so the shared mapping from the base class decides the
        /// result code.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            return GenericErrorToRestResult(this.Error);
        }
    }
}
