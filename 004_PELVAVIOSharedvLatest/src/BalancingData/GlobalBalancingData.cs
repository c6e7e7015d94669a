/*
 * Protobuf-serializable balancing record holding a string value under a name identifier, tagged
 * with a gameplay-value type.
 */
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class GlobalBalancingData : IBalancingData
    {
        /// <summary>
        /// Protobuf tag numbers identify fields on the wire, so renumbering breaks reading
        /// previously serialized data.
        /// </summary>
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string Value { get; set; }

        [ProtoMember(3)]
        public GlobalGamePlayValuesType Type { get; set; }
    }
}
