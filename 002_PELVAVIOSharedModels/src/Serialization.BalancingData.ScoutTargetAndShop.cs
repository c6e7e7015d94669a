/*
 * Serializes two balancing data types to and from the protobuf wire format, as part of the partial
 * Serialization type model. Each Write overload emits the object's non-default members in
 * ascending tag order, and nested lists go through the matching Write overloads for their element
 * types. Read loops over field headers until the reader reports none are left. It creates the
 * ScoutTargetBalancingData instance lazily and registers it with ProtoReader.NoteObject, and it
 * appends repeated entries to lists the object already holds. Tag numbers, wire types and enum
 * ranges must match between each Write and Read pair, or data written by one will be misread by
 * the other.
 */
namespace PELVAVIO.Shared.Models;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.BalancingData;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;
using System.Collections.Generic;
public sealed partial class Serialization : TypeModel
{
    /// <summary>
    /// Callers must pass a non-null value, because the null-forgiving access on the next line
    /// dereferences it at once. Null strings and lists, zero ints and enums, and a zero Weight are
    /// never written, so Read leaves those members at whatever the constructor sets.
    /// </summary>
    private static void Write(ScoutTargetBalancingData? value, ProtoWriter? writer)
    {
        // The check compares exact types rather than using "is". A derived instance throws here,
        // because only the members of this type would be written and the rest would be lost
        // silently.
        if (value!.GetType() != typeof(ScoutTargetBalancingData))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(ScoutTargetBalancingData), value.GetType());
        }
        string _NameId = value.NameId;
        // Only null is skipped; an empty string is still written, as a field 1 header followed by
        // a zero length.
        if (_NameId != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(_NameId, writer);
        }

        string _MarkerPrefab = value.MarkerPrefab;
        if (_MarkerPrefab != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(_MarkerPrefab, writer);
        }

        ScoutTargetState _MarkerState = value.MarkerState;
        // Zero is the enum default and is not written, so a zero MarkerState makes no bytes at
        // all.
        if (_MarkerState != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            int markerStateValue = (int)_MarkerState;
            // Only the values 0 to 4 are accepted, matching the check in Read. For example, a
            // value cast from 5 reaches ThrowEnumException after the field 3 header has already
            // been written to the stream.
            if (markerStateValue >= 0 && markerStateValue <= 4)
            {
                ProtoWriter.WriteInt32(markerStateValue, writer);
            }
            else
            {
                ProtoWriter.ThrowEnumException(writer, _MarkerState);
            }
        }

        List<LootDropTable>? _LootTableCombat = value.LootTableCombat;
        // An empty list writes nothing, just like a null list, so a reader cannot tell the two
        // apart.
        if (_LootTableCombat != null)
        {
            List<LootDropTable> list = _LootTableCombat;
            // Each element gets its own field 4 header rather than one packed block, which is the
            // form Read's TryReadFieldHeader loop consumes.
            foreach (LootDropTable item in list)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                // The sub-item token brackets the nested message so its length prefix can be
                // filled in. StartSubItem and EndSubItem must pair up around the nested Write
                // call.
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        List<LootDropTable>? _LootTableCollect = value.LootTableCollect;
        if (_LootTableCollect != null)
        {
            List<LootDropTable> list = _LootTableCollect;
            foreach (LootDropTable item in list)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        int _Persistent = value.Persistent;
        // Persistent is an int written as a plain varint. Zero is omitted, and a negative value,
        // such as -1, takes ten bytes on the wire under standard protobuf int32 encoding.
        if (_Persistent != 0)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(_Persistent, writer);
        }

        List<Requirement>? _OpenRequirements = value.OpenRequirements;
        if (_OpenRequirements != null)
        {
            List<Requirement> list = _OpenRequirements;
            foreach (Requirement item in list)
            {
                // Requirement entries follow the same pattern as the loot tables, with one
                // length-delimited field 7 entry per element.
                ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        MissionTemplateType _MissionType = value.MissionType;
        if (_MissionType != 0)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            int missionTypeValue = (int)_MissionType;
            // MissionTemplateType is limited to 0 to 25 on write. The same range is enforced in
            // Read, so the two checks must change together.
            if (missionTypeValue >= 0 && missionTypeValue <= 25)
            {
                ProtoWriter.WriteInt32(missionTypeValue, writer);
            }
            else
            {
                ProtoWriter.ThrowEnumException(writer, _MissionType);
            }
        }

        int _LifeTimeInSeconds = value.LifeTimeInSeconds;
        // Zero is omitted, so Read only assigns LifeTimeInSeconds when a nonzero value was
        // written.
        if (_LifeTimeInSeconds != 0)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteInt32(_LifeTimeInSeconds, writer);
        }

        string _ForcedSpawnPosition = value.ForcedSpawnPosition;
        if (_ForcedSpawnPosition != null)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            ProtoWriter.WriteString(_ForcedSpawnPosition, writer);
        }

        List<string>? _OpenFilters = value.OpenFilters;
        if (_OpenFilters != null)
        {
            List<string> list = _OpenFilters;
            foreach (string item in list)
            {
                // Each string goes out as a separate field 11 entry, so list order is preserved on
                // the wire.
                ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
                ProtoWriter.WriteString(item, writer);
            }
        }

        float _Weight = value.Weight;
        // The comparison treats -0.0f as equal to zero, so it is not written, while NaN is unequal
        // to zero and is written. A written value takes the header plus exactly four bytes,
        // because the wire type is Fixed32.
        if (_Weight != 0)
        {
            ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(_Weight, writer);
        }

        string _MarkerIconAssetID = value.MarkerIconAssetID;
        if (_MarkerIconAssetID != null)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
            ProtoWriter.WriteString(_MarkerIconAssetID, writer);
        }

        List<string>? _SpawnPositionTags = value.SpawnPositionTags;
        if (_SpawnPositionTags != null)
        {
            List<string> list = _SpawnPositionTags;
            foreach (string item in list)
            {
                // This is the last tag. Its entries end the message body, because no end marker is
                // written here and the caller's sub-item token or the stream length closes it.
                ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
                ProtoWriter.WriteString(item, writer);
            }
        }
    }
    /// <summary>
    /// A non-null value is merged into: scalars are overwritten and lists are appended to. A null
    /// value means the method creates a new instance. The loop ends when ReadFieldHeader returns
    /// zero or less, at the end of the stream or the current sub-item. The method always returns a
    /// non-null object.
    /// </summary>
    private static ScoutTargetBalancingData? Read(ScoutTargetBalancingData? value, ProtoReader? reader)
    {
        int fieldNumber;
        // Tags can arrive in any order and can repeat. A repeated scalar tag simply overwrites the
        // earlier value, so the last one wins.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    {
                        // The instance is created only when the first field arrives, and
                        // NoteObject registers it with the reader at creation time. Each case
                        // repeats this step so the object exists before any member is assigned.
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        // A null result leaves any existing NameId in place instead of clearing
                        // it.
                        if (text != null)
                        {
                            value.NameId = text;
                        }
                        continue;
                    }
                case 2:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        if (text != null)
                        {
                            value.MarkerPrefab = text;
                        }
                        continue;
                    }
                case 3:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        int markerState = reader.ReadInt32();
                        // Values outside 0 to 4, such as 7, throw instead of being stored as an
                        // undefined enum. This keeps Read in step with the range Write accepts.
                        if (markerState < 0 || markerState > 4)
                        {
                            reader.ThrowEnumException(typeof(ScoutTargetState), markerState);
                        }
                        value.MarkerState = (ScoutTargetState)markerState;
                        continue;
                    }
                case 4:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // The existing list is kept so that entries are appended to it rather than
                        // replacing it, which is how Read merges into a value passed in.
                        List<LootDropTable>? list = value.LootTableCombat;
                        List<LootDropTable>? existing = list;
                        if (list == null)
                        {
                            list = new List<LootDropTable>();
                        }
                        // Saving the current tag lets TryReadFieldHeader take only the run of
                        // consecutive field 4 headers. The first header of any other field ends
                        // the run.
                        fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // A null argument makes the nested Read build a fresh LootDropTable
                            // for every element.
                            LootDropTable item = Read((LootDropTable)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            list.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // The property is assigned only when a new list was created. For example,
                        // the wire order 4, 4, 6, 4 creates a two-item list and assigns it, then
                        // reads field 6, and the later field 4 appends a third item to the same
                        // list without assigning it again.
                        existing = ((existing == list) ? null : list);
                        if (existing != null)
                        {
                            value.LootTableCombat = existing;
                        }
                        continue;
                    }
                case 5:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        List<LootDropTable>? list = value.LootTableCollect;
                        List<LootDropTable>? existing = list;
                        if (list == null)
                        {
                            list = new List<LootDropTable>();
                        }
                        fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            LootDropTable item = Read((LootDropTable)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            list.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // Merging works as for field 4: an existing LootTableCollect list is
                        // extended in place, and only a newly created list is assigned to the
                        // property.
                        existing = ((existing == list) ? null : list);
                        if (existing != null)
                        {
                            value.LootTableCollect = existing;
                        }
                        continue;
                    }
                case 6:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        int persistent = reader.ReadInt32();
                        // Persistent is read with ReadInt32, so it matches the plain varint that
                        // Write produces.
                        value.Persistent = persistent;
                        continue;
                    }
                case 7:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        List<Requirement>? list = value.OpenRequirements;
                        List<Requirement>? existing = list;
                        if (list == null)
                        {
                            list = new List<Requirement>();
                        }
                        fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Each Requirement is read into a new instance through the nested Read
                            // overload, and its sub-item token is closed before the element is
                            // added.
                            Requirement item = Read((Requirement)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            list.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        existing = ((existing == list) ? null : list);
                        if (existing != null)
                        {
                            value.OpenRequirements = existing;
                        }
                        continue;
                    }
                case 8:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        int missionType = reader.ReadInt32();
                        // The range here must stay in step with the 0 to 25 check in Write.
                        if (missionType < 0 || missionType > 25)
                        {
                            reader.ThrowEnumException(typeof(MissionTemplateType), missionType);
                        }
                        value.MissionType = (MissionTemplateType)missionType;
                        continue;
                    }
                case 9:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        int lifeTimeInSeconds = reader.ReadInt32();
                        value.LifeTimeInSeconds = lifeTimeInSeconds;
                        continue;
                    }
                case 10:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        if (text != null)
                        {
                            // As with the other scalar strings, a null read does not overwrite an
                            // existing ForcedSpawnPosition.
                            value.ForcedSpawnPosition = text;
                        }
                        continue;
                    }
                case 11:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        List<string>? list = value.OpenFilters;
                        List<string>? existing = list;
                        if (list == null)
                        {
                            list = new List<string>();
                        }
                        fieldNumber = reader.FieldNumber;
                        do
                        {
                            // Strings are added to the list unchecked. Unlike the scalar string
                            // cases, there is no null filter here.
                            list.Add(reader.ReadString());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        existing = ((existing == list) ? null : list);
                        if (existing != null)
                        {
                            value.OpenFilters = existing;
                        }
                        continue;
                    }
                case 12:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // ReadSingle matches the Fixed32 encoding that Write uses for field 12.
                        float weight = reader.ReadSingle();
                        value.Weight = weight;
                        continue;
                    }
                case 13:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        if (text != null)
                        {
                            value.MarkerIconAssetID = text;
                        }
                        continue;
                    }
                case 14:
                    {
                        if (value == null)
                        {
                            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        List<string>? list = value.SpawnPositionTags;
                        List<string>? existing = list;
                        if (list == null)
                        {
                            list = new List<string>();
                        }
                        fieldNumber = reader.FieldNumber;
                        do
                        {
                            list.Add(reader.ReadString());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // As with the other lists, only a newly created list is assigned; an
                        // existing SpawnPositionTags list is extended in place.
                        existing = ((existing == list) ? null : list);
                        if (existing != null)
                        {
                            value.SpawnPositionTags = existing;
                        }
                        continue;
                    }
            }
            // An unknown tag still creates the instance, so even a message holding only
            // unrecognised fields yields an object. SkipField then discards that field's payload
            // so the next header can be read.
            if (value == null)
            {
                ScoutTargetBalancingData created = new ScoutTargetBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }

        // This handles a message with no fields at all, such as a zero-length sub-item, which
        // returns a default-constructed and registered instance instead of null.
        if (value == null)
        {
            ScoutTargetBalancingData created = new ScoutTargetBalancingData();
            ProtoReader.NoteObject(created, reader);
            value = created;
        }

        return value;
    }

    /// <summary>
    /// The steps mirror the scout target Write, covering tags 1 to 7, null strings and lists
    /// omitted, and a zero ShowableSlots omitted. There are no enum members here, so no range check
    /// can throw.
    /// </summary>
    private static void Write(ShopBalancingData? value, ProtoWriter? writer)
    {
        // An exact type match is required, as in the other Write method, so a derived instance
        // throws instead of being written partially.
        if (value!.GetType() != typeof(ShopBalancingData))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(ShopBalancingData), value.GetType());
        }
        string _NameId = value.NameId;
        if (_NameId != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(_NameId, writer);
        }

        int _ShowableSlots = value.ShowableSlots;
        // A zero ShowableSlots is not written, so the field is absent for a shop whose
        // ShowableSlots is zero.
        if (_ShowableSlots != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(_ShowableSlots, writer);
        }

        List<string>? _Categories = value.Categories;
        if (_Categories != null)
        {
            List<string> list = _Categories;
            // Every category is written as its own field 3 entry, in list order. An empty list and
            // a null list both leave no trace on the wire.
            foreach (string item in list)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(item, writer);
            }
        }

        string _AssetId = value.AssetId;
        if (_AssetId != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(_AssetId, writer);
        }

        // The string members from tag 4 onward all follow one rule: a null is skipped and an empty
        // string is written.
        string _LocaId = value.LocaId;
        if (_LocaId != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoWriter.WriteString(_LocaId, writer);
        }

        string _ShopStateId = value.ShopStateId;
        if (_ShopStateId != null)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoWriter.WriteString(_ShopStateId, writer);
        }

        // ShopkeeperId is the last field. Nothing is appended after it, so the sub-item length set
        // by the caller marks the end of the message.
        string _ShopkeeperId = value.ShopkeeperId;
        if (_ShopkeeperId != null)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            ProtoWriter.WriteString(_ShopkeeperId, writer);
        }
    }
}
