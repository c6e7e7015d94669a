/*
 * Coin-doubler reward request holding one integer CoinAmount under protobuf tag 1.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class CollectCoinDoublerVideoRewardRequestDTO : TNTBaseRequest
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public int CoinAmount { get; set; }
        /// <summary>
        /// Accepts any CoinAmount, including zero or negative values.
        /// </summary>
        override public bool Validate()
        {
            return true;
        }
    }
}
