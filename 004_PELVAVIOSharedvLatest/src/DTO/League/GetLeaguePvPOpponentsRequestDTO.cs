/*
 * Request for league PvP opponents carrying one flag, IsFree.
 */
using PELVAVIO.Shared.DTO;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.League
{
    [ProtoContract]
    public class GetLeaguePvPOpponentsRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Only tag 2 is used; protobuf-net reads fields by tag number, so this number must stay 2.
        /// </summary>
        [ProtoMember(2)]
        public bool IsFree { get; set; }

        /// <summary>
        /// Nothing here is required.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }
    }
}
