/*
 * Protobuf contract subtype of LootBalancingData that adds no members.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class GachaLootBalancingData : LootBalancingData
	{
		public GachaLootBalancingData()
		{
		}
	}
}
