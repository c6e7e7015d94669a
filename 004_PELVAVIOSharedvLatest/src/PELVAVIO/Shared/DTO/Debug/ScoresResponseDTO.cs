/*
 * Debug response whose payload is a list of preformatted score strings under tag 1.
 */
namespace PELVAVIO.Shared.DTO.Debug
{
    using System.Collections.Generic;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class ScoresResponseDTO : PELVAVIO.Shared.vLatest.DTO.TNTBaseResponse
    {
        #region Interface for Protobuffer

        [ProtoBuf.ProtoMemberAttribute(1)]
        public List<string> ScoresFormatted { get; set; }

        #endregion Interface for Protobuffer

        #region Externals

        /// <summary>
        /// Always null; the only payload is ScoresFormatted, so reading SharedDataObject through
        /// the base type yields nothing.
        /// </summary>
        override public object SharedDataObject { get { return null; } }

        #endregion Externals
    }
}
