/*
 * Response carrying generic shared data, exposed untyped through SharedDataObject, which returns
 * null when GenericSharedData was not set.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Inventory
{
    [ProtoContract]
    public class UpdateSpecialOfferEnvironmentResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public GenericSharedDataObject GenericSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return GenericSharedData; }
        }
    }
}
