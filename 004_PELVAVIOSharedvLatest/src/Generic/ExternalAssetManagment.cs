/*
 * A protobuf-net message that holds ExternalAssetSetup entries in a dictionary keyed by string,
 * under tag 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class ExternalAssetManagment
    {
        [ProtoMember(1)]
        public Dictionary<string, ExternalAssetSetup> ExternalAssetSetups { get; set; }
    }
}
