/*
 * Serializes a ScoutTargetHotspotBalancingData into a protobuf-net ProtoWriter as protobuf fields
 * 1 to 30, written in ascending field order. A scalar is written only when it differs from its
 * default (null string, zero, false, or the enum member mapped to 0), so a reader has to restore
 * defaults for fields it does not find. Each list element gets its own field header, so lists go
 * out as repeated fields rather than packed ones. Nested Requirement, LootDropTable and
 * dictionary-entry values are length-delimited sub-messages, written by other Write overloads of
 * this partial class between StartSubItem and EndSubItem. Enums go through explicit switches to
 * fixed wire numbers, and an unlisted enum value throws.
 */
#pragma warning disable CS1591, CS0612

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes only the body of obj and no header for obj itself, so a caller nesting it must
        /// frame it, as this method frames its own children. obj must be non-null, because
        /// obj.GetType() is called on it first.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetHotspotBalancingData obj, global::ProtoBuf.ProtoWriter dest)
        {
            // The comparison is exact rather than an is-check, so an instance of a derived type is
            // rejected by ThrowUnexpectedSubtype before any byte reaches dest.
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetHotspotBalancingData))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetHotspotBalancingData), obj.GetType());
            }

            // Only null is skipped, so a non-null string, even an empty one, is written as a
            // length-delimited field.
            if (obj.NameId != null)
            {
                // The tag is (field << 3) | wire type; WireType.String is wire type 2, so field 1
                // becomes the single byte (1 << 3) | 2 = 10.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.NameId, dest);
            }

            if (obj.AssetId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.AssetId, dest);
            }

            // Because None is never written, None and a missing field 3 read back the same way.
            if (obj.MissionType != PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.None)
            {
                // The header comes before the switch, so the varint the switch writes is the value
                // of field 3; the tag is (3 << 3) | 0 = 24.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                // Each member is mapped to an explicit wire number rather than cast, so the wire
                // values stay fixed even if the enum's underlying numbers change. For example
                // PvP always goes out as 7 and EventCollectHotspot as 15.
                switch (obj.MissionType)
                {
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.None:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Combat:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Collect:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.AutoCollect:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Npc:
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Story:
                        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Wave:
                        global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.PvP:
                        global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.CoOp:
                        global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.EncounterSocial:
                        global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Arena:
                        global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.CollectVideo:
                        global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Adventure:
                        global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Event:
                        global::ProtoBuf.ProtoWriter.WriteInt32(13, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.EventCollectible:
                        global::ProtoBuf.ProtoWriter.WriteInt32(14, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.EventCollectHotspot:
                        global::ProtoBuf.ProtoWriter.WriteInt32(15, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.SideStory:
                        global::ProtoBuf.ProtoWriter.WriteInt32(16, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Dungeon:
                        global::ProtoBuf.ProtoWriter.WriteInt32(17, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.CoOpLeague:
                        global::ProtoBuf.ProtoWriter.WriteInt32(18, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Tutorial:
                        global::ProtoBuf.ProtoWriter.WriteInt32(19, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.SubMission:
                        global::ProtoBuf.ProtoWriter.WriteInt32(20, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.MissionPool:
                        global::ProtoBuf.ProtoWriter.WriteInt32(21, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.WorldBoss:
                        global::ProtoBuf.ProtoWriter.WriteInt32(22, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.PathFindingOnly:
                        global::ProtoBuf.ProtoWriter.WriteInt32(23, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.SteamEvent:
                        global::ProtoBuf.ProtoWriter.WriteInt32(24, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.PUZZLE:
                        global::ProtoBuf.ProtoWriter.WriteInt32(25, dest);
                        break;
                    // Reached by any value outside the listed members, such as an int cast to the
                    // enum. The header from field 3 is already in dest, so the exception leaves a
                    // tag with no value after it.
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.MissionType);
                        break;
                }
            }

            // ExactLevel is the default and is skipped; RelativeToPlayer, RelativeToProgression and RelativeToTeamPower go out as 1, 2 and 3.
            if (obj.LevelType != PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.ExactLevel)
            {
                // Tag for field 4 is (4 << 3) | 0 = 32; the switch below supplies its value.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                switch (obj.LevelType)
                {
                    case PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.ExactLevel:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToPlayer:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToProgression:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToTeamPower:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    // Same behaviour as the MissionType default: the field 4 header is already
                    // written when ThrowEnumException is raised.
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.LevelType);
                        break;
                }
            }

            // Zero and absence cannot be told apart on the wire. A negative Level is still
            // written, and under protobuf int32 encoding it becomes a ten-byte varint.
            if (obj.Level != (int)0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                // Varint example: Level 300 is written after the tag 40 as the bytes 0xAC 0x02,
                // since 300 splits into the 7-bit groups 44 and 2 and the first group carries the
                // continuation bit.
                global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.Level, dest);
            }

            // As with Level, a Weight of 0 is never written explicitly, so the reading side sees
            // it only as a default.
            if (obj.Weight != (int)0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.Weight, dest);
            }

            // A null list and an empty list both produce no bytes, so the reader cannot tell them
            // apart. Each string gets its own tag (7 << 3) | 2 = 58.
            if (obj.TemplateFilterList != null)
            {
                // Each list-handling block declares its own local named list, which the compiler
                // allows because every declaration sits in a separate if-block scope.
                System.Collections.Generic.List<string> list = obj.TemplateFilterList;
                foreach (string value in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(value, dest);
                }
            }

            // Elements are written in list order, so the order survives the trip through field 8.
            if (obj.CombatBackgroundFilterList != null)
            {
                System.Collections.Generic.List<string> list = obj.CombatBackgroundFilterList;
                foreach (string value in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(value, dest);
                }
            }

            // Each Requirement becomes one occurrence of field 9, so a reader collects them back
            // into a list in the order written.
            if (obj.SpawnRequirements != null)
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.Requirement> list = obj.SpawnRequirements;
                foreach (PELVAVIO.Shared.vLatest.Generic.Requirement value in list)
                {
                    // The order of header, StartSubItem, nested Write and EndSubItem matters: the
                    // header announces a length-delimited value, and the start/end pair brackets
                    // the nested bytes so their length can be recorded.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
                    // The token returned here has to go back to the matching EndSubItem; mixing up
                    // tokens between nested items would break the framing.
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                    // Overload resolution on the static type Requirement picks the Requirement
                    // writer in another part of this partial class, not this method.
                    Write(value, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }

            // Uses the same framing as field 9, with LootDropTable elements written by their own
            // Write overload under field 10.
            if (obj.HiddenLootTable != null)
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list = obj.HiddenLootTable;
                foreach (PELVAVIO.Shared.vLatest.Generic.LootDropTable value in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                    Write(value, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }

            // Rarity is written as a plain int32 varint and is skipped when it is 0.
            if (obj.Rarity != (int)0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.Rarity, dest);
            }

            // A null LocaId is skipped; any other string, empty or not, goes out as field 12.
            if (obj.LocaId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.LocaId, dest);
            }

            // OpenRequirements uses the same element type and framing as SpawnRequirements, so
            // only the field numbers 13 and 9 keep the two lists apart on the wire.
            if (obj.OpenRequirements != null)
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.Requirement> list = obj.OpenRequirements;
                foreach (PELVAVIO.Shared.vLatest.Generic.Requirement value in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                    Write(value, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }

            // EnemyIconId and PresenterId below follow the same null-skip rule, as fields 14 and
            // 15.
            if (obj.EnemyIconId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.EnemyIconId, dest);
            }

            if (obj.PresenterId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.PresenterId, dest);
            }

            // Each dictionary entry becomes a separate occurrence of field 16. Entries follow
            // Dictionary enumeration order, which the .NET documentation leaves unspecified, so
            // byte output for equal dictionaries may differ.
            if (obj.DialogTriggers != null)
            {
                System.Collections.Generic.Dictionary<PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string> dict = obj.DialogTriggers;
                foreach (System.Collections.Generic.KeyValuePair<PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string> item in dict)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest);
                    // Entries are framed like the list elements, but StartSubItem receives null
                    // instead of the item being written.
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    // The KeyValuePair overload of Write lays out the key and value inside the
                    // sub-message.
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }

            // A ForcedTeamPower of 0 is not written, so it reads back as the default.
            if (obj.ForcedTeamPower != (int)0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.ForcedTeamPower, dest);
            }

            // The three difficulty loot lists, fields 18, 19 and 20, share HiddenLootTable's
            // framing and differ only by field number.
            if (obj.LootTableNormal != null)
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list = obj.LootTableNormal;
                foreach (PELVAVIO.Shared.vLatest.Generic.LootDropTable value in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, dest);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                    Write(value, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }

            if (obj.LootTableHard != null)
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list = obj.LootTableHard;
                foreach (PELVAVIO.Shared.vLatest.Generic.LootDropTable value in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, dest);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                    Write(value, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }

            if (obj.LootTableInsane != null)
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list = obj.LootTableInsane;
                foreach (PELVAVIO.Shared.vLatest.Generic.LootDropTable value in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.String, dest);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                    Write(value, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }

            // Only true is written, as varint 1. From field 16 onward the tag no longer fits in
            // one byte: (21 << 3) | 0 = 168 is encoded as 0xA8 0x01.
            if (obj.UnlimitedLifeTime != (bool)false)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean((bool)obj.UnlimitedLifeTime, dest);
            }

            // WaveCount follows the same rule as the other ints: 0 is omitted.
            if (obj.WaveCount != (int)0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.WaveCount, dest);
            }

            // As with UnlimitedLifeTime, a false IsBoss produces no bytes at all.
            if (obj.IsBoss != (bool)false)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean((bool)obj.IsBoss, dest);
            }

            // An OverrideZone of 0 is skipped like the other int fields.
            if (obj.OverrideZone != (int)0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.OverrideZone, dest);
            }

            // OverrideHint, ContentAssetId and LockedContentAssetId are independent optional
            // strings, as fields 25, 26 and 27.
            if (obj.OverrideHint != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.OverrideHint, dest);
            }

            if (obj.ContentAssetId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.ContentAssetId, dest);
            }

            if (obj.LockedContentAssetId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.LockedContentAssetId, dest);
            }

            // ClanEgg and AllowQuickBattle are written only when true, as fields 28 and 29.
            if (obj.ClanEgg != (bool)false)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean((bool)obj.ClanEgg, dest);
            }

            if (obj.AllowQuickBattle != (bool)false)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean((bool)obj.AllowQuickBattle, dest);
            }

            // DefaultCombatTableType Hidden is skipped; Random to Dungeon go out as 1 to 5.
            if (obj.DefaultCombatTableType != PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Hidden)
            {
                // Field 30 is the last field written. Its tag (30 << 3) | 0 = 240 takes two varint
                // bytes, 0xF0 0x01.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.Variant, dest);
                switch (obj.DefaultCombatTableType)
                {
                    case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Hidden:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Random:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.PvP:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.EventBased:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.QuestBased:
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Dungeon:
                        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                        break;
                    // An unlisted CombatTableType throws after the field 30 header is already in
                    // dest, just as the other enum switches do.
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.DefaultCombatTableType);
                        break;
                }
            }
        }
    }
}
