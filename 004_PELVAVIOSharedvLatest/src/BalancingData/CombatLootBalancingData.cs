/*
 * Adds no members; every field comes from the LootBalancingData base.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class CombatLootBalancingData : LootBalancingData
    {
    }
}
