/*
 * Holds one social environment setup as a protobuf-net contract: a friend cap, the initial player
 * name, avatar and linked inventory, the social ids of an initial friend, a clan name, and a flag
 * marking it for use as a fallback match.
 */
using ProtoBuf;
using Chimera.Library.Components.Interfaces;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class SocialEnvironmentBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public int MaxFriendsCount { get; set; }

        [ProtoMember(3)]
        public string InitialPlayerName { get; set; }

        [ProtoMember(4)]
        public string InitialFriendSocialId { get; set; }

        [ProtoMember(5)]
        public string InitialFriendExternalSocialId { get; set; }

        [ProtoMember(6)]
        public string DummyClanName { get; set; }

        [ProtoMember(7)]
        public bool UseAsFallbackMatch { get; set; }

        [ProtoMember(8)]
        public string InitialAvatarAsset { get; set; }

        [ProtoMember(9)]
        public string LinkedStartupInventory { get; set; }
    }
}
