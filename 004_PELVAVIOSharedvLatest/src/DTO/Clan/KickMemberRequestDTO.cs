/*
 * Kick request naming one member by id, sent as protobuf field 1.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class KickMemberRequestDTO : TNTBaseRequest
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public string MemberIdToKick { get; set; }

        /// <summary>
        /// Builds a fresh check chain from the inherited factory, adds the null-or-empty test for
        /// MemberIdToKick, and returns what Perform reports.
        /// </summary>
        override public bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create().CheckStringForNullOrEmpty(MemberIdToKick)
                                                                                  .Perform();
            
        }
    }
}
