/*
 * Converts several enums and two key/value pair shapes to and from protobuf-net's wire format.
 * Each enum member is mapped by name to a fixed integer and back. Each enum writer emits field 1
 * as a varint holding the mapped number, and the two pair writers add field 2 for the integer
 * value. Each enum reader reads only the bare integer, so its field header must already have been
 * consumed by the caller. The pair readers loop over field headers themselves, starting from the
 * values passed in. Unknown members on write and unknown numbers on read both go to
 * ThrowEnumException, so each enum's writer and reader must list the same numbers.
 */
namespace PELVAVIO.Shared.Models
{
    using ProtoBuf;
    using ProtoBuf.Meta;
    using System;
    using System.Collections.Generic;
    using PELVAVIO.Shared.vLatest.BalancingData;
    using PELVAVIO.Shared.vLatest.Generic;
    using PELVAVIO.Shared.vLatest.Logic;

    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Maps wire numbers 0 to 3 back to EffectZoneTriggers members by name. The parameter is
        /// unused and only selects this overload, since the Read methods differ by parameter type
        /// alone.
        /// </summary>
        private static EffectZoneTriggers Read(EffectZoneTriggers _, ProtoReader reader)
        {
            int num;
            // The value is read as a plain varint int32 and no field header is read here, so the
            // reader must already be positioned on the field. num keeps the raw number so the
            // exception can report it.
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return EffectZoneTriggers.Enter;

                case 1:
                    return EffectZoneTriggers.Leave;

                case 2:
                    return EffectZoneTriggers.StayOnPigUpdate;

                case 3:
                    return EffectZoneTriggers.WhileInside;
            }
            // Any number outside 0 to 3, for example 4 or -1, ends here. ThrowEnumException raises
            // an exception, and the return below exists only because C# demands a value on every
            // path.
            reader.ThrowEnumException(typeof(EffectZoneTriggers), num);
            return default(EffectZoneTriggers);
        }

        /// <summary>
        /// The number written is picked by member name, not by the member's numeric value in C#, so
        /// reordering or renumbering the enum leaves the stored numbers unchanged; for example,
        /// BossEvent always goes out as 3.
        /// </summary>
        private static void Write(EventObjectiveArchetype val, ProtoWriter dest)
        {
            // The header is written before the switch, so for an unmapped member the header is
            // already in the output when the exception is raised.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case EventObjectiveArchetype.KillEvent:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case EventObjectiveArchetype.ForceTeamEvent:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case EventObjectiveArchetype.DungeonEvent:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case EventObjectiveArchetype.BossEvent:
                    ProtoWriter.WriteInt32(3, dest);
                    return;

                case EventObjectiveArchetype.CampaignEvent:
                    ProtoWriter.WriteInt32(4, dest);
                    return;
            }
            // Reached only for a value matching none of the five cases, such as an arbitrary
            // integer cast to the enum; no number follows the header for it.
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Inverse of the writer above: 0 to 4 map back to the same five members, and the discard
        /// parameter only chooses the overload.
        /// </summary>
        private static EventObjectiveArchetype Read(EventObjectiveArchetype _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return EventObjectiveArchetype.KillEvent;

                case 1:
                    return EventObjectiveArchetype.ForceTeamEvent;

                case 2:
                    return EventObjectiveArchetype.DungeonEvent;

                case 3:
                    return EventObjectiveArchetype.BossEvent;

                case 4:
                    return EventObjectiveArchetype.CampaignEvent;
            }
            // A stored 5, or any negative number, falls through the switch to here.
            reader.ThrowEnumException(typeof(EventObjectiveArchetype), num);
            return default(EventObjectiveArchetype);
        }

        /// <summary>
        /// Wire numbers 0 to 4 are assigned by name. Add new members with new numbers rather than
        /// shifting these.
        /// </summary>
        private static void Write(EventScoreArchetype val, ProtoWriter dest)
        {
            // Same layout as the other enum writers: field 1, wire type Variant, then the mapped
            // number. A 0 is still written explicitly, so PlayerRankings produces the two bytes
            // 0x08 0x00.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case EventScoreArchetype.PlayerRankings:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case EventScoreArchetype.ClanRankings:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case EventScoreArchetype.Collection:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case EventScoreArchetype.GroupVsGroup:
                    ProtoWriter.WriteInt32(3, dest);
                    return;
                // PLAYER_CLAN_COLLECTION takes the next free number, 4, after GroupVsGroup.
                case EventScoreArchetype.PLAYER_CLAN_COLLECTION:
                    ProtoWriter.WriteInt32(4, dest);
                    return;
            }
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Accepts exactly 0 to 4, in step with the writer above. Any other number throws.
        /// </summary>
        private static EventScoreArchetype Read(EventScoreArchetype _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return EventScoreArchetype.PlayerRankings;

                case 1:
                    return EventScoreArchetype.ClanRankings;

                case 2:
                    return EventScoreArchetype.Collection;

                case 3:
                    return EventScoreArchetype.GroupVsGroup;
                case 4:
                    return EventScoreArchetype.PLAYER_CLAN_COLLECTION;
            }
            reader.ThrowEnumException(typeof(EventScoreArchetype), num);
            return default(EventScoreArchetype);
        }

        /// <summary>
        /// Writes the pair as two fields: field 1 is the key, mapped by name to 0 to 10, and field
        /// 2 is the count as a varint int32. Field 2 is written even when the count is 0.
        /// </summary>
        private static void Write(KeyValuePair<EventSpawnObjectType, int> val, ProtoWriter dest)
        {
            // The key is copied to a local so that the switch and the exception both use the same
            // value.
            EventSpawnObjectType key = val.Key;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (key)
            {
                case EventSpawnObjectType.EventScoutTarget:
                    ProtoWriter.WriteInt32(0, dest);
                    break;

                case EventSpawnObjectType.IslandCollectibles:
                    ProtoWriter.WriteInt32(1, dest);
                    break;

                case EventSpawnObjectType.TownCollectibles:
                    ProtoWriter.WriteInt32(2, dest);
                    break;

                case EventSpawnObjectType.BattleCollectibles:
                    ProtoWriter.WriteInt32(3, dest);
                    break;

                case EventSpawnObjectType.EventDungeon:
                    ProtoWriter.WriteInt32(4, dest);
                    break;

                case EventSpawnObjectType.EventTeam:
                    ProtoWriter.WriteInt32(5, dest);
                    break;

                case EventSpawnObjectType.EventKillPig:
                    ProtoWriter.WriteInt32(6, dest);
                    break;

                case EventSpawnObjectType.EventKillPigWithTag:
                    ProtoWriter.WriteInt32(7, dest);
                    break;

                case EventSpawnObjectType.EventCombatTable:
                    ProtoWriter.WriteInt32(8, dest);
                    break;

                case EventSpawnObjectType.EventNpc:
                    ProtoWriter.WriteInt32(9, dest);
                    break;

                case EventSpawnObjectType.EventChest:
                    ProtoWriter.WriteInt32(10, dest);
                    break;

                // An unmapped key throws here, so field 2 is never reached for it; the break only
                // ends the switch for the C# compiler's flow rules.
                default:
                    ProtoWriter.ThrowEnumException(dest, key);
                    break;
            }
            // For the pair (EventChest, 3) the output is 0x08 0x0A for the key, then 0x10 0x03 for
            // the value, since field 2 with Variant gives the header byte 0x10. A negative count
            // goes out as a ten-byte varint, as protobuf int32 encoding requires.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val.Value, dest);
        }

        /// <summary>
        /// Starts from the key and count passed in, so an absent field keeps its incoming value and
        /// a repeated field ends with its last occurrence. For example, starting from (EventNpc, 0)
        /// and reading only field 2 with value 7 yields (EventNpc, 7).
        /// </summary>
        private static KeyValuePair<EventSpawnObjectType, int> Read(KeyValuePair<EventSpawnObjectType, int> val, ProtoReader reader)
        {
            EventSpawnObjectType val2 = val.Key;
            var val3 = val.Value;
            int fieldNumber;
            // ReadFieldHeader returns 0 when the enclosing message ends, which stops the loop.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            // Unlike the standalone enum readers, this one reads field 1 itself,
                            // after ReadFieldHeader has positioned the reader on it.
                            int num = reader.ReadInt32();
                            switch (num)
                            {
                                case 0:
                                    val2 = EventSpawnObjectType.EventScoutTarget;
                                    break;

                                case 1:
                                    val2 = EventSpawnObjectType.IslandCollectibles;
                                    break;

                                case 2:
                                    val2 = EventSpawnObjectType.TownCollectibles;
                                    break;

                                case 3:
                                    val2 = EventSpawnObjectType.BattleCollectibles;
                                    break;

                                case 4:
                                    val2 = EventSpawnObjectType.EventDungeon;
                                    break;

                                case 5:
                                    val2 = EventSpawnObjectType.EventTeam;
                                    break;

                                case 6:
                                    val2 = EventSpawnObjectType.EventKillPig;
                                    break;

                                case 7:
                                    val2 = EventSpawnObjectType.EventKillPigWithTag;
                                    break;

                                case 8:
                                    val2 = EventSpawnObjectType.EventCombatTable;
                                    break;

                                case 9:
                                    val2 = EventSpawnObjectType.EventNpc;
                                    break;

                                case 10:
                                    val2 = EventSpawnObjectType.EventChest;
                                    break;

                                default:
                                    // An out-of-range key number, such as 11, throws here, and any
                                    // later field 2 in the same message is never read.
                                    reader.ThrowEnumException(typeof(EventSpawnObjectType), num);
                                    break;
                            }
                        }
                        break;
                    case 2:
                        // Field 2 overwrites the count. No range check is made, so negative counts
                        // come through as they are.
                        val3 = reader.ReadInt32();
                        break;
                    default:
                        // Any other field number, such as 3, is skipped together with its payload
                        // and does not affect the result.
                        reader.SkipField();
                        break;
                }
            }
            return new KeyValuePair<EventSpawnObjectType, int>(val2, val3);
        }

        /// <summary>
        /// The key is written as field 1 with the length-delimited String wire type and the value
        /// as varint field 2. A null key is omitted, while an empty string is still written as
        /// field 1 with length 0.
        /// </summary>
        private static void Write(KeyValuePair<string, int> val, ProtoWriter dest)
        {
            var key = val.Key;
            if (key != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(key, dest);
            }
            // The value is written unconditionally, so a pair with a null key still produces field
            // 2.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val.Value, dest);
        }

        /// <summary>
        /// Uses the same loop as the spawn-type pair reader: fields override the incoming key and
        /// value, and other fields are skipped. A pair written with a null key has no field 1, so
        /// reading it into default(KeyValuePair&lt;string, int&gt;) gives back a null key.
        /// </summary>
        private static KeyValuePair<string, int> Read(KeyValuePair<string, int> val, ProtoReader reader)
        {
            var key = val.Key;
            var val2 = val.Value;
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            string text2 = reader.ReadString();
                            // If ReadString gives null, the key already held is kept rather than
                            // cleared.
                            if (text2 != null)
                            {
                                key = text2;
                            }
                        }
                        break;

                    case 2:
                        // When field 2 appears more than once, the last occurrence wins.
                        val2 = reader.ReadInt32();
                        break;

                    default:
                        reader.SkipField();
                        break;
                }
            }
            return new KeyValuePair<string, int>(key, val2);
        }

        /// <summary>
        /// CharacterSizeType uses two blocks of wire numbers, 0 to 4 and 100 to 105, each chosen by
        /// member name.
        /// </summary>
        private static void Write(CharacterSizeType val, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case CharacterSizeType.Small:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case CharacterSizeType.Regular:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case CharacterSizeType.Strong:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case CharacterSizeType.Fat:
                    ProtoWriter.WriteInt32(3, dest);
                    return;

                case CharacterSizeType.Tall:
                    ProtoWriter.WriteInt32(4, dest);
                    return;

                // Wire numbers jump from 4 to 100 here, so SmallPig through Undefined are sent as 100 to
                // 105 whatever their C# values are. Because the mapping goes by member name, these
                // numbers are the stored format. All of 100 to 105 are below 128, so each still
                // fits in one varint byte; for example, 104 goes out as the single byte 0x68.
                case CharacterSizeType.SmallPig:
                    ProtoWriter.WriteInt32(100, dest);
                    return;

                case CharacterSizeType.MediumPig:
                    ProtoWriter.WriteInt32(101, dest);
                    return;

                case CharacterSizeType.LargePig:
                    ProtoWriter.WriteInt32(102, dest);
                    return;

                case CharacterSizeType.HugePig:
                    ProtoWriter.WriteInt32(103, dest);
                    return;

                case CharacterSizeType.Custom:
                    ProtoWriter.WriteInt32(104, dest);
                    return;
                case CharacterSizeType.Undefined:
                    ProtoWriter.WriteInt32(105, dest);
                    return;
            }
            // Reached only for a value that none of the eleven cases names.
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Accepts exactly 0 to 4 and 100 to 105. Anything in the gap from 5 to 99, or outside both
        /// ranges, throws.
        /// </summary>
        private static CharacterSizeType Read(CharacterSizeType _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return CharacterSizeType.Small;

                case 1:
                    return CharacterSizeType.Regular;

                case 2:
                    return CharacterSizeType.Strong;

                case 3:
                    return CharacterSizeType.Fat;

                case 4:
                    return CharacterSizeType.Tall;

                // The numbers 100 to 105 mirror the writer member for member. If one side's number
                // changed without the other, previously stored values would fail to read or would
                // come back as a different size.
                case 100:
                    return CharacterSizeType.SmallPig;

                case 101:
                    return CharacterSizeType.MediumPig;

                case 102:
                    return CharacterSizeType.LargePig;

                case 103:
                    return CharacterSizeType.HugePig;

                case 104:
                    return CharacterSizeType.Custom;
                case 105:
                    return CharacterSizeType.Undefined;
            }
            reader.ThrowEnumException(typeof(CharacterSizeType), num);
            return default(CharacterSizeType);
        }

        /// <summary>
        /// Two-member mapping: Male is 0 and Female is 1.
        /// </summary>
        private static void Write(FlockerGender val, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case FlockerGender.Male:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case FlockerGender.Female:
                    ProtoWriter.WriteInt32(1, dest);
                    return;
            }
            // Any other value, for example (FlockerGender)2, throws after the header but before
            // any number follows it.
            ProtoWriter.ThrowEnumException(dest, val);
        }

        private static FlockerGender Read(FlockerGender _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return FlockerGender.Male;

                case 1:
                    return FlockerGender.Female;
            }
            // A stored 2 or higher, or any negative number, throws here.
            reader.ThrowEnumException(typeof(FlockerGender), num);
            return default(FlockerGender);
        }

        /// <summary>
        /// Maps the nine kinds of value to 0 through 8 by name, and the reader below uses the same
        /// numbers.
        /// </summary>
        private static void Write(GlobalGamePlayValuesType val, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case GlobalGamePlayValuesType.Integer:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case GlobalGamePlayValuesType.Float:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case GlobalGamePlayValuesType.FloatList:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case GlobalGamePlayValuesType.String:
                    ProtoWriter.WriteInt32(3, dest);
                    return;

                case GlobalGamePlayValuesType.StringList:
                    ProtoWriter.WriteInt32(4, dest);
                    return;

                case GlobalGamePlayValuesType.IntList:
                    ProtoWriter.WriteInt32(5, dest);
                    return;

                case GlobalGamePlayValuesType.RequirementList:
                    ProtoWriter.WriteInt32(6, dest);
                    return;

                case GlobalGamePlayValuesType.LootTable:
                    ProtoWriter.WriteInt32(7, dest);
                    return;

                case GlobalGamePlayValuesType.IntDictionary:
                    ProtoWriter.WriteInt32(8, dest);
                    return;
            }
            // Only a value outside those nine members reaches this throw.
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Reads the bare varint and maps 0 to 8 back to members; for example, a stored 7 becomes
        /// LootTable.
        /// </summary>
        private static GlobalGamePlayValuesType Read(GlobalGamePlayValuesType _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return GlobalGamePlayValuesType.Integer;

                case 1:
                    return GlobalGamePlayValuesType.Float;

                case 2:
                    return GlobalGamePlayValuesType.FloatList;

                case 3:
                    return GlobalGamePlayValuesType.String;

                case 4:
                    return GlobalGamePlayValuesType.StringList;

                case 5:
                    return GlobalGamePlayValuesType.IntList;

                case 6:
                    return GlobalGamePlayValuesType.RequirementList;

                case 7:
                    return GlobalGamePlayValuesType.LootTable;

                case 8:
                    return GlobalGamePlayValuesType.IntDictionary;
            }
            // Numbers from 9 upward, or below 0, throw here.
            reader.ThrowEnumException(typeof(GlobalGamePlayValuesType), num);
            return default(GlobalGamePlayValuesType);
        }

        /// <summary>
        /// Numbers 0 to 12 are fixed per member name, and Read must list the same thirteen numbers.
        /// </summary>
        private static void Write(InventoryItemType val, ProtoWriter dest)
        {
            // CampaignProgress takes 12, the highest number here, so every mapped value is one
            // varint byte after the header byte 0x08.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case InventoryItemType.None:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case InventoryItemType.Currency:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case InventoryItemType.Flocker:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case InventoryItemType.Quest:
                    ProtoWriter.WriteInt32(3, dest);
                    return;

                case InventoryItemType.Container:
                    ProtoWriter.WriteInt32(4, dest);
                    return;

                case InventoryItemType.Unlock:
                    ProtoWriter.WriteInt32(5, dest);
                    return;

                case InventoryItemType.FlockerParts:
                    ProtoWriter.WriteInt32(6, dest);
                    return;

                case InventoryItemType.Levelable:
                    ProtoWriter.WriteInt32(7, dest);
                    return;

                case InventoryItemType.LevelableNonStacking:
                    ProtoWriter.WriteInt32(8, dest);
                    return;

                case InventoryItemType.UnlockNpc:
                    ProtoWriter.WriteInt32(9, dest);
                    return;

                case InventoryItemType.PowerUp:
                    ProtoWriter.WriteInt32(10, dest);
                    return;

                case InventoryItemType.PointsNonStacking:
                    ProtoWriter.WriteInt32(11, dest);
                    return;

                case InventoryItemType.CampaignProgress:
                    ProtoWriter.WriteInt32(12, dest);
                    return;
            }
            // Only a value outside the thirteen listed members reaches this throw.
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Any number above 12, or any negative number, throws.
        /// </summary>
        private static InventoryItemType Read(InventoryItemType _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return InventoryItemType.None;

                case 1:
                    return InventoryItemType.Currency;

                case 2:
                    return InventoryItemType.Flocker;

                case 3:
                    return InventoryItemType.Quest;

                case 4:
                    return InventoryItemType.Container;

                case 5:
                    return InventoryItemType.Unlock;

                case 6:
                    return InventoryItemType.FlockerParts;

                case 7:
                    return InventoryItemType.Levelable;

                case 8:
                    return InventoryItemType.LevelableNonStacking;

                case 9:
                    return InventoryItemType.UnlockNpc;

                case 10:
                    return InventoryItemType.PowerUp;

                case 11:
                    return InventoryItemType.PointsNonStacking;

                case 12:
                    return InventoryItemType.CampaignProgress;
            }
            reader.ThrowEnumException(typeof(InventoryItemType), num);
            return default(InventoryItemType);
        }

        /// <summary>
        /// Numbers 0 to 6 are fixed per member name, and the reader below must stay in step with
        /// them.
        /// </summary>
        private static void Write(ContainerType val, ProtoWriter dest)
        {
            // Coachchest takes 6, just after EventCollectible at 5. As an example of the encoding,
            // Egg is written as 0x08 0x01.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case ContainerType.Chest:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case ContainerType.Egg:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case ContainerType.ItemStack:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case ContainerType.CoinStack:
                    ProtoWriter.WriteInt32(3, dest);
                    return;

                case ContainerType.NPC:
                    ProtoWriter.WriteInt32(4, dest);
                    return;

                case ContainerType.EventCollectible:
                    ProtoWriter.WriteInt32(5, dest);
                    return;
                case ContainerType.Coachchest:
                    ProtoWriter.WriteInt32(6, dest);
                    return;
            }
            // Reached only for a value outside the seven named members.
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Accepts exactly 0 to 6.
        /// </summary>
        private static ContainerType Read(ContainerType _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return ContainerType.Chest;

                case 1:
                    return ContainerType.Egg;

                case 2:
                    return ContainerType.ItemStack;

                case 3:
                    return ContainerType.CoinStack;

                case 4:
                    return ContainerType.NPC;

                case 5:
                    return ContainerType.EventCollectible;
                case 6:
                    return ContainerType.Coachchest;
            }
            // Numbers outside 0 to 6, such as 7, throw here.
            reader.ThrowEnumException(typeof(ContainerType), num);
            return default(ContainerType);
        }

        /// <summary>
        /// Maps the four NpcType members to 0 to 3 by name, with the field header written first, as
        /// in the other enum writers here.
        /// </summary>
        private static void Write(NpcType val, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case NpcType.Talk:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case NpcType.Merchant:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case NpcType.Friend:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case NpcType.InviteableFriend:
                    ProtoWriter.WriteInt32(3, dest);
                    return;
            }
            // A value outside the four members throws after the header has been written.
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Accepts exactly 0 to 3; the parameter only selects this overload.
        /// </summary>
        private static NpcType Read(NpcType _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return NpcType.Talk;

                case 1:
                    return NpcType.Merchant;

                case 2:
                    return NpcType.Friend;

                case 3:
                    return NpcType.InviteableFriend;
            }
            // For example, a stored 4 or -1 throws here. The return after the call only satisfies
            // C#'s rule that every path returns a value.
            reader.ThrowEnumException(typeof(NpcType), num);
            return default(NpcType);
        }
    }
}
