/*
 * Reads and writes balancing-data records in the protobuf wire format through protobuf-net's
 * ProtoReader and ProtoWriter, as one part of the partial Serialization type model. Each Read
 * loops over field headers until the reader returns 0. It creates the target instance lazily, at
 * the first field or at the end for an empty message, so a caller-supplied instance is filled in
 * rather than replaced, and it skips unknown field numbers. Each Write rejects derived types,
 * emits only scalars that differ from their default, and writes one header per list element.
 * Nested records go out as length-delimited sub-items through other Write overloads of the same
 * class. Field numbers and enum numbers must stay identical between a type's Write and Read,
 * because they are the only link between the bytes and the properties.
 */
namespace PELVAVIO.Shared.Models {
    using System;
    using ProtoBuf;
    using System.Collections.Generic;
    
    
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel {
        
        /// <summary>
        /// Fields 1 to 6 map to NameId, PerkType, PerkParameters, UnlockRequirements, LocaId and
        /// AssetId. A non-null value passed in is filled in place, so fields absent from the stream
        /// keep their current values. tmp holds the decoded PerkType; it starts at the enum default
        /// but is only stored when field 2 is read.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData value, ProtoBuf.ProtoReader source) {
            global::PELVAVIO.Shared.vLatest.Generic.PerkType tmp = default(global::PELVAVIO.Shared.vLatest.Generic.PerkType);
            int num;
            // ReadFieldHeader returns 0 at the end of the current message, which ends the loop. A
            // field number may appear more than once and is handled each time, so a later scalar
            // overwrites an earlier one.
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        // The instance is created at the first field rather than up front, so only
                        // a null value is replaced and a caller's instance is kept. NoteObject
                        // registers the new instance with the reader before any of its fields are
                        // read.
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // Only a non-null string is stored; otherwise NameId keeps whatever it
                        // held.
                        string tmp10 = source.ReadString();
                        if (tmp10 != null) {
                            value.NameId = tmp10;
                        }
                        // Every case ends with continue back to the header loop, so no case falls
                        // through into the next.
                        continue;
                    case 2:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // The wire number goes through a fixed table instead of a cast, so only 0
                        // to 23 are accepted. For example 7 gives RegionCombatBonus, while 24 or
                        // -1 reach the default case, where ThrowEnumException reports the enum
                        // type and the bad number.
                        int enumValue = source.ReadInt32();
                        switch (enumValue) {
                            case 0:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.ItemMultiplier;
                                break;
                            case 1:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.ScoutBoost;
                                break;
                            case 2:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.DamageBoost;
                                break;
                            case 3:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.HealthBoost;
                                break;
                            case 4:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.IncreaseChance;
                                break;
                            case 5:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.PowerUp;
                                break;
                            case 6:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.FlockerXpBonus;
                                break;
                            case 7:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.RegionCombatBonus;
                                break;
                            case 8:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.ShinyBoostCombat;
                                break;
                            case 9:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.SoftCurrencyBoostCombat;
                                break;
                            case 10:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.CrystalFlockerBoostCombat;
                                break;
                            case 11:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.GachaTicketBoostCombat;
                                break;
                            case 12:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.EnergyBerryBoostCombat;
                                break;
                            case 13:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.HardCurrencyBoostCombat;
                                break;
                            case 14:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.SocialGachaVoucherBoostCombat;
                                break;
                            case 15:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.PremiumGachaVoucherBoostCombat;
                                break;
                            case 16:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.PvPTicketsBoostCombat;
                                break;
                            case 17:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.EvoMaterialsBoostCombat;
                                break;
                            case 18:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.DungeonKeysBoostCombat;
                                break;
                            case 19:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.ShinyFlockerBoostCombat;
                                break;
                            case 20:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.VisualOnly;
                                break;
                            case 21:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.PlayerRankPerk;
                                break;
                            case 22:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.SpecialCombat;
                                break;
                            case 23:
                                tmp = global::PELVAVIO.Shared.vLatest.Generic.PerkType.LootSource;
                                break;
                            default:
                                source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.PerkType), enumValue);
                                break;
                        }

                        // Assigned even when the wire value was 0. A PerkType explicitly written
                        // as ItemMultiplier therefore overrides whatever the target instance held.
                        value.PerkType = tmp;
                        continue;
                    case 3:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // tmp30 remembers the dictionary the instance already had. If there was
                        // none, a new one is built here and assigned only at the end. If there was
                        // one, entries are added to it in place and nothing is reassigned.
                        Dictionary<string, string> tmp20 = value.PerkParameters, tmp30 = tmp20;
                        if (tmp20 == null) {
                            tmp20 = new Dictionary<string, string>();
                        }
                        // Map entries arrive as repeated field 3 sub-messages. After each entry,
                        // TryReadFieldHeader consumes the next header only if it is field 3 again,
                        // so a run of adjacent entries is read in one pass. An entry that appears
                        // after other fields re-enters case 3 and is added to the same dictionary,
                        // which by then belongs to the instance.
                        int fieldNumber = source.FieldNumber;
                        do {
                            // Adding through ICollection calls Dictionary's Add, so a key that
                            // already exists, whether from earlier in the stream or from a
                            // dictionary the instance already held, throws instead of being
                            // overwritten.
                            Dictionary<string, string> arg3 = tmp20;
                            KeyValuePair<string, string> entry = default(KeyValuePair<string, string>), tmp40 = entry;
                            // Each entry is length-delimited. StartSubItem confines the reader to
                            // the entry's bytes, the KeyValuePair<string, string> overload of Read
                            // fills a fresh default pair, and EndSubItem returns to the outer
                            // message; the two token calls must stay paired.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                            KeyValuePair<string, string> tmp50 = Read(tmp40, source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            ((ICollection<KeyValuePair<string, string>>)arg3).Add(tmp50);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // Example: if PerkParameters was null, tmp30 was null and tmp20 is the new
                        // dictionary, so they differ and the new dictionary is assigned. If
                        // PerkParameters already held a dictionary, both variables point to it,
                        // tmp30 becomes null and the assignment is skipped.
                        tmp30 = ((object)tmp30 == (object)tmp20) ? null : tmp20;
                        if (tmp30 != null) {
                            value.PerkParameters = tmp30;
                        }
                        continue;
                    case 4:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // Same scheme as the map above: requirements are appended to an existing
                        // UnlockRequirements list, and a new list is built and assigned only when
                        // the instance had none. Duplicates are kept, since List.Add does no
                        // checking.
                        List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> tmp60 = value.UnlockRequirements, tmp70 = tmp60;
                        if (tmp60 == null) {
                            tmp60 = new List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>();
                        }
                        int fieldNumber1 = source.FieldNumber;
                        do {
                            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> arg5 = tmp60;
                            // Each element is read from its own length-delimited sub-item,
                            // starting from a fresh default(Requirement) each time so elements are
                            // never merged into one another.
                            ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(source);
                            global::PELVAVIO.Shared.vLatest.Generic.Requirement arg3 = default(global::PELVAVIO.Shared.vLatest.Generic.Requirement), tmp80 = arg3;
                            global::PELVAVIO.Shared.vLatest.Generic.Requirement tmp90 = Read(tmp80, source);
                            ProtoBuf.ProtoReader.EndSubItem(token1, source);
                            arg5.Add(tmp90);
                        }
                        while (source.TryReadFieldHeader(fieldNumber1));
                        // The list is assigned back only when it was created above; an existing
                        // list already holds the appended elements.
                        tmp70 = ((object)tmp70 == (object)tmp60) ? null : tmp60;
                        if (tmp70 != null) {
                            value.UnlockRequirements = tmp70;
                        }
                        continue;
                    case 5:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // LocaId and AssetId, fields 5 and 6, follow the same rule as NameId: a
                        // null read leaves the property as it was.
                        string tmp100 = source.ReadString();
                        if (tmp100 != null) {
                            value.LocaId = tmp100;
                        }
                        continue;
                    case 6:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        string tmp110 = source.ReadString();
                        if (tmp110 != null) {
                            value.AssetId = tmp110;
                        }
                        continue;
                    default:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // Unknown field numbers are skipped using their wire type, so streams
                        // carrying extra fields still parse, and the instance is still created for
                        // them.
                        source.SkipField();
                        continue;
                }
            }
            // A message with no fields never enters the switch, so the instance is created here;
            // with this step the method never returns null.
            if ((object)value == null) {
                value = new global::PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData();
                ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        
        /// <summary>
        /// Writes fields 1 to 6, matching the case numbers in the Read below. value must not be
        /// null, because GetType is called on it first. An instance of a derived type throws
        /// through ThrowUnexpectedSubtype, since only this exact type's fields are written here.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData value, ProtoBuf.ProtoWriter dest) {
            if ((object)value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData), value.GetType());
            string tmp = value.NameId, tmp0;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp0 = tmp, dest);
            }
            // Integers equal to 0 are omitted. For example, PigTeamPowerNormal 150 writes header 2
            // with the varint wire type followed by 150, while 0 writes nothing, and the reader
            // then keeps the target's existing value for that field.
            int tmp1 = value.PigTeamPowerNormal, tmp2 = tmp1;
            if (tmp2 != 0) {
                int tmp3 = tmp2;
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                // Values go out as plain varints, so by protobuf's encoding a negative number
                // takes ten bytes.
                ProtoBuf.ProtoWriter.WriteInt32(tmp3, dest);
            }
            int tmp4 = value.PigTeamPowerHard, tmp5 = tmp4;
            if (tmp5 != 0) {
                int tmp6 = tmp5;
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp6, dest);
            }
            int tmp7 = value.PigTeamPowerInsane, tmp8 = tmp7;
            if (tmp8 != 0) {
                int tmp9 = tmp8;
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp9, dest);
            }
            int tmp10 = value.PigLevel, tmp11 = tmp10;
            if (tmp11 != 0) {
                int tmp12 = tmp11;
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp12, dest);
            }
            // Type is a string here, written as field 6 only when non-null.
            string tmp13 = value.Type, tmp14;
            if (tmp13 != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp14 = tmp13, dest);
            }
        }
        
        /// <summary>
        /// Reads fields 1 to 6 back into the same properties Write emits. The integer cases assign
        /// unconditionally, so an explicit 0 on the wire does overwrite a prior value, unlike the
        /// string cases, which skip a null read.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData value, ProtoBuf.ProtoReader source) {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        string tmp = source.ReadString();
                        if (tmp != null) {
                            value.NameId = tmp;
                        }
                        continue;
                    case 2:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // ReadInt32 decodes the varint, and the result is stored even when it is 0
                        // or negative.
                        int tmp0 = source.ReadInt32();
                        value.PigTeamPowerNormal = tmp0;
                        continue;
                    case 3:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        int tmp1 = source.ReadInt32();
                        value.PigTeamPowerHard = tmp1;
                        continue;
                    case 4:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        int tmp2 = source.ReadInt32();
                        value.PigTeamPowerInsane = tmp2;
                        continue;
                    case 5:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        int tmp3 = source.ReadInt32();
                        value.PigLevel = tmp3;
                        continue;
                    case 6:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        string tmp4 = source.ReadString();
                        if (tmp4 != null) {
                            value.Type = tmp4;
                        }
                        continue;
                    default:
                        if ((object)value == null) {
                            value = new global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        source.SkipField();
                        continue;
                }
            }
            // As in the perk reader, an empty sub-message still yields a new instance rather than
            // null.
            if ((object)value == null) {
                value = new global::PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData();
                ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        
        /// <summary>
        /// Writes fields 1 to 19. Scalars are omitted when they hold their default. Each collection
        /// writes one header per element in enumeration order, so a null collection and an empty
        /// one both write nothing and cannot be told apart by a reader.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.QuestBalancingData value, ProtoBuf.ProtoWriter dest) {
            // Same exact-type rule and non-null precondition as the progression writer above.
            if ((object)value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.BalancingData.QuestBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.QuestBalancingData), value.GetType());
            string tmp = value.NameId, tmp0;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp0 = tmp, dest);
            }
            string tmp1 = value.LocaId, tmp2;
            if (tmp1 != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp2 = tmp1, dest);
            }
            string tmp3 = value.AssetId, tmp4;
            if (tmp3 != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp4 = tmp3, dest);
            }
            int tmp5 = value.SpawnWeight, tmp6 = tmp5;
            if (tmp6 != 0) {
                int tmp7 = tmp6;
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp7, dest);
            }
            // SpawnRequirements go out as repeated field 5. For each element, a length-delimited
            // header is written, StartSubItem opens the nested body, the Requirement overload of
            // Write fills it, and EndSubItem completes the length prefix.
            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> tmp8 = value.SpawnRequirements, tmp9;
            if (tmp8 != null) {
                List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>.Enumerator en = tmp8.GetEnumerator();
                while (en.MoveNext()) {
                    global::PELVAVIO.Shared.vLatest.Generic.Requirement subValue = en.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subValue, dest);
                    global::PELVAVIO.Shared.Models.Serialization.Write(subValue, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            // SpawnLootDropTables uses field 6 and Loot uses field 12. Both hold LootDropTable and
            // are written by the same overload, so only the field number tells them apart on the
            // wire.
            List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> tmp10 = value.SpawnLootDropTables, tmp11;
            if (tmp10 != null) {
                List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>.Enumerator en0 = tmp10.GetEnumerator();
                while (en0.MoveNext()) {
                    global::PELVAVIO.Shared.vLatest.Generic.LootDropTable subValue0 = en0.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoWriter.StartSubItem(subValue0, dest);
                    global::PELVAVIO.Shared.Models.Serialization.Write(subValue0, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token0, dest);
                }
            }
            // CompletionRequirements repeats the SpawnRequirements pattern under field 7. The two
            // lists share an element type, so swapping their field numbers would swap the lists on
            // reading without any error.
            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> tmp12 = value.CompletionRequirements, tmp13;
            if (tmp12 != null) {
                List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>.Enumerator en1 = tmp12.GetEnumerator();
                while (en1.MoveNext()) {
                    global::PELVAVIO.Shared.vLatest.Generic.Requirement subValue1 = en1.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoWriter.StartSubItem(subValue1, dest);
                    global::PELVAVIO.Shared.Models.Serialization.Write(subValue1, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
                }
            }
            // Each quest task string is its own field 8 entry, in list order. An empty string
            // still produces a header and a zero length.
            List<string> tmp14 = value.QuestTasks, tmp15;
            if (tmp14 != null) {
                List<string>.Enumerator en2 = tmp14.GetEnumerator();
                while (en2.MoveNext()) {
                    string subValue2 = en2.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(subValue2, dest);
                }
            }
            global::PELVAVIO.Shared.vLatest.BalancingData.QuestType tmp16 = value.QuestType, tmp17 = tmp16;
            // None is never written, so its case inside the switch is unreachable, but it keeps
            // the mapping table complete. The numbers 0 to 9 are the stored format, and
            // renumbering them would misread existing data.
            if (tmp17 != global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Default) {
                global::PELVAVIO.Shared.vLatest.BalancingData.QuestType tmp18 = tmp17;
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
                // The switch turns each named member into its fixed wire number instead of
                // casting, so an undefined numeric value of the enum reaches default and
                // ThrowEnumException instead of being written. Example: QuestType.Daily writes
                // header 9 with the varint wire type, then 2.
                switch (tmp18) {
                    case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Default:
                        ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Story:
                        ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Daily:
                        ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Evolution:
                        ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Event:
                        ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Achievement:
                        ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.ClanTask:
                        ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Launch:
                        ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Invalid:
                        ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Artefact_SubQuest:
                        ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp18);
                        break;
                }
            }
            // Booleans are written only when true, as header 10 followed by 1; false leaves the
            // field out entirely.
            bool tmp19 = value.NotSpawnable;
            if (tmp19) {
                bool tmp20 = tmp19;
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(tmp20, dest);
            }
            // FollowupId is skipped only when null; an empty string is still written as field 11.
            string tmp21 = value.FollowupId, tmp22;
            if (tmp21 != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp22 = tmp21, dest);
            }
            List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> tmp23 = value.Loot, tmp24;
            if (tmp23 != null) {
                List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>.Enumerator en3 = tmp23.GetEnumerator();
                while (en3.MoveNext()) {
                    global::PELVAVIO.Shared.vLatest.Generic.LootDropTable subValue3 = en3.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(subValue3, dest);
                    global::PELVAVIO.Shared.Models.Serialization.Write(subValue3, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
                }
            }
            global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType tmp25 = value.ScoutMarkerFiltersType, tmp26 = tmp25;
            // Same scheme as QuestType: None is omitted, and Additive and Overwrite are stored as
            // 1 and 2.
            if (tmp26 != global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType.None) {
                global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType tmp27 = tmp26;
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
                // Example: Additive writes header 13 then 1, and an undefined numeric value throws
                // in the default case.
                switch (tmp27) {
                    case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType.None:
                        ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType.Additive:
                        ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType.Overwrite:
                        ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp27);
                        break;
                }
            }
            // ScoutMarkerFilters is written as repeated field 14 independently of
            // ScoutMarkerFiltersType, so a non-None type with a null list writes field 13 alone.
            List<string> tmp28 = value.ScoutMarkerFilters, tmp29;
            if (tmp28 != null) {
                List<string>.Enumerator en4 = tmp28.GetEnumerator();
                while (en4.MoveNext()) {
                    string subValue4 = en4.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(subValue4, dest);
                }
            }
            // Each DialogTriggers pair becomes one field 15 sub-message, written by the
            // KeyValuePair<DialogTrigger, string> overload of Write; no instance is passed to
            // StartSubItem for the pair. Dictionary enumeration order is not defined, so two
            // dictionaries with the same content may produce their pairs in a different byte
            // order.
            Dictionary<global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string> tmp30 = value.DialogTriggers, tmp31;
            if (tmp30 != null) {
                Dictionary<global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string>.Enumerator en5 = tmp30.GetEnumerator();
                while (en5.MoveNext()) {
                    global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string> subValue5 = en5.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token3 = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    global::PELVAVIO.Shared.Models.Serialization.Write(subValue5, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
                }
            }
            string tmp32 = value.PresenterId, tmp33;
            if (tmp32 != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp33 = tmp32, dest);
            }
            // GroupId 0 is omitted like the other integers, and any other value goes out as field
            // 17.
            int tmp34 = value.GroupId, tmp35 = tmp34;
            if (tmp35 != 0) {
                int tmp36 = tmp35;
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp36, dest);
            }
            // ForcedScoutTargets is another repeated string field, number 18, with one header per
            // string.
            List<string> tmp37 = value.ForcedScoutTargets, tmp38;
            if (tmp37 != null) {
                List<string>.Enumerator en6 = tmp37.GetEnumerator();
                while (en6.MoveNext()) {
                    string subValue6 = en6.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(subValue6, dest);
                }
            }
            // ShowTotal is the last field written. Protobuf readers accept fields in any order, so
            // the order here fixes only the byte layout, while the field numbers carry the
            // meaning.
            bool tmp39 = value.ShowTotal, tmp40 = tmp39;
            if (tmp40) {
                bool tmp41 = tmp40;
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(tmp41, dest);
            }
        }
    }
}
