/*
 * Converts a set of request DTOs to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader, with one Write and Read pair per type. Each Write first rejects
 * derived types, then emits a field only when its value differs from the default, so null strings,
 * zero numbers, false and the Member role leave no bytes behind. Each Read loops over field
 * headers until the reader reports the end of the message, creates the target lazily, registers it
 * with NoteObject, fills any fields it recognises and skips the rest. Nested messages are
 * bracketed by StartSubItem and EndSubItem and handed to the overload for the nested type. Read
 * may receive an existing instance, which it fills in place and returns instead of building a new
 * one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Authentication;


namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {

        /// <summary>
        /// Callers must pass a non-null obj, because the first step calls GetType on it. Only
        /// ScoutTarget is written, as field 1.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO obj, ProtoWriter dest)
        {
            // The check uses the exact runtime type, so a subclass instance is rejected by
            // ThrowUnexpectedSubtype rather than being written with only the base fields and
            // losing its own.
            Type type = obj.GetType();
            if (type != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO), type);
            }

            PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject value_prop1 = obj.ScoutTarget;
            // A null ScoutTarget writes nothing, and a fresh object read back from that stream
            // keeps ScoutTarget at null.
            if (value_prop1 != null)
            {
                // Nested messages use the length-delimited wire type, so the tag for field 1 is
                // the byte 0x0A, followed by the length of the nested body.
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // The token returned here must be passed to EndSubItem after the nested Write,
                // because the nested body's length is settled at EndSubItem. Any write placed
                // between the two calls becomes part of the nested message.
                SubItemToken token = ProtoWriter.StartSubItem(value_prop1, dest);
                // This call resolves by static type to the ScoutTargetSharedDataObject overload,
                // not to this method.
                Write(value_prop1, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// obj is either null or an instance to merge into. The result is obj itself when obj was
        /// non-null, or a newly created instance otherwise, and the result is never null.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO obj, ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, so a nested
            // Read stops at its own boundary and not at the end of the whole stream.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                // Any field number other than 1 is treated as unknown.
                if (fieldNumber != 1)
                {
                    if (obj == null)
                    {
                        PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO();
                        // NoteObject registers the new instance with the reader before any of its
                        // fields are read, so the reader can track it while reading objects that
                        // reference each other.
                        ProtoReader.NoteObject(newobj, source);
                        obj = newobj;
                    }
                    // SkipField consumes the unknown field according to its wire type, so the next
                    // header lines up correctly. A sender that adds fields still produces input
                    // this method can read.
                    source.SkipField();
                    continue;
                }
                if (obj == null)
                {
                    PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO();
                    ProtoReader.NoteObject(newobj, source);
                    obj = newobj;
                }
                // The current ScoutTarget is passed to the nested Read, so a second field 1 in the
                // stream merges into the same instance instead of replacing it.
                PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject token_val = obj.ScoutTarget;
                SubItemToken token_Info = ProtoReader.StartSubItem(source);
                PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject typedRead = Read(token_val, source);
                ProtoReader.EndSubItem(token_Info, source);
                PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject nonNullVal = typedRead;
                // The null check keeps whatever ScoutTarget already held if the nested Read
                // produced nothing.
                if (nonNullVal != null)
                {
                    obj.ScoutTarget = nonNullVal;
                }

                continue;
            }

            // An empty message, where the first header read is 0, still yields a new instance, so
            // callers never receive null from this method.
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO();
                ProtoReader.NoteObject(newobj, source);
                obj = newobj;
            }
            return obj;
        }
        /// <summary>
        /// The request has no fields, so after the type check nothing is written and the encoded
        /// body is empty.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO obj, ProtoWriter dest)
        {
            Type type = obj.GetType();
            if (type != typeof(PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO), type);
            }
        }
        private static PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO obj, ProtoReader source)
        {
            int fieldNumber;
            // Every header is skipped, so any content sent for this type is consumed and ignored.
            // The loop still creates the instance on the first field.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                if (obj == null)
                {
                    PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO();
                    ProtoReader.NoteObject(newobj, source);
                    obj = newobj;
                }
                source.SkipField();
            }

            // The same fallback applies here: an empty body returns a new instance.
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO();
                ProtoReader.NoteObject(newobj, source);
                obj = newobj;
            }
            return obj;
        }
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO obj, ProtoWriter dest)
        {
            Type type = obj.GetType();
            if (type != typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO), type);
            }

            // A PlayerAge of 0 is omitted and reads back as 0. For example, 25 is written as the
            // bytes 08 19. A negative value such as -1 becomes a 10-byte varint, because int32
            // values are sign-extended on the wire.
            int value_prop1 = obj.PlayerAge;
            if (value_prop1 != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value_prop1, dest);
            }
        }
        private static PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO obj, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                if (fieldNumber != 1)
                {
                    if (obj == null)
                    {
                        PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO();
                        ProtoReader.NoteObject(newobj, source);
                        obj = newobj;
                    }
                    source.SkipField();
                    continue;
                }
                if (obj == null)
                {
                    PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO();
                    ProtoReader.NoteObject(newobj, source);
                    obj = newobj;
                }
                // If field 1 occurs more than once, the last value wins. If it never occurs,
                // PlayerAge keeps 0 on a fresh object, or the value it already had on an instance
                // passed in.
                int nonNullVal = source.ReadInt32();
                obj.PlayerAge = nonNullVal;
                continue;
            }

            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO();
                ProtoReader.NoteObject(newobj, source);
                obj = newobj;
            }
            return obj;
        }
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO obj, ProtoWriter dest)
        {
            Type type = obj.GetType();
            if (type != typeof(PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO), type);
            }

            // This follows the PlayerAge pattern. A CoinAmount of 0 is omitted, and negative
            // amounts take ten bytes as varints.
            int value_prop1 = obj.CoinAmount;
            if (value_prop1 != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value_prop1, dest);
            }
        }
        private static PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO obj, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                if (fieldNumber != 1)
                {
                    if (obj == null)
                    {
                        PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO();
                        ProtoReader.NoteObject(newobj, source);
                        obj = newobj;
                    }
                    source.SkipField();
                    continue;
                }
                if (obj == null)
                {
                    PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO();
                    ProtoReader.NoteObject(newobj, source);
                    obj = newobj;
                }
                // The last occurrence of field 1 sets CoinAmount. An absent field leaves the
                // existing value unchanged.
                int nonNullVal = source.ReadInt32();
                obj.CoinAmount = nonNullVal;
                continue;
            }

            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO();
                ProtoReader.NoteObject(newobj, source);
                obj = newobj;
            }
            return obj;
        }
        /// <summary>
        /// Six fields are written in numeric order, from 1 to 6. Readers depend on these numbers,
        /// so changing a number makes data written earlier land in the wrong property or be
        /// skipped.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO obj, ProtoWriter dest)
        {
            Type type = obj.GetType();
            if (type != typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO), type);
            }

            // Each string field below follows the same rule: a null value is omitted, and any
            // non-null value is written with a length prefix.
            string value_prop1 = obj.CytavikId;
            if (value_prop1 != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(value_prop1, dest);
            }

            string value_accesstoken = obj.CytavikAccessToken;
            if (value_accesstoken != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(value_accesstoken, dest);
            }

            string value_env = obj.CurrentCytavikAppEnv;
            if (value_env != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(value_env, dest);
            }

            // The comparison with 0f also treats -0f as equal, so negative zero is omitted too and
            // reads back as 0f. NaN is not equal to 0f, so it is written.
            float value_timezone = obj.TimeZoneInfo;
            if (value_timezone != 0f)
            {
                // Fixed32 gives the tag byte 0x25 for field 4, followed by the four bytes of the
                // IEEE single. For example, 5.5f becomes 25 00 00 B0 40.
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(value_timezone, dest);
            }

            string value_facebookid = obj.FacebookId;
            if (value_facebookid != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(value_facebookid, dest);
            }

            string value_abgroupname = obj.ABGroupName;
            if (value_abgroupname != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                ProtoWriter.WriteString(value_abgroupname, dest);
            }
        }
        private static PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO obj, ProtoReader source)
        {
            int fieldNumber;
            // readStr is shared scratch space for the five string branches. Each branch assigns it
            // just before use, so no value carries over between fields.
            string readStr;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                // The nested inequality checks act as a switch. Each level takes one field number,
                // from 6 at the deepest down to 1 at the outermost. The innermost block handles
                // every number outside 1 to 6 by skipping it.
                if (fieldNumber != 1)
                {
                    if (fieldNumber != 2)
                    {
                        if (fieldNumber != 3)
                        {
                            if (fieldNumber != 4)
                            {
                                if (fieldNumber != 5)
                                {
                                    if (fieldNumber != 6)
                                    {
                                        if (obj == null)
                                        {
                                            PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO();
                                            ProtoReader.NoteObject(newobj, source);
                                            obj = newobj;
                                        }
                                        source.SkipField();
                                        continue;
                                    }
                                    if (obj == null)
                                    {
                                        PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO();
                                        ProtoReader.NoteObject(newobj, source);
                                        obj = newobj;
                                    }
                                    // Field 6 fills ABGroupName. A null result leaves the existing
                                    // value in place.
                                    readStr = source.ReadString();
                                    if (readStr != null)
                                    {
                                        obj.ABGroupName = readStr;
                                    }

                                    continue;
                                }
                                if (obj == null)
                                {
                                    PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO();
                                    ProtoReader.NoteObject(newobj, source);
                                    obj = newobj;
                                }
                                // Field 5 fills FacebookId in the same way.
                                readStr = source.ReadString();
                                if (readStr != null)
                                {
                                    obj.FacebookId = readStr;
                                }

                                continue;
                            }
                            if (obj == null)
                            {
                                PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO();
                                ProtoReader.NoteObject(newobj, source);
                                obj = newobj;
                            }
                            // Field 4 is read as a four-byte float to match the Fixed32 encoding
                            // used by Write. It is assigned even when it is 0f.
                            float nonNullVal = source.ReadSingle();
                            obj.TimeZoneInfo = nonNullVal;
                            continue;
                        }
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO();
                            ProtoReader.NoteObject(newobj, source);
                            obj = newobj;
                        }
                        // Field 3 fills CurrentCytavikAppEnv.
                        readStr = source.ReadString();
                        if (readStr != null)
                        {
                            obj.CurrentCytavikAppEnv = readStr;
                        }

                        continue;
                    }
                    if (obj == null)
                    {
                        PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO();
                        ProtoReader.NoteObject(newobj, source);
                        obj = newobj;
                    }
                    // Field 2 fills CytavikAccessToken.
                    readStr = source.ReadString();
                    if (readStr != null)
                    {
                        obj.CytavikAccessToken = readStr;
                    }

                    continue;
                }
                if (obj == null)
                {
                    PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO();
                    ProtoReader.NoteObject(newobj, source);
                    obj = newobj;
                }
                // Field 1 fills CytavikId. A repeated field overwrites the value set earlier.
                readStr = source.ReadString();
                if (readStr != null)
                {
                    obj.CytavikId = readStr;
                }
                continue;
            }

            // A message with none of these fields still returns an instance whose strings are null
            // and whose TimeZoneInfo is 0f, or the caller's instance unchanged.
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO();
                ProtoReader.NoteObject(newobj, source);
                obj = newobj;
            }
            return obj;
        }
        /// <summary>
        /// Field 1 carries Hotspot as a nested message, and field 2 carries each Flockers entry as
        /// a separate varint.
        /// </summary>
        private static void Write(PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO obj, ProtoWriter dest)
        {
            Type type = obj.GetType();
            if (type != typeof(PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO), type);
            }

            // A null Hotspot is omitted. A non-null one is bracketed as a sub-item and written by
            // the ScoutTargetHotspotSharedDataObject overload.
            PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject value_token = obj.Hotspot;
            if (value_token != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(value_token, dest);
                Write(value_token, dest);
                ProtoWriter.EndSubItem(token, dest);
            }

            // The list is written unpacked, with one header per element. For example, [4, 9]
            // becomes 10 04 10 09. An empty list writes nothing, so on read it cannot be told
            // apart from null.
            List<int> value_flockers = obj.Flockers;
            if (value_flockers != null)
            {
                // The enumerator is disposed in finally, just as foreach would dispose it.
                // Changing the list while it is being written makes MoveNext throw
                // InvalidOperationException.
                List<int>.Enumerator list_val = value_flockers.GetEnumerator();
                try
                {
                    while (list_val.MoveNext())
                    {
                        int value_each = list_val.Current;
                        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                        ProtoWriter.WriteInt32(value_each, dest);
                    }
                }
                finally
                {
                    list_val.Dispose();
                }
            }
        }
        /// <summary>
        /// Fields 1 and 2 are dispatched by the nested checks below, and all other numbers are
        /// skipped. Reading into an existing instance appends to its Flockers and merges into its
        /// Hotspot.
        /// </summary>
        private static PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO Read(PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO obj, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                if (fieldNumber != 1)
                {
                    if (fieldNumber != 2)
                    {
                        if (obj == null)
                        {
                            PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO newobj = new PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO();
                            ProtoReader.NoteObject(newobj, source);
                            obj = newobj;
                        }
                        source.SkipField();
                        continue;
                    }
                    if (obj == null)
                    {
                        PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO newobj = new PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO();
                        ProtoReader.NoteObject(newobj, source);
                        obj = newobj;
                    }
                    // fieldSrc_flockers keeps the original reference, so the code can later tell
                    // whether a new list had to be created.
                    List<int> fieldValue_flockers = obj.Flockers;
                    List<int> fieldSrc_flockers = fieldValue_flockers;
                    if (fieldValue_flockers == null)
                    {
                        // A list is created only when the object had none. Otherwise values are
                        // appended to the existing list.
                        fieldValue_flockers = new List<int>();
                    }

                    // Both repeated encodings are accepted: separate varint entries, and a single
                    // length-delimited block of packed varints.
                    if (source.WireType != WireType.String)
                    {
                        // read holds the current field number, which is always 2 on this path, so
                        // the inner loop can recognise further entries of the same field.
                        int read = source.FieldNumber;
                        // After each value, TryReadFieldHeader consumes the next header only if it
                        // is field 2 again. A run of consecutive entries is therefore read here,
                        // and any other header is left for the outer ReadFieldHeader.
                        do
                        {
                            int each = source.ReadInt32();
                            fieldValue_flockers.Add(each);
                        } while (source.TryReadFieldHeader(read));
                    }
                    else
                    {
                        // In packed form there is one length prefix followed by varints back to
                        // back. HasSubValue stays true while bytes remain inside that block.
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source))
                        {
                            int each = source.ReadInt32();
                            fieldValue_flockers.Add(each);
                        }

                        ProtoReader.EndSubItem(token, source);
                    }

                    // If the list already existed, values were appended in place and nothing needs
                    // assigning. For example, an existing [1] becomes [1, 4, 9] as the same
                    // instance. If the property was null, the new list [4, 9] is assigned.
                    fieldSrc_flockers = ReferenceEquals(fieldSrc_flockers, fieldValue_flockers) ? null : fieldValue_flockers;
                    if (fieldSrc_flockers != null)
                    {
                        obj.Flockers = fieldSrc_flockers;
                    }

                    continue;
                }
                if (obj == null)
                {
                    PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO newobj = new PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO();
                    ProtoReader.NoteObject(newobj, source);
                    obj = newobj;
                }
                // The existing Hotspot is handed to the nested Read, so a repeated field 1 merges
                // into it.
                PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject val_token = obj.Hotspot;
                SubItemToken token_val = ProtoReader.StartSubItem(source);
                PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject typedRead = Read(val_token, source);
                ProtoReader.EndSubItem(token_val, source);
                PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject nonNullVal = typedRead;
                // A null result from the nested Read leaves Hotspot as it was.
                if (nonNullVal != null)
                {
                    obj.Hotspot = nonNullVal;
                }

                continue;
            }

            // An empty message returns a new instance with a null Hotspot and a null Flockers.
            if (obj == null)
            {
                PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO newobj = new PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO();
                ProtoReader.NoteObject(newobj, source);
                obj = newobj;
            }
            return obj;
        }
        private static void Write(PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO obj, ProtoWriter dest)
        {
            Type type = obj.GetType();
            if (type != typeof(PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO), type);
            }

            // A UID of 0 is omitted and reads back as 0.
            int value_uid = obj.UID;
            if (value_uid != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value_uid, dest);
            }

            // Only true is written, as field 2 with the varint byte 01. False is the default and
            // leaves no bytes.
            bool value_usehc = obj.UseHardCurrency;
            if (value_usehc)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(value_usehc, dest);
            }
        }
        private static PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO Read(PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO obj, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                if (fieldNumber != 1)
                {
                    // Numbers other than 1 and 2 fall through to SkipField.
                    if (fieldNumber != 2)
                    {
                        if (obj == null)
                        {
                            PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO newobj = new PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO();
                            ProtoReader.NoteObject(newobj, source);
                            obj = newobj;
                        }
                        source.SkipField();
                        continue;
                    }
                    if (obj == null)
                    {
                        PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO newobj = new PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO();
                        ProtoReader.NoteObject(newobj, source);
                        obj = newobj;
                    }
                    // Field 2 sets UseHardCurrency. It is false when the field is absent.
                    bool nonNullVal = source.ReadBoolean();
                    obj.UseHardCurrency = nonNullVal;
                    continue;
                }
                if (obj == null)
                {
                    PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO newobj = new PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO();
                    ProtoReader.NoteObject(newobj, source);
                    obj = newobj;
                }
                // Field 1 sets UID. The last occurrence wins.
                int nonNullVal_int32 = source.ReadInt32();
                obj.UID = nonNullVal_int32;
                continue;
            }

            if (obj == null)
            {
                PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO newobj = new PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO();
                ProtoReader.NoteObject(newobj, source);
                obj = newobj;
            }
            return obj;
        }
        /// <summary>
        /// A single string, CytavikAccessToken, is written as field 1, and only when it is
        /// non-null.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO obj, ProtoWriter dest)
        {
            Type type = obj.GetType();
            if (type != typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO), type);
            }

            string value_prop1 = obj.CytavikAccessToken;
            if (value_prop1 != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(value_prop1, dest);
            }
        }
        private static PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO obj, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                if (fieldNumber != 1)
                {
                    if (obj == null)
                    {
                        PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO();
                        ProtoReader.NoteObject(newobj, source);
                        obj = newobj;
                    }
                    source.SkipField();
                    continue;
                }
                if (obj == null)
                {
                    PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO();
                    ProtoReader.NoteObject(newobj, source);
                    obj = newobj;
                }
                // A repeated field 1 overwrites the token. A null read keeps the previous value.
                string readStr = source.ReadString();
                if (readStr != null)
                {
                    obj.CytavikAccessToken = readStr;
                }

                continue;
            }

            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO();
                ProtoReader.NoteObject(newobj, source);
                obj = newobj;
            }
            return obj;
        }
        /// <summary>
        /// ClanId and PerkItemId are written as fields 1 and 2, and each is omitted when null.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO obj, ProtoWriter dest)
        {
            Type type = obj.GetType();
            if (type != typeof(PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO), type);
            }

            string value_prop1 = obj.ClanId;
            if (value_prop1 != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(value_prop1, dest);
            }

            string value_prop2 = obj.PerkItemId;
            if (value_prop2 != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(value_prop2, dest);
            }
        }
        private static PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO obj, ProtoReader source)
        {
            int fieldNumber;
            // Field 1 is handled in the outer branch, field 2 in the inner one, and everything
            // else is skipped.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                if (fieldNumber != 1)
                {
                    if (fieldNumber != 2)
                    {
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO();
                            ProtoReader.NoteObject(newobj, source);
                            obj = newobj;
                        }
                        source.SkipField();
                        continue;
                    }
                    if (obj == null)
                    {
                        PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO();
                        ProtoReader.NoteObject(newobj, source);
                        obj = newobj;
                    }
                    // Field 2 fills PerkItemId.
                    string readStr = source.ReadString();
                    if (readStr != null)
                    {
                        obj.PerkItemId = readStr;
                    }

                    continue;
                }
                if (obj == null)
                {
                    PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO();
                    ProtoReader.NoteObject(newobj, source);
                    obj = newobj;
                }
                // Field 1 fills ClanId.
                string readStr_string = source.ReadString();
                if (readStr_string != null)
                {
                    obj.ClanId = readStr_string;
                }

                continue;
            }

            // An empty message still returns an instance, with both IDs null.
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO newobj = new PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO();
                ProtoReader.NoteObject(newobj, source);
                obj = newobj;
            }
            return obj;
        }
        /// <summary>
        /// MemberId and the new role are written as fields 1 and 2; a null member ID or a Member
        /// role produces no field.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO obj, ProtoWriter dest)
        {
            // Subclasses are rejected here, as in the other Write methods.
            Type type = obj.GetType();
            if (type != typeof(PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO), type);
            }

            string value_prop1 = obj.MemberId;
            if (value_prop1 != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(value_prop1, dest);
            }

            PELVAVIO.Shared.vLatest.Generic.ClanTitle value_prop2 = obj.NewMemberRole;
            // Member is the default and is never written, so it is indistinguishable from an
            // absent field on read; the Member branch below is therefore never reached from this
            // call.
            if (value_prop2 != PELVAVIO.Shared.vLatest.Generic.ClanTitle.Member)
            {
                // The field header is written before the role is mapped to a number. If the
                // mapping throws, the header has already been emitted to dest.
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                PELVAVIO.Shared.vLatest.Generic.ClanTitle local1 = value_prop2;
                if (local1 == PELVAVIO.Shared.vLatest.Generic.ClanTitle.Member)
                {
                    ProtoWriter.WriteInt32(0, dest);
                }
                else if (local1 == PELVAVIO.Shared.vLatest.Generic.ClanTitle.Officer)
                {
                    // The number on the wire comes from this table, not from the enum's underlying
                    // value: Officer is 1, CoLeader is 2 and Leader is 3. Reordering or
                    // renumbering the enum members leaves the output the same, as long as their
                    // names are unchanged.
                    ProtoWriter.WriteInt32(1, dest);
                }
                else if (local1 == PELVAVIO.Shared.vLatest.Generic.ClanTitle.CoLeader)
                {
                    ProtoWriter.WriteInt32(2, dest);
                }
                else if (local1 == PELVAVIO.Shared.vLatest.Generic.ClanTitle.Leader)
                {
                    ProtoWriter.WriteInt32(3, dest);
                }
                else
                {
                    // A value that matches none of the named members, such as one cast from an
                    // arbitrary integer, throws here instead of producing a number that readers
                    // would not recognise.
                    ProtoWriter.ThrowEnumException(dest, local1);
                }
            }
        }
    }
}
