/*
 * Holds a mailbox message definition as a protobuf-net contract and parses semicolon-separated
 * config strings into its reward and requirement lists. The three Deserialize methods pass the
 * string to shared serializer helpers and return the parsed list without setting any property. A
 * caller must therefore assign each result to MessageReward, AddMessageRequirements or
 * ReadMessageRequirements itself.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class MailboxMessageBalancingData : IBalancingData
    {
        /// <summary>
        /// Each ProtoMember number is that field's wire tag. Changing or reusing a number makes
        /// data serialized earlier load into the wrong property.
        /// </summary>
        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public string LocaId { get; set; }
        [ProtoMember(3)]
        public string AssetId { get; set; }
        [ProtoMember(4)]
        public MessageType MessageType { get; set; }
        /// <summary>
        /// Has no initialiser, so this list and both requirement lists are null on a new instance,
        /// and also after deserializing data that had no entries for them.
        /// </summary>
        [ProtoMember(5)]
        public List<LootDropTable> MessageReward { get; set; }
        [ProtoMember(6)]
        public int LifeTimeInSec { get; set; }
        [ProtoMember(7)]
        public List<Requirement> AddMessageRequirements { get; set; }
        [ProtoMember(8)]
        public List<Requirement> ReadMessageRequirements { get; set; }
        [ProtoMember(9)]
        public MessageSortingCategory MessageSortingCategory { get; set; }
        [ProtoMember(10)]
        public int FriendshipXPToAdd { get; set; }

        /// <summary>
        /// format entries:
        /// "lootId,lootWeight"
        /// "lootId,lootWeight;lootId,lootWeight"
        /// </summary>
        public List<LootDropTable> DeserializeMessageRewardFromString(string serialized)
        {
            return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
        }

        /// <summary>
        /// format entries:
        /// requirementId,comparerId,value
        /// requirementId,comparerId,value;requirementId,comparerId,value
        /// </summary>
        public List<Requirement> DeserializeAddMessageRequirementsFromString(string serialized)
        {
            return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
        }

        /// <summary>
        /// format entries:
        /// requirementId,comparerId,value
        /// requirementId,comparerId,value;requirementId,comparerId,value
        /// </summary>
        public List<Requirement> DeserializeReadMessageRequirementsFromString(string serialized)
        {
            return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
        }
    }
}
