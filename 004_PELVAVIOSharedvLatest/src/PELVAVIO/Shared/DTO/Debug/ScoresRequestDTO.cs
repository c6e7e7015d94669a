/*
 * Debug request marked Obsolete, so the compiler warns at each use; its Validate override accepts
 * every instance.
 */
namespace PELVAVIO.Shared.DTO.Debug
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.DTO;
    using PELVAVIO.Shared.vLatest.DTO;

    [ProtoBuf.ProtoContractAttribute]
    [System.Obsolete("was used for the christmas build to calculate the scores of all participants")]
    public class ScoresRequestDTO : TNTBaseRequest
    {
        #region Interface for ProtoBuffer

        /// <summary>
        /// This property has no ProtoMember attribute, so protobuf-net does not include it in the
        /// serialized message.
        /// </summary>
        public string roviotoken { get; set; }

        #endregion Interface for ProtoBuffer

        #region Separated
                override public bool Validate()
        {
            return true;
        }
        #endregion Separated


    }
}
