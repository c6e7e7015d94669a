/*
 * Decodes a combat-start object from a protobuf-net ProtoReader and encodes a revive-flockers
 * result to a ProtoWriter, both as members of the partial Serialization type model. The reader
 * walks field headers one at a time and switches on the field number. It hands nested messages,
 * list elements and map entries to other Read overloads on this class, each bracketed by
 * StartSubItem and EndSubItem. The writer emits fields 1 to 5 in ascending order and hands nested
 * objects to matching Write overloads. The field numbers and enum codes used here must match what
 * the other end of the wire writes or expects.
 */
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel {
        #pragma warning disable CS0169, IDE1006
/// <summary>
/// Reads fields into obj when it is non-null, so values already on it survive unless the stream
/// overwrites them. When obj is null, it builds a new instance. Lists and dictionaries that already
/// exist on the object are appended to rather than replaced.
/// </summary>
private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject obj, global::ProtoBuf.ProtoReader reader)
        {
            // typed stays null until the first field, or the end of input, forces an instance to
            // exist, so creation happens on demand in whichever branch runs first.
            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject typed = obj;
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop. Fields may arrive in any order, and a scalar field seen twice keeps the
            // last value read.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        // Every case repeats this lazy creation. NoteObject registers the new
                        // instance with the reader before any of its fields are read. Removing the
                        // check from one case would let that field arrive first and hit a null
                        // object.
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							// The current list is reused when present, so incoming ids are
							// appended to the ids obj already carried rather than replacing them.
							var tmp = typed.FlockerUniqueIds;
							var tmpOrNew = tmp ?? new global::System.Collections.Generic.List<int>();
							// Repeated int32 can arrive unpacked, as one varint per field header,
							// or packed, as one length-delimited block. For example, [3,7] is
							// either two separate field-1 varints or a single field-1 block
							// containing the bytes 03 07. Both forms end up in the same list.
							if(reader.WireType != global::ProtoBuf.WireType.String)
							{
								var fieldNumber0 = reader.FieldNumber;
								// The first value is already positioned after the header.
								// TryReadFieldHeader consumes the next header only if it repeats
								// the same field number. A run of three field-1 entries therefore
								// adds three ints in one pass, and a later run re-enters case 1
								// and appends more.
								do tmpOrNew.Add(reader.ReadInt32());
								while(reader.TryReadFieldHeader(fieldNumber0));
							}
							else
							{
								// In the packed form, HasSubValue keeps reading varints until the
								// block's length is used up. EndSubItem then returns the reader to
								// the enclosing message.
								var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) tmpOrNew.Add(reader.ReadInt32());
								global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
							}
							// A new list is assigned only when one had to be created. When the
							// existing list was used, it was filled in place and needs no
							// assignment.
							tmp = object.ReferenceEquals(tmp, tmpOrNew) ? null : tmpOrNew;
							if(tmp != null) typed.FlockerUniqueIds = tmp;
						}
						continue;
                    case 2:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var val = reader.ReadInt32();
							typed.DifficultyLevel = val;
						}
						continue;
                    case 3:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							// Error codes are mapped one by one from 0 to 5 instead of cast, so
							// only the six known values can reach the property.
							var val = reader.ReadInt32();
							switch (val)
							{
								case 0:
									typed.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.None;
									break;
								case 1:
									typed.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGetBattleTemplate;
									break;
								case 2:
									typed.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.GenerateLootFailed;
									break;
								case 3:
									typed.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.InvalidFlockers;
									break;
								case 4:
									typed.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.CombatStartRequirementFailed;
									break;
								case 5:
									typed.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGenerateWave;
									break;
								default:
									// Any other code, for example 6, goes to ThrowEnumException
									// instead of storing an undefined enum value.
									reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError), val);
									break;
							}
						}
						continue;
                    case 4:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						{
							var val = reader.ReadString();
							// The null check leaves a previously held ErrorText unchanged when
							// ReadString yields null. The same pattern is used for every string
							// field below.
							if(val != null) typed.ErrorText = val;
						}
						continue;
                    case 5:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						{
							var val = reader.ReadString();
							if(val != null) typed.MissionBalancingId = val;
						}
						continue;
                    case 6:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						{
							// Passing the current InventoryChanges lets the nested Read update
							// that instance instead of replacing it. StartSubItem bounds the
							// nested read by its length prefix, so the inner field loop stops at
							// the end of this block and does not consume the outer fields.
							var tmp = typed.InventoryChanges;
							var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							var tmp0 = Read(tmp, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
							tmp0 = tmp0 is null ? null : tmp0;
							// The property is assigned only when the nested read produced an
							// object, so an existing value is never cleared from here.
							if(tmp0 != null) typed.InventoryChanges = tmp0;
						}
						continue;
                    case 7:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						{
							// Quest changes follow the same merge-into-existing pattern as field
							// 6, bounded by their own sub-item.
							var tmp = typed.QuestChanges;
							var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							var tmp0 = Read(tmp, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
							tmp0 = tmp0 is null ? null : tmp0;
							if(tmp0 != null) typed.QuestChanges = tmp0;
						}
						continue;
                    case 8:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						{
							// Social changes use the same merge pattern, so two field-8 blocks in
							// one stream both land on one object.
							var tmp = typed.SocialChanges;
							var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							var tmp0 = Read(tmp, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
							tmp0 = tmp0 is null ? null : tmp0;
							if(tmp0 != null) typed.SocialChanges = tmp0;
						}
						continue;
                    case 9:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						{
							// Wave is read the same way, reusing any Wave already present on the
							// target object.
							var tmp = typed.Wave;
							var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							var tmp0 = Read(tmp, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
							tmp0 = tmp0 is null ? null : tmp0;
							if(tmp0 != null) typed.Wave = tmp0;
						}
						continue;
                    case 10:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var val = reader.ReadInt32();
							typed.HotspotIdToRemove = val;
						}
						continue;
                    case 11:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var tmp = typed.DefeatedParticipants;
							// Repeated participant messages are appended to any existing list.
							// Each element sits in its own length-delimited sub-item, and the
							// do/while keeps reading while the next header repeats field 11.
							var tmpOrNew = tmp ?? new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject>();
							var fieldNumber0 = reader.FieldNumber;
							do
							{
								var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								// A null seed is passed so that each element becomes a fresh
								// instance instead of being merged into the previous element.
								var tmp0 = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
								tmpOrNew.Add(tmp0);
							} while(reader.TryReadFieldHeader(fieldNumber0));
							tmp = object.ReferenceEquals(tmp, tmpOrNew) ? null : tmpOrNew;
							if(tmp != null) typed.DefeatedParticipants = tmp;
						}
						continue;
                    case 12:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						{
							var val = reader.ReadString();
							if(val != null) typed.WaveCombatMapNameID = val;
						}
						continue;
                    case 13:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var tmp = typed.CollectedChestLoot;
							// Chest loot uses the same repeated-message loop as field 11. Fields
							// 16, 20 and 26 repeat it for their own loot lists.
							var tmpOrNew = tmp ?? new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult>();
							var fieldNumber0 = reader.FieldNumber;
							do
							{
								var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								var tmp0 = Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropResult)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
								tmpOrNew.Add(tmp0);
							} while(reader.TryReadFieldHeader(fieldNumber0));
							tmp = object.ReferenceEquals(tmp, tmpOrNew) ? null : tmpOrNew;
							if(tmp != null) typed.CollectedChestLoot = tmp;
						}
						continue;
                    case 14:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var tmp = typed.PreRolledLoot;
							// Map fields are repeated sub-messages, one per entry. Incoming
							// entries are added to any dictionary the object already holds.
							var tmpOrNew = tmp ?? new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>>();
							var fieldNumber0 = reader.FieldNumber;
							do
							{
								// Each entry starts from a default pair and is decoded by the
								// KeyValuePair overload, which supplies both the key and the list
								// value.
								global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>> tmp0 = default(global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>>);
								var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								var tmp1 = Read(tmp0, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
								// Dictionary.Add throws on a duplicate key. A key repeated in the
								// stream, or one already present in a reused dictionary, makes the
								// whole read fail instead of overwriting the entry.
								tmpOrNew.Add(tmp1.Key, tmp1.Value);
							} while(reader.TryReadFieldHeader(fieldNumber0));
							tmp = object.ReferenceEquals(tmp, tmpOrNew) ? null : tmpOrNew;
							if(tmp != null) typed.PreRolledLoot = tmp;
						}
						continue;
                    case 15:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						{
							var val = reader.ReadString();
							if(val != null) typed.CombatMapName = val;
						}
						continue;
                    case 16:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var tmp = typed.AdditionalDroppedLoot;
							var tmpOrNew = tmp ?? new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult>();
							var fieldNumber0 = reader.FieldNumber;
							do
							{
								var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								var tmp0 = Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropResult)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
								tmpOrNew.Add(tmp0);
							} while(reader.TryReadFieldHeader(fieldNumber0));
							tmp = object.ReferenceEquals(tmp, tmpOrNew) ? null : tmpOrNew;
							if(tmp != null) typed.AdditionalDroppedLoot = tmp;
						}
						continue;
                    case 17:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						{
							var val = reader.ReadString();
							if(val != null) typed.StartDialogId = val;
						}
						continue;
                    case 18:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						{
							var val = reader.ReadString();
							if(val != null) typed.EndDialogId = val;
						}
						continue;
                    case 19:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						{
							var val = reader.ReadString();
							if(val != null) typed.LastHitDialogId = val;
						}
						continue;
                    case 20:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var tmp = typed.BonusClanEgg;
							var tmpOrNew = tmp ?? new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult>();
							var fieldNumber0 = reader.FieldNumber;
							do
							{
								var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								var tmp0 = Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropResult)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
								tmpOrNew.Add(tmp0);
							} while(reader.TryReadFieldHeader(fieldNumber0));
							tmp = object.ReferenceEquals(tmp, tmpOrNew) ? null : tmpOrNew;
							if(tmp != null) typed.BonusClanEgg = tmp;
						}
						continue;
                    case 21:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var tmp = typed.AppliedPassivePerks;
							// Passive perks use the same map-entry loop, keyed by
							// PerkApplicationType. The same duplicate-key rule applies to them.
							var tmpOrNew = tmp ?? new global::System.Collections.Generic.Dictionary<global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType, global::System.Collections.Generic.List<string>>();
							var fieldNumber0 = reader.FieldNumber;
							do
							{
								global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType, global::System.Collections.Generic.List<string>> tmp0 = default(global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType, global::System.Collections.Generic.List<string>>);
								var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								var tmp1 = Read(tmp0, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
								tmpOrNew.Add(tmp1.Key, tmp1.Value);
							} while(reader.TryReadFieldHeader(fieldNumber0));
							tmp = object.ReferenceEquals(tmp, tmpOrNew) ? null : tmpOrNew;
							if(tmp != null) typed.AppliedPassivePerks = tmp;
						}
						continue;
                    case 22:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							// BattleDuration is read with ReadSingle, the 32-bit float decoder.
							// Field 24 reads HealthLeftAfterBattle the same way.
							var val = reader.ReadSingle();
							typed.BattleDuration = val;
						}
						continue;
                    case 23:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var val = reader.ReadInt32();
							typed.TurnCount = val;
						}
						continue;
                    case 24:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var val = reader.ReadSingle();
							typed.HealthLeftAfterBattle = val;
						}
						continue;
                    case 25:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var val = reader.ReadInt32();
							typed.WavesLeft = val;
						}
						continue;
                    case 26:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							var tmp = typed.ForwardedDroppedLoot;
							var tmpOrNew = tmp ?? new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult>();
							var fieldNumber0 = reader.FieldNumber;
							do
							{
								var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								var tmp0 = Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropResult)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
								tmpOrNew.Add(tmp0);
							} while(reader.TryReadFieldHeader(fieldNumber0));
							tmp = object.ReferenceEquals(tmp, tmpOrNew) ? null : tmpOrNew;
							if(tmp != null) typed.ForwardedDroppedLoot = tmp;
						}
						continue;
                    case 27:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
						
						{
							// AutoBattleUsed is decoded by ReadBoolean and overwrites any earlier
							// value.
							var val = reader.ReadBoolean();
							typed.AutoBattleUsed = val;
						}
						continue;
                    default:
                        if(typed is null)
                        {
                            typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
                        }
                        // Unknown field numbers are skipped, so a message that carries extra
                        // fields still decodes. The instance is still created first, so even a
                        // stream made only of unknown fields returns an object.
                        reader.SkipField();
                        continue;
                }
            // Empty input, or obj null with no fields at all, still yields a default instance.
            // This path therefore never returns null.
            if(typed is null) 
            {
                typed = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject();
                global::ProtoBuf.ProtoReader.NoteObject(typed, reader);
            }
            // When obj was non-null, this is the same reference that was passed in, now updated.
            return typed;
        }

        /// <summary>
        /// Serializes a ReviveFlockersResultSharedDataObject as fields 1 to 5. Null references and
        /// the None error are omitted, so a reader sees them as absent and keeps its defaults.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject obj, global::ProtoBuf.ProtoWriter writer)
        {
            // The exact-type check rejects derived instances through ThrowUnexpectedSubtype
            // instead of writing them with only the fields listed here.
            if(obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject), obj.GetType());
            var tmp = obj.InventoryChanges;
			if(tmp != null)
			{
                // Nested messages use the String wire type. StartSubItem and EndSubItem give the
                // bytes from the nested Write a length prefix, which is what a reader's
                // StartSubItem expects when it bounds the nested read.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
				var t = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
				Write(tmp, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t, writer);
			}
			var tmpQuest = obj.QuestChanges;
			if(tmpQuest != null)
			{
                // Quest changes are framed the same way as field 1 and are skipped entirely when
                // null.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				var t = global::ProtoBuf.ProtoWriter.StartSubItem(tmpQuest, writer);
				Write(tmpQuest, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t, writer);
			}
			var tmpSocial = obj.SocialChanges;
			if(tmpSocial != null)
			{
                // Social changes are framed the same way under field 3.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				var t = global::ProtoBuf.ProtoWriter.StartSubItem(tmpSocial, writer);
				Write(tmpSocial, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(t, writer);
			}
			var tmpBase = obj.Error;
			// None is the default and is not written, which keeps the message shorter. As a result
			// the None case inside the switch below is never reached from this path.
			if(tmpBase != global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError.None)
			{
				// The enum is written as a varint under field 4, using explicit codes instead of
				// the underlying numeric value.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				switch (tmpBase)
				{
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError.None:
						global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
						break;
					// NotEnoughCurrency is written as 1. An undefined enum value throws rather than emitting a
					// number the reader cannot map.
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError.NotEnoughCurrency:
						global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
						break;
					default:
						// Any value other than the two listed cases fails here, after the field
						// header has already been written.
						global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmpBase);
						break;
				}
				
			}
			var tmp0 = obj.ErrorText;
			// A null ErrorText is omitted, while an empty string is still written as a zero-length
			// field. A reader can therefore tell the two apart.
			if(tmp0 != null)
			{
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(tmp0, writer);
			}
        }
#pragma warning restore CS0169, IDE1006
    }
}
