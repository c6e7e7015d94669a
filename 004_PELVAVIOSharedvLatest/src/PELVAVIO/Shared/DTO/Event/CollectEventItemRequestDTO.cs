/*
 * Request naming which kind of event collectable is meant, as an EventSpawnObjectType enum in
 * protobuf field 1.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
    using PELVAVIO.Shared.vLatest.Generic;
    using PELVAVIO.Shared.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class CollectEventItemRequestDTO : TNTBaseRequest
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public EventSpawnObjectType CollectableType { get; set; }

        #region Separated
                /// <summary>
                /// Any CollectableType value passes, including values outside the enum's defined
                /// members.
                /// </summary>
                override public bool Validate()
        {
            return true;
        }
        #endregion Separated
    }
}
