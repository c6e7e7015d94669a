/*
 * Converts three message types to and from the protocol buffers wire format using protobuf-net's
 * ProtoReader and ProtoWriter. It reads the revive result, and both reads and writes waves and
 * timer references. Each Read method loops over field headers and creates its target object on
 * first need. It then dispatches by field number and hands nested messages to other Read overloads
 * of the same partial Serialization class, between a StartSubItem and EndSubItem pair. Each Write
 * method emits fields in ascending number as a header plus a payload, and leaves out nulls and
 * default values. The field numbers and enum integers in every Read must match the ones in the
 * Write for the same type, or data is silently skipped or rejected.
 */
using System;
using ProtoBuf.Meta;
using ProtoBuf;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
#pragma warning disable CS1591
        /// <summary>
        /// Fills obj, or a new instance when obj is null, from the reader until ReadFieldHeader
        /// returns 0 at the end of the current message. When an existing object is passed in,
        /// incoming fields are merged into it, and fields missing from the input keep their prior
        /// values.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            // Field numbers 1 to 5 are the ones this type knows. Any other number goes to the
            // default branch, so a reader meeting fields it does not recognise still finishes the
            // message.
            while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    #region Object PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject.InventoryChanges (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject) [0-0]

                    // The instance is created only once a field is actually present. It is
                    // registered with the reader through NoteObject before any of its members are
                    // read.
                    if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                    {
                        // The current nested value is passed in rather than null, so a second
                        // field-1 occurrence later in the stream merges into the inventory changes
                        // read earlier instead of replacing them.
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val = obj.InventoryChanges;
                        // StartSubItem limits the reader to the length-delimited nested message.
                        // The token it returns must be handed to the matching EndSubItem, which
                        // puts the reader back into the outer message. Skipping that call would
                        // leave the outer loop reading from the wrong position.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject newField = PELVAVIO.Shared.Models.Serialization.Read(val, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        // The null check keeps an existing InventoryChanges value from being
                        // overwritten with null.
                        if (newField != null) obj.InventoryChanges = newField;
                    }
                    #endregion
                    break;
                case 2:
                    #region Object PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject.QuestChanges (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject) [0-0]

                    if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                    {
                        // This follows the same merge pattern as field 1: an existing QuestChanges
                        // object receives the nested fields in place.
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val = obj.QuestChanges;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject newField = PELVAVIO.Shared.Models.Serialization.Read(val, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (newField != null) obj.QuestChanges = newField;
                    }
                    #endregion
                    break;
                case 3:
                    #region Object PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject.SocialChanges (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject) [0-0]

                    if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                    {
                        // SocialChanges is merged the same way, so repeated field-3 occurrences
                        // accumulate into one object.
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val = obj.SocialChanges;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject newField = PELVAVIO.Shared.Models.Serialization.Read(val, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (newField != null) obj.SocialChanges = newField;
                    }
                    #endregion
                    break;
                case 4:
                    #region Scalar PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject.Error (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError) [0-0]

                    if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError newField = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError);
                        // The enum arrives as a plain 32-bit varint and is mapped one to one. Only
                        // 0 and 1 are accepted; a raw 2, for example, goes to ThrowEnumException
                        // instead of becoming an undefined enum value.
                        int raw = reader.ReadInt32();
                        switch (raw)
                        {
                            case 0: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError)0; break;
                            case 1: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError)1; break;
                            default: reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError), raw); break;
                        }
                        newField = newField;
                        // Unlike the object and string fields, the enum is assigned
                        // unconditionally. If field 4 appears twice, the last occurrence wins.
                        obj.Error = newField;
                    }
                    #endregion
                    break;
                case 5:
                    #region Scalar PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject.ErrorText (string) [0-0]

                    if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                    {
                        string newField = reader.ReadString();
                        // A repeated field 5 replaces the earlier text, so the last string in the
                        // stream is kept.
                        if (newField != null) obj.ErrorText = newField;
                    }
                    #endregion
                    break;
                default:
                    // The object is created even for an unknown field, so a message made only of
                    // unrecognised fields still yields a non-null result. SkipField consumes the
                    // payload according to its wire type, and the loop resumes at the next header.
                    if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                    reader.SkipField();
                    break;
            }
            // This is reached when the message held no fields at all, such as a zero-length
            // sub-message, and obj was null. The caller then gets a fresh default instance rather
            // than null.
            if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
            return obj;
        }

        /// <summary>
        /// obj must not be null, because GetType is called on it directly. The exact-type check
        /// sends subclasses to ThrowUnexpectedSubtype, since only the members declared for
        /// WaveSharedDataObject are written here.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject obj, ProtoBuf.ProtoWriter writer)
        {
            if (((object)obj).GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject), ((object)obj).GetType());

            {
                string val = obj.TemplateNameID;
                if (val != null)
                {
                    // A field-1 header with wire type String encodes as (1 << 3) | 2 = 10,
                    // followed by the length prefix and the string bytes. A null TemplateNameID
                    // writes nothing, so a reader leaves that property as its constructor set it.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                // Lists are written unpacked: each element gets its own field-2 header and
                // length-delimited sub-message, which is the layout the read loop with
                // TryReadFieldHeader consumes. A null list and an empty list both emit nothing, so
                // after a round trip they cannot be told apart.
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject> vals = obj.Participants;
                if (vals != null)
                {
                    foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject val in vals)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                        // StartSubItem prepares the length prefix for the nested message.
                        // EndSubItem with the same token completes it once the nested Write
                        // returns, so each Start must be paired with exactly one End in this
                        // order.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        PELVAVIO.Shared.Models.Serialization.Write(val, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            {
                // Requirements follow the same one-header-per-element layout under field 3, and
                // each element is written by the Requirement overload of Write.
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.Requirement> vals = obj.Requirements;
                if (vals != null)
                {
                    foreach (PELVAVIO.Shared.vLatest.Generic.Requirement val in vals)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        PELVAVIO.Shared.Models.Serialization.Write(val, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            {
                // Each follow-up wave goes back through this same Write overload. Nested waves are
                // therefore encoded with this exact layout at every depth, each inside its own
                // field-4 sub-message.
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject> vals = obj.FollowUpWaves;
                if (vals != null)
                {
                    foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject val in vals)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        PELVAVIO.Shared.Models.Serialization.Write(val, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            {
                // Strings need no sub-item, because a string payload is already length-delimited.
                // Each entry is simply a field-5 header followed by the string.
                System.Collections.Generic.List<string> vals = obj.EntryFilters;
                if (vals != null)
                {
                    foreach (string val in vals)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(val, writer);
                    }
                }
            }
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType val = obj.WaveType;
                // A value equal to the enum's default is not written at all. Every other value is
                // mapped to an integer from 0 to 11. For example, Boss writes the header byte (6
                // << 3) | 0 = 48 and then varint 3. The reader maps the same integers back, so the
                // two tables must be changed together.
                if (val != default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)) switch (val)
                    {
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Undefined:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                            break;
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Combat:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                            break;
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Special:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                            break;
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Boss:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                            break;
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Social:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                            break;
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Healing:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                            break;
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TreasureSmall:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                            break;
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TreasureBig:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                            break;
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.PORTAL:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                            break;
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TIMEGATE:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(9, writer);
                            break;
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.EGGSTREME:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(10, writer);
                            break;
                        case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.FinalBoss:
                            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                            ProtoBuf.ProtoWriter.WriteInt32(11, writer);
                            break;
                        default:
                            // A value not listed here, such as an arbitrary integer cast to
                            // WaveType, is passed to ThrowEnumException instead of being written.
                            ProtoBuf.ProtoWriter.ThrowEnumException(writer, val);
                            break;
                    }
            }
            {
                int val = obj.WaveCombatMapNodeID;
                // Zero is not written, so a reader that finds no field 7 keeps whatever the
                // constructor set. WriteInt32 uses the standard non-zigzag varint, so a negative
                // ID would take ten bytes on the wire.
                if (val != default(int))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(val, writer);
                }
            }
            {
                bool val = obj.PathOnly;
                // Only true is written, as field 8 with varint 1. False is left out, and readers
                // fall back to the constructed value.
                if (val != default(bool))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteBoolean(val, writer);
                }
            }
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject val = obj.FromWave;
                // The source wave is written as a nested field-9 message through this same
                // overload, but only when it is set.
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    PELVAVIO.Shared.Models.Serialization.Write(val, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }

        /// <summary>
        /// Reads a wave field by field, like the revive-result reader. Scalars take the last value
        /// seen, list fields append, and FromWave merges into any existing instance. An input with
        /// no fields still returns a new instance.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) switch (num)
                {
                    case 1:
                        #region Scalar PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject.TemplateNameID (string) [0-0]

                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        {
                            string newField = reader.ReadString();
                            if (newField != null) obj.TemplateNameID = newField;
                        }
                        #endregion
                        break;
                    case 2:
                        #region List PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject.Participants (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject) [0-1]

                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        // oldVal2 ends up as the list that receives the items. newVal2 remembers
                        // whether a list already existed. If Participants was non-null, items are
                        // appended in place and the property is left alone. Otherwise a new list
                        // is built and assigned afterwards.
                        var oldVal2 = obj.Participants;
                        var newVal2 = oldVal2;
                        if (oldVal2 == null) oldVal2 = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject>();
                        // The field number is captured so the loop below only continues while the
                        // next header repeats this same field.
                        var field2 = reader.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Each element is read with null, so a fresh participant is created
                            // for every entry; elements are never merged into existing ones.
                            oldVal2.Add(PELVAVIO.Shared.Models.Serialization.Read((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject)null, reader));
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        } while (reader.TryReadFieldHeader(field2));
                        // Worked case: Participants is null, so newVal2 is null and oldVal2 is the
                        // new list. The two differ, so newVal2 becomes that list and is assigned.
                        // If Participants already held a list, both references are equal, newVal2
                        // becomes null, and no assignment happens.
                        newVal2 = (object)newVal2 == (object)oldVal2 ? null : oldVal2;
                        if (newVal2 != null) obj.Participants = newVal2;
                        #endregion
                        break;
                    case 3:
                        #region List PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject.Requirements (PELVAVIO.Shared.vLatest.Generic.Requirement) [0-2]

                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        var oldVal3 = obj.Requirements;
                        var newVal3 = oldVal3;
                        if (oldVal3 == null) oldVal3 = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.Requirement>();
                        var field3 = reader.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Requirements use the same append pattern, and each requirement is
                            // read into a fresh instance.
                            oldVal3.Add(PELVAVIO.Shared.Models.Serialization.Read((PELVAVIO.Shared.vLatest.Generic.Requirement)null, reader));
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        } while (reader.TryReadFieldHeader(field3));
                        newVal3 = (object)newVal3 == (object)oldVal3 ? null : oldVal3;
                        if (newVal3 != null) obj.Requirements = newVal3;
                        #endregion
                        break;
                    case 4:
                        #region List PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject.FollowUpWaves (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject) [0-3]

                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        var oldVal4 = obj.FollowUpWaves;
                        var newVal4 = oldVal4;
                        if (oldVal4 == null) oldVal4 = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject>();
                        var field4 = reader.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Follow-up waves recurse into this same Read with null, building a
                            // new wave for each entry.
                            oldVal4.Add(PELVAVIO.Shared.Models.Serialization.Read((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject)null, reader));
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        } while (reader.TryReadFieldHeader(field4));
                        newVal4 = (object)newVal4 == (object)oldVal4 ? null : oldVal4;
                        if (newVal4 != null) obj.FollowUpWaves = newVal4;
                        #endregion
                        break;
                    case 5:
                        #region List PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject.EntryFilters (string) [0-4]

                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        var oldVal5 = obj.EntryFilters;
                        var newVal5 = oldVal5;
                        if (oldVal5 == null) oldVal5 = new System.Collections.Generic.List<string>();
                        var field5 = reader.FieldNumber;
                        do
                        {
                            // Each string is read straight from the current field with no
                            // sub-item, mirroring how the writer emits them.
                            oldVal5.Add(reader.ReadString());
                        } while (reader.TryReadFieldHeader(field5));
                        newVal5 = (object)newVal5 == (object)oldVal5 ? null : oldVal5;
                        if (newVal5 != null) obj.EntryFilters = newVal5;
                        #endregion
                        break;
                    case 6:
                        #region Scalar PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject.WaveType (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType) [0-5]

                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        {
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType newField = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType);
                            int raw = reader.ReadInt32();
                            // Exactly the twelve integers 0 to 11 are accepted, matching the
                            // writer's table. Any other value is passed to ThrowEnumException.
                            switch (raw)
                            {
                                case 0: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)0; break;
                                case 1: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)1; break;
                                case 2: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)2; break;
                                case 3: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)3; break;
                                case 4: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)4; break;
                                case 5: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)5; break;
                                case 6: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)6; break;
                                case 7: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)7; break;
                                case 8: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)8; break;
                                case 9: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)9; break;
                                case 10: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)10; break;
                                case 11: newField = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)11; break;
                                default: reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType), raw); break;
                            }
                            newField = newField;
                            // If field 6 appears more than once, the last value wins.
                            obj.WaveType = newField;
                        }
                        #endregion
                        break;
                    case 7:
                        #region Scalar PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject.WaveCombatMapNodeID (int) [0-6]

                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        {
                            int newField = reader.ReadInt32();
                            // This field is assigned unconditionally, so a repeated field 7 leaves
                            // the last ID read.
                            obj.WaveCombatMapNodeID = newField;
                        }
                        #endregion
                        break;
                    case 8:
                        #region Scalar PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject.PathOnly (bool) [0-7]

                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        {
                            bool newField = reader.ReadBoolean();
                            // The boolean is assigned directly. Because the writer omits false,
                            // this case normally only sees true.
                            obj.PathOnly = newField;
                        }
                        #endregion
                        break;
                    case 9:
                        #region Object PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject.FromWave (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject) [0-8]

                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        {
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject val = obj.FromWave;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The existing FromWave is passed in, so its fields are merged rather
                            // than replaced when one is already present.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject newField = PELVAVIO.Shared.Models.Serialization.Read(val, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (newField != null) obj.FromWave = newField;
                        }
                        #endregion
                        break;
                    default:
                        // The object is created before skipping, so unknown-only input still
                        // produces an instance.
                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        reader.SkipField();
                        break;
                }
            // If the input held no fields, the result is a new default wave rather than null.
            if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
            return obj;
        }

        /// <summary>
        /// Writes the two string fields in order, 1 then 2. Either one is omitted when null, and
        /// obj itself must not be null because of the GetType check.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference obj, ProtoBuf.ProtoWriter writer)
        {
            if (((object)obj).GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference), ((object)obj).GetType());

            {
                string val = obj.NameId;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                string val = obj.UniqueId;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
        }

        /// <summary>
        /// Reads NameId from field 1 and UniqueId from field 2 and skips any other field. For each
        /// string, a later occurrence replaces an earlier one.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) switch (num)
                {
                    case 1:
                        #region Scalar PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference.NameId (string) [0-0]

                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        {
                            string newField = reader.ReadString();
                            // The null check keeps an existing NameId from being cleared.
                            if (newField != null) obj.NameId = newField;
                        }
                        #endregion
                        break;
                    case 2:
                        #region Scalar PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference.UniqueId (string) [0-1]

                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        {
                            string newField = reader.ReadString();
                            // UniqueId is only overwritten when a string was actually read.
                            if (newField != null) obj.UniqueId = newField;
                        }
                        #endregion
                        break;
                    default:
                        // This still creates the instance, so a timer reference made only of
                        // unknown fields comes back non-null.
                        if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
                        reader.SkipField();
                        break;
                }
            // If the input held no fields, the result is a new default timer reference rather than
            // null.
            if (obj == null) { PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference(); ProtoBuf.ProtoReader.NoteObject(tmp, reader); obj = tmp; };
            return obj;
        }

#pragma warning restore CS1591
    }
}
