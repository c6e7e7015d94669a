/*
 * Holds a player's social state as a protobuf message: identity and display names, friend id
 * lists, mailbox messages, clan id, banner and level, event and league data, and the ids of server
 * messages already read. The ProtoMember numbers, not the property names, identify each field on
 * the wire, so they must stay fixed when members are renamed or reordered. Numbers 11 to 13 and 19
 * are not used by this class.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.League;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    /// <summary>
    /// Lists start empty, as in the other data objects, so a fresh instance or a message without
    /// entries gives an empty list rather than null.
    /// </summary>
    [ProtoContract]
    public class SocialEnvironmentSharedDataObject
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string SocialId { get; set; }

        /// <summary>
        /// Plain lists, so nothing here stops the same id from appearing twice or in both friend
        /// lists.
        /// </summary>
        [ProtoMember(3)]
        public List<string> InvitedFriendIds { get; set; } = new List<string>();

        [ProtoMember(4)]
        public List<string> AcceptedFriendIds { get; set; } = new List<string>();

        [ProtoMember(5)]
        public List<MailboxMessageSharedDataObject> Messages { get; set; } = new List<MailboxMessageSharedDataObject>();

        [ProtoMember(6)]
        public string InternalAvatarName { get; set; }

        [ProtoMember(7)]
        public string SocialPlayerName { get; set; }

        [ProtoMember(8)]
        public string ExternalSocialId { get; set; }

        [ProtoMember(9)]
        public string CountyFlagAssetId { get; set; }

        [ProtoMember(10)]
        public string LastSelectedCoopFriend { get; set; }

        [ProtoMember(14)]
        public AvatarSource Source { get; set; }

        [ProtoMember(15)]
        public string CurrentClanId { get; set; }

        [ProtoMember(16)]
        public ClanBanner Banner { get; set; }

        [ProtoMember(17)]
        public int LastClanLevel { get; set; }

        /// <summary>
        /// A nested message with no initializer, so it is null unless set or present in the
        /// message, unlike the lists.
        /// </summary>
        [ProtoMember(18)]
        public EventEnvironmentSharedDataObject EventEnvironmentData { get; set; }

        [ProtoMember(20)]
        public string SelectedAvatarFrame { get; set; }

        /// <summary>
        /// Ids of server messages already read; as a List, it does not prevent duplicates.
        /// </summary>
        [ProtoMember(21)]
        public List<int> ReadServerMessagesIds { get; set; } = new List<int>();

        [ProtoMember(22)]
        public LeagueEnvironmentSharedDataObject LeagueEnvironmentData { get; set; }
    }
}
