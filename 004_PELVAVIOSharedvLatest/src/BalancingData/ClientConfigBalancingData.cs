/*
 * Carries per-client configuration as a protobuf contract: server, platform and build type, app
 * and bundle identifiers, tracking and payment settings, a balancing group, a startup prompt count
 * and enabled notifications. Only the notification list has an initializer; unset strings stay
 * null, the int zero and ClientBuildType its enum default.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    using Chimera.Library.Components.Interfaces;
    using ProtoBuf;
    using System.Collections.Generic;

    [ProtoContract]
    public class ClientConfigBalancingData : IBalancingData
    {
        public ClientConfigBalancingData()
        {
        }

        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public string HatchServerId { get; set; }
        [ProtoMember(3)]
        public string DistributionPlattform { get; set; }
        [ProtoMember(4)]
        public BuildType ClientBuildType { get; set; }
        [ProtoMember(5)]
        public string AppId { get; set; }
        [ProtoMember(6)]
        public string BundleId { get; set; }
        [ProtoMember(7)]
        public string FlurryTrackingId { get; set; }
        [ProtoMember(8)]
        public string BalancingGroupName { get; set; }
        [ProtoMember(9)]
        public int AmountOfAchievementLoginPromptsAtStartup { get; set; }

        /// <summary>
        /// Tags run 1 to 11 without reuse; a new field needs a fresh, unused tag so previously
        /// serialized payloads still map correctly.
        /// </summary>
        [ProtoMember(10)]
        public string PaymentProvider { get; set; }

        [ProtoMember(11)]
        public List<string> EnabledNotfications
        {
            get
            {
                return this.m_enabledNotfications;
            }
            set
            {
                this.m_enabledNotfications = value;
            }
        }

        private List<string> m_enabledNotfications = new List<string>();
    }


}
