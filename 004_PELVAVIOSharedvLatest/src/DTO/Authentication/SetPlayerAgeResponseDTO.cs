/*
 * Reply holding only a GenericSharedDataObject at tag 1, which SharedDataObject returns to callers
 * that work with the base type.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Authentication
{
    [ProtoContract]
    public class SetPlayerAgeResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public GenericSharedDataObject GenericSharedData { get; set; }
        
        public override object SharedDataObject
        {
            get { return GenericSharedData; }
        }
    }
}
