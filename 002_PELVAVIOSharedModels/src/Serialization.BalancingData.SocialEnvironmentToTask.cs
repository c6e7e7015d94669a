/*
 * Converts balancing-data objects to and from the protobuf wire format by hand, as part of the
 * Serialization type model. Each Read method loops over field headers, matches each field number
 * to one property, and creates the target object on the first field it meets. It also skips fields
 * it does not know. Each Write method emits a header and value per field, leaving out nulls and
 * zero-valued defaults, and writes repeated fields as one header per element. Nested messages are
 * written between StartSubItem and EndSubItem around a call to that element type's Write overload.
 * A type's Read and Write must agree on every field number and wire type, or data will not
 * round-trip.
 */
using System;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace PELVAVIO.Shared.Models {
    public sealed partial class Serialization : TypeModel {
        /// <summary>
        /// Reads one SocialEnvironmentBalancingData message from source into value. If the caller
        /// passes an existing instance, the fields present on the wire overwrite its properties and
        /// the others keep their values. If value is null, a new instance is made on the first
        /// field, so the result is never null.
        /// </summary>
        private static SocialEnvironmentBalancingData Read
            (SocialEnvironmentBalancingData value, ProtoReader source) {
            int num;
            // ReadFieldHeader returns zero or less at the end of the message, which ends the loop.
            // Each case ends with continue, so the next header is read straight away.
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                case 1: {
                    // This block is repeated in every case because the object is created on
                    // whichever field comes first. NoteObject registers the new instance with the
                    // reader, which protobuf-net uses for reference tracking, before any of its
                    // fields are filled.
                    if ((object) value == null) {
                        value = new SocialEnvironmentBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    // If ReadString gives null, the assignment is skipped and NameId keeps any
                    // value it already had. The other string fields below follow the same rule.
                    string str = source.ReadString();
                    if (str != null)
                        value.NameId = str;
                    continue;
                }
                case 2: {
                    if ((object) value == null) {
                        value = new SocialEnvironmentBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    // Integer and boolean fields are assigned directly, so a field present on the
                    // wire always replaces the old value, even when that value is zero.
                    int num2 = source.ReadInt32();
                    value.MaxFriendsCount = num2;
                    continue;
                }
                case 3: {
                    if ((object) value == null) {
                        value = new SocialEnvironmentBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    string str = source.ReadString();
                    if (str != null)
                        value.InitialPlayerName = str;
                    continue;
                }
                case 4: {
                    if ((object) value == null) {
                        value = new SocialEnvironmentBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    string str = source.ReadString();
                    if (str != null)
                        value.InitialFriendSocialId = str;
                    continue;
                }
                case 5: {
                    if ((object) value == null) {
                        value = new SocialEnvironmentBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    string str = source.ReadString();
                    if (str != null)
                        value.InitialFriendExternalSocialId = str;
                    continue;
                }
                case 6: {
                    if ((object) value == null) {
                        value = new SocialEnvironmentBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    string str = source.ReadString();
                    if (str != null)
                        value.DummyClanName = str;
                    continue;
                }
                case 7: {
                    if ((object) value == null) {
                        value = new SocialEnvironmentBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    bool flag = source.ReadBoolean();
                    value.UseAsFallbackMatch = flag;
                    continue;
                }
                case 8: {
                    if ((object) value == null) {
                        value = new SocialEnvironmentBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    string str = source.ReadString();
                    if (str != null)
                        value.InitialAvatarAsset = str;
                    continue;
                }
                case 9: {
                    if ((object) value == null) {
                        value = new SocialEnvironmentBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    string str = source.ReadString();
                    if (str != null)
                        value.LinkedStartupInventory = str;
                    continue;
                }
                // Field numbers this reader does not know still create the object, and their
                // payload is consumed by SkipField. Extra fields from newer writers are therefore
                // dropped without error instead of breaking the read.
                default: {
                    if ((object) value == null) {
                        value = new SocialEnvironmentBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                    continue;
                }
                }
            }
            // A message with no fields at all never enters the switch. This block still returns a
            // fresh, registered instance instead of null.
            if ((object) value == null) {
                value = new SocialEnvironmentBalancingData();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        
        /// <summary>
        /// Writes a SpawnLocationBalancingData as fields 1 to 5, matching the numbering the
        /// SpawnLocationBalancingData Read below expects. value must be non-null, since GetType is
        /// called on it first.
        /// </summary>
        private static void Write(SpawnLocationBalancingData value, ProtoWriter dest) {
            // Only the exact type is accepted. A subclass would carry fields this writer does not
            // emit, so it is rejected through ThrowUnexpectedSubtype instead of being written
            // partially.
            if (value.GetType() != typeof (SpawnLocationBalancingData))
		        TypeModel.ThrowUnexpectedSubtype(typeof (SpawnLocationBalancingData), value.GetType());
            string nameId = value.NameId;
            // A null string is left out completely, while an empty string is still written with a
            // zero-length payload.
            if (nameId != null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            int zoneId = value.ZoneId;
            // Zero is not written, so on reading, a missing field 2 leaves ZoneId as the instance
            // already has it. A negative value is still written, as a ten-byte varint under
            // standard protobuf int32 encoding.
            if (zoneId != 0) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(zoneId, dest);
            }
            string soutingAreaId = value.SoutingAreaId;
            if (soutingAreaId != null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(soutingAreaId, dest);
            }
            int hotspotSlotCount = value.HotspotSlotCount;
            if (hotspotSlotCount != 0) {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(hotspotSlotCount, dest);
            }
            // Tags is written unpacked: each element gets its own field-5 header. A list of two
            // tags, "a" and "b", becomes header 5, "a", header 5, "b". An empty list writes
            // nothing, the same as a null list.
            System.Collections.Generic.List<string> tags = value.Tags;
            if (tags != null) {
                foreach (string str in (System.Collections.Generic.IEnumerable<string>)tags) {
                    ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                    ProtoWriter.WriteString(str, dest);
                }
            }
        }
        
        /// <summary>
        /// Mirrors the SpawnLocationBalancingData writer above, and uses the same
        /// create-on-first-field, skip-unknown and never-return-null pattern as the
        /// SocialEnvironmentBalancingData reader.
        /// </summary>
        private static SpawnLocationBalancingData Read
            (SpawnLocationBalancingData value, ProtoReader source) {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                case 1: {
                    if ((object) value == null) {
                        value = new SpawnLocationBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    string str = source.ReadString();
                    if (str != null)
                        value.NameId = str;
                    continue;
                }
                case 2: {
                    if ((object) value == null) {
                        value = new SpawnLocationBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    int num2 = source.ReadInt32();
                    value.ZoneId = num2;
                    continue;
                }
                case 3: {
                    if ((object) value == null) {
                        value = new SpawnLocationBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    string str = source.ReadString();
                    if (str != null)
                        value.SoutingAreaId = str;
                    continue;
                }
                case 4: {
                    if ((object) value == null) {
                        value = new SpawnLocationBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    int num2 = source.ReadInt32();
                    value.HotspotSlotCount = num2;
                    continue;
                }
                case 5: {
                    if ((object) value == null) {
                        value = new SpawnLocationBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    // oldList starts as the instance's current Tags, and collection keeps that
                    // original reference so it can be compared after reading. When Tags is null, a
                    // new list is made to collect the strings.
                    System.Collections.Generic.List<string> oldList = value.Tags;
                    System.Collections.Generic.List<string> collection = oldList;
                    if (oldList == null)
                        oldList = new System.Collections.Generic.List<string>();
                    // The header for the first element has already been read by the outer loop.
                    // The do-while reads that element first. TryReadFieldHeader then takes further
                    // headers only while they carry this same field number, so a run of
                    // consecutive tags is read in one pass.
                    int field = source.FieldNumber;
                    do {
                        oldList.Add(source.ReadString());
                    }
                    while (source.TryReadFieldHeader(field));
                    // If the list already existed, elements were appended to it in place and
                    // nothing is reassigned. Only a newly created list is stored back into Tags.
                    // For example, with Tags null and wire data 5:"a", 5:"b", 2:7, Tags becomes
                    // ["a","b"]. The header for field 2 is left for the outer loop to handle.
                    collection = collection == oldList?(System.Collections.Generic.List<string>) null:oldList;
                    if (collection != null)
                        value.Tags = collection;
                    continue;
                }
                default: {
                    if ((object) value == null) {
                        value = new SpawnLocationBalancingData();
                        ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                    continue;
                }
                }
            }
            // As in the reader above, an empty message still yields a non-null
            // SpawnLocationBalancingData.
            if ((object) value == null) {
                value = new SpawnLocationBalancingData();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        
        /// <summary>
        /// Writes a TaskBalancingData as fields 1 to 15. Enum fields are written through explicit
        /// switch tables, and list fields holding nested messages are written element by element,
        /// each as a length-delimited sub-message. The same exact-type check as the spawn-location
        /// writer applies.
        /// </summary>
        private static void Write(TaskBalancingData value, ProtoWriter dest) {
            if (value.GetType() != typeof (TaskBalancingData))
                TypeModel.ThrowUnexpectedSubtype(typeof (TaskBalancingData), value.GetType());
            // Fields 1 to 3 are plain strings, each left out when null.
            string nameId = value.NameId;
            if (nameId != null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            string locaId = value.LocaId;
            if (locaId != null) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(locaId, dest);
            }            
            string assetId = value.AssetId;
            if (assetId != null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(assetId, dest);
            }
            TargetType targetType = value.TargetType;
            // The default TargetType.None is never written, and a reader that finds field 4
            // missing leaves the property at its default, so None round-trips without any bytes on
            // the wire.
            if (targetType != TargetType.None) {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                // Each TargetType member maps to a fixed wire number, from Defeat as 1 up to
                // ObtainedFlocker as 49. These numbers, not the enum's declaration order in
                // source, are what a reader sees. A reordered or newly added member must get a
                // matching case here.
                switch (targetType) {
                case TargetType.None:
                    ProtoWriter.WriteInt32(0, dest);
                    break;
                case TargetType.Defeat:
                    ProtoWriter.WriteInt32(1, dest);
                    break;
                case TargetType.Collect:
                    ProtoWriter.WriteInt32(2, dest);
                    break;
                case TargetType.Mission:
                    ProtoWriter.WriteInt32(3, dest);
                    break;
                case TargetType.EnterUiState:
                    ProtoWriter.WriteInt32(4, dest);
                    break;
                case TargetType.CollectType:
                    ProtoWriter.WriteInt32(5, dest);
                    break;
                case TargetType.LevelUp:
                    ProtoWriter.WriteInt32(6, dest);
                    break;
                case TargetType.LevelReached:
                    ProtoWriter.WriteInt32(7, dest);
                    break;
                case TargetType.FlockerLevelUp:
                    ProtoWriter.WriteInt32(8, dest);
                    break;
                case TargetType.FlockerLevelReached:
                    ProtoWriter.WriteInt32(9, dest);
                    break;
                case TargetType.FlockerAddXP:
                    ProtoWriter.WriteInt32(10, dest);
                    break;
                case TargetType.FlockerSell:
                    ProtoWriter.WriteInt32(11, dest);
                    break;
                case TargetType.FlockerFuse:
                    ProtoWriter.WriteInt32(12, dest);
                    break;
                case TargetType.FlockerEvolve:
                    ProtoWriter.WriteInt32(13, dest);
                    break;
                case TargetType.ChangeName:
                    ProtoWriter.WriteInt32(14, dest);
                    break;
                case TargetType.EditProfilePicture:
                    ProtoWriter.WriteInt32(15, dest);
                    break;
                case TargetType.UseScout:
                    ProtoWriter.WriteInt32(16, dest);
                    break;
                case TargetType.OpenChest:
                    ProtoWriter.WriteInt32(17, dest);
                    break;
                case TargetType.FinishQuest:
                    ProtoWriter.WriteInt32(18, dest);
                    break;
                case TargetType.BuyOffer:
                    ProtoWriter.WriteInt32(19, dest);
                    break;
                case TargetType.VisitScreen:
                    ProtoWriter.WriteInt32(20, dest);
                    break;
                case TargetType.CompleteBattle:
                    ProtoWriter.WriteInt32(21, dest);
                    break;
                case TargetType.CollectQuestItem:
                    ProtoWriter.WriteInt32(22, dest);
                    break;
                case TargetType.SkippedTask:
                    ProtoWriter.WriteInt32(23, dest);
                    break;
                case TargetType.TalkToNpc:
                    ProtoWriter.WriteInt32(24, dest);
                    break;
                case TargetType.TalkToNpcMerchant:
                    ProtoWriter.WriteInt32(25, dest);
                    break;
                case TargetType.TalkToNpcFriend:
                    ProtoWriter.WriteInt32(26, dest);
                    break;
                case TargetType.FlockerPrestigeLevelUp:
                    ProtoWriter.WriteInt32(27, dest);
                    break;
                case TargetType.FlockerPrestigeLevelReached:
                    ProtoWriter.WriteInt32(28, dest);
                    break;
                case TargetType.FlockerPrestigeAddXP:
                    ProtoWriter.WriteInt32(29, dest);
                    break;
                case TargetType.FlockerPrestigeFuse:
                    ProtoWriter.WriteInt32(30, dest);
                    break;
                case TargetType.LoginOnExternalSocialService:
                    ProtoWriter.WriteInt32(31, dest);
                    break;
                case TargetType.OwnItem:
                    ProtoWriter.WriteInt32(32, dest);
                    break;
                case TargetType.StartAdventure:
                    ProtoWriter.WriteInt32(33, dest);
                    break;
                case TargetType.FinishAdventure:
                    ProtoWriter.WriteInt32(34, dest);
                    break;
                case TargetType.SendGift:
                    ProtoWriter.WriteInt32(35, dest);
                    break;
                case TargetType.HitEnemy:
                    ProtoWriter.WriteInt32(36, dest);
                    break;
                case TargetType.CritEnemy:
                    ProtoWriter.WriteInt32(37, dest);
                    break;
                case TargetType.UseFlockerSkill:
                    ProtoWriter.WriteInt32(38, dest);
                    break;
                case TargetType.UnlockRegion:
                    ProtoWriter.WriteInt32(39, dest);
                    break;
                case TargetType.DefeatWithTag:
                    ProtoWriter.WriteInt32(40, dest);
                    break;
                case TargetType.CollectPig:
                    ProtoWriter.WriteInt32(41, dest);
                    break;
                case TargetType.CollectFlocker:
                    ProtoWriter.WriteInt32(42, dest);
                    break;
                case TargetType.HatchGachaFlocker:
                    ProtoWriter.WriteInt32(43, dest);
                    break;
                case TargetType.ActivateClanPerk:
                    ProtoWriter.WriteInt32(44, dest);
                    break;
                case TargetType.JoinClan:
                    ProtoWriter.WriteInt32(45, dest);
                    break;
                case TargetType.CreateClan:
                    ProtoWriter.WriteInt32(46, dest);
                    break;
                case TargetType.EnterDungeon:
                    ProtoWriter.WriteInt32(47, dest);
                    break;
                case TargetType.DestroyArenaProp:
                    ProtoWriter.WriteInt32(48, dest);
                    break;
                case TargetType.ObtainedFlocker:
                    ProtoWriter.WriteInt32(49, dest);
                    break;
                // A TargetType value with no case, such as an integer cast into the enum, makes
                // ThrowEnumException throw for the whole write.
                default:
                    ProtoWriter.ThrowEnumException(dest, (object) targetType);
                    break;
                }
            }
            // TargetFilter is field 5 and TargetAmount is field 6. TargetAmount is left out when
            // it is zero.
            string targetFilter = value.TargetFilter;
            if (targetFilter != null) {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(targetFilter, dest);
            }
            int targetAmount = value.TargetAmount;
            if (targetAmount != 0) {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt32(targetAmount, dest);
            }
            FilterRule appliedFilterRule = value.AppliedFilterRule;
            // FilterRule.Equal is the default, so it is left off the wire like the other
            // zero-valued fields.
            if (appliedFilterRule != FilterRule.Equal) {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                // Maps FilterRule members to wire numbers, from NotEqual as 1 through ContainAny
                // as 7.
                switch (appliedFilterRule) {
                case FilterRule.Equal:
                    ProtoWriter.WriteInt32(0, dest);
                    break;
                case FilterRule.NotEqual:
                    ProtoWriter.WriteInt32(1, dest);
                    break;
                case FilterRule.Contain:
                    ProtoWriter.WriteInt32(2, dest);
                    break;
                case FilterRule.NotContain:
                    ProtoWriter.WriteInt32(3, dest);
                    break;
                case FilterRule.ContainParts:
                    ProtoWriter.WriteInt32(4, dest);
                    break;
                case FilterRule.NotContainParts:
                    ProtoWriter.WriteInt32(5, dest);
                    break;
                case FilterRule.Always:
                    ProtoWriter.WriteInt32(6, dest);
                    break;
                case FilterRule.ContainAny:
                    ProtoWriter.WriteInt32(7, dest);
                    break;
                // As with TargetType, a FilterRule value outside the listed members throws instead
                // of being written as a raw number.
                default:
                    ProtoWriter.ThrowEnumException(dest, (object) appliedFilterRule);
                    break;
                }
            }
            // Each LootDropTable is written as its own field-8 entry. A list of three tables
            // therefore gives three field-8 sub-messages in list order.
            System.Collections.Generic.List<LootDropTable> taskLoot = value.TaskLoot;
            if (taskLoot != null) {
                foreach (LootDropTable instance in (System.Collections.Generic.IEnumerable<LootDropTable>) taskLoot) {
                    ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                    // StartSubItem opens a length-delimited section for this element, and
                    // EndSubItem closes it once the element's own Write has run. The pair must
                    // stay balanced around the nested Write.
                    SubItemToken token = ProtoWriter.StartSubItem((object) instance, dest);
                    Write(instance, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            TaskDifficulty triggerDifficulty = value.TriggerDifficulty;
            // TaskDifficulty.Any is the default and is not written; only Normal, Hard and Insane
            // reach the wire as 1 to 3.
            if (triggerDifficulty != TaskDifficulty.Any) {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
                switch (triggerDifficulty) {
                case TaskDifficulty.Any:
                    ProtoWriter.WriteInt32(0, dest);
                    break;
                case TaskDifficulty.Normal:
                    ProtoWriter.WriteInt32(1, dest);
                    break;
                case TaskDifficulty.Hard:
                    ProtoWriter.WriteInt32(2, dest);
                    break;
                case TaskDifficulty.Insane:
                    ProtoWriter.WriteInt32(3, dest);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(dest, (object) triggerDifficulty);
                    break;
                }
            }
            // SkipTaskRequirements and SpawnRequirements hold the same Requirement type but are
            // kept apart only by their field numbers, 10 and 14. Swapping those numbers would move
            // data from one list into the other on reading.
            System.Collections.Generic.List<Requirement> taskRequirements = value.SkipTaskRequirements;
            if (taskRequirements != null) {
                foreach (Requirement instance in (System.Collections.Generic.IEnumerable<Requirement>) taskRequirements) {
                    ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem((object) instance, dest);
                    Write(instance, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // DailyBonusType is written as a plain int32, not through an enum table, so any
            // non-zero value is emitted unchanged.
            int dailyBonusType = value.DailyBonusType;
            if (dailyBonusType != 0) {
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
                ProtoWriter.WriteInt32(dailyBonusType, dest);
            }
            // StartAmount, field 12, follows the same rule: zero is left out and any other value,
            // negative included, is written.
            int startAmount = value.StartAmount;
            if (startAmount != 0) {
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
                ProtoWriter.WriteInt32(startAmount, dest);
            }
            // QuestDependentLootAdjustments entries are written as field-13 sub-messages in the
            // same way as TaskLoot, each wrapped in its own StartSubItem and EndSubItem.
            System.Collections.Generic.List<QuestDependentLootAdjustments> questDependentLootAdjustments = value.QuestDependentLootAdjustments;
            if (questDependentLootAdjustments != null) {
                foreach (QuestDependentLootAdjustments instance in (System.Collections.Generic.IEnumerable<QuestDependentLootAdjustments>) questDependentLootAdjustments) {
                    ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem((object) instance, dest);
                    Write(instance, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            System.Collections.Generic.List<Requirement> spawnRequirements = value.SpawnRequirements;
            if (spawnRequirements != null) {
                foreach (Requirement instance in (System.Collections.Generic.IEnumerable<Requirement>) spawnRequirements) {
                    ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem((object) instance, dest);
                    Write(instance, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // AmountOffset is written only when non-zero. Because int32 fields are written as
            // plain varints, a negative offset is encoded in ten bytes.
            int amountOffset = value.AmountOffset;
            if (amountOffset != 0) {
                ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
                ProtoWriter.WriteInt32(amountOffset, dest);
            }
        }
    }
}
