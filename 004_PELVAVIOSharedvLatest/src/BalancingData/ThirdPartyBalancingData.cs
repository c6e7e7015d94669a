/*
 * Balancing record mapping one entry, by NameId, to ids used outside the game: a payment product
 * id and one achievement id per external platform, all plain strings.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class ThirdPartyBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string PaymentProductId { get; set; }

        [ProtoMember(3)]
        public string GamecenterAchievementId { get; set; }

        [ProtoMember(4)]
        public string ChimeraGooglePlayAchievementId { get; set; }

        [ProtoMember(5)]
        public string CytavikGooglePlayAchievementId { get; set; }

        [ProtoMember(6)]
        public string XBoxLiveAchievementId { get; set; }

        [ProtoMember(7)]
        public string AmazonAppAchievementId { get; set; }
    }
}
