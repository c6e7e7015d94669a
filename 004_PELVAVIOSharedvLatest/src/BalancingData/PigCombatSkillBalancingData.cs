/*
 * Gives pig combat skills their own contract type, adding no members.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class PigCombatSkillBalancingData : CombatSkillBalancingData
    {
    }
}
