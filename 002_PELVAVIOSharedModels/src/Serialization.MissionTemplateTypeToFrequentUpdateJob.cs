/*
 * Converts a set of enums to and from the protobuf wire format, with Write and Read overloads
 * chosen by the static enum type of the first argument. Each Write puts a header for field 1 with
 * the Variant wire type into the writer and then the integer its switch assigns to the member.
 * Each Read takes one Int32 from the reader, with no header step, and maps it back through a
 * mirrored switch. Wire numbers are literals in the switches, so they do not follow the C# enum's
 * own numbering. Values with no case reach ThrowEnumException, so the case lists fix which values
 * can round-trip.
 */
namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Encodes a MissionTemplateType as the two bytes 0x08 and the wire number, because all 26
		/// wire numbers (0 to 25) are below 128 and fit in one varint byte. Example: Story writes
		/// 08 05 and PUZZLE writes 08 19. The header goes out before the switch runs, so an unnamed
		/// value throws after the 0x08 byte is already in dest.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType value, ProtoBuf.ProtoWriter dest)
		{
			// Field number 1 with wire type Variant (0) gives the single header byte (1 << 3) | 0
			// = 0x08; every Write overload in this class begins with this same byte.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			// The switch matches on the named member and writes a literal, so changing the numeric
			// value behind a member in the enum definition leaves the bytes on the wire unchanged,
			// while editing a literal here changes them.
			switch (value)
			{
				// Zero still takes one varint byte, 0x00, so None costs two bytes in total (08 00)
				// rather than being left out.
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				// Each case writes one literal and then breaks, so exactly one value follows the
				// header; Combat becomes 08 01.
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Combat: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Collect: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.AutoCollect: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Npc: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Story: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Wave: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.PvP: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.CoOp: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.EncounterSocial: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Arena: ProtoBuf.ProtoWriter.WriteInt32((int)10, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.CollectVideo: ProtoBuf.ProtoWriter.WriteInt32((int)11, dest); break;
				// Adventure maps to 12 (0x0C); the same member name appears in
				// HotspotSpawnRuleType as 8 and in SessionSlotTypes as 3, so names give no hint of
				// a shared number between enums.
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Adventure: ProtoBuf.ProtoWriter.WriteInt32((int)12, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Event: ProtoBuf.ProtoWriter.WriteInt32((int)13, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.EventCollectible: ProtoBuf.ProtoWriter.WriteInt32((int)14, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.EventCollectHotspot: ProtoBuf.ProtoWriter.WriteInt32((int)15, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.SideStory: ProtoBuf.ProtoWriter.WriteInt32((int)16, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Dungeon: ProtoBuf.ProtoWriter.WriteInt32((int)17, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.CoOpLeague: ProtoBuf.ProtoWriter.WriteInt32((int)18, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Tutorial: ProtoBuf.ProtoWriter.WriteInt32((int)19, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.SubMission: ProtoBuf.ProtoWriter.WriteInt32((int)20, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.MissionPool: ProtoBuf.ProtoWriter.WriteInt32((int)21, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.WorldBoss: ProtoBuf.ProtoWriter.WriteInt32((int)22, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.PathFindingOnly: ProtoBuf.ProtoWriter.WriteInt32((int)23, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.SteamEvent: ProtoBuf.ProtoWriter.WriteInt32((int)24, dest); break;
				// PUZZLE's 25 is 0x19 and is the highest wire number used by this enum; any member
				// added later needs its own case here and in the matching Read, or it fails on
				// write.
				case global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.PUZZLE: ProtoBuf.ProtoWriter.WriteInt32((int)25, dest); break;
				// Reached by any value with no case above, such as an integer cast to
				// MissionTemplateType with no matching member; ThrowEnumException throws, so
				// control does not come back to write a value byte.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes a MissionTemplateType from the next integer in source; the value parameter gives
		/// this overload a parameter list different from the other Read overloads, since C# cannot
		/// overload on return type alone. Only 0 to 25 are accepted, and each number goes back to
		/// the member its Write counterpart emits for it, so a write followed by a read returns the
		/// same member.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType Read(global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType value, ProtoBuf.ProtoReader source)
		{
			// C# definite assignment needs result set on every path, and the compiler cannot see
			// that the ThrowEnumException call in the default branch never returns, so the
			// variable starts at the enum's default.
			global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType result = default(global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType);
			// protobuf-net's ReadInt32 decodes using the wire type recorded by the reader's last
			// field header, so a header has to be read from source before this call; with Variant,
			// the byte 0x19 decodes to 25.
			int num = source.ReadInt32();
			// Switching on the raw integer keeps decoding separate from the C# enum's own numbers,
			// in the same way the Write side uses literals.
			switch (num)
			{
				// An incoming 0 becomes None, the same member that Write encodes as 0, so the pair
				// agrees at zero too.
				case 0: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Combat; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Collect; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.AutoCollect; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Npc; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Story; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Wave; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.PvP; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.CoOp; break;
				case 9: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.EncounterSocial; break;
				case 10: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Arena; break;
				case 11: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.CollectVideo; break;
				case 12: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Adventure; break;
				case 13: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Event; break;
				case 14: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.EventCollectible; break;
				case 15: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.EventCollectHotspot; break;
				case 16: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.SideStory; break;
				case 17: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Dungeon; break;
				case 18: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.CoOpLeague; break;
				case 19: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Tutorial; break;
				case 20: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.SubMission; break;
				case 21: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.MissionPool; break;
				case 22: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.WorldBoss; break;
				case 23: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.PathFindingOnly; break;
				case 24: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.SteamEvent; break;
				// 25 is the highest number this switch accepts; a 26 written by a newer encoder
				// falls to the default branch instead of producing an unnamed enum value.
				case 25: result = global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.PUZZLE; break;
				// Any number outside 0 to 25, including negatives, throws with the target type and
				// the number that was read, which names the bad input in the exception.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType), num); break;
			}
			// Only reached after one of the 26 cases has assigned result, because the default
			// branch throws.
			return result;
		}
		/// <summary>
		/// Encodes RelativeLevelType using the four wire numbers 0 to 3; RelativeToTeamPower, for
		/// example, writes 08 03.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType value, ProtoBuf.ProtoWriter dest)
		{
			// Same field-1 Variant header as the other writers, written before the value is
			// checked against the cases.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// ExactLevel takes wire number 0, so it produces 08 00 on the wire.
				case global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.ExactLevel: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToPlayer: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToProgression: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToTeamPower: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				// A RelativeLevelType value outside the four named members throws here, after the
				// header byte has been written.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes RelativeLevelType, accepting only 0 to 3; a 4 read from the stream throws
		/// instead of producing an unnamed value.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType Read(global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType value, ProtoBuf.ProtoReader source)
		{
			// Initialised only to satisfy definite assignment; one of the four cases overwrites it
			// or the default branch throws.
			global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType result = default(global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType);
			// The integer is decoded by the reader's current wire type; with Variant, the byte
			// 0x02 yields 2, which selects RelativeToProgression.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.ExactLevel; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToPlayer; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToProgression; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToTeamPower; break;
				// Numbers other than 0 to 3 reach this branch and throw with
				// typeof(RelativeLevelType) and the offending number.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.RelativeLevelType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes ScoutTargetSpawnContentType using only two wire numbers: Hotspot writes 08 00
		/// and Collectable writes 08 01.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Hotspot is 0 on the wire, so a zero in the stream decodes back to Hotspot in the
				// Read overload below.
				case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType.Hotspot: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType.Collectable: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				// Anything except the two named members throws; with just two cases the valid
				// range on the wire is 0 to 1.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes ScoutTargetSpawnContentType; 0 gives Hotspot, 1 gives Collectable, and every
		/// other integer, e.g. 2, throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType Read(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType result = default(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType);
			// One varint is consumed from source here; nothing else is read, so the reader is left
			// just after the value.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType.Hotspot; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType.Collectable; break;
				// The type passed to ThrowEnumException is the enum being decoded, letting the
				// exception identify which mapping rejected the number.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes HotspotSpawnRuleType with eleven wire numbers, 0 to 10; FromScoutTarget writes
		/// 08 06 and Nothing writes 08 0A.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Basic is the zero value on the wire and so takes the single byte 0x00 after the
				// header.
				case global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Basic: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionBased: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.QuestBased: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionQuestBased: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.EventBased: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionEventBased: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.FromScoutTarget: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.AdReward: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Adventure: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Alternative: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				// Nothing is wire number 10 (0x0A); it is an ordinary member with its own number,
				// not an absent value, so it is still written with a header.
				case global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Nothing: ProtoBuf.ProtoWriter.WriteInt32((int)10, dest); break;
				// Any HotspotSpawnRuleType value not among the eleven listed throws at this point.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes HotspotSpawnRuleType from 0 to 10; for example, the byte 0x07 selects AdReward
		/// and 0x0B (11) throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType Read(global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType result = default(global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType);
			// Reads a single Int32; since all eleven accepted numbers are under 128, each valid
			// input here is one varint byte.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Basic; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionBased; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.QuestBased; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionQuestBased; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.EventBased; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionEventBased; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.FromScoutTarget; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.AdReward; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Adventure; break;
				case 9: result = global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Alternative; break;
				// 10 is the largest number this switch accepts, mirroring Nothing in the writer
				// above.
				case 10: result = global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Nothing; break;
				// Integers outside 0 to 10 throw with the HotspotSpawnRuleType type attached.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes PigTypeEnum with non-contiguous wire numbers 0, 1, 2, 999 and 1000. The first
		/// three take one varint byte, but 999 and 1000 take two, so Hidden and BossPig produce
		/// three bytes in total.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// All is wire number 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.All: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.PvP: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.PvE: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				// 999 = 7 × 128 + 103, so the varint is 103 | 0x80 = 0xE7 followed by 0x07; with
				// the header Hidden writes 08 E7 07.
				case global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.Hidden: ProtoBuf.ProtoWriter.WriteInt32((int)999, dest); break;
				// 1000 = 7 × 128 + 104, so BossPig writes 08 E8 07.
				case global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.BossPig: ProtoBuf.ProtoWriter.WriteInt32((int)1000, dest); break;
				// Because the valid numbers skip from 2 to 999, only these five members can be
				// written; any other value throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes PigTypeEnum; only 0, 1, 2, 999 and 1000 are accepted, so something like 3 or 500
		/// in the stream throws rather than mapping to a nearby member.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum Read(global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum result = default(global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum);
			// For 999 the reader consumes the two bytes E7 07: 0x67 (103) from the first, plus 7
			// shifted left by 7 (896), totalling 999.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.All; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.PvP; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.PvE; break;
				// 999 maps back to Hidden, matching the two-byte varint the writer emits for it.
				case 999: result = global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.Hidden; break;
				// 1000 maps back to BossPig; the gap below it to 3 has no cases.
				case 1000: result = global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.BossPig; break;
				// Any integer outside the five accepted numbers throws, including values in the
				// range 3 to 998.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes OfferType with four wire numbers 0 to 3; Gacha, for example, writes 08 02.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.OfferType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Shop is 0, so it is the value the reader below returns when it reads a zero.
				case global::PELVAVIO.Shared.vLatest.Generic.OfferType.Shop: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.OfferType.ShopExternal: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.OfferType.Gacha: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.OfferType.Misc: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				// Values outside Shop, ShopExternal, Gacha and Misc throw here once the header
				// byte is written.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes OfferType, accepting only 0 to 3; a 4 or a negative number throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.OfferType Read(global::PELVAVIO.Shared.vLatest.Generic.OfferType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.OfferType result = default(global::PELVAVIO.Shared.vLatest.Generic.OfferType);
			// Reads one varint integer; for Misc the byte 0x03 arrives and selects the last case.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.OfferType.Shop; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.OfferType.ShopExternal; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.OfferType.Gacha; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.OfferType.Misc; break;
				// Throws for anything not in 0 to 3 with the OfferType type recorded.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.OfferType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes TimingType as wire numbers 0 to 3; FixedStartTimeStampWithDuration writes 08 02.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.TimingType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None maps to 0, giving the two bytes 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.TimingType.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.TimingType.UniqueOffer: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.TimingType.FixedStartTimeStampWithDuration: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				// RegularCooldownWithDuration takes 3, the top of this enum's range.
				case global::PELVAVIO.Shared.vLatest.Generic.TimingType.RegularCooldownWithDuration: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				// Any value outside these four members throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes TimingType, returning one of the four members for 0 to 3 and throwing for
		/// anything else.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.TimingType Read(global::PELVAVIO.Shared.vLatest.Generic.TimingType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.TimingType result = default(global::PELVAVIO.Shared.vLatest.Generic.TimingType);
			// The Int32 read here is the only thing consumed from source by this method.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.TimingType.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.TimingType.UniqueOffer; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.TimingType.FixedStartTimeStampWithDuration; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.TimingType.RegularCooldownWithDuration; break;
				// Numbers outside 0 to 3 are rejected with the TimingType type and the number
				// read.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.TimingType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes PerkType, whose 24 members use wire numbers 0 to 23; DamageBoost writes 08 02
		/// and LootSource writes 08 17.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.PerkType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// ItemMultiplier is 0 on the wire, so it is what a zero decodes to in the Read
				// overload.
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.ItemMultiplier: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.ScoutBoost: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.DamageBoost: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.HealthBoost: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.IncreaseChance: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.PowerUp: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.FlockerXpBonus: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.RegionCombatBonus: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.ShinyBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.SoftCurrencyBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.CrystalFlockerBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)10, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.GachaTicketBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)11, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.EnergyBerryBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)12, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.HardCurrencyBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)13, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.SocialGachaVoucherBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)14, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.PremiumGachaVoucherBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)15, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.PvPTicketsBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)16, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.EvoMaterialsBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)17, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.DungeonKeysBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)18, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.ShinyFlockerBoostCombat: ProtoBuf.ProtoWriter.WriteInt32((int)19, dest); break;
				// VisualOnly is 20 (0x14); it is written exactly like the combat perks, as a
				// one-byte varint after the header.
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.VisualOnly: ProtoBuf.ProtoWriter.WriteInt32((int)20, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.PlayerRankPerk: ProtoBuf.ProtoWriter.WriteInt32((int)21, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.SpecialCombat: ProtoBuf.ProtoWriter.WriteInt32((int)22, dest); break;
				// LootSource is 23 (0x17), the highest wire number in this enum.
				case global::PELVAVIO.Shared.vLatest.Generic.PerkType.LootSource: ProtoBuf.ProtoWriter.WriteInt32((int)23, dest); break;
				// A PerkType value matching none of the 24 cases throws here.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes PerkType from 0 to 23; for example 0x0D (13) becomes HardCurrencyBoostCombat and
		/// 24 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.PerkType Read(global::PELVAVIO.Shared.vLatest.Generic.PerkType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.PerkType result = default(global::PELVAVIO.Shared.vLatest.Generic.PerkType);
			// Consumes one varint; every accepted PerkType number is below 128, so a valid value
			// is always one byte.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.ItemMultiplier; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.ScoutBoost; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.DamageBoost; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.HealthBoost; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.IncreaseChance; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.PowerUp; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.FlockerXpBonus; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.RegionCombatBonus; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.ShinyBoostCombat; break;
				case 9: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.SoftCurrencyBoostCombat; break;
				case 10: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.CrystalFlockerBoostCombat; break;
				case 11: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.GachaTicketBoostCombat; break;
				case 12: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.EnergyBerryBoostCombat; break;
				case 13: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.HardCurrencyBoostCombat; break;
				case 14: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.SocialGachaVoucherBoostCombat; break;
				case 15: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.PremiumGachaVoucherBoostCombat; break;
				case 16: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.PvPTicketsBoostCombat; break;
				case 17: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.EvoMaterialsBoostCombat; break;
				case 18: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.DungeonKeysBoostCombat; break;
				case 19: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.ShinyFlockerBoostCombat; break;
				case 20: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.VisualOnly; break;
				case 21: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.PlayerRankPerk; break;
				case 22: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.SpecialCombat; break;
				// 23 is the last accepted number, matching LootSource on the writer.
				case 23: result = global::PELVAVIO.Shared.vLatest.Generic.PerkType.LootSource; break;
				// Numbers outside 0 to 23 throw with typeof(PerkType).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.PerkType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes QuestType with ten wire numbers 0 to 9; Daily writes 08 02 and Artefact_SubQuest
		/// writes 08 09.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.QuestType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Default is wire number 0, so it is what a zero decodes to.
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Default: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Story: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Daily: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Evolution: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Event: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Achievement: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.ClanTask: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Launch: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				// Invalid gets wire number 8 and is written like any other member; only values
				// without a case are rejected by this method.
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Invalid: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Artefact_SubQuest: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				// Values with no case here throw after the header byte.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes QuestType from 0 to 9; an 8 decodes to Invalid without any error, while 10
		/// throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.BalancingData.QuestType Read(global::PELVAVIO.Shared.vLatest.BalancingData.QuestType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.QuestType result = default(global::PELVAVIO.Shared.vLatest.BalancingData.QuestType);
			// One Int32 is read; the byte 0x06 would give 6 and select ClanTask.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Default; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Story; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Daily; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Evolution; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Event; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Achievement; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.ClanTask; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Launch; break;
				// Reading 8 yields QuestType.Invalid as a normal result, so callers must check for
				// it themselves if it needs special handling.
				case 8: result = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Invalid; break;
				case 9: result = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Artefact_SubQuest; break;
				// Anything outside 0 to 9 throws with the QuestType type.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.QuestType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes ScoutMarkerFilterType with three wire numbers: None 0, Additive 1, Overwrite 2.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None writes 08 00.
				case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType.Additive: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType.Overwrite: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				// Values outside the three members throw here.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes ScoutMarkerFilterType, mapping 0, 1 and 2 and throwing for anything else.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType Read(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType result = default(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType);
			// The integer decoded here decides the member; e.g. 0x02 gives Overwrite.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType.Additive; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType.Overwrite; break;
				// A 3 or higher, or a negative number, throws with the ScoutMarkerFilterType type.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes RegionColor using wire numbers 0 to 5 in the order None, Yellow, Blue, Black,
		/// White, Red; Red writes 08 05.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.Yellow: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.Blue: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.Black: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.White: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// Red is 5 here, while PerkApplicationType.ColorBonusRed is 0, so colour numbers
				// cannot be passed between these two enums.
				case global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.Red: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				// A RegionColor value outside the six members throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes RegionColor from 0 to 5; 0x04 gives White and 6 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor Read(global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor result = default(global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor);
			// Reads one varint-coded integer from source.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.Yellow; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.Blue; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.Black; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.White; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor.Red; break;
				// Numbers outside 0 to 5 throw with typeof(RegionColor).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.RegionColor), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes ScoutTargetState with five wire numbers 0 to 4, from Hidden up to Completed;
		/// Scouted writes 08 03.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Hidden is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState.Hidden: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState.Locked: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState.Unlocked: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState.Scouted: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState.Completed: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// Any ScoutTargetState value outside these five throws.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes ScoutTargetState from 0 to 4; a 5 throws rather than producing a state past
		/// Completed.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState Read(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState result = default(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState);
			// One Int32 comes from source; 0x01 gives Locked.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState.Hidden; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState.Locked; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState.Unlocked; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState.Scouted; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState.Completed; break;
				// Integers outside 0 to 4 throw with the ScoutTargetState type.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes TargetType, the largest mapping here, with 50 members on wire numbers 0 to 49;
		/// Defeat writes 08 01 and ObtainedFlocker writes 08 31. All 50 numbers are below 128, so
		/// each still takes one varint byte.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.TargetType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0 and writes 08 00.
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.Defeat: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.Collect: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.Mission: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.EnterUiState: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectType: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.LevelUp: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.LevelReached: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerLevelUp: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerLevelReached: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerAddXP: ProtoBuf.ProtoWriter.WriteInt32((int)10, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerSell: ProtoBuf.ProtoWriter.WriteInt32((int)11, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerFuse: ProtoBuf.ProtoWriter.WriteInt32((int)12, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerEvolve: ProtoBuf.ProtoWriter.WriteInt32((int)13, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.ChangeName: ProtoBuf.ProtoWriter.WriteInt32((int)14, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.EditProfilePicture: ProtoBuf.ProtoWriter.WriteInt32((int)15, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.UseScout: ProtoBuf.ProtoWriter.WriteInt32((int)16, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.OpenChest: ProtoBuf.ProtoWriter.WriteInt32((int)17, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FinishQuest: ProtoBuf.ProtoWriter.WriteInt32((int)18, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.BuyOffer: ProtoBuf.ProtoWriter.WriteInt32((int)19, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.VisitScreen: ProtoBuf.ProtoWriter.WriteInt32((int)20, dest); break;
				// CompleteBattle is 21 (0x15), written as 08 15.
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CompleteBattle: ProtoBuf.ProtoWriter.WriteInt32((int)21, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectQuestItem: ProtoBuf.ProtoWriter.WriteInt32((int)22, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.SkippedTask: ProtoBuf.ProtoWriter.WriteInt32((int)23, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpc: ProtoBuf.ProtoWriter.WriteInt32((int)24, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpcMerchant: ProtoBuf.ProtoWriter.WriteInt32((int)25, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpcFriend: ProtoBuf.ProtoWriter.WriteInt32((int)26, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeLevelUp: ProtoBuf.ProtoWriter.WriteInt32((int)27, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeLevelReached: ProtoBuf.ProtoWriter.WriteInt32((int)28, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeAddXP: ProtoBuf.ProtoWriter.WriteInt32((int)29, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeFuse: ProtoBuf.ProtoWriter.WriteInt32((int)30, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.LoginOnExternalSocialService: ProtoBuf.ProtoWriter.WriteInt32((int)31, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.OwnItem: ProtoBuf.ProtoWriter.WriteInt32((int)32, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.StartAdventure: ProtoBuf.ProtoWriter.WriteInt32((int)33, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FinishAdventure: ProtoBuf.ProtoWriter.WriteInt32((int)34, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.SendGift: ProtoBuf.ProtoWriter.WriteInt32((int)35, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.HitEnemy: ProtoBuf.ProtoWriter.WriteInt32((int)36, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CritEnemy: ProtoBuf.ProtoWriter.WriteInt32((int)37, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.UseFlockerSkill: ProtoBuf.ProtoWriter.WriteInt32((int)38, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.UnlockRegion: ProtoBuf.ProtoWriter.WriteInt32((int)39, dest); break;
				// DefeatWithTag is 40 (0x28); it is a separate member from Defeat (1), so the two
				// are told apart on the wire by number alone.
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.DefeatWithTag: ProtoBuf.ProtoWriter.WriteInt32((int)40, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectPig: ProtoBuf.ProtoWriter.WriteInt32((int)41, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectFlocker: ProtoBuf.ProtoWriter.WriteInt32((int)42, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.HatchGachaFlocker: ProtoBuf.ProtoWriter.WriteInt32((int)43, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.ActivateClanPerk: ProtoBuf.ProtoWriter.WriteInt32((int)44, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.JoinClan: ProtoBuf.ProtoWriter.WriteInt32((int)45, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CreateClan: ProtoBuf.ProtoWriter.WriteInt32((int)46, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.EnterDungeon: ProtoBuf.ProtoWriter.WriteInt32((int)47, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.DestroyArenaProp: ProtoBuf.ProtoWriter.WriteInt32((int)48, dest); break;
				// ObtainedFlocker is 49 (0x31), the highest wire number in this enum.
				case global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.ObtainedFlocker: ProtoBuf.ProtoWriter.WriteInt32((int)49, dest); break;
				// A TargetType value matching none of the 50 cases throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes TargetType from 0 to 49; e.g. 0x2A (42) gives CollectFlocker and 50 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.BalancingData.TargetType Read(global::PELVAVIO.Shared.vLatest.BalancingData.TargetType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.TargetType result = default(global::PELVAVIO.Shared.vLatest.BalancingData.TargetType);
			// Reads one Int32; a valid TargetType value is always a single varint byte because 49
			// is below 128.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.Defeat; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.Collect; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.Mission; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.EnterUiState; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectType; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.LevelUp; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.LevelReached; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerLevelUp; break;
				case 9: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerLevelReached; break;
				case 10: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerAddXP; break;
				case 11: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerSell; break;
				case 12: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerFuse; break;
				case 13: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerEvolve; break;
				case 14: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.ChangeName; break;
				case 15: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.EditProfilePicture; break;
				case 16: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.UseScout; break;
				case 17: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.OpenChest; break;
				case 18: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FinishQuest; break;
				case 19: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.BuyOffer; break;
				case 20: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.VisitScreen; break;
				case 21: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CompleteBattle; break;
				case 22: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectQuestItem; break;
				case 23: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.SkippedTask; break;
				case 24: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpc; break;
				case 25: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpcMerchant; break;
				case 26: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpcFriend; break;
				case 27: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeLevelUp; break;
				case 28: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeLevelReached; break;
				case 29: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeAddXP; break;
				case 30: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeFuse; break;
				case 31: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.LoginOnExternalSocialService; break;
				case 32: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.OwnItem; break;
				case 33: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.StartAdventure; break;
				case 34: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.FinishAdventure; break;
				case 35: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.SendGift; break;
				case 36: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.HitEnemy; break;
				case 37: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CritEnemy; break;
				case 38: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.UseFlockerSkill; break;
				case 39: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.UnlockRegion; break;
				case 40: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.DefeatWithTag; break;
				case 41: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectPig; break;
				case 42: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectFlocker; break;
				case 43: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.HatchGachaFlocker; break;
				case 44: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.ActivateClanPerk; break;
				case 45: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.JoinClan; break;
				case 46: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.CreateClan; break;
				case 47: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.EnterDungeon; break;
				case 48: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.DestroyArenaProp; break;
				// 49 is the last accepted number, matching ObtainedFlocker on the writer.
				case 49: result = global::PELVAVIO.Shared.vLatest.BalancingData.TargetType.ObtainedFlocker; break;
				// Numbers outside 0 to 49 throw with typeof(TargetType).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.TargetType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes TriggerRequirementOperationType with sparse wire numbers 0, 10, 11, 20 and 21;
		/// Increment writes 08 0A and Set writes 08 15.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Unknown is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType.Unknown: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				// The numbering jumps from 0 to 10, so 1 to 9 are never produced by this writer.
				case global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType.Increment: ProtoBuf.ProtoWriter.WriteInt32((int)10, dest); break;
				case global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType.AddValue: ProtoBuf.ProtoWriter.WriteInt32((int)11, dest); break;
				// Reset is 20 (0x14) and Set follows at 21; 12 to 19 are never written.
				case global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType.Reset: ProtoBuf.ProtoWriter.WriteInt32((int)20, dest); break;
				case global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType.Set: ProtoBuf.ProtoWriter.WriteInt32((int)21, dest); break;
				// Values outside the five members throw after the header byte.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes TriggerRequirementOperationType; only 0, 10, 11, 20 and 21 are accepted, so 1 to
		/// 9, 12 to 19 and anything from 22 up throw.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType Read(global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType result = default(global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType);
			// For AddValue the reader decodes 0x0B, i.e. 11.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType.Unknown; break;
				case 10: result = global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType.Increment; break;
				case 11: result = global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType.AddValue; break;
				// 20 maps to Reset and 21 (next case) to Set, matching the writer's literals.
				case 20: result = global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType.Reset; break;
				case 21: result = global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType.Set; break;
				// Any number in the gaps throws with the TriggerRequirementOperationType type.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes RESTResultEnum with 13 members on wire numbers 0 to 12; Success writes 08 01 and
		/// ConnectionError writes 08 0C.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Unknown takes 0, so a zero decodes to Unknown, not Success.
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Unknown: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				// Success is 1, written as 08 01.
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Success: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TokenExpired: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ForcedUpdate: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DataNotFound: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DatabaseError: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.HatchStorageError: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TooManyRequests: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Maintenance: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.AssetReloadRequired: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.MissingArgument: ProtoBuf.ProtoWriter.WriteInt32((int)10, dest); break;
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.SemanticError: ProtoBuf.ProtoWriter.WriteInt32((int)11, dest); break;
				case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ConnectionError: ProtoBuf.ProtoWriter.WriteInt32((int)12, dest); break;
				// RESTResultEnum values outside the 13 members throw here.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes RESTResultEnum from 0 to 12; 0x08 gives Maintenance and 13 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum Read(global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum result = default(global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum);
			// One varint integer is read from source.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Unknown; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Success; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TokenExpired; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ForcedUpdate; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DataNotFound; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DatabaseError; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.HatchStorageError; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TooManyRequests; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Maintenance; break;
				case 9: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.AssetReloadRequired; break;
				case 10: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.MissingArgument; break;
				case 11: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.SemanticError; break;
				case 12: result = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ConnectionError; break;
				// Numbers outside 0 to 12 throw with typeof(RESTResultEnum).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes ParticipantType with three wire numbers: Pig 0, Prop 1, Rubble 2.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.ParticipantType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Pig is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.ParticipantType.Pig: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ParticipantType.Prop: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ParticipantType.Rubble: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				// Anything but the three members throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes ParticipantType from 0 to 2; 3 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.ParticipantType Read(global::PELVAVIO.Shared.vLatest.Generic.ParticipantType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.ParticipantType result = default(global::PELVAVIO.Shared.vLatest.Generic.ParticipantType);
			// Reads one Int32; 0x02 gives Rubble.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.ParticipantType.Pig; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.ParticipantType.Prop; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.ParticipantType.Rubble; break;
				// Out-of-range numbers throw with the ParticipantType type.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.ParticipantType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes ReactionStrategyTrigger with five wire numbers 0 to 4; HealthBelow writes 08 03
		/// and HealthAbove writes 08 04.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Never is 0, so zero on the wire means Never.
				case global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.Never: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.Enraged: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.NotEnraged: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.HealthBelow: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.HealthAbove: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// Values outside the five members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes ReactionStrategyTrigger from 0 to 4; 5 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger Read(global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger result = default(global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger);
			// One varint is consumed; 0x01 gives Enraged.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.Never; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.Enraged; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.NotEnraged; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.HealthBelow; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.HealthAbove; break;
				// Numbers outside 0 to 4 throw with typeof(ReactionStrategyTrigger).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes ReactionStrategyType with six wire numbers 0 to 5; ExecuteBehaviour writes 08
		/// 05.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.IncreaseDamage: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.SetActiveSkill: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.SetPassiveSkill: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.AdjustTurnCounter: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.ExecuteBehaviour: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				// A value outside the six members throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes ReactionStrategyType from 0 to 5; 6 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType Read(global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType result = default(global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType);
			// Reads one Int32; 0x04 gives AdjustTurnCounter.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.IncreaseDamage; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.SetActiveSkill; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.SetPassiveSkill; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.AdjustTurnCounter; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.ExecuteBehaviour; break;
				// Numbers outside 0 to 5 throw with typeof(ReactionStrategyType).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes QuestSpawnObjectType with nine wire numbers 0 to 8; SpawnHotspot writes 08 04.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// QuestItemPerBattle is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestItemPerBattle: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestKillPig: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestKillPigWithTag: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestCombatTable: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.SpawnHotspot: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.SpawnMapItem: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.ScoutMarkerSpawnWeight: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestRegion: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.HotspotUniqueQuestDrop: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				// Values outside the nine members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes QuestSpawnObjectType from 0 to 8; 9 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType Read(global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType result = default(global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType);
			// One varint is read; 0x08 gives HotspotUniqueQuestDrop.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestItemPerBattle; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestKillPig; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestKillPigWithTag; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestCombatTable; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.SpawnHotspot; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.SpawnMapItem; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.ScoutMarkerSpawnWeight; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestRegion; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.HotspotUniqueQuestDrop; break;
				// Out-of-range numbers throw with typeof(QuestSpawnObjectType).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes TutorialStepTriggerType, which sits in PELVAVIO.Shared.Generic rather than the
		/// vLatest namespaces, with 13 wire numbers 0 to 12; RestartExcept writes 08 0C.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.Generic.TutorialStepTriggerType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Start is 0, giving 08 00.
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Start: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.StepBack: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Reset: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Pause: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Resume: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// StepBackExcept is 5, so each Except form has its own number rather than a flag
				// combined with its base trigger (StepBack is 1).
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.StepBackExcept: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.ResetExcept: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.PauseExcept: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.ResumeExcept: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Finish: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.FinishExcept: ProtoBuf.ProtoWriter.WriteInt32((int)10, dest); break;
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Restart: ProtoBuf.ProtoWriter.WriteInt32((int)11, dest); break;
				case global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.RestartExcept: ProtoBuf.ProtoWriter.WriteInt32((int)12, dest); break;
				// Values outside the 13 members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes TutorialStepTriggerType from 0 to 12; 0x09 gives Finish and 13 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.Generic.TutorialStepTriggerType Read(global::PELVAVIO.Shared.Generic.TutorialStepTriggerType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.Generic.TutorialStepTriggerType result = default(global::PELVAVIO.Shared.Generic.TutorialStepTriggerType);
			// Reads one Int32 from source.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Start; break;
				case 1: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.StepBack; break;
				case 2: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Reset; break;
				case 3: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Pause; break;
				case 4: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Resume; break;
				case 5: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.StepBackExcept; break;
				case 6: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.ResetExcept; break;
				case 7: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.PauseExcept; break;
				case 8: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.ResumeExcept; break;
				case 9: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Finish; break;
				case 10: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.FinishExcept; break;
				case 11: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.Restart; break;
				case 12: result = global::PELVAVIO.Shared.Generic.TutorialStepTriggerType.RestartExcept; break;
				// Numbers outside 0 to 12 throw with typeof(TutorialStepTriggerType).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.Generic.TutorialStepTriggerType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes ExternalAssetType with three wire numbers: Normal 0, Bundle 1, WWW 2.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Normal is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.Normal: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.Bundle: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.WWW: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				// Any other value throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes ExternalAssetType from 0 to 2; 3 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType Read(global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType result = default(global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType);
			// One varint is read; 0x01 gives Bundle.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.Normal; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.Bundle; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.WWW; break;
				// Numbers outside 0 to 2 throw with typeof(ExternalAssetType).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes AssetLoadingStage with four wire numbers 0 to 3, from BuiltIn to OnDemand;
		/// AdditionalSecondPass writes 08 02.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// BuiltIn is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.BuiltIn: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.AdditionalFirstPass: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.AdditionalSecondPass: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.OnDemand: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				// Values outside the four stages throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes AssetLoadingStage from 0 to 3; 4 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage Read(global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage result = default(global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage);
			// Reads one Int32; 0x03 gives OnDemand.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.BuiltIn; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.AdditionalFirstPass; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.AdditionalSecondPass; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.OnDemand; break;
				// Out-of-range numbers throw with typeof(AssetLoadingStage).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes NpcInteractionType with ten wire numbers 0 to 9; OpenShop writes 08 05 and
		/// OpenDialog writes 08 09.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// ToggleAnimationBool is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.ToggleAnimationBool: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.SetAnimationTrigger: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.ShowBubble: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.PlaySound: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.InstantiatePrefab: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenShop: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenPlayerDetails: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.SendLootMessage: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenSpecialOffer: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenDialog: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				// Values outside the ten members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes NpcInteractionType from 0 to 9; 10 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType Read(global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType result = default(global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType);
			// One varint is consumed; 0x07 gives SendLootMessage.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.ToggleAnimationBool; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.SetAnimationTrigger; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.ShowBubble; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.PlaySound; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.InstantiatePrefab; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenShop; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenPlayerDetails; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.SendLootMessage; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenSpecialOffer; break;
				case 9: result = global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenDialog; break;
				// Numbers outside 0 to 9 throw with typeof(NpcInteractionType).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes LeagueLevelChangeType with five wire numbers 0 to 4: None, Promotion, then three
		/// demotion reasons; DemotionByInsufficientRank writes 08 04.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.Promotion: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByMissedLeagues: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByNoParticipation: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByInsufficientRank: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// Values outside the five members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes LeagueLevelChangeType from 0 to 4; 5 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType Read(global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType result = default(global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType);
			// Reads one Int32; 0x02 gives DemotionByMissedLeagues.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.Promotion; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByMissedLeagues; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByNoParticipation; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByInsufficientRank; break;
				// Numbers outside 0 to 4 throw with typeof(LeagueLevelChangeType).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes ShinyType with four wire numbers: Any 0, None 1, Gold 2, Xp 3.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Any takes 0 and None takes 1, so a zero in the stream decodes to Any, not None.
				case global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType.Any: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType.None: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType.Gold: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType.Xp: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				// Values outside the four members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes ShinyType from 0 to 3; 0x01 gives None and 4 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType Read(global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType result = default(global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType);
			// One varint integer is read.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType.Any; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType.None; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType.Gold; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType.Xp; break;
				// Numbers outside 0 to 3 throw with typeof(ShinyType).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.ShinyType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes QuestStatusType with twelve wire numbers 0 to 11; Resolved writes 08 03 and
		/// Claimed writes 08 0B.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Unknown is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Unknown: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.PendingOnHub: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Accepted: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Resolved: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.ResolvedAndUserConfirmed: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// New is 5, after Accepted (2) and Resolved (3), so wire numbers here do not
				// follow the order of a quest's progress.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.New: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Failed: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.FailedAndUserConfirmed: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.OnlyTalk: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.NewAndAccepted: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Removed: ProtoBuf.ProtoWriter.WriteInt32((int)10, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Claimed: ProtoBuf.ProtoWriter.WriteInt32((int)11, dest); break;
				// Values outside the twelve members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes QuestStatusType from 0 to 11; 0x09 gives NewAndAccepted and 12 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType);
			// Reads one Int32 from source.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Unknown; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.PendingOnHub; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Accepted; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Resolved; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.ResolvedAndUserConfirmed; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.New; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Failed; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.FailedAndUserConfirmed; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.OnlyTalk; break;
				case 9: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.NewAndAccepted; break;
				case 10: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Removed; break;
				case 11: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Claimed; break;
				// Numbers outside 0 to 11 throw with typeof(QuestStatusType).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes BuyShopOfferError with five wire numbers 0 to 4; None is 0 and InvalidSlot
		/// writes 08 04.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.BalancingMissing: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotShowable: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotBuyable: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.InvalidSlot: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// Values outside the five members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes BuyShopOfferError from 0 to 4; 5 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError);
			// One varint is read; 0x03 gives OfferNotBuyable.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.BalancingMissing; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotShowable; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotBuyable; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.InvalidSlot; break;
				// Numbers outside 0 to 4 throw with typeof(BuyShopOfferError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes ReviveFlockersError with two wire numbers: None 0 and NotEnoughCurrency 1.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None writes 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError.NotEnoughCurrency: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				// Anything else throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes ReviveFlockersError; 0 and 1 are accepted, 2 and above throw.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError);
			// Reads one Int32.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError.NotEnoughCurrency; break;
				// Numbers other than 0 and 1 throw with typeof(ReviveFlockersError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes CollectEventItemRequestError with four wire numbers 0 to 3; NoItemsToCollect
		/// writes 08 03.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError.NoEventJoined: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError.NoEventRunning: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError.NoItemsToCollect: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				// Values outside the four members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes CollectEventItemRequestError from 0 to 3; 4 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError);
			// Reads one varint; 0x02 gives NoEventRunning.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError.NoEventJoined; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError.NoEventRunning; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError.NoItemsToCollect; break;
				// Out-of-range numbers throw with typeof(CollectEventItemRequestError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes FetchCompetitorRequestError with seven wire numbers 0 to 6; Pending writes 08 05
		/// and QueuedForPreviousEvent writes 08 06.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.UnableToFetchCompetitors: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.InvalidGroupId: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.UnableToFetchScores: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.InvalidLeaderboardId: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// Pending is 5 here but 6 in LeagueRequestError, so the two error enums cannot be
				// converted to each other by wire number even where names match.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.Pending: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.QueuedForPreviousEvent: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				// Values outside the seven members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes FetchCompetitorRequestError from 0 to 6; 7 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError);
			// Reads one Int32; 0x04 gives InvalidLeaderboardId.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.UnableToFetchCompetitors; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.InvalidGroupId; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.UnableToFetchScores; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.InvalidLeaderboardId; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.Pending; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.QueuedForPreviousEvent; break;
				// Numbers outside 0 to 6 throw with typeof(FetchCompetitorRequestError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes JoinEventRequestError with five wire numbers 0 to 4; AlreadyJoinedEvent writes
		/// 08 03.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError.EventNotRunning: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError.EventNotExisting: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError.AlreadyJoinedEvent: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError.MinimumEventPointThresholdNotReached: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// Values outside the five members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes JoinEventRequestError from 0 to 4; 5 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError);
			// Reads one varint; 0x04 gives MinimumEventPointThresholdNotReached.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError.EventNotRunning; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError.EventNotExisting; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError.AlreadyJoinedEvent; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError.MinimumEventPointThresholdNotReached; break;
				// Numbers outside 0 to 4 throw with typeof(JoinEventRequestError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes FinishEventRequestError with six wire numbers 0 to 5; EventNotOver writes 08 01.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.EventNotOver: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				// EventNotExisting is 2, the same number it has in JoinEventRequestError, while
				// EventNotOver takes 1 where that enum has EventNotRunning.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.EventNotExisting: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.EventFetchCompetitorsFailed: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.EventFetchCompetitorsScoresFailed: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.UsersJoinedEventBiggerThanServerUsersJoined: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				// Values outside the six members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes FinishEventRequestError from 0 to 5; 6 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError);
			// Reads one Int32; 0x05 gives UsersJoinedEventBiggerThanServerUsersJoined.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.EventNotOver; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.EventNotExisting; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.EventFetchCompetitorsFailed; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.EventFetchCompetitorsScoresFailed; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError.UsersJoinedEventBiggerThanServerUsersJoined; break;
				// Numbers outside 0 to 5 throw with typeof(FinishEventRequestError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes SpawnEventItemsRequestError with two wire numbers: None 0 and NoEventRunning 1.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None writes 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError.NoEventRunning: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				// Anything else throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes SpawnEventItemsRequestError; only 0 and 1 are accepted.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError);
			// Reads one varint integer.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError.NoEventRunning; break;
				// Numbers other than 0 and 1 throw with typeof(SpawnEventItemsRequestError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes EvolveFlockerResult with twelve wire numbers 0 to 11; NotEnoughPremium writes 08
		/// 04 and BalancingMissing writes 08 0B.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NoEvolutionInProgress: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NotMaxLevel: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NoValidEvolution: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NotEnoughPremium: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NotFinishedEvolutionQuest: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NotEnoughEvolutionMaterial: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.FlockerNotFound: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NoRequirements: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.AlreadyMaximumStars: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NameIdMissmatch: ProtoBuf.ProtoWriter.WriteInt32((int)10, dest); break;
				// BalancingMissing is 11 here but 1 in BuyShopOfferError, so a shared member name
				// gives no shared wire number.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.BalancingMissing: ProtoBuf.ProtoWriter.WriteInt32((int)11, dest); break;
				// Values outside the twelve members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes EvolveFlockerResult from 0 to 11; 0x07 gives FlockerNotFound and 12 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult);
			// Reads one Int32 from source.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NoEvolutionInProgress; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NotMaxLevel; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NoValidEvolution; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NotEnoughPremium; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NotFinishedEvolutionQuest; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NotEnoughEvolutionMaterial; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.FlockerNotFound; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NoRequirements; break;
				case 9: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.AlreadyMaximumStars; break;
				case 10: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.NameIdMissmatch; break;
				case 11: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult.BalancingMissing; break;
				// Numbers outside 0 to 11 throw with typeof(EvolveFlockerResult).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes FetchFriendsError with three wire numbers: None 0, NotEnoughCurrency 1,
		/// ServerRequestError 2.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None writes 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError.NotEnoughCurrency: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError.ServerRequestError: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				// Any other value throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes FetchFriendsError from 0 to 2; 3 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError);
			// Reads one varint; 0x02 gives ServerRequestError.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError.NotEnoughCurrency; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError.ServerRequestError; break;
				// Out-of-range numbers throw with typeof(FetchFriendsError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes FetchPlayerError with two wire numbers: None 0 and DeviceSynch 1.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None writes 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError.DeviceSynch: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				// Anything else throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes FetchPlayerError; 0 gives None, 1 gives DeviceSynch, anything else throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError);
			// Reads one Int32.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError.DeviceSynch; break;
				// Numbers other than 0 and 1 throw with typeof(FetchPlayerError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes FinishAdventureError with five wire numbers 0 to 4; TimerNotFound writes 08 04.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.AdventureNotFound: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.AdventureNotFinished: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.NotEnoughHardCurrency: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.TimerNotFound: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// Values outside the five members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes FinishAdventureError from 0 to 4; 5 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError);
			// Reads one varint; 0x03 gives NotEnoughHardCurrency.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.AdventureNotFound; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.AdventureNotFinished; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.NotEnoughHardCurrency; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.TimerNotFound; break;
				// Numbers outside 0 to 4 throw with typeof(FinishAdventureError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes GenericSharedError with eight wire numbers 0 to 7; NotAllowed writes 08 04 and
		/// SendTooManyMessagesAtATime writes 08 07.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.AddFailed: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.RequestError: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SegregatedRegion: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.NotAllowed: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CouldnotFindMyPlayerInformation: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CommandNotAllow: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SendTooManyMessagesAtATime: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				// Values outside the eight members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes GenericSharedError from 0 to 7; 8 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError);
			// Reads one Int32; 0x03 gives SegregatedRegion.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.AddFailed; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.RequestError; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SegregatedRegion; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.NotAllowed; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CouldnotFindMyPlayerInformation; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CommandNotAllow; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SendTooManyMessagesAtATime; break;
				// Numbers outside 0 to 7 throw with typeof(GenericSharedError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes FuseFlockerResult with seven wire numbers 0 to 6; NoFusionWithSelf writes 08 01
		/// and SourceFlockerOnAdventure writes 08 06.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.NoFusionWithSelf: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.MaxLevel: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.NotEnoughCurrency: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.NotInEvolution: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.InvalidSourceOrTargetFlocker: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.SourceFlockerOnAdventure: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				// Values outside the seven members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes FuseFlockerResult from 0 to 6; 7 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult);
			// Reads one varint; 0x05 gives InvalidSourceOrTargetFlocker.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.NoFusionWithSelf; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.MaxLevel; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.NotEnoughCurrency; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.NotInEvolution; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.InvalidSourceOrTargetFlocker; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult.SourceFlockerOnAdventure; break;
				// Numbers outside 0 to 6 throw with typeof(FuseFlockerResult).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes InventoryIncreaseError with three wire numbers: None 0, NotEnoughCurrency 1,
		/// MaximumAlreadyReached 2.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None writes 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError.NotEnoughCurrency: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError.MaximumAlreadyReached: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				// Any other value throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes InventoryIncreaseError from 0 to 2; 3 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError);
			// Reads one Int32.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError.NotEnoughCurrency; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError.MaximumAlreadyReached; break;
				// Numbers outside 0 to 2 throw with typeof(InventoryIncreaseError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes LeagueRequestError with ten wire numbers 0 to 9; Pending writes 08 06 and
		/// Exception writes 08 09.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.UnableToFetchCompetitors: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.InvalidGroupId: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.UnableToFetchScores: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.InvalidLeaderboardId: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// InvalidLeagueSetup takes 5 here, which pushes Pending to 6, one higher than in
				// FetchCompetitorRequestError even though 0 to 4 carry the same names in both.
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.InvalidLeagueSetup: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.Pending: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.QueuedForPreviousLeague: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.NotJoinedLeague: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.Exception: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				// Values outside the ten members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes LeagueRequestError from 0 to 9; 0x08 gives NotJoinedLeague and 10 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError Read(global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError result = default(global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError);
			// Reads one varint integer.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.UnableToFetchCompetitors; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.InvalidGroupId; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.UnableToFetchScores; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.InvalidLeaderboardId; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.InvalidLeagueSetup; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.Pending; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.QueuedForPreviousLeague; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.NotJoinedLeague; break;
				case 9: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.Exception; break;
				// Numbers outside 0 to 9 throw with typeof(LeagueRequestError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes LeagueJoinRequestError with seven wire numbers 0 to 6; AlreadyJoined writes 08
		/// 02.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				// InvalidLeagueSetup is 1 here, 5 in LeagueRequestError and 2 in
				// GetPvPOpponentError, so each enum's numbers stand alone.
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.InvalidLeagueSetup: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.AlreadyJoined: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.NoLeagueToJoin: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.LeagueResultPending: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.MinimumThresholdOfLastLeagueNotReached: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.NoTrophiesInLastLeague: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				// Values outside the seven members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes LeagueJoinRequestError from 0 to 6; 7 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError Read(global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError result = default(global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError);
			// Reads one Int32; 0x06 gives NoTrophiesInLastLeague.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.InvalidLeagueSetup; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.AlreadyJoined; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.NoLeagueToJoin; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.LeagueResultPending; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.MinimumThresholdOfLastLeagueNotReached; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError.NoTrophiesInLastLeague; break;
				// Numbers outside 0 to 6 throw with typeof(LeagueJoinRequestError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes GetPvPOpponentError with five wire numbers 0 to 4; UnableToFindMatch writes 08
		/// 01.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.UnableToFindMatch: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.InvalidLeagueSetup: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.Exception: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.NotEnoughCurrency: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				// Values outside the five members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes GetPvPOpponentError from 0 to 4; 5 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError Read(global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError result = default(global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError);
			// Reads one varint; 0x04 gives NotEnoughCurrency.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.UnableToFindMatch; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.InvalidLeagueSetup; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.Exception; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.NotEnoughCurrency; break;
				// Numbers outside 0 to 4 throw with typeof(GetPvPOpponentError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes ClaimTaskRewardError with four wire numbers 0 to 3; TaskNotFinished writes 08
		/// 02.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError.NoReward: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError.TaskNotFinished: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError.QuestOrTaskNotFound: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				// Values outside the four members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes ClaimTaskRewardError from 0 to 3; 4 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError);
			// Reads one Int32; 0x03 gives QuestOrTaskNotFound.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError.NoReward; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError.TaskNotFinished; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError.QuestOrTaskNotFound; break;
				// Numbers outside 0 to 3 throw with typeof(ClaimTaskRewardError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes ConfirmAndRewardQuestError with three wire numbers: None 0, QuestNotFinished 1,
		/// QuestNotFound 2.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// None writes 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError.QuestNotFinished: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError.QuestNotFound: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				// Any other value throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes ConfirmAndRewardQuestError from 0 to 2; 3 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError);
			// Reads one varint integer.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError.None; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError.QuestNotFinished; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError.QuestNotFound; break;
				// Numbers outside 0 to 2 throw with typeof(ConfirmAndRewardQuestError).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes TaskDoneState with four wire numbers 0 to 3: Progressing, Skipped, Completed,
		/// CompletedAndCollected; Completed writes 08 02.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Progressing is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState.Progressing: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState.Skipped: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState.Completed: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState.CompletedAndCollected: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				// Values outside the four states throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes TaskDoneState from 0 to 3; 4 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState);
			// Reads one Int32; 0x01 gives Skipped.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState.Progressing; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState.Skipped; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState.Completed; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState.CompletedAndCollected; break;
				// Numbers outside 0 to 3 throw with typeof(TaskDoneState).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState), num); break;
			}
			return result;
		}
		private static void Write(global::Chimera.Library.Components.DotNet.Enums.Maintenance.MaintenanceStatus value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		private static global::Chimera.Library.Components.DotNet.Enums.Maintenance.MaintenanceStatus Read(global::Chimera.Library.Components.DotNet.Enums.Maintenance.MaintenanceStatus value, ProtoBuf.ProtoReader source)
		{
			global::Chimera.Library.Components.DotNet.Enums.Maintenance.MaintenanceStatus result = default(global::Chimera.Library.Components.DotNet.Enums.Maintenance.MaintenanceStatus);
			int num = source.ReadInt32();
			switch (num)
			{
				default: source.ThrowEnumException(typeof(global::Chimera.Library.Components.DotNet.Enums.Maintenance.MaintenanceStatus), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes HttpMethods with six wire numbers 0 to 5; Post writes 08 02 and Crosscall writes
		/// 08 05. HttpMethods is named without the global:: qualifier used elsewhere, so it binds
		/// through ordinary name lookup from PELVAVIO.Shared.Models.
		/// </summary>
		private static void Write(HttpMethods value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// UnKnown is 0, giving 08 00.
				case HttpMethods.UnKnown: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case HttpMethods.Get: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case HttpMethods.Post: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case HttpMethods.Put: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case HttpMethods.Delete: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case HttpMethods.Crosscall: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				// Values outside the six members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes HttpMethods from 0 to 5; 0x04 gives Delete and 6 throws.
		/// </summary>
		private static HttpMethods Read(HttpMethods value, ProtoBuf.ProtoReader source)
		{
			HttpMethods result = default(HttpMethods);
			// Reads one varint integer from source.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = HttpMethods.UnKnown; break;
				case 1: result = HttpMethods.Get; break;
				case 2: result = HttpMethods.Post; break;
				case 3: result = HttpMethods.Put; break;
				case 4: result = HttpMethods.Delete; break;
				case 5: result = HttpMethods.Crosscall; break;
				// Numbers outside 0 to 5 throw with typeof(HttpMethods).
				default: source.ThrowEnumException(typeof(HttpMethods), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes DialogTrigger with sixteen wire numbers 0 to 15; TalkToNpc writes 08 09 and
		/// MapMarkerFirstTouched writes 08 0F.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// StartCombat is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.StartCombat: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EndCombat: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnCampaign: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EndSpawnCampaign: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishCampaign: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishHotspot: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnQuest: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishQuest: ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.TalkToNpc: ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EnterTown: ProtoBuf.ProtoWriter.WriteInt32((int)10, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapScene: ProtoBuf.ProtoWriter.WriteInt32((int)11, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.Quest_Chapter_FullyUnlocked: ProtoBuf.ProtoWriter.WriteInt32((int)12, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.Quest_Step_Finished: ProtoBuf.ProtoWriter.WriteInt32((int)13, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapHotspotStoryLock: ProtoBuf.ProtoWriter.WriteInt32((int)14, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapMarkerFirstTouched: ProtoBuf.ProtoWriter.WriteInt32((int)15, dest); break;
				// Values outside the sixteen members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes DialogTrigger from 0 to 15; 0x0A gives EnterTown and 16 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger Read(global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger result = default(global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger);
			// Reads one Int32; every accepted DialogTrigger number is a single varint byte.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.StartCombat; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EndCombat; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnCampaign; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EndSpawnCampaign; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishCampaign; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishHotspot; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnQuest; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishQuest; break;
				case 9: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.TalkToNpc; break;
				case 10: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EnterTown; break;
				case 11: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapScene; break;
				case 12: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.Quest_Chapter_FullyUnlocked; break;
				case 13: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.Quest_Step_Finished; break;
				case 14: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapHotspotStoryLock; break;
				case 15: result = global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapMarkerFirstTouched; break;
				// Numbers outside 0 to 15 throw with typeof(DialogTrigger).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes SessionSlotTypes with four wire numbers: Random 0, Event 1, Campaign 2,
		/// Adventure 3.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// Random is 0, giving 08 00.
				case global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Random: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Event: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Campaign: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Adventure: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				// Values outside the four members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes SessionSlotTypes from 0 to 3; 4 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes Read(global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes result = default(global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes);
			// Reads one varint; 0x02 gives Campaign.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Random; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Event; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Campaign; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Adventure; break;
				// Numbers outside 0 to 3 throw with typeof(SessionSlotTypes).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes PerkApplicationType with seven wire numbers 0 to 6: five colour bonuses, then
		/// AllFlockers (5) and AllPigs (6).
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				// ColorBonusRed is 0 and the colours go Red, Yellow, White, Black, Blue, a
				// different order from RegionColor, where Yellow is 1 but Blue is 2 and Red is 5.
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusRed: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusYellow: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusWhite: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusBlack: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusBlue: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.AllFlockers: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.AllPigs: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				// Values outside the seven members throw.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes PerkApplicationType from 0 to 6; 0x04 gives ColorBonusBlue and 7 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType Read(global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType value, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType result = default(global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType);
			// Reads one Int32 from source.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusRed; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusYellow; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusWhite; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusBlack; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusBlue; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.AllFlockers; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.AllPigs; break;
				// Numbers outside 0 to 6 throw with typeof(PerkApplicationType).
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes FilterRule with eight wire numbers 0 to 7; Equal writes 08 00 and ContainAny
		/// writes 08 07.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.FilterRule value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				case global::PELVAVIO.Shared.vLatest.BalancingData.FilterRule.Equal: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.FilterRule.NotEqual: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.FilterRule.Contain: ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.FilterRule.NotContain: ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.FilterRule.ContainParts: ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.FilterRule.NotContainParts: ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
				// Always is 6 and ContainAny follows at 7, so the numbers follow the case order
				// rather than grouping related rules.
				case global::PELVAVIO.Shared.vLatest.BalancingData.FilterRule.Always: ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.FilterRule.ContainAny: ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
				// Values outside the eight members throw after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Encodes RegisterClientQuestTriggerError with two wire numbers: None 0 and
		/// NotAllowedTrigger 1, giving 08 00 or 08 01.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError value, ProtoBuf.ProtoWriter dest)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError.None: ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError.NotAllowedTrigger: ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
				// Any other value throws after the header.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes FrequentUpdateJob from wire numbers 0 to 9, from SpawnScoutTargets up to
		/// UpdateClans; for example 0x06 gives FetchLeagueCompetitors and 10 throws.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob value, ProtoBuf.ProtoReader source)
		{
			// Starts at the enum's default only so that result is definitely assigned; a matching
			// case overwrites it.
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob result = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob);
			// Reads one varint-coded integer by the reader's current wire type.
			int num = source.ReadInt32();
			switch (num)
			{
				case 0: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.SpawnScoutTargets; break;
				case 1: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateScouts; break;
				case 2: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchMessages; break;
				case 3: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateSpecialOfferEnvironment; break;
				case 4: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchEventCompetitors; break;
				case 5: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateEventCollectibles; break;
				case 6: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchLeagueCompetitors; break;
				case 7: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateAcceptedFriends; break;
				case 8: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateFriends; break;
				// 9 is the highest accepted number and maps to UpdateClans.
				case 9: result = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateClans; break;
				// Numbers outside 0 to 9 throw with typeof(FrequentUpdateJob) and the number read.
				default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob), num); break;
			}
			return result;
		}
	}
}
