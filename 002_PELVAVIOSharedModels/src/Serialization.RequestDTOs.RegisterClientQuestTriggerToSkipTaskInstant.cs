/*
 * Hand-written protobuf-net serializers for three worldmap request DTOs, added to a partial
 * TypeModel class. Each Write overload first rejects subclasses. It then emits the set fields in
 * tag order and omits any field that holds its default value (0 or null), so a reader that starts
 * from a fresh object gets the same values back. Each Read overload loops over field headers until
 * the reader reports no more, merging values into the given object or into one it creates the
 * first time it needs it, and skips tags it does not recognise. Nested objects are written and
 * read by the matching overloads for their types, bracketed by sub-item start and end calls.
 */
using System;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Highest TargetType integer that Write and Read accept; anything outside 0..49 goes to
        /// ThrowEnumException on both sides, so for example 50 or -1 is never sent or stored.
        /// </summary>
        private const int MaxTargetTypeValue = 49;

        /// <summary>
        /// Shared whitelist for TriggerRequirementOperationType so Write and Read agree. Zero is
        /// listed because Read may receive an explicit 0, but Write never emits it since it skips
        /// the default value.
        /// </summary>
        private static bool IsKnownOperationType(int value)
        {
            return value == 0 || value == 10 || value == 11 || value == 20 || value == 21;
        }

        /// <summary>
        /// Encodes RegisterClientQuestTriggerRequestDTO as target type (tag 1), target name (tag
        /// 2), operation type (tag 3) and change value (tag 4), all varints except the
        /// length-delimited name.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO obj, ProtoWriter dest)
        {
            // Exact type match is required because only this type's four members are written; a
            // derived instance would lose its extra data silently.
            if (((object)obj).GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO), ((object)obj).GetType());
            }
            global::PELVAVIO.Shared.vLatest.BalancingData.TargetType val = obj.TriggerTargetType;
            // A zero enum is left out entirely; on read the field is then absent and the property
            // keeps its default of 0, so the round trip is preserved.
            if ((int)val != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                global::PELVAVIO.Shared.vLatest.BalancingData.TargetType val2 = val;
                int targetTypeValue = (int)val2;
                // The range check runs after the tag-1 header has been written, so a value such as
                // 7 is written as a varint, while 60 reaches ThrowEnumException instead.
                if (targetTypeValue >= 0 && targetTypeValue <= MaxTargetTypeValue)
                {
                    ProtoWriter.WriteInt32(targetTypeValue, dest);
                }
                else
                {
                    ProtoWriter.ThrowEnumException(dest, (object)val2);
                }
            }
            string val3 = obj.TriggerTargetName;
            if (val3 != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(val3, dest);
            }
            global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType val4 = obj.OperationType;
            // Same omit-default pattern as tag 1, so in practice only 10, 11, 20 or 21 reach the
            // whitelist check and get written.
            if ((int)val4 != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType val5 = val4;
                int operationTypeValue = (int)val5;
                if (IsKnownOperationType(operationTypeValue))
                {
                    ProtoWriter.WriteInt32(operationTypeValue, dest);
                }
                else
                {
                    ProtoWriter.ThrowEnumException(dest, (object)val5);
                }
            }
            // Zero is omitted and every other int, negatives included, is written to tag 4. Under
            // the standard varint encoding a negative int32 such as -1 takes ten bytes.
            int val6 = obj.TriggerChangeValue;
            switch (val6)
            {
                default:
                    ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(val6, dest);
                    break;
                case 0:
                    break;
            }
        }
        /// <summary>
        /// Merges wire data into obj when the caller supplies one, otherwise builds a new instance.
        /// val and val2 hold the decoded enum values before they are copied onto the object.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO obj, ProtoReader source)
        {
            global::PELVAVIO.Shared.vLatest.BalancingData.TargetType val = default(global::PELVAVIO.Shared.vLatest.BalancingData.TargetType);
            global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType val2 = default(global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType);
            int num;
            // ReadFieldHeader yields 0 at the end of the message or current sub-item, which ends
            // the loop.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                int num2;
                switch (num)
                {
                    case 1:
                        // The object is created only when a field arrives, and NoteObject
                        // registers the new instance with the reader right after construction,
                        // before any member is set.
                        if (obj == null)
                        {
                            global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO val3 = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO();
                            ProtoReader.NoteObject((object)val3, source);
                            obj = val3;
                        }
                        num2 = source.ReadInt32();
                        if (num2 >= 0 && num2 <= MaxTargetTypeValue)
                        {
                            val = (global::PELVAVIO.Shared.vLatest.BalancingData.TargetType)num2;
                        }
                        else
                        {
                            // An out-of-range number is routed to the reader's enum exception, so
                            // the assignment below only receives a value in 0..49.
                            source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.TargetType), num2);
                        }
                        obj.TriggerTargetType = val;
                        break;
                    case 2:
                        if (obj == null)
                        {
                            global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO val5 = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO();
                            ProtoReader.NoteObject((object)val5, source);
                            obj = val5;
                        }
                        string val6 = source.ReadString();
                        // A null result leaves the existing name in place; if tag 2 appears more
                        // than once, the last non-null string wins.
                        if (val6 != null)
                        {
                            obj.TriggerTargetName = val6;
                        }
                        break;
                    case 3:
                        if (obj == null)
                        {
                            global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO val7 = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO();
                            ProtoReader.NoteObject((object)val7, source);
                            obj = val7;
                        }
                        num2 = source.ReadInt32();
                        if (IsKnownOperationType(num2))
                        {
                            val2 = (global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType)num2;
                        }
                        else
                        {
                            // Values outside 0, 10, 11, 20 and 21 are rejected here rather than
                            // stored as undefined enum members.
                            source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType), num2);
                        }
                        obj.OperationType = val2;
                        break;
                    case 4:
                        if (obj == null)
                        {
                            global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO val9 = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO();
                            ProtoReader.NoteObject((object)val9, source);
                            obj = val9;
                        }
                        num2 = source.ReadInt32();
                        // No range check applies: any int32 on the wire, negative or zero, is
                        // stored as is.
                        obj.TriggerChangeValue = num2;
                        break;
                    default:
                        // Unknown tags still force the object to exist, then SkipField discards
                        // the payload, so fields this code does not know do not stop decoding.
                        if (obj == null)
                        {
                            global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO val10 = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO();
                            ProtoReader.NoteObject((object)val10, source);
                            obj = val10;
                        }
                        source.SkipField();
                        break;
                }
            }
            // Input with no fields, or an empty sub-item, still returns a new default instance, so
            // Read does not return null.
            if (obj == null)
            {
                global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO val11 = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO();
                ProtoReader.NoteObject((object)val11, source);
                return val11;
            }
            return obj;
        }
        /// <summary>
        /// Encodes ResolveCollectibleRequestDTO as two optional nested messages: the scout target
        /// on tag 1 and the resolved hotspot on tag 2, each skipped when null.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO obj, ProtoWriter dest)
        {
            if (((object)obj).GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO), ((object)obj).GetType());
            }
            global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject scoutTarget = obj.ScoutTarget;
            if (scoutTarget != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // StartSubItem and EndSubItem must wrap exactly the nested Write so the writer can
                // frame the length-delimited payload; the token ties the pair together.
                SubItemToken val = ProtoWriter.StartSubItem((object)scoutTarget, dest);
                Write(scoutTarget, dest);
                ProtoWriter.EndSubItem(val, dest);
            }
            global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject resolvedHotspot = obj.ResolvedHotspot;
            if (resolvedHotspot != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                SubItemToken val2 = ProtoWriter.StartSubItem((object)resolvedHotspot, dest);
                Write(resolvedHotspot, dest);
                ProtoWriter.EndSubItem(val2, dest);
            }
        }
        /// <summary>
        /// Reads the two nested messages, delegating each to the Read overload for its type inside
        /// a sub-item window so the inner loop stops at the nested message's end.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO val = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO();
                                ProtoReader.NoteObject((object)val, source);
                                obj = val;
                            }
                            // Passing the current ScoutTarget lets the nested Read merge into it
                            // when tag 1 repeats; when it is null the nested Read creates a fresh
                            // one.
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject val2 = obj.ScoutTarget;
                            SubItemToken val3 = ProtoReader.StartSubItem(source);
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject val4 = Read(val2, source);
                            ProtoReader.EndSubItem(val3, source);
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject val5 = val4;
                            // The property is overwritten only with a non-null result, so an
                            // existing value is not cleared here.
                            if (val5 != null)
                            {
                                obj.ScoutTarget = val5;
                            }
                            break;
                        }
                    case 2:
                        {
                            if (obj == null)
                            {
                                global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO val6 = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO();
                                ProtoReader.NoteObject((object)val6, source);
                                obj = val6;
                            }
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject val7 = obj.ResolvedHotspot;
                            SubItemToken val8 = ProtoReader.StartSubItem(source);
                            // Same merge-and-frame sequence as tag 1, applied to the hotspot.
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject val9 = Read(val7, source);
                            ProtoReader.EndSubItem(val8, source);
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject val10 = val9;
                            if (val10 != null)
                                obj.ResolvedHotspot = val10;
                            break;
                        }
                    default:
                        {
                            if (obj == null)
                            {
                                global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO val11 = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO();
                                ProtoReader.NoteObject((object)val11, source);
                                obj = val11;
                            }
                            source.SkipField();
                            break;
                        }
                }
            if (obj == null)
            {
                global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO val12 = new global::PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO();
                ProtoReader.NoteObject((object)val12, source);
                return val12;
            }
            return obj;
        }
        /// <summary>
        /// Encodes SkipTaskInstantRequestDTO as the quest id (tag 1) and the task id (tag 2). Only
        /// null omits a field, so an empty string is still written with a zero length.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO obj, ProtoWriter dest)
        {
            if (((object)obj).GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO), ((object)obj).GetType());
            }
            string questNameId = obj.QuestNameId;
            if (questNameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(questNameId, dest);
            }
            string taskNameId = obj.TaskNameId;
            if (taskNameId != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(taskNameId, dest);
            }
        }
    }
}
