/*
 * Protobuf message carrying what other players see of a player; PlayerSharedGameData.PublicPlayer
 * fills it and FriendSharedGameData reads it for level, trophies and team power.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    /// <summary>
    /// Lists start empty, as in the other data objects, so a fresh instance or a message without
    /// entries gives an empty list rather than null.
    /// </summary>
    [ProtoContract]
    public class PublicPlayerSharedDataObject
    {
        /// <summary>
        /// The ProtoMember numbers are the wire field tags, so renumbering one breaks reading
        /// messages already stored or sent.
        /// </summary>
        [ProtoMember(1)]
        public string SocialId { get; set; }

        /// <summary>
        /// May be null; without a friend inventory, GetFlocker searches its Flockers for the
        /// selected ids.
        /// </summary>
        [ProtoMember(2)]
        public InventorySharedDataObject PublicInventory { get; set; }

        [ProtoMember(3)]
        public string SocialPlayerName { get; set; }

        [ProtoMember(4)]
        public string ExternalSocialId { get; set; }

        [ProtoMember(5)]
        public string InternalAvatarName { get; set; }

        [ProtoMember(6)]
        public string CountryFlagAssetId { get; set; }

        [ProtoMember(7)]
        public long LastProfilesaveTime { get; set; }

        [ProtoMember(8)]
        public List<int> SelectedFlockers { get; set; } = new List<int>();

        [ProtoMember(9)]
        public string ClanID { get; set; }

        [ProtoMember(10)]
        public ClanBanner Banner { get; set; }

        /// <summary>
        /// GetLevel falls back to this when the friend has no inventory rank item.
        /// </summary>
        [ProtoMember(11)]
        public int Level { get; set; }

        [ProtoMember(12)]
        public string SelectedAvatarFrame { get; set; }

        [ProtoMember(13)]
        public int CurrentLeagueScore { get; set; }

        [ProtoMember(14)]
        public string CurrentLeagueID { get; set; }
    }
}
