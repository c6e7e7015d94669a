/*
 * Response payload carrying a ManagedFrequentUpdateSharedDataObject from the FrequentUpdate
 * namespace under tag 1; the SharedDataObject override returns it as an untyped object.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
    using global::ProtoBuf;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

    [ProtoContract]
    public class ManagedFrequentUpdateResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public ManagedFrequentUpdateSharedDataObject ManagedFrequentUpdateSharedData{ get; set; }


        public override object SharedDataObject { get { return ManagedFrequentUpdateSharedData; } }
    }
}
