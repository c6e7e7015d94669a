/*
 * Converts two server-request result objects, one for scout-target hotspot spawning and one for
 * scout-target spawning, to and from the protobuf wire format through protobuf-net's ProtoWriter
 * and ProtoReader. Each object has a Write/Read pair that must agree on field numbers and wire
 * types. Both pairs pass nested hotspots, targets and change sets to other Write and Read
 * overloads of this partial class, chosen by parameter type. Each Write omits null references,
 * zero numbers and zero enums. Each Read merges the stream into an object it is given, or into one
 * it creates, and never returns null.
 */
namespace PELVAVIO.Shared.Models {
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Writes each set member of a hotspot-spawn result as a protobuf field, numbered 1 to 7,
        /// in ascending order. Members that are null, zero or the zero enum value are left out
        /// entirely, so the reader sees them as absent and keeps its own default.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject obj, ProtoBuf.ProtoWriter dest) {
            // The field layout below belongs to this exact type. An instance of any derived type
            // is rejected with an exception rather than written with its extra members silently
            // dropped.
            if ((((object) (((object) obj).GetType())) != ((object) (typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject))))) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject), ((object) (obj)).GetType());
            }
            {
                // Field 1 is a repeated message. Each hotspot gets its own header and
                // length-delimited body, so an empty list and a null list both produce no bytes at
                // all.
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject> val = obj.NewScoutTargetHotspot;
                if ((val != null)) {
                    // The using block disposes the list enumerator even if a nested Write throws
                    // partway through the list.
                    using (System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>.Enumerator enumerator = val.GetEnumerator()) {
                        while (enumerator.MoveNext()) {
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject item = enumerator.Current;
                                // WireType.String means length-delimited. The nested hotspot is
                                // framed by a length prefix, so a reader can find where it ends.
                                ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (1)), ProtoBuf.WireType.String, dest);
                                {
                                    // StartSubItem opens the length-prefixed frame for this
                                    // hotspot. The matching EndSubItem must run after the body is
                                    // written, because the token ties the two calls to the same
                                    // frame.
                                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(((object) (item)), dest);
                                    // Overload resolution on the item's static type selects the
                                    // hotspot writer defined elsewhere in this partial class. It
                                    // does not select this method.
                                    Write(item, dest);
                                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                                }
                            }
                        }
                    }
                }
            }
            {
                // The id is a varint under field 2. A value of 0 is not written, so it cannot be
                // told apart from an id that was never set. A negative id is written in full and
                // still round-trips.
                int val0 = obj.AssociatedScoutTargetId;
                if ((val0 != 0)) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (2)), ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val0, dest);
                }
            }
            {
                // Fields 3, 4 and 5 are optional nested change sets. Each one is written as its
                // own length-delimited sub-message, and only when the reference is not null.
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val1 = obj.InventoryChanges;
                if ((val1 != null)) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (3)), ProtoBuf.WireType.String, dest);
                    {
                        ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoWriter.StartSubItem(((object) (val1)), dest);
                        Write(val1, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(token0, dest);
                    }
                }
            }
            {
                // Same pattern as the inventory changes, under field 4.
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val2 = obj.QuestChanges;
                if ((val2 != null)) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (4)), ProtoBuf.WireType.String, dest);
                    {
                        ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoWriter.StartSubItem(((object) (val2)), dest);
                        Write(val2, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
                    }
                }
            }
            {
                // Same pattern again, under field 5.
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val3 = obj.SocialChanges;
                if ((val3 != null)) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (5)), ProtoBuf.WireType.String, dest);
                    {
                        ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(((object) (val3)), dest);
                        Write(val3, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
                    }
                }
            }
            {
                // The error enum goes out as a varint under field 6. The zero value is skipped
                // here, so a result with no error writes nothing for this field.
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError val4 = obj.Error;
                if ((val4 != ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) (0)))) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (6)), ProtoBuf.WireType.Variant, dest);
                    {
                        // Only the named values 0 to 3 are mapped to integers. For example, an
                        // Error of 2 writes the varint 2.
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError frst = val4;
                        if ((frst == ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) (0)))) {
                            ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        } else {
                            if ((frst == ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) (1)))) {
                                ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                            } else {
                                if ((frst == ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) (2)))) {
                                    ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                                } else {
                                    if ((frst == ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) (3)))) {
                                        ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                                    } else {
                                        // Any other numeric value cast into the enum throws, and
                                        // nothing is written as its value.
                                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, frst);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            {
                // Field 7 holds the error text. A null string is left out, while an empty string
                // is still written as a zero-length field.
                string val5 = obj.ErrorText;
                if ((val5 != null)) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (7)), ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(val5, dest);
                }
            }
        }
        /// <summary>
        /// Reads fields until the current message or sub-message ends and merges them into obj. If
        /// obj is null, a new instance is created on the first field, or at the end if there are no
        /// fields, so callers always receive an object.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject obj, ProtoBuf.ProtoReader source) {
            // Holds the decoded error value from field 6. It lives outside the loop, so if field 6
            // appears more than once, the last occurrence sets Error.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError valResult = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError);
            int num;
            // ReadFieldHeader returns 0 at the end of the enclosing message. This loop therefore
            // also stops at the edge of a sub-item frame opened by a caller.
            for (; ((num = source.ReadFieldHeader()) > 0); ) {
                switch (num) {
                    case 1: {
                        // The instance is created lazily at the first field. This way, a caller
                        // that passes an existing object has the stream merged into it instead of
                        // replacing it.
                        if ((obj == null)) {
                            object newObj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject();
                            // NoteObject registers the new instance with the reader for
                            // protobuf-net's object tracking, before any of its fields are filled
                            // in.
                            ProtoBuf.ProtoReader.NoteObject(newObj, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject) (newObj));
                        }
                        // An existing list is appended to, not replaced. For example, an object
                        // that already holds 2 hotspots, read against a stream with 3 hotspot
                        // entries, ends up with 5.
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject> oldVal = obj.NewScoutTargetHotspot;
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject> origList = oldVal;
                        if ((oldVal == null)) {
                            oldVal = (new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>());
                        }
                        // The field number is kept so that the loop below keeps reading
                        // consecutive entries of the same repeated field.
                        int num0 = source.FieldNumber;
                        // Each entry is its own length-delimited sub-message. TryReadFieldHeader
                        // consumes the next header only if it has the same number. Otherwise it
                        // leaves that header for the outer loop.
                        do {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // Passing null makes the hotspot reader build a fresh element for each
                            // entry instead of merging into an existing one.
                            oldVal.Add(((PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject) (Read(((PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject) (null)), source))));
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } while (source.TryReadFieldHeader(num0));
                        // The property is assigned only when a new list was created because it was
                        // null. A list that was already present was filled in place and needs no
                        // setter call.
                        origList = ((object.ReferenceEquals(origList, oldVal) ? null : oldVal));
                        if ((origList != null)) {
                            obj.NewScoutTargetHotspot = origList;
                        }
                        break;
                    }
                    case 2: {
                        if ((obj == null)) {
                            object newObj0 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj0, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject) (newObj0));
                        }
                        // ReadInt32 decodes the varint written for field 2. The value is stored
                        // directly, including 0 if a sender wrote it.
                        int num1 = source.ReadInt32();
                        obj.AssociatedScoutTargetId = num1;
                        break;
                    }
                    case 3: {
                        if ((obj == null)) {
                            object newObj1 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj1, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject) (newObj1));
                        }
                        // The existing nested object, which may be null, is handed to its reader.
                        // If the same field appears again, its fields merge into what is already
                        // there.
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject oldVal0 = obj.InventoryChanges;
                        ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoReader.StartSubItem(source);
                        // This call must sit between StartSubItem and EndSubItem. The frame limits
                        // the nested reader to this field's bytes, and EndSubItem checks that the
                        // frame was fully consumed.
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject newVal = Read(oldVal0, source);
                        ProtoBuf.ProtoReader.EndSubItem(token0, source);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val0 = newVal;
                        // Only a non-null result is assigned, so an existing change set is never
                        // cleared by this field.
                        if ((val0 != null)) {
                            obj.InventoryChanges = newVal;
                        }
                        break;
                    }
                    case 4: {
                        if ((obj == null)) {
                            object newObj2 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj2, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject) (newObj2));
                        }
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject oldVal1 = obj.QuestChanges;
                        ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(source);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject newVal0 = Read(oldVal1, source);
                        ProtoBuf.ProtoReader.EndSubItem(token1, source);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val1 = newVal0;
                        if ((val1 != null)) {
                            obj.QuestChanges = newVal0;
                        }
                        break;
                    }
                    case 5: {
                        if ((obj == null)) {
                            object newObj3 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj3, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject) (newObj3));
                        }
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject oldVal2 = obj.SocialChanges;
                        ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject newVal1 = Read(oldVal2, source);
                        ProtoBuf.ProtoReader.EndSubItem(token2, source);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val2 = newVal1;
                        if ((val2 != null)) {
                            obj.SocialChanges = newVal1;
                        }
                        break;
                    }
                    case 6: {
                        if ((obj == null)) {
                            object newObj4 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj4, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject) (newObj4));
                        }
                        // The error arrives as a plain integer and is checked against the named
                        // values before it is cast.
                        int num2 = source.ReadInt32();
                        // The set 0 to 3 matches the writer. For example, an incoming 3 becomes
                        // Error value 3, while an incoming 9 throws.
                        switch (num2) {
                            case 0: {
                                valResult = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) (0));
                                break;
                            }
                            case 1: {
                                valResult = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) (1));
                                break;
                            }
                            case 2: {
                                valResult = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) (2));
                                break;
                            }
                            case 3: {
                                valResult = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) (3));
                                break;
                            }
                            default: {
                                // An unknown enum number aborts the read with an exception instead
                                // of storing an unnamed value.
                                source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError), num2);
                                break;
                            }
                        }
                        // Error is assigned only when field 6 is present. Otherwise it keeps the
                        // value the object already had.
                        obj.Error = valResult;
                        break;
                    }
                    case 7: {
                        if ((obj == null)) {
                            object newObj5 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj5, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject) (newObj5));
                        }
                        // Field 7 replaces any existing ErrorText. A later occurrence of the field
                        // overwrites an earlier one.
                        string newVal2 = source.ReadString();
                        if ((newVal2 != null)) {
                            obj.ErrorText = newVal2;
                        }
                        break;
                    }
                    default: {
                        if ((obj == null)) {
                            object newObj6 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj6, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject) (newObj6));
                        }
                        // Unrecognised field numbers are skipped by wire type, so newer senders
                        // can add fields without breaking this reader. The object is still created
                        // first, so even a stream of only unknown fields yields an instance.
                        source.SkipField();
                        break;
                    }
                }
            }
            // An empty message has no fields, so nothing above created the object. This step
            // guarantees a non-null result anyway.
            if ((obj == null)) {
                object newObj7 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject(newObj7, source);
                obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject) (newObj7));
            }
            return ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject) (obj));
        }
        /// <summary>
        /// Writes a scout-target spawn result. Fields 1 to 7 are written in ascending order, then
        /// the campaign names under field 10. As in the hotspot writer, null, zero and zero-enum
        /// members are omitted.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject obj, ProtoBuf.ProtoWriter dest) {
            // Exact-type check: instances of derived types are rejected rather than written with
            // this type's layout.
            if ((((object) (((object) obj).GetType())) != ((object) (typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject))))) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject), ((object) (obj)).GetType());
            }
            {
                // Field 1 carries the newly spawned targets. Each target is a separate
                // length-delimited message with its own header.
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> val = obj.NewScoutTargets;
                if ((val != null)) {
                    {
                        // The explicit try/finally disposes the enumerator even if writing a
                        // target throws. It has the same effect as a using block.
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>.Enumerator enumerator = val.GetEnumerator();
                        try {
                            for (; enumerator.MoveNext(); ) {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject item = enumerator.Current;
                                // Each element repeats the field 1 header, so three targets
                                // produce three separate field 1 entries on the wire.
                                ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (1)), ProtoBuf.WireType.String, dest);
                                {
                                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(((object) (item)), dest);
                                    Write(item, dest);
                                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                                }
                            }
                        }
                        finally {
                            enumerator.Dispose();
                        }
                    }
                }
            }
            {
                // The error enum is written under field 2 and omitted when it is 0.
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError val0 = obj.Error;
                if ((val0 != ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (0)))) {
                    // Varint wire type, matching the ReadInt32 in the reader.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (2)), ProtoBuf.WireType.Variant, dest);
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError frst = val0;
                        if ((frst == ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (0)))) {
                            ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        } else {
                            if ((frst == ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (1)))) {
                                ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                            } else {
                                if ((frst == ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (2)))) {
                                    ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                                } else {
                                    if ((frst == ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (3)))) {
                                        ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                                    } else {
                                        if ((frst == ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (4)))) {
                                            ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                                        } else {
                                            if ((frst == ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (5)))) {
                                                ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                                            } else {
                                                if ((frst == ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (6)))) {
                                                    ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                                                } else {
                                                    // Only the named values 0 to 6 are accepted. An
                                                    // out-of-range cast value such as 7 throws here
                                                    // instead of reaching the stream.
                                                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, frst);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            {
                // Error text under field 3. A null string is omitted, but an empty string is
                // written with a zero length.
                string val1 = obj.ErrorText;
                if ((val1 != null)) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (3)), ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(val1, dest);
                }
            }
            {
                // Field 4 lists the targets to remove. They are encoded exactly like the new
                // targets in field 1, so only the field number tells the two lists apart.
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> val2 = obj.RemoveScoutTargets;
                if ((val2 != null)) {
                    {
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>.Enumerator enumerator0 = val2.GetEnumerator();
                        try {
                            for (; enumerator0.MoveNext(); ) {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject item0 = enumerator0.Current;
                                ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (4)), ProtoBuf.WireType.String, dest);
                                {
                                    ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoWriter.StartSubItem(((object) (item0)), dest);
                                    Write(item0, dest);
                                    ProtoBuf.ProtoWriter.EndSubItem(token0, dest);
                                }
                            }
                        }
                        finally {
                            enumerator0.Dispose();
                        }
                    }
                }
            }
            {
                // Fields 5, 6 and 7 are the optional change sets. Each is written as a framed
                // sub-message only when present.
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val3 = obj.InventoryChanges;
                if ((val3 != null)) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (5)), ProtoBuf.WireType.String, dest);
                    {
                        ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoWriter.StartSubItem(((object) (val3)), dest);
                        Write(val3, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
                    }
                }
            }
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val4 = obj.QuestChanges;
                if ((val4 != null)) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (6)), ProtoBuf.WireType.String, dest);
                    {
                        ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(((object) (val4)), dest);
                        Write(val4, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
                    }
                }
            }
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val5 = obj.SocialChanges;
                if ((val5 != null)) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (7)), ProtoBuf.WireType.String, dest);
                    {
                        ProtoBuf.SubItemToken token3 = ProtoBuf.ProtoWriter.StartSubItem(((object) (val5)), dest);
                        Write(val5, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
                    }
                }
            }
            {
                // Field 10 carries the campaign names. Each string is written under its own
                // header, so an empty list writes nothing.
                System.Collections.Generic.List<string> val6 = obj.CompletedCampaignsToRemove;
                if ((val6 != null)) {
                    using (System.Collections.Generic.List<string>.Enumerator enumerator1 = val6.GetEnumerator()) {
                        while (enumerator1.MoveNext()) {
                            {
                                string item1 = enumerator1.Current;
                                // Strings are length-delimited. The reader collects consecutive
                                // field 10 entries back into one list.
                                ProtoBuf.ProtoWriter.WriteFieldHeader(((int) (10)), ProtoBuf.WireType.String, dest);
                                ProtoBuf.ProtoWriter.WriteString(item1, dest);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Merges a scout-target spawn result from the stream into obj, creating an instance if obj
        /// is null. Any unknown field number, including 8 and 9 which no case here handles, is
        /// skipped. The method never returns null.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject obj, ProtoBuf.ProtoReader source) {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError valResult = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError);
            int num;
            // The loop ends when the enclosing message or sub-item frame has no more fields.
            for (; ((num = source.ReadFieldHeader()) > 0); ) {
                switch (num) {
                    case 1: {
                        if ((obj == null)) {
                            object newObj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject) (newObj));
                        }
                        // Incoming targets are appended to any list already present. A fresh list
                        // is assigned only if the property was null.
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> oldVal = obj.NewScoutTargets;
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> origList = oldVal;
                        if ((oldVal == null)) {
                            oldVal = (new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>());
                        }
                        int num0 = source.FieldNumber;
                        do {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                            oldVal.Add(((PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject) (Read(((PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject) (null)), source))));
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } while (source.TryReadFieldHeader(num0));
                        origList = ((object.ReferenceEquals(origList, oldVal) ? null : oldVal));
                        if ((origList != null)) {
                            obj.NewScoutTargets = origList;
                        }
                        break;
                    }
                    case 2: {
                        if ((obj == null)) {
                            object newObj0 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj0, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject) (newObj0));
                        }
                        int num1 = source.ReadInt32();
                        // Same closed set as the writer: numbers outside 0 to 6 throw instead of
                        // producing an unnamed SpawnScoutTargetsError value.
                        switch (num1) {
                            case 0: {
                                valResult = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (0));
                                break;
                            }
                            case 1: {
                                valResult = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (1));
                                break;
                            }
                            case 2: {
                                valResult = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (2));
                                break;
                            }
                            case 3: {
                                valResult = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (3));
                                break;
                            }
                            case 4: {
                                valResult = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (4));
                                break;
                            }
                            case 5: {
                                valResult = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (5));
                                break;
                            }
                            case 6: {
                                valResult = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) (6));
                                break;
                            }
                            default: {
                                source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError), num1);
                                break;
                            }
                        }
                        obj.Error = valResult;
                        break;
                    }
                    case 3: {
                        if ((obj == null)) {
                            object newObj1 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj1, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject) (newObj1));
                        }
                        // A later field 3 overwrites an earlier one, and a null read leaves the
                        // existing text in place.
                        string newVal = source.ReadString();
                        if ((newVal != null)) {
                            obj.ErrorText = newVal;
                        }
                        break;
                    }
                    case 4: {
                        if ((obj == null)) {
                            object newObj2 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj2, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject) (newObj2));
                        }
                        // The removal list uses the same append-or-create merge as field 1, but it
                        // is stored in its own property.
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> oldVal0 = obj.RemoveScoutTargets;
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> origList0 = oldVal0;
                        if ((oldVal0 == null)) {
                            oldVal0 = (new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>());
                        }
                        int num2 = source.FieldNumber;
                        do {
                            ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoReader.StartSubItem(source);
                            oldVal0.Add(((PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject) (Read(((PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject) (null)), source))));
                            ProtoBuf.ProtoReader.EndSubItem(token0, source);
                        } while (source.TryReadFieldHeader(num2));
                        origList0 = ((object.ReferenceEquals(origList0, oldVal0) ? null : oldVal0));
                        if ((origList0 != null)) {
                            obj.RemoveScoutTargets = origList0;
                        }
                        break;
                    }
                    case 5: {
                        if ((obj == null)) {
                            object newObj3 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj3, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject) (newObj3));
                        }
                        // Each change-set field merges into the existing nested object through its
                        // reader, and the result is assigned back only when it is not null.
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject oldVal1 = obj.InventoryChanges;
                        ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(source);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject newVal0 = Read(oldVal1, source);
                        ProtoBuf.ProtoReader.EndSubItem(token1, source);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val0 = newVal0;
                        if ((val0 != null)) {
                            obj.InventoryChanges = newVal0;
                        }
                        break;
                    }
                    case 6: {
                        if ((obj == null)) {
                            object newObj4 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj4, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject) (newObj4));
                        }
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject oldVal2 = obj.QuestChanges;
                        ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject newVal1 = Read(oldVal2, source);
                        ProtoBuf.ProtoReader.EndSubItem(token2, source);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val1 = newVal1;
                        if ((val1 != null)) {
                            obj.QuestChanges = newVal1;
                        }
                        break;
                    }
                    case 7: {
                        if ((obj == null)) {
                            object newObj5 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj5, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject) (newObj5));
                        }
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject oldVal3 = obj.SocialChanges;
                        ProtoBuf.SubItemToken token3 = ProtoBuf.ProtoReader.StartSubItem(source);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject newVal2 = Read(oldVal3, source);
                        ProtoBuf.ProtoReader.EndSubItem(token3, source);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val2 = newVal2;
                        if ((val2 != null)) {
                            obj.SocialChanges = newVal2;
                        }
                        break;
                    }
                    case 10: {
                        if ((obj == null)) {
                            object newObj6 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj6, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject) (newObj6));
                        }
                        // Campaign names follow the same merge rule as the other lists. If the
                        // property is null, a new list is built and assigned, and otherwise names
                        // are appended.
                        System.Collections.Generic.List<string> origList1 = obj.CompletedCampaignsToRemove;
                        System.Collections.Generic.List<string> tmp1 = origList1;
                        if ((origList1 == null)) {
                            origList1 = (new System.Collections.Generic.List<string>());
                        }
                        int num3 = source.FieldNumber;
                        // Each ReadString consumes one length-delimited entry. The loop goes on
                        // while the next header is also field 10.
                        do {
                            origList1.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(num3));
                        // The setter is called only when this read created the list, since an
                        // existing list was already changed in place.
                        tmp1 = ((object.ReferenceEquals(tmp1, origList1) ? null : origList1));
                        if ((tmp1 != null)) {
                            obj.CompletedCampaignsToRemove = tmp1;
                        }
                        break;
                    }
                    default: {
                        if ((obj == null)) {
                            object newObj7 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject(newObj7, source);
                            obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject) (newObj7));
                        }
                        // Skipping by wire type lets fields this reader does not know about, such
                        // as 8 or 9, pass without error.
                        source.SkipField();
                        break;
                    }
                }
            }
            // A zero-length message still produces an object here, so callers can rely on a
            // non-null result.
            if ((obj == null)) {
                object newObj8 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject(newObj8, source);
                obj = ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject) (newObj8));
            }
            return ((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject) (obj));
        }
    }
}
