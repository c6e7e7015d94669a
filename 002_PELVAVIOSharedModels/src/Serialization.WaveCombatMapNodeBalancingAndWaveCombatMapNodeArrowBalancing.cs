/*
 * Converts wave combat map nodes and their arrows to and from protocol buffer messages, as partial
 * methods of the Serialization type model. A node's Write emits its scalar fields, then nests its
 * Position vector, its from and to arrows and its follow-up nodes as length-delimited
 * sub-messages, recursing into the arrow Write and into itself. Each Read takes fields in whatever
 * order they arrive and hands nested messages to the matching Read overload in the same way. Both
 * readers create their object only when the first field arrives, or at the end of an empty
 * message, and register it with the reader through NoteObject.
 */
namespace PELVAVIO.Shared.Models
{
    using ProtoBuf;
    using ProtoBuf.Meta;
    using System.Collections.Generic;
    using PELVAVIO.Shared.vLatest.BalancingData;
    using PELVAVIO.Shared.vLatest.Generic;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Writes a node as fields 1 to 12, skipping 7, and leaves out default values: null
        /// references, Undefined, false, empty lists and zero.
        /// </summary>
        private static void Write(WaveCombatMapNodeBalancing obj, ProtoWriter dest)
        {
            // Only the exact type is accepted. An instance of a derived class makes
            // ThrowUnexpectedSubtype throw, because only this type's fields are written.
            if (obj.GetType() != typeof(WaveCombatMapNodeBalancing))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(WaveCombatMapNodeBalancing), obj.GetType());
            }
            string nameId = obj.NameId;
            // A null NameId writes no field 1. An empty string is still written, as a header with
            // a length of zero.
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            WaveType type = obj.Type;
            // Undefined is conveyed by leaving field 2 out. On read, an absent field 2 leaves Type at
            // whatever the object already holds.
            if (type != WaveType.Undefined)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                // Maps each member to its wire number, from Combat as 1 up to FinalBoss as 11; for
                // example, Boss is written as the varint 3. A value outside the listed members
                // reaches default, and ThrowEnumException aborts the write.
                switch (type)
                {
                    case WaveType.Undefined:
                        ProtoWriter.WriteInt32(0, dest);
                        break;

                    case WaveType.Combat:
                        ProtoWriter.WriteInt32(1, dest);
                        break;

                    case WaveType.Special:
                        ProtoWriter.WriteInt32(2, dest);
                        break;

                    case WaveType.Boss:
                        ProtoWriter.WriteInt32(3, dest);
                        break;

                    case WaveType.Social:
                        ProtoWriter.WriteInt32(4, dest);
                        break;

                    case WaveType.Healing:
                        ProtoWriter.WriteInt32(5, dest);
                        break;

                    case WaveType.TreasureSmall:
                        ProtoWriter.WriteInt32(6, dest);
                        break;

                    case WaveType.TreasureBig:
                        ProtoWriter.WriteInt32(7, dest);
                        break;

                    case WaveType.PORTAL:
                        ProtoWriter.WriteInt32(8, dest);
                        break;

                    case WaveType.TIMEGATE:
                        ProtoWriter.WriteInt32(9, dest);
                        break;

                    case WaveType.EGGSTREME:
                        ProtoWriter.WriteInt32(10, dest);
                        break;

                    case WaveType.FinalBoss:
                        ProtoWriter.WriteInt32(11, dest);
                        break;

                    default:
                        ProtoWriter.ThrowEnumException(dest, type);
                        break;
                }
            }
            SerializedVector3 position = obj.Position;
            // Position is nested as a length-delimited sub-message. StartSubItem opens it, the
            // vector Write fills it and EndSubItem closes it with its length, so these three calls
            // must stay paired and in this order.
            if (position != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(position, dest);
                Write(position, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            bool isActive = obj.IsActive;
            // Only true is written. False is conveyed by leaving field 4 out.
            if (isActive)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(isActive, dest);
            }
            List<WaveCombatMapNodeArrowBalancing> fromArrows = obj.FromArrows;
            // Each arrow gets its own field 5 header and sub-message, so the list is written
            // unpacked. A null list and an empty list both write nothing, and a reader cannot tell
            // them apart.
            if (fromArrows != null)
            {
                using (List<WaveCombatMapNodeArrowBalancing>.Enumerator enumerator = fromArrows.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        WaveCombatMapNodeArrowBalancing current = enumerator.Current;
                        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                        SubItemToken token2 = ProtoWriter.StartSubItem(current, dest);
                        Write(current, dest);
                        ProtoWriter.EndSubItem(token2, dest);
                    }
                }
            }
            List<WaveCombatMapNodeArrowBalancing> toArrows = obj.ToArrows;
            // Uses the same scheme as FromArrows under field 6. The reader keeps the two lists
            // apart only by field number.
            if (toArrows != null)
            {
                using (List<WaveCombatMapNodeArrowBalancing>.Enumerator enumerator = toArrows.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        WaveCombatMapNodeArrowBalancing current = enumerator.Current;
                        ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                        SubItemToken token3 = ProtoWriter.StartSubItem(current, dest);
                        Write(current, dest);
                        ProtoWriter.EndSubItem(token3, dest);
                    }
                }
            }
            // Each filter is a separate field 8 string entry. Field 7 is never written by this
            // method.
            List<string> combatFilters = obj.CombatFilters;
            if (combatFilters != null)
            {
                using (List<string>.Enumerator enumerator2 = combatFilters.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        string current = enumerator2.Current;
                        ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                        ProtoWriter.WriteString(current, dest);
                    }
                }
            }
            List<WaveCombatMapNodeBalancing> followUpNodes = obj.FollowUpNodes;
            // Follow-up nodes are full nodes nested under field 9. This Write therefore recurses
            // once per level of follow-ups, and each level sits in its own sub-message.
            if (followUpNodes != null)
            {
                using (List<WaveCombatMapNodeBalancing>.Enumerator enumerator3 = followUpNodes.GetEnumerator())
                {
                    while (enumerator3.MoveNext())
                    {
                        WaveCombatMapNodeBalancing current = enumerator3.Current;
                        ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
                        SubItemToken token4 = ProtoWriter.StartSubItem(current, dest);
                        Write(current, dest);
                        ProtoWriter.EndSubItem(token4, dest);
                    }
                }
            }
            // The entrance and exit flags follow the same true-only rule under fields 10 and 11.
            bool isEntranceNode = obj.IsEntranceNode;
            if (isEntranceNode)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(isEntranceNode, dest);
            }
            bool isExitNode = obj.IsExitNode;
            if (isExitNode)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(isExitNode, dest);
            }
            int uID = obj.UID;
            // Zero is left out. A negative UID is still written through WriteInt32, which protobuf
            // encodes as a ten-byte varint.
            if (uID != 0)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
                ProtoWriter.WriteInt32(uID, dest);
            }
        }

        /// <summary>
        /// Fills obj from the fields of the current message, or builds a new node if obj is null,
        /// and returns it. Fields that are absent keep whatever obj already holds, so passing an
        /// existing node merges the message into it.
        /// </summary>
        private static WaveCombatMapNodeBalancing Read(WaveCombatMapNodeBalancing obj, ProtoReader source)
        {
            // Holds the last decoded wave type. It starts at the enum's zero value and is copied
            // into obj only when field 2 is present.
            WaveType type = new WaveType();
            int num;
            // ReadFieldHeader returns zero at the end of the message or sub-message, which ends
            // the loop. Fields may arrive in any order and may repeat.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                    {
                        // The node is created lazily on the first field and registered through
                        // NoteObject before any of its fields are set. Every case, including
                        // default, repeats this step so that obj exists before it is touched.
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        string stringValue = source.ReadString();
                        // A null from ReadString leaves the existing NameId in place.
                        if (stringValue != null)
                        {
                            obj.NameId = stringValue;
                        }
                        break;
                    }
                    case 2:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // Reverses the Write mapping, from 0 as Undefined and 1 as Combat up to 11
                        // as FinalBoss; for example, a varint 8 becomes PORTAL. An explicit 0,
                        // which Write never emits, still sets Undefined. Any other number makes
                        // ThrowEnumException throw, so an unknown value fails the read instead of
                        // being skipped.
                        int num2 = source.ReadInt32();
                        if (num2 == 0)
                        {
                            type = WaveType.Undefined;
                        }
                        else if (num2 == 1)
                        {
                            type = WaveType.Combat;
                        }
                        else if (num2 == 2)
                        {
                            type = WaveType.Special;
                        }
                        else if (num2 == 3)
                        {
                            type = WaveType.Boss;
                        }
                        else if (num2 == 4)
                        {
                            type = WaveType.Social;
                        }
                        else if (num2 == 5)
                        {
                            type = WaveType.Healing;
                        }
                        else if (num2 == 6)
                        {
                            type = WaveType.TreasureSmall;
                        }
                        else if (num2 == 7)
                        {
                            type = WaveType.TreasureBig;
                        }
                        else if (num2 == 8)
                        {
                            type = WaveType.PORTAL;
                        }
                        else if (num2 == 9)
                        {
                            type = WaveType.TIMEGATE;
                        }
                        else if (num2 == 10)
                        {
                            type = WaveType.EGGSTREME;
                        }
                        else if (num2 == 11)
                        {
                            type = WaveType.FinalBoss;
                        }
                        else
                        {
                            source.ThrowEnumException(typeof(WaveType), num2);
                        }
                        // If several field 2 entries appear, each one overwrites Type and the last
                        // one wins.
                        WaveType waveType = type;
                        WaveType waveType2 = waveType;
                        obj.Type = waveType2;
                        break;
                    }
                    case 3:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // The current Position is handed to the vector Read, and a non-null result
                        // replaces it. A null result leaves Position unchanged.
                        SerializedVector3 value = obj.Position;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        SerializedVector3 result = Read(value, source);
                        ProtoReader.EndSubItem(token, source);
                        SerializedVector3 serializedVector = result;
                        if (serializedVector != null)
                        {
                            obj.Position = serializedVector;
                        }
                        break;
                    }
                    case 4:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        bool isActive = source.ReadBoolean();
                        obj.IsActive = isActive;
                        break;
                    }
                    case 5:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // If FromArrows already exists, new arrows are appended to it in place.
                        // Otherwise a fresh list is filled and then assigned, and the comparison
                        // after the loop decides which case applies.
                        List<WaveCombatMapNodeArrowBalancing> fromArrows = obj.FromArrows;
                        List<WaveCombatMapNodeArrowBalancing> list = fromArrows;
                        if (fromArrows == null)
                        {
                            fromArrows = new List<WaveCombatMapNodeArrowBalancing>();
                        }
                        int fieldNumber = source.FieldNumber;
                        // Reads one arrow per sub-message and continues while the next header has
                        // the same field number, so a run of consecutive field 5 entries is
                        // consumed in one pass. If a field 5 entry appears again after another
                        // field, this case runs again and appends to the list now stored on obj.
                        do
                        {
                            List<WaveCombatMapNodeArrowBalancing> list2 = fromArrows;
                            SubItemToken token2 = ProtoReader.StartSubItem(source);
                            // Each arrow is read into a fresh object, never into an existing list
                            // element.
                            WaveCombatMapNodeArrowBalancing value2 = Read(default(WaveCombatMapNodeArrowBalancing), source);
                            ProtoReader.EndSubItem(token2, source);
                            list2.Add(value2);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // list becomes null exactly when the original list was reused, so the
                        // setter runs only when a new list was created. For example, if FromArrows
                        // was null and two field 5 entries arrive, a new list of two arrows is
                        // assigned.
                        list = ((list == fromArrows) ? null : fromArrows);
                        if (list != null)
                        {
                            obj.FromArrows = list;
                        }
                        break;
                    }
                    case 6:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        List<WaveCombatMapNodeArrowBalancing> toArrows = obj.ToArrows;
                        // Here the local named fromArrows holds the original ToArrows reference,
                        // and the append-or-assign logic of field 5 is repeated for field 6.
                        List<WaveCombatMapNodeArrowBalancing> fromArrows = toArrows;
                        if (toArrows == null)
                        {
                            toArrows = new List<WaveCombatMapNodeArrowBalancing>();
                        }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            List<WaveCombatMapNodeArrowBalancing> list3 = toArrows;
                            SubItemToken token3 = ProtoReader.StartSubItem(source);
                            WaveCombatMapNodeArrowBalancing value3 = Read(default(WaveCombatMapNodeArrowBalancing), source);
                            ProtoReader.EndSubItem(token3, source);
                            list3.Add(value3);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        fromArrows = ((fromArrows == toArrows) ? null : toArrows);
                        if (fromArrows != null)
                        {
                            obj.ToArrows = fromArrows;
                        }
                        break;
                    }
                    case 8:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // Filter strings use the same append-or-assign pattern, with one
                        // ReadString call per consecutive field 8 entry.
                        List<string> combatFilters = obj.CombatFilters;
                        List<string> list4 = combatFilters;
                        if (combatFilters == null)
                        {
                            combatFilters = new List<string>();
                        }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            combatFilters.Add(source.ReadString());
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        list4 = ((list4 == combatFilters) ? null : combatFilters);
                        if (list4 != null)
                        {
                            obj.CombatFilters = list4;
                        }
                        break;
                    }
                    case 9:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // Follow-up nodes are appended the same way as arrows, and this Read is
                        // called recursively for each one.
                        List<WaveCombatMapNodeBalancing> followUpNodes = obj.FollowUpNodes;
                        List<WaveCombatMapNodeBalancing> list5 = followUpNodes;
                        if (followUpNodes == null)
                        {
                            followUpNodes = new List<WaveCombatMapNodeBalancing>();
                        }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            List<WaveCombatMapNodeBalancing> list6 = followUpNodes;
                            SubItemToken token4 = ProtoReader.StartSubItem(source);
                            // Each nested node starts from a null target, so it is created fresh
                            // and registered on its first field, or at its end if it is empty.
                            WaveCombatMapNodeBalancing value4 = Read(default(WaveCombatMapNodeBalancing), source);
                            ProtoReader.EndSubItem(token4, source);
                            list6.Add(value4);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        list5 = ((list5 == followUpNodes) ? null : followUpNodes);
                        if (list5 != null)
                        {
                            obj.FollowUpNodes = list5;
                        }
                        break;
                    }
                    case 10:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // A present boolean field always overwrites the current value, so a false
                        // on the wire clears a flag that obj held as true.
                        bool isEntranceNode = source.ReadBoolean();
                        obj.IsEntranceNode = isEntranceNode;
                        break;
                    }
                    case 11:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        bool isExitNode = source.ReadBoolean();
                        obj.IsExitNode = isExitNode;
                        break;
                    }
                    case 12:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // UID is overwritten each time, so if several field 12 entries appear, the
                        // last one wins.
                        int num3 = source.ReadInt32();
                        obj.UID = num3;
                        break;
                    }
                    // Unknown field numbers, including 7, are skipped with SkipField, but the node
                    // is still created first.
                    default:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.SkipField();
                        break;
                    }
                }
            }
            // A message with no fields still yields a new, registered node rather than null, so
            // callers always receive an instance.
            if (obj == null)
            {
                var created = new WaveCombatMapNodeBalancing();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes an arrow as NameId in field 1, IsActive in field 2 and Direction in field 3. A
        /// null reference or false is left out, as in the node Write.
        /// </summary>
        private static void Write(WaveCombatMapNodeArrowBalancing obj, ProtoWriter dest)
        {
            // Uses the same exact-type check as the node Write, so derived arrow types are
            // rejected.
            if (obj.GetType() != typeof(WaveCombatMapNodeArrowBalancing))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(WaveCombatMapNodeArrowBalancing), obj.GetType());
            }
            string nameId = obj.NameId;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            bool isActive = obj.IsActive;
            // Only true is written, and an absent field 2 leaves the reader's IsActive as it was.
            if (isActive)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(isActive, dest);
            }
            SerializedVector3 direction = obj.Direction;
            // Direction is nested as a length-delimited sub-message, with the same paired
            // StartSubItem and EndSubItem calls used for the node's Position.
            if (direction != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(direction, dest);
                Write(direction, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Mirrors the arrow Write: fields 1 to 3 are read into obj, other fields are skipped, and
        /// obj is created lazily and registered on first use, as in the node Read.
        /// </summary>
        private static WaveCombatMapNodeArrowBalancing Read(WaveCombatMapNodeArrowBalancing obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeArrowBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // A null from ReadString leaves the existing NameId in place.
                        string stringValue = source.ReadString();
                        if (stringValue != null)
                        {
                            obj.NameId = stringValue;
                        }
                        break;
                    }
                    case 2:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeArrowBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // Any present field 2 overwrites IsActive, including with false.
                        bool isActive = source.ReadBoolean();
                        obj.IsActive = isActive;
                        break;
                    }
                    case 3:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeArrowBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // The current Direction is passed to the vector Read, and only a non-null
                        // result replaces it.
                        SerializedVector3 value = obj.Direction;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        SerializedVector3 result = Read(value, source);
                        ProtoReader.EndSubItem(token, source);
                        SerializedVector3 serializedVector = result;
                        if (serializedVector != null)
                        {
                            obj.Direction = serializedVector;
                        }
                        break;
                    }
                    default:
                    {
                        if (obj == null)
                        {
                            var created = new WaveCombatMapNodeArrowBalancing();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // Unknown fields are skipped without ending the loop, so later known
                        // fields are still read.
                        source.SkipField();
                        break;
                    }
                }
            }
            // An empty arrow message still produces a new, registered arrow, which the node Read
            // then adds to its list.
            if (obj == null)
            {
                var created = new WaveCombatMapNodeArrowBalancing();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
    }
}
