using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class ExternalAssetSetup
    {
        [ProtoMember(1)]
        public string AssetExternalReferenceId { get; set; }

        [ProtoMember(2)]
        public string AssetDownloadPath { get; set; }

        [ProtoMember(3)]
        public int IncrementalVersionNumber { get; set; }

        [ProtoMember(4)]
        public ExternalAssetType ExternalAssetType { get; set; }

        [ProtoMember(5)]
        public AssetLoadingStage AssetLoadingStage { get; set; }

        [ProtoMember(6)]
        public string LastChecksum { get; set; }
    }
}
