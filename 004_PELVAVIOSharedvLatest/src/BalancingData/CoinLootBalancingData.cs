/*
 * Declares nothing beyond what it inherits from LootBalancingData, under its own contract type.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class CoinLootBalancingData : LootBalancingData
    {
    }
}
