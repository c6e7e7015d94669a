/*
 * Converts three balancing-data records to and from protobuf wire format, using one method per
 * record and direction. Hint records are only read, league schedules are written and read, and pig
 * combat tables are only written. Every reader walks the field headers, builds its instance on the
 * first header it meets, validates enum numbers against the known members, and skips field numbers
 * it does not know. Every writer checks that the object's exact type matches and leaves out null
 * references and zero numbers. Nested elements are handed to the same-named Write and Read
 * overloads on this partial class, and each one is framed as its own sub-item.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.Models {
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Fills an existing HintBalancingData, or builds a new one when instance is null, from the
        /// reader. It returns that object, and the result is never null. When a field number
        /// repeats, the last value wins for scalars and strings, while DisplayRequirements keeps
        /// appending. For example, two field-1 entries "a" then "b" leave NameId as "b".
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData instance, ProtoBuf.ProtoReader source) {
            // These enum holders live outside the loop, so they keep their values from one field
            // to the next. Each one is written only by a matching case before it is read, because
            // the default branch throws rather than falling through to use it.
            PELVAVIO.Shared.vLatest.BalancingData.HintType tmp38 = default(PELVAVIO.Shared.vLatest.BalancingData.HintType);
            PELVAVIO.Shared.vLatest.BalancingData.HintActionType tmp48 = default(PELVAVIO.Shared.vLatest.BalancingData.HintActionType);
            PELVAVIO.Shared.vLatest.BalancingData.HintCondition tmp58 = default(PELVAVIO.Shared.vLatest.BalancingData.HintCondition);
            int num;
            // ReadFieldHeader returns 0 at the end of the message or sub-item, and that ends the
            // loop. Each case consumes exactly its field's payload and then continues to the next
            // header.
            while ((num = source.ReadFieldHeader()) > 0) {
                string etmp;
                switch (num) {
                    case 1:
                    // The object is created only when the first field arrives, so a
                    // caller-supplied instance is filled in place rather than replaced. NoteObject
                    // registers the new object with the reader for its reference tracking, and it
                    // has to run before any field is assigned.
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData tmp;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp = new PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData()), source);
                        instance = tmp;
                    }
                    etmp = source.ReadString();
                    // A null string leaves NameId at whatever value it already had, rather than
                    // clearing it.
                    if (etmp != null) {
                        instance.NameId = etmp;
                    }
                    continue;
                    case 2:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData tmp2;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp2 = new PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData()), source);
                        instance = tmp2;
                    }
                    var tmp3 = default(PELVAVIO.Shared.vLatest.BalancingData.HintType);
                    {
                        // enum switch
                        var tmp4 = source.ReadInt32();
                        // The raw int32 is accepted only if it equals a listed HintType member.
                        // For example, a wire value that matches none of Generic, Dynamic or
                        // Hidden reaches ThrowEnumException, and the read stops with an exception
                        // instead of storing an undefined enum.
                        switch ((PELVAVIO.Shared.vLatest.BalancingData.HintType)tmp4) {
                            case HintType.Generic: tmp38 = (PELVAVIO.Shared.vLatest.BalancingData.HintType)HintType.Generic; break;
                            case HintType.Dynamic: tmp38 = (PELVAVIO.Shared.vLatest.BalancingData.HintType)HintType.Dynamic; break;
                            case HintType.Hidden: tmp38 = (PELVAVIO.Shared.vLatest.BalancingData.HintType)HintType.Hidden; break;
                            default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.HintType), tmp4); break;
                        }
                        tmp3 = (HintType)tmp38;
                    }
                    instance.Type = (HintType)tmp3;
                    continue;
                    case 3:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData tmp5;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp5 = new PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData()), source);
                        instance = tmp5;
                    }
                    etmp = source.ReadString();
                    if (etmp != null) {
                        instance.LocaId = etmp;
                    }
                    continue;
                    case 4:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData tmp6;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp6 = new PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData()), source);
                        instance = tmp6;
                    }
                    etmp = source.ReadString();
                    if (etmp != null) {
                        instance.IconAssetId = etmp;
                    }
                    continue;
                    case 5:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData tmp7;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp7 = new PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData()), source);
                        instance = tmp7;
                    }
                    // The current list is kept in both tmp8 and tmp9, so that after the loop the
                    // code can tell whether the list already existed or was created here.
                    var tmp8 = instance.DisplayRequirements;
                    var tmp9 = tmp8;
                    if (tmp8 == null) {
                        tmp8 = new List<PELVAVIO.Shared.vLatest.Generic.Requirement>();
                    }
                    // The field number is saved so that the loop below can gather consecutive
                    // elements that share this number.
                    int tmp10 = source.FieldNumber;
                    do {
                        var tmp11 = tmp8;
                        // Each Requirement is a length-delimited sub-message. StartSubItem and
                        // EndSubItem bound the nested Read to exactly that payload, so the nested
                        // read cannot consume the fields that come after it.
                        ProtoBuf.SubItemToken tmp12 = ProtoBuf.ProtoReader.StartSubItem(source);
                        PELVAVIO.Shared.vLatest.Generic.Requirement tmp13 = Read((PELVAVIO.Shared.vLatest.Generic.Requirement)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(tmp12, source);
                        tmp11.Add(tmp13);
                    } while (source.TryReadFieldHeader(tmp10));
                    // If the list already existed, the elements were added to it in place and no
                    // reassignment is needed, so tmp9 becomes null. Only a list created here is
                    // assigned back to DisplayRequirements.
                    tmp9 = object.ReferenceEquals(tmp9, tmp8) ? null : tmp8;
                    if (tmp9 != null) {
                        instance.DisplayRequirements = tmp9;
                    }
                    continue;
                    case 6:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData tmp14;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp14 = new PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData()), source);
                        instance = tmp14;
                    }
                    // Priority is a plain int32 with no range check. Any value the wire carries,
                    // including a negative one, is stored as it is.
                    int tmp15 = source.ReadInt32();
                    instance.Priority = tmp15;
                    continue;
                    case 7:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData tmp16;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp16 = new PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData()), source);
                        instance = tmp16;
                    }
                    var tmp17 = default(PELVAVIO.Shared.vLatest.BalancingData.HintActionType);
                    {
                        // enum switch
                        var tmp18 = source.ReadInt32();
                        switch ((PELVAVIO.Shared.vLatest.BalancingData.HintActionType)tmp18) {
                            // As with HintType, only the seven listed action numbers are accepted.
                            // Any other number throws, so ActionType never holds an undefined
                            // value.
                            case HintActionType.None: tmp48 = (PELVAVIO.Shared.vLatest.BalancingData.HintActionType)HintActionType.None; break;
                            case HintActionType.GoToMap: tmp48 = (PELVAVIO.Shared.vLatest.BalancingData.HintActionType)HintActionType.GoToMap; break;
                            case HintActionType.GoToTeam: tmp48 = (PELVAVIO.Shared.vLatest.BalancingData.HintActionType)HintActionType.GoToTeam; break;
                            case HintActionType.GoToFusion: tmp48 = (PELVAVIO.Shared.vLatest.BalancingData.HintActionType)HintActionType.GoToFusion; break;
                            case HintActionType.GoToEvolution: tmp48 = (PELVAVIO.Shared.vLatest.BalancingData.HintActionType)HintActionType.GoToEvolution; break;
                            case HintActionType.GoToGacha: tmp48 = (PELVAVIO.Shared.vLatest.BalancingData.HintActionType)HintActionType.GoToGacha; break;
                            case HintActionType.GoToClan: tmp48 = (PELVAVIO.Shared.vLatest.BalancingData.HintActionType)HintActionType.GoToClan; break;
                            default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.HintActionType), tmp18); break;
                        }
                        tmp17 = (HintActionType)tmp48;
                    }
                    instance.ActionType = (HintActionType)tmp17;
                    continue;
                    case 8:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData tmp19;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp19 = new PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData()), source);
                        instance = tmp19;
                    }
                    var tmp20 = default(PELVAVIO.Shared.vLatest.BalancingData.HintCondition);
                    {
                        // enum switch
                        var tmp21 = source.ReadInt32();
                        switch ((PELVAVIO.Shared.vLatest.BalancingData.HintCondition)tmp21) {
                            // Condition accepts only the eleven listed members, and an unknown
                            // number aborts the read through ThrowEnumException.
                            case HintCondition.None: tmp58 = (PELVAVIO.Shared.vLatest.BalancingData.HintCondition)HintCondition.None; break;
                            case HintCondition.BirdLevelUp: tmp58 = (PELVAVIO.Shared.vLatest.BalancingData.HintCondition)HintCondition.BirdLevelUp; break;
                            case HintCondition.BirdEvolve: tmp58 = (PELVAVIO.Shared.vLatest.BalancingData.HintCondition)HintCondition.BirdEvolve; break;
                            case HintCondition.BirdEvolveNoMaterial: tmp58 = (PELVAVIO.Shared.vLatest.BalancingData.HintCondition)HintCondition.BirdEvolveNoMaterial; break;
                            case HintCondition.FreeGachaAvailable: tmp58 = (PELVAVIO.Shared.vLatest.BalancingData.HintCondition)HintCondition.FreeGachaAvailable; break;
                            case HintCondition.CanBuyGacha: tmp58 = (PELVAVIO.Shared.vLatest.BalancingData.HintCondition)HintCondition.CanBuyGacha; break;
                            case HintCondition.CanJoinClan: tmp58 = (PELVAVIO.Shared.vLatest.BalancingData.HintCondition)HintCondition.CanJoinClan; break;
                            case HintCondition.CanActivateClanPerk: tmp58 = (PELVAVIO.Shared.vLatest.BalancingData.HintCondition)HintCondition.CanActivateClanPerk; break;
                            case HintCondition.OncePerSession: tmp58 = (PELVAVIO.Shared.vLatest.BalancingData.HintCondition)HintCondition.OncePerSession; break;
                            case HintCondition.SingleColorTeam: tmp58 = (PELVAVIO.Shared.vLatest.BalancingData.HintCondition)HintCondition.SingleColorTeam; break;
                            case HintCondition.NoRegionBirdInTeam: tmp58 = (PELVAVIO.Shared.vLatest.BalancingData.HintCondition)HintCondition.NoRegionBirdInTeam; break;
                            default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.HintCondition), tmp21); break;
                        }
                        tmp20 = (HintCondition)tmp58;
                    }
                    instance.Condition = (HintCondition)tmp20;
                    continue;
                }
                // An unknown field number still forces the instance into existence before its
                // payload is skipped. This way a message made only of unknown fields yields an
                // object rather than null.
                if (instance == null) {
                    PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData tmp22;
                    ProtoBuf.ProtoReader.NoteObject((object) (tmp22 = new PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData()), source);
                    instance = tmp22;
                }
                // SkipField discards the payload according to its wire type, so fields added by
                // newer writers do not break this reader.
                source.SkipField();
            }
            // This covers a message with no fields at all: the loop never runs, and the caller
            // still receives a fresh registered object.
            if (instance == null) {
                PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData tmp23;
                ProtoBuf.ProtoReader.NoteObject((object) (tmp23 = new PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData()), source);
                instance = tmp23;
            }
            return instance;
        }
        /// <summary>
        /// Writes a LeagueScheduleBalancingData as up to five fields, numbered 1 to 5 to match the
        /// Read overload below. The instance must not be null, because GetType is called on it
        /// first.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData instance, ProtoBuf.ProtoWriter dest) {
            // Only the exact type is accepted. A subclass instance throws here instead of being
            // written as its base type with any extra data silently lost.
            if ((object)instance.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData)) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData), instance.GetType());
            }
            string tmp1 = instance.@NameId;
            // A null string writes nothing, and the reader then leaves the property untouched.
            if (tmp1 != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp1, dest);
            }
            string tmp2 = instance.@LeagueSetupBalancingNameId;
            if (tmp2 != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp2, dest);
            }
            long tmp3 = instance.@LeagueStartTimeStamp;
            // A zero timestamp is omitted from the output. For example, LeagueStartTimeStamp = 0
            // writes no field 3, so reading it back leaves the property at whatever value a new or
            // supplied instance already holds.
            if (tmp3 != 0) {
                // Variant is the wire type for the int64 value. A negative value always takes ten
                // bytes on the wire.
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp3, dest);
            }
            long tmp4 = instance.@LeagueEndTimeStamp;
            if (tmp4 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp4, dest);
            }
            long tmp5 = instance.@LeagueExpirationTimeStamp;
            if (tmp5 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp5, dest);
            }
        }
        /// <summary>
        /// Mirrors the Write above, using the same lazy creation, last-value-wins and unknown-field
        /// skipping as the hint reader. No field here is validated beyond its wire type.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData instance, ProtoBuf.ProtoReader source) {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                string etmp;
                switch (num) {
                    case 1:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData tmp;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp = new PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData()), source);
                        instance = tmp;
                    }
                    etmp = source.ReadString();
                    if (etmp != null) {
                        instance.NameId = etmp;
                    }
                    continue;
                    case 2:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData tmp2;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp2 = new PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData()), source);
                        instance = tmp2;
                    }
                    etmp = source.ReadString();
                    if (etmp != null) {
                        instance.LeagueSetupBalancingNameId = etmp;
                    }
                    continue;
                    case 3:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData tmp3;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp3 = new PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData()), source);
                        instance = tmp3;
                    }
                    // tmp4 is declared in this case but is scoped to the whole switch block, so
                    // cases 4 and 5 reuse it. Each case assigns it before reading, which the
                    // compiler requires.
                    long tmp4 = source.ReadInt64();
                    instance.LeagueStartTimeStamp = tmp4;
                    continue;
                    case 4:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData tmp5;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp5 = new PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData()), source);
                        instance = tmp5;
                    }
                    tmp4 = source.ReadInt64();
                    instance.LeagueEndTimeStamp = tmp4;
                    continue;
                    case 5:
                    if (instance == null) {
                        PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData tmp6;
                        ProtoBuf.ProtoReader.NoteObject((object) (tmp6 = new PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData()), source);
                        instance = tmp6;
                    }
                    tmp4 = source.ReadInt64();
                    instance.LeagueExpirationTimeStamp = tmp4;
                    continue;
                }
                if (instance == null) {
                    PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData tmp7;
                    ProtoBuf.ProtoReader.NoteObject((object) (tmp7 = new PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData()), source);
                    instance = tmp7;
                }
                source.SkipField();
            }
            // An empty message still produces a registered default instance, so callers never get
            // null back.
            if (instance == null) {
                PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData tmp8;
                ProtoBuf.ProtoReader.NoteObject((object) (tmp8 = new PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData()), source);
                instance = tmp8;
            }
            return instance;
        }
        /// <summary>
        /// Writes a PigCombatTableBalancingData as fields 1 to 12. Scalars equal to zero and null
        /// collections are left out, and every collection element gets its own field header instead
        /// of packed encoding.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData instance, ProtoBuf.ProtoWriter dest) {
            if ((object)instance.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData)) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData), instance.GetType());
            }
            string tmp1 = instance.@NameId;
            if (tmp1 != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp1, dest);
            }
            PELVAVIO.Shared.vLatest.BalancingData.CombatTableType tmp2 = instance.@CombatTableType;
            // A zero CombatTableType writes nothing, including no header. A nonzero value must
            // match one of the six listed members, or ThrowEnumException aborts the write after
            // the field 2 header has already been emitted.
            if (tmp2 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                switch (tmp2) {
                    case CombatTableType.Hidden: ProtoBuf.ProtoWriter.WriteInt32((int) CombatTableType.Hidden, dest); break;
                    case CombatTableType.Random: ProtoBuf.ProtoWriter.WriteInt32((int) CombatTableType.Random, dest); break;
                    case CombatTableType.PvP: ProtoBuf.ProtoWriter.WriteInt32((int) CombatTableType.PvP, dest); break;
                    case CombatTableType.EventBased: ProtoBuf.ProtoWriter.WriteInt32((int) CombatTableType.EventBased, dest); break;
                    case CombatTableType.QuestBased: ProtoBuf.ProtoWriter.WriteInt32((int) CombatTableType.QuestBased, dest); break;
                    case CombatTableType.Dungeon: ProtoBuf.ProtoWriter.WriteInt32((int) CombatTableType.Dungeon, dest); break;
                    default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp2); break;
                }
            }
            int tmp3 = instance.@RollPriority;
            if (tmp3 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp3, dest);
            }
            var tmp4 = instance.@SlotRequirements;
            if (tmp4 != null) {
                var tmp5 = tmp4;
                // An empty list and a null list both produce no field 4 entries, so a reader
                // cannot tell the two apart.
                foreach (var tmp6 in tmp5) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                    // Each element is wrapped in a length-prefixed sub-item under field 4. Here
                    // null is passed as the instance, whereas the later sub-item lists pass the
                    // element itself.
                    ProtoBuf.SubItemToken tmp7 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    Write(tmp6, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(tmp7, dest);
                }
            }
            int tmp8 = instance.@MaxPowerRequirement;
            if (tmp8 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp8, dest);
            }
            var tmp9 = instance.@GenericDropRequirements;
            if (tmp9 != null) {
                var tmp10 = tmp9;
                foreach (var tmp11 in tmp10) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken tmp12 = ProtoBuf.ProtoWriter.StartSubItem(tmp11, dest);
                    Write(tmp11, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(tmp12, dest);
                }
            }
            float tmp13 = instance.@Weight;
            // Weight is written as a four-byte Fixed32 float whenever it compares unequal to zero.
            // That means -0F is omitted, because it equals 0F, while NaN is written, because NaN
            // never equals 0F.
            if (tmp13 != 0F) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Fixed32, dest);
                ProtoBuf.ProtoWriter.WriteSingle(tmp13, dest);
            }
            PELVAVIO.Shared.vLatest.Generic.LootTableType tmp14 = instance.@LootTableType;
            // LootTableType.Weighted is listed in the switch, but any value equal to 0 has already
            // been filtered out by this check.
            if (tmp14 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
                switch (tmp14) {
                    case PELVAVIO.Shared.vLatest.Generic.LootTableType.Weighted: ProtoBuf.ProtoWriter.WriteInt32((int) PELVAVIO.Shared.vLatest.Generic.LootTableType.Weighted, dest); break;
                    case PELVAVIO.Shared.vLatest.Generic.LootTableType.Inventory: ProtoBuf.ProtoWriter.WriteInt32((int) PELVAVIO.Shared.vLatest.Generic.LootTableType.Inventory, dest); break;
                    case PELVAVIO.Shared.vLatest.Generic.LootTableType.Percent: ProtoBuf.ProtoWriter.WriteInt32((int) PELVAVIO.Shared.vLatest.Generic.LootTableType.Percent, dest); break;
                    case PELVAVIO.Shared.vLatest.Generic.LootTableType.LevelBasedContainers: ProtoBuf.ProtoWriter.WriteInt32((int) PELVAVIO.Shared.vLatest.Generic.LootTableType.LevelBasedContainers, dest); break;
                    default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp14); break;
                }
            }
            var tmp15 = instance.@PossiblePigs;
            if (tmp15 != null) {
                var tmp16 = tmp15;
                // Each pig entry is written as its own field-9 sub-item, in list order, which a
                // repeated-field reader will preserve.
                foreach (var tmp17 in tmp16) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken tmp18 = ProtoBuf.ProtoWriter.StartSubItem(tmp17, dest);
                    Write(tmp17, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(tmp18, dest);
                }
            }
            var tmp19 = instance.@Tags;
            if (tmp19 != null) {
                var tmp20 = tmp19;
                // Each tag becomes a separate field-10 string entry. Duplicate tags are written as
                // many times as they appear in the list.
                foreach (var tmp21 in tmp20) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp21, dest);
                }
            }
            var tmp22 = instance.@RemoveAfterRolledTags;
            if (tmp22 != null) {
                var tmp23 = tmp22;
                // Each RemoveAfterRolledTags entry is emitted as its own field-11 string entry, in
                // the same way as Tags above.
                foreach (var tmp24 in tmp23) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp24, dest);
                }
            }
            var tmp25 = instance.@ValidRegions;
            if (tmp25 != null) {
                var tmp26 = tmp25;
                // Region numbers go out as separate unpacked field-12 varints, one header per
                // value. For example, the list [3, 5] emits two field 12 entries. A negative value
                // takes ten bytes on the wire.
                foreach (var tmp27 in tmp26) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(tmp27, dest);
                }
            }
        }
    }
}
