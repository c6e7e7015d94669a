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
        /// Reads a bare varint. The first parameter only selects this overload by type, and its
        /// value is ignored. Numbers 0 to 3 map by name, and any other number throws.
        /// </summary>
        private static EffectZoneTriggers Read(EffectZoneTriggers _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return EffectZoneTriggers.OnEntered;

                case 1:
                    return EffectZoneTriggers.OnExited;

                case 2:
                    return EffectZoneTriggers.WhileInside;

                case 3:
                    return EffectZoneTriggers.OnEnteredOrWhileInside;
            }
            reader.ThrowEnumException(typeof(EffectZoneTriggers), num);
            // The compiler cannot tell that the call above throws, so a return is still required.
            // The default value is never handed back for a rejected number.
            return default(EffectZoneTriggers);
        }

        /// <summary>
        /// Every enum writer here emits field 1 as a varint holding a fixed wire number chosen by
        /// member name, not by the enum's underlying value. Renumbering a case changes how stored
        /// data reads back, and the matching Read must list the same numbers.
        /// </summary>
        private static void Write(EventObjectiveArchetype val, ProtoWriter dest)
        {
            // The header is written before the value is checked, so for an unknown value the
            // exception is raised after header 1 is already in the stream.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case EventObjectiveArchetype.None:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case EventObjectiveArchetype.Survival:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case EventObjectiveArchetype.ReachPosition:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case EventObjectiveArchetype.DestroyZombies:
                    ProtoWriter.WriteInt32(3, dest);
                    return;

                case EventObjectiveArchetype.FlockerControlPoint:
                    ProtoWriter.WriteInt32(4, dest);
                    return;
            }
            // Reached only for values not named above, such as an integer cast to the enum, and
            // protobuf-net raises an exception here.
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Must accept exactly the numbers the matching Write emits, here 0 to 4. Any other number
        /// throws.
        /// </summary>
        private static EventObjectiveArchetype Read(EventObjectiveArchetype _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return EventObjectiveArchetype.None;

                case 1:
                    return EventObjectiveArchetype.Survival;

                case 2:
                    return EventObjectiveArchetype.ReachPosition;

                case 3:
                    return EventObjectiveArchetype.DestroyZombies;

                case 4:
                    return EventObjectiveArchetype.FlockerControlPoint;
            }
            reader.ThrowEnumException(typeof(EventObjectiveArchetype), num);
            return default(EventObjectiveArchetype);
        }

        /// <summary>
        /// Wire numbers 0 to 3 are assigned by name. Add new members with new numbers rather than
        /// shifting these.
        /// </summary>
        private static void Write(EventScoreArchetype val, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case EventScoreArchetype.Total:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case EventScoreArchetype.CompareToHighest:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case EventScoreArchetype.RandomReward:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case EventScoreArchetype.RelativeDiff:
                    ProtoWriter.WriteInt32(3, dest);
                    return;
            }
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Accepts exactly 0 to 3, in step with the writer above. Any other number throws.
        /// </summary>
        private static EventScoreArchetype Read(EventScoreArchetype _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return EventScoreArchetype.Total;

                case 1:
                    return EventScoreArchetype.CompareToHighest;

                case 2:
                    return EventScoreArchetype.RandomReward;

                case 3:
                    return EventScoreArchetype.RelativeDiff;
            }
            reader.ThrowEnumException(typeof(EventScoreArchetype), num);
            return default(EventScoreArchetype);
        }

        /// <summary>
        /// Writes the pair as a small message, with the key's wire number on field 1 and the count
        /// on field 2.
        /// </summary>
        private static void Write(KeyValuePair<EventSpawnObjectType, int> val, ProtoWriter dest)
        {
            EventSpawnObjectType key = val.Key;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (key)
            {
                case EventSpawnObjectType.Livestock:
                    ProtoWriter.WriteInt32(0, dest);
                    break;

                case EventSpawnObjectType.SmallAnimals:
                    ProtoWriter.WriteInt32(1, dest);
                    break;

                case EventSpawnObjectType.NormalZombies:
                    ProtoWriter.WriteInt32(2, dest);
                    break;

                case EventSpawnObjectType.WorldBossZombies:
                    ProtoWriter.WriteInt32(3, dest);
                    break;

                case EventSpawnObjectType.SmallContainer:
                    ProtoWriter.WriteInt32(4, dest);
                    break;

                case EventSpawnObjectType.MediumContainer:
                    ProtoWriter.WriteInt32(5, dest);
                    break;

                case EventSpawnObjectType.LargeContainer:
                    ProtoWriter.WriteInt32(6, dest);
                    break;

                case EventSpawnObjectType.HordeZombies:
                    ProtoWriter.WriteInt32(7, dest);
                    break;

                case EventSpawnObjectType.Poi:
                    ProtoWriter.WriteInt32(8, dest);
                    break;

                case EventSpawnObjectType.GoldenTicket:
                    ProtoWriter.WriteInt32(9, dest);
                    break;

                default:
                    // An unknown key throws once the field 1 header is already written, so no
                    // field 2 follows.
                    ProtoWriter.ThrowEnumException(dest, key);
                    break;
            }
            // The count is always written, including zero, so it survives a round trip. A negative
            // count takes ten bytes, because int32 varints are sign-extended to 64 bits.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val.Value, dest);
        }

        /// <summary>
        /// Fields may arrive in any order and may be missing. Whatever is absent keeps the key or
        /// count of the pair passed in, and if a field repeats, the last one wins.
        /// </summary>
        private static KeyValuePair<EventSpawnObjectType, int> Read(KeyValuePair<EventSpawnObjectType, int> val, ProtoReader reader)
        {
            EventSpawnObjectType val2 = val.Key;
            var val3 = val.Value;
            int fieldNumber;
            // ReadFieldHeader returns zero at the end of the current message, and that ends the
            // loop.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            int num = reader.ReadInt32();
                            switch (num)
                            {
                                case 0:
                                    val2 = EventSpawnObjectType.Livestock;
                                    break;

                                case 1:
                                    val2 = EventSpawnObjectType.SmallAnimals;
                                    break;

                                case 2:
                                    val2 = EventSpawnObjectType.NormalZombies;
                                    break;

                                case 3:
                                    val2 = EventSpawnObjectType.WorldBossZombies;
                                    break;

                                case 4:
                                    val2 = EventSpawnObjectType.SmallContainer;
                                    break;

                                case 5:
                                    val2 = EventSpawnObjectType.MediumContainer;
                                    break;

                                case 6:
                                    val2 = EventSpawnObjectType.LargeContainer;
                                    break;

                                case 7:
                                    val2 = EventSpawnObjectType.HordeZombies;
                                    break;

                                case 8:
                                    val2 = EventSpawnObjectType.Poi;
                                    break;

                                case 9:
                                    val2 = EventSpawnObjectType.GoldenTicket;
                                    break;

                                default:
                                    // Unlike an unknown field, an unknown key number is an error
                                    // rather than something to skip.
                                    reader.ThrowEnumException(typeof(EventSpawnObjectType), num);
                                    break;
                            }
                        }
                        break;
                    case 2:
                        val3 = reader.ReadInt32();
                        break;
                    default:
                        // Fields other than 1 and 2 are skipped rather than rejected, so data
                        // carrying extra fields still reads.
                        reader.SkipField();
                        break;
                }
            }
            return new KeyValuePair<EventSpawnObjectType, int>(val2, val3);
        }

        private static void Write(KeyValuePair<string, int> val, ProtoWriter dest)
        {
            var key = val.Key;
            // A null key leaves field 1 out entirely. Reading that data back keeps whatever key
            // the pair passed to Read already had.
            if (key != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(key, dest);
            }
            // Field 2 is written even for zero, unlike the key, which can be absent.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val.Value, dest);
        }

        private static KeyValuePair<string, int> Read(KeyValuePair<string, int> val, ProtoReader reader)
        {
            // Starting from the incoming pair lets either field be missing on the wire, and if a
            // field repeats, the last occurrence wins.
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
                            // Only a non-null string replaces the key, so a null result cannot
                            // overwrite a key that is already set.
                            if (text2 != null)
                            {
                                key = text2;
                            }
                        }
                        break;

                    case 2:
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
        /// The numbers skip from 4 to 100 partway through, so keep new members out of the range
        /// already in use.
        /// </summary>
        private static void Write(CharacterSizeType val, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case CharacterSizeType.Default:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case CharacterSizeType.Tiny:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case CharacterSizeType.Small:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case CharacterSizeType.Big:
                    ProtoWriter.WriteInt32(3, dest);
                    return;

                case CharacterSizeType.Huge:
                    ProtoWriter.WriteInt32(4, dest);
                    return;

                // Wire numbers jump from 4 to 100 here, so Light through Wide are sent as 100 to
                // 104 whatever their C# values are. Because the mapping goes by member name, these
                // numbers are the stored format. All of 100 to 104 are below 128, so each still
                // fits in one varint byte; for example, 104 goes out as the single byte 0x68.
                case CharacterSizeType.Light:
                    ProtoWriter.WriteInt32(100, dest);
                    return;

                case CharacterSizeType.Medium:
                    ProtoWriter.WriteInt32(101, dest);
                    return;

                case CharacterSizeType.Dense:
                    ProtoWriter.WriteInt32(102, dest);
                    return;

                case CharacterSizeType.Tall:
                    ProtoWriter.WriteInt32(103, dest);
                    return;

                case CharacterSizeType.Wide:
                    ProtoWriter.WriteInt32(104, dest);
                    return;
            }
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Accepts exactly 0 to 4 and 100 to 104. Anything in the gap from 5 to 99, or outside both
        /// ranges, throws.
        /// </summary>
        private static CharacterSizeType Read(CharacterSizeType _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return CharacterSizeType.Default;

                case 1:
                    return CharacterSizeType.Tiny;

                case 2:
                    return CharacterSizeType.Small;

                case 3:
                    return CharacterSizeType.Big;

                case 4:
                    return CharacterSizeType.Huge;

                case 100:
                    return CharacterSizeType.Light;

                case 101:
                    return CharacterSizeType.Medium;

                case 102:
                    return CharacterSizeType.Dense;

                case 103:
                    return CharacterSizeType.Tall;

                case 104:
                    return CharacterSizeType.Wide;
            }
            reader.ThrowEnumException(typeof(CharacterSizeType), num);
            return default(CharacterSizeType);
        }

        /// <summary>
        /// Only two members are mapped. Any other value, such as a cast integer, throws.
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
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Accepts only 0 and 1.
        /// </summary>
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
            reader.ThrowEnumException(typeof(FlockerGender), num);
            return default(FlockerGender);
        }

        /// <summary>
        /// Wire numbers 0 to 8 follow declaration order here, but they are fixed by name, so
        /// reordering the enum leaves the stored numbers unchanged.
        /// </summary>
        private static void Write(GlobalGamePlayValuesType val, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case GlobalGamePlayValuesType.Horde:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case GlobalGamePlayValuesType.Hives:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case GlobalGamePlayValuesType.Chicken:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case GlobalGamePlayValuesType.Camping:
                    ProtoWriter.WriteInt32(3, dest);
                    return;

                case GlobalGamePlayValuesType.Fishing:
                    ProtoWriter.WriteInt32(4, dest);
                    return;

                case GlobalGamePlayValuesType.Loot:
                    ProtoWriter.WriteInt32(5, dest);
                    return;

                case GlobalGamePlayValuesType.Lootcrates:
                    ProtoWriter.WriteInt32(6, dest);
                    return;

                case GlobalGamePlayValuesType.Trees:
                    ProtoWriter.WriteInt32(7, dest);
                    return;

                case GlobalGamePlayValuesType.Verbose:
                    ProtoWriter.WriteInt32(8, dest);
                    return;
            }
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Accepts exactly 0 to 8, matching the writer above.
        /// </summary>
        private static GlobalGamePlayValuesType Read(GlobalGamePlayValuesType _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return GlobalGamePlayValuesType.Horde;

                case 1:
                    return GlobalGamePlayValuesType.Hives;

                case 2:
                    return GlobalGamePlayValuesType.Chicken;

                case 3:
                    return GlobalGamePlayValuesType.Camping;

                case 4:
                    return GlobalGamePlayValuesType.Fishing;

                case 5:
                    return GlobalGamePlayValuesType.Loot;

                case 6:
                    return GlobalGamePlayValuesType.Lootcrates;

                case 7:
                    return GlobalGamePlayValuesType.Trees;

                case 8:
                    return GlobalGamePlayValuesType.Verbose;
            }
            reader.ThrowEnumException(typeof(GlobalGamePlayValuesType), num);
            return default(GlobalGamePlayValuesType);
        }

        /// <summary>
        /// Numbers 0 to 11 are fixed per member name, and Read must list the same twelve numbers.
        /// </summary>
        private static void Write(InventoryItemType val, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case InventoryItemType.Weapon:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case InventoryItemType.RangedWeapon:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case InventoryItemType.Tool:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case InventoryItemType.Head:
                    ProtoWriter.WriteInt32(3, dest);
                    return;

                case InventoryItemType.Shirt:
                    ProtoWriter.WriteInt32(4, dest);
                    return;

                case InventoryItemType.Pant:
                    ProtoWriter.WriteInt32(5, dest);
                    return;

                case InventoryItemType.Shoes:
                    ProtoWriter.WriteInt32(6, dest);
                    return;

                case InventoryItemType.Headgear:
                    ProtoWriter.WriteInt32(7, dest);
                    return;

                case InventoryItemType.Backpack:
                    ProtoWriter.WriteInt32(8, dest);
                    return;

                case InventoryItemType.Outfit:
                    ProtoWriter.WriteInt32(9, dest);
                    return;

                case InventoryItemType.Dlc:
                    ProtoWriter.WriteInt32(10, dest);
                    return;

                case InventoryItemType.Eventticket:
                    ProtoWriter.WriteInt32(11, dest);
                    return;
            }
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Any number above 11, or any negative number, throws.
        /// </summary>
        private static InventoryItemType Read(InventoryItemType _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return InventoryItemType.Weapon;

                case 1:
                    return InventoryItemType.RangedWeapon;

                case 2:
                    return InventoryItemType.Tool;

                case 3:
                    return InventoryItemType.Head;

                case 4:
                    return InventoryItemType.Shirt;

                case 5:
                    return InventoryItemType.Pant;

                case 6:
                    return InventoryItemType.Shoes;

                case 7:
                    return InventoryItemType.Headgear;

                case 8:
                    return InventoryItemType.Backpack;

                case 9:
                    return InventoryItemType.Outfit;

                case 10:
                    return InventoryItemType.Dlc;

                case 11:
                    return InventoryItemType.Eventticket;
            }
            reader.ThrowEnumException(typeof(InventoryItemType), num);
            return default(InventoryItemType);
        }

        /// <summary>
        /// Numbers 0 to 5 are fixed per member name, and the reader below must stay in step with
        /// them.
        /// </summary>
        private static void Write(ContainerType val, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case ContainerType.DropOnly:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case ContainerType.BodyLoot:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case ContainerType.Mining:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case ContainerType.RoadSide:
                    ProtoWriter.WriteInt32(3, dest);
                    return;

                case ContainerType.HordeReward:
                    ProtoWriter.WriteInt32(4, dest);
                    return;

                case ContainerType.EventReward:
                    ProtoWriter.WriteInt32(5, dest);
                    return;
            }
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Accepts exactly 0 to 5.
        /// </summary>
        private static ContainerType Read(ContainerType _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return ContainerType.DropOnly;

                case 1:
                    return ContainerType.BodyLoot;

                case 2:
                    return ContainerType.Mining;

                case 3:
                    return ContainerType.RoadSide;

                case 4:
                    return ContainerType.HordeReward;

                case 5:
                    return ContainerType.EventReward;
            }
            reader.ThrowEnumException(typeof(ContainerType), num);
            return default(ContainerType);
        }

        /// <summary>
        /// Numbers 0 to 3 are fixed per member name, and the reader below must list the same ones.
        /// </summary>
        private static void Write(NpcType val, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (val)
            {
                case NpcType.Wanderer:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case NpcType.Passer:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case NpcType.Container:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case NpcType.Shopkeeper:
                    ProtoWriter.WriteInt32(3, dest);
                    return;
            }
            ProtoWriter.ThrowEnumException(dest, val);
        }

        /// <summary>
        /// Accepts exactly 0 to 3. Any other number throws.
        /// </summary>
        private static NpcType Read(NpcType _, ProtoReader reader)
        {
            int num;
            switch (num = reader.ReadInt32())
            {
                case 0:
                    return NpcType.Wanderer;

                case 1:
                    return NpcType.Passer;

                case 2:
                    return NpcType.Container;

                case 3:
                    return NpcType.Shopkeeper;
            }
            reader.ThrowEnumException(typeof(NpcType), num);
            return default(NpcType);
        }
    }
}
