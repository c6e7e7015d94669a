/*
 * Reuses every member of LootBalancingData unchanged under its own contract type.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class EggLootBalancingData : LootBalancingData
	{
	}
}
