/*
 * Serialization code for three message types, built on protobuf-net's ProtoReader and ProtoWriter:
 * one reader for the event-competitors result, a writer and a reader for the running-event tasks
 * result, and a writer for the finish-event result. Each reader loops over field headers and
 * switches on the field number. It creates the target object on the first field it meets and
 * registers it with the reader. Nested messages are handed to the Read or Write overload for their
 * own type, framed by paired StartSubItem and EndSubItem calls. Each writer emits only non-null
 * references and non-zero numbers, in ascending field-number order, with lists written as one
 * repeated field per element.
 */
namespace PELVAVIO.Shared.Models
{
using System;
#pragma warning disable CS1591, CS0612, CS3021
using global::ProtoBuf;
using PBColumnFormat = global::ProtoBuf.DataFormat;
public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Takes an existing instance to fill, or null to have one created. A value read from the
    /// stream overwrites the matching property, and fields absent from the stream leave properties
    /// untouched. Every path either keeps the given instance or creates one, so the result is never
    /// null.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject instance, global::ProtoBuf.ProtoReader source)
    {
        int @fieldNumber;
        // ReadFieldHeader gives 0 once the current message or sub-item has no more fields, which
        // ends the loop. Any positive number is dispatched by the switch below.
        while((@fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (@fieldNumber)
            {
                case 1:
                    // The instance is created lazily inside every case, so the first field of any
                    // number builds it. NoteObject records the new object with the reader before
                    // any value is applied to it.
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var enumToken_2 = source.ReadInt32();
                    // FetchCompetitorRequestError accepts codes 0 to 6. A value of 7 or any
                    // negative value throws here, before the property is touched.
                    if(enumToken_2 < 0 || enumToken_2 > 6) source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError), enumToken_2);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError @Error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError)enumToken_2;
                    // The assignment is unconditional, so if field 1 appears twice the later value
                    // wins.
                    instance.Error = @Error;
                    continue;
                case 2:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string @ErrorText = source.ReadString();
                    // A null string from the reader leaves any existing ErrorText in place instead
                    // of clearing it. OwnGroupId and OtherGroupId below follow the same rule.
                    if(@ErrorText != null)
                    instance.ErrorText = @ErrorText;
                    continue;
                case 3:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string @OwnGroupId = source.ReadString();
                    if(@OwnGroupId != null)
                    instance.OwnGroupId = @OwnGroupId;
                    continue;
                case 4:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string @OtherGroupId = source.ReadString();
                    if(@OtherGroupId != null)
                    instance.OtherGroupId = @OtherGroupId;
                    continue;
                case 5:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // The current OwnGroupMembers is passed as the instance argument to the Read
                    // overload for its type, so that overload receives whatever object the
                    // property already holds.
                    var Object_5 = instance.OwnGroupMembers;
                    // StartSubItem confines reading to the nested message's bytes and returns a
                    // token. EndSubItem must be called with that same token afterwards to resume
                    // the outer message, so the two calls must stay paired around the nested Read.
                    var oldToken_5 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var newObject_5 = Read(Object_5, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(oldToken_5, source);
                    PELVAVIO.Shared.vLatest.Generic.LeaderboardScores @OwnGroupMembers = newObject_5;
                    // The property is replaced only by a non-null result, so a null from the
                    // nested Read leaves the old value in place.
                    if(newObject_5 != null)
                    instance.OwnGroupMembers = newObject_5;
                    continue;
                case 6:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Field 6 repeats the field 5 pattern for the other group's members, with its
                    // own sub-item token.
                    var Object_6 = instance.OtherGroupMembers;
                    var oldToken_6 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var newObject_6 = Read(Object_6, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(oldToken_6, source);
                    PELVAVIO.Shared.vLatest.Generic.LeaderboardScores @OtherGroupMembers = newObject_6;
                    if(newObject_6 != null)
                    instance.OtherGroupMembers = newObject_6;
                    continue;
                case 7:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Field 7 fills InventoryChanges through the Read overload for that type,
                    // framed the same way as the member lists.
                    var Object_7 = instance.InventoryChanges;
                    var oldToken_7 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var newObject_7 = Read(Object_7, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(oldToken_7, source);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject @InventoryChanges = newObject_7;
                    if(newObject_7 != null)
                    instance.InventoryChanges = newObject_7;
                    continue;
                // Unknown field numbers still force the instance to exist and are then skipped. A
                // message carrying only unrecognised fields therefore yields an empty object
                // rather than an error.
                default:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.SkipField();
                    continue;
            }
        }
        // Reached when the stream had no fields at all, for example an empty sub-message. A fresh
        // instance is returned so callers get an object instead of null.
        if(instance == null)
        {
            instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject{};
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Emits up to seven fields in order 1 to 7. Null references, an Error of 0 and a null list are
    /// omitted, so the matching Read leaves those properties at whatever the target instance
    /// already holds.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject obj, ProtoWriter dest)
    {
        // Only the exact type is accepted. An instance of a derived class throws rather than being
        // written without its extra data.
        if(obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject), obj.GetType());
        // Nested change sets are written as length-delimited (WireType.String) sub-messages. The
        // header is written first, then the body framed by StartSubItem and EndSubItem, and the
        // two calls must stay paired.
        if(obj.InventoryChanges != null)
        { ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        var tmp_1 = obj.InventoryChanges;
        var token_1 = ProtoWriter.StartSubItem(tmp_1, dest);
        // Resolves to the Write overload for InventoryChangesSharedDataObject. QuestChanges and
        // SocialChanges below use their own overloads in the same way.
        Write(tmp_1, dest);
        ProtoWriter.EndSubItem(token_1, dest);
        }
        if(obj.QuestChanges != null)
        { ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        var tmp_2 = obj.QuestChanges;
        var token_2 = ProtoWriter.StartSubItem(tmp_2, dest);
        Write(tmp_2, dest);
        ProtoWriter.EndSubItem(token_2, dest);
        }
        if(obj.SocialChanges != null)
        { ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        var tmp_3 = obj.SocialChanges;
        var token_3 = ProtoWriter.StartSubItem(tmp_3, dest);
        Write(tmp_3, dest);
        ProtoWriter.EndSubItem(token_3, dest);
        }
        var tmp_4 = ((int)(obj.Error));
        // An Error of 0 is never written, so the reader keeps the property's default for it. A
        // value is sent only for codes 1 to 4.
        if(tmp_4 != ((int)0))
        {
            ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            // Codes outside 0 to 4 throw before anything is written for the value. The header is
            // already emitted at that point, so the output stream is unusable after the exception.
            if(tmp_4 < 0 || tmp_4 > 4) ProtoWriter.ThrowEnumException(dest, obj.Error);
            ProtoWriter.WriteInt32(tmp_4, dest);
        }
        // ErrorText and EventQuestsAssociatedEventId are written only when non-null. Field 5 is
        // read back into ErrorText.
        if(obj.ErrorText != null)
        { ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(obj.ErrorText, dest);
        }
        if(obj.EventQuestsAssociatedEventId != null)
        { ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(obj.EventQuestsAssociatedEventId, dest);
        }
        // Each list element gets its own field 7 header instead of a packed block. For example,
        // ["a","b"] produces two field 7 entries. An empty list writes nothing, which on reading
        // looks the same as a null list.
        if(obj.EventQuestsToRemove != null) { var tmp_5 = obj.EventQuestsToRemove; var list_5 = ((System.Collections.Generic.List<string>)tmp_5);
        if(list_5 != null)
        {
            foreach(var item_5 in list_5)
            {
                ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                ProtoWriter.WriteString(item_5, dest);
            }
        }
        }
    }

    /// <summary>
    /// Mirror of the Write above: fields 1 to 7 are read back into the same properties. Unknown
    /// fields are skipped, and the result is never null.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject instance, global::ProtoBuf.ProtoReader source)
    {
        int @fieldNumber;
        while((@fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (@fieldNumber)
            {
                case 1:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Each of fields 1 to 3 passes the property's current value to the Read
                    // overload for that change type, inside a StartSubItem/EndSubItem pair, and
                    // keeps the result only if it is non-null.
                    var Object_1 = instance.InventoryChanges;
                    var oldToken_1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var newObject_1 = Read(Object_1, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(oldToken_1, source);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject @InventoryChanges = newObject_1;
                    if(newObject_1 != null)
                    instance.InventoryChanges = newObject_1;
                    continue;
                case 2:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var Object_2 = instance.QuestChanges;
                    var oldToken_2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var newObject_2 = Read(Object_2, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(oldToken_2, source);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject @QuestChanges = newObject_2;
                    if(newObject_2 != null)
                    instance.QuestChanges = newObject_2;
                    continue;
                case 3:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var Object_3 = instance.SocialChanges;
                    var oldToken_3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var newObject_3 = Read(Object_3, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(oldToken_3, source);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject @SocialChanges = newObject_3;
                    if(newObject_3 != null)
                    instance.SocialChanges = newObject_3;
                    continue;
                case 4:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var enumToken_4 = source.ReadInt32();
                    // Codes 0 to 4 are accepted here, matching the range the writer allows for
                    // field 4.
                    if(enumToken_4 < 0 || enumToken_4 > 4) source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError), enumToken_4);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError @Error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError)enumToken_4;
                    // A 0 passes the range check and is stored, although the Write above omits 0
                    // and so produces no field 4 for that value.
                    instance.Error = @Error;
                    continue;
                case 5:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // As elsewhere, a null string keeps the current value.
                    string @ErrorText = source.ReadString();
                    if(@ErrorText != null)
                    instance.ErrorText = @ErrorText;
                    continue;
                case 6:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string @EventQuestsAssociatedEventId = source.ReadString();
                    if(@EventQuestsAssociatedEventId != null)
                    instance.EventQuestsAssociatedEventId = @EventQuestsAssociatedEventId;
                    continue;
                case 7:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // An existing list is reused and appended to, and a new one is made only when
                    // the property is null. If the instance already holds ["x"] and the stream
                    // carries "a" and "b", the result is ["x","a","b"].
                    var oldList_7 = instance.EventQuestsToRemove;
                    var newList_7 = oldList_7;
                    if (oldList_7 == null)
                    newList_7 = new System.Collections.Generic.List<string>();
                    // arrayLength_7 holds the current field number. TryReadFieldHeader consumes
                    // the next header only if it is that same number, so adjacent entries are read
                    // in this one loop. Entries split by other fields re-enter case 7 and append
                    // to the same list.
                    int arrayLength_7 = source.FieldNumber;                    do
                    {
                        newList_7.Add(source.ReadString());
                    } while(source.TryReadFieldHeader(arrayLength_7));
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject finalValue_7 = instance;
                    System.Collections.Generic.List<string> @EventQuestsToRemove = newList_7;
                    // The setter is called only when a new list was created. Otherwise the items
                    // were added to the list the property already returns.
                    if((object)newList_7 != (object)oldList_7) finalValue_7.EventQuestsToRemove = newList_7;
                    continue;
                default:
                    if(instance == null)
                    {
                        instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject{};
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // SkipField consumes the unknown field's value so the loop stays aligned on
                    // the next header.
                    source.SkipField();
                    continue;
            }
        }
        if(instance == null)
        {
            instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject{};
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes up to 17 fields in ascending order. Sub-messages and lists are framed as in the
    /// writer above, and zero integers, a zero Error and null references are omitted.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventSharedDataObject obj, ProtoWriter dest)
    {
        // Derived types are rejected here just as in the other writer, before any bytes are
        // emitted.
        if(obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventSharedDataObject)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventSharedDataObject), obj.GetType());
        if(obj.InventoryChanges != null)
        { ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        var tmp_1 = obj.InventoryChanges;
        var token_1 = ProtoWriter.StartSubItem(tmp_1, dest);
        Write(tmp_1, dest);
        ProtoWriter.EndSubItem(token_1, dest);
        }
        if(obj.QuestChanges != null)
        { ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        var tmp_2 = obj.QuestChanges;
        var token_2 = ProtoWriter.StartSubItem(tmp_2, dest);
        Write(tmp_2, dest);
        ProtoWriter.EndSubItem(token_2, dest);
        }
        if(obj.SocialChanges != null)
        { ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        var tmp_3 = obj.SocialChanges;
        var token_3 = ProtoWriter.StartSubItem(tmp_3, dest);
        Write(tmp_3, dest);
        ProtoWriter.EndSubItem(token_3, dest);
        }
        var tmp_4 = ((int)(obj.Error));
        if(tmp_4 != ((int)0))
        {
            ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            // This error field accepts codes 0 to 5. Anything larger throws after the field header
            // has already been written.
            if(tmp_4 < 0 || tmp_4 > 5) ProtoWriter.ThrowEnumException(dest, obj.Error);
            ProtoWriter.WriteInt32(tmp_4, dest);
        }
        if(obj.ErrorText != null)
        { ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(obj.ErrorText, dest);
        }
        // ResolvedEventSetupNameId, OwnGroupId and OtherGroupId are plain strings on fields 6 to
        // 8, and each is skipped when null.
        if(obj.ResolvedEventSetupNameId != null)
        { ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(obj.ResolvedEventSetupNameId, dest);
        }
        if(obj.OwnGroupId != null)
        { ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(obj.OwnGroupId, dest);
        }
        if(obj.OtherGroupId != null)
        { ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(obj.OtherGroupId, dest);
        }
        // A rank of 0 is treated as the default and not written. A rank of 3 produces field 9 as a
        // varint 3, and a reader sees no field 9 when the rank is 0.
        var tmp_9 = obj.OwnRank;
        if(tmp_9 != default)
        {
            ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmp_9, dest);
        }
        // Each LootDropResult becomes a separate field 10 sub-message written by its own Write
        // overload. A null or empty list emits nothing.
        if(obj.OwnRawDrops != null) { var tmp_10 = obj.OwnRawDrops; var list_10 = ((System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult>)tmp_10);
        if(list_10 != null)
        {
            foreach(var item_10 in list_10)
            {
                ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
                var tmp_10_item = item_10;
                var token_item_10 = ProtoWriter.StartSubItem(tmp_10_item, dest);
                Write(tmp_10_item, dest);
                ProtoWriter.EndSubItem(token_item_10, dest);
            }
        }
        }
        // Same layout for the other group's drops, using field 11.
        if(obj.OtherRawDrops != null) { var tmp_1_1 = obj.OtherRawDrops; var list_1_1 = ((System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult>)tmp_1_1);
        if(list_1_1 != null)
        {
            foreach(var item_1_1 in list_1_1)
            {
                ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
                var tmp_1_1_item = item_1_1;
                var token_item_1_1 = ProtoWriter.StartSubItem(tmp_1_1_item, dest);
                Write(tmp_1_1_item, dest);
                ProtoWriter.EndSubItem(token_item_1_1, dest);
            }
        }
        }
        // OtherRank is written after both drop lists so the output stays in field-number order. As
        // with OwnRank, 0 is omitted.
        var tmp_11 = obj.OtherRank;
        if(tmp_11 != default)
        {
            ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmp_11, dest);
        }
        // Member lists for both groups are nested messages on fields 13 and 14, each omitted when
        // null.
        if(obj.OwnGroupMembers != null)
        { ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
        var tmp_12 = obj.OwnGroupMembers;
        var token_12 = ProtoWriter.StartSubItem(tmp_12, dest);
        Write(tmp_12, dest);
        ProtoWriter.EndSubItem(token_12, dest);
        }
        if(obj.OtherGroupMembers != null)
        { ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
        var tmp_13 = obj.OtherGroupMembers;
        var token_13 = ProtoWriter.StartSubItem(tmp_13, dest);
        Write(tmp_13, dest);
        ProtoWriter.EndSubItem(token_13, dest);
        }
        // Like field 7 of the tasks writer, each quest id to remove is its own field 15 entry, so
        // two ids give two headers.
        if(obj.EventQuestsToRemove != null) { var tmp_14 = obj.EventQuestsToRemove; var list_14 = ((System.Collections.Generic.List<string>)tmp_14);
        if(list_14 != null)
        {
            foreach(var item_14 in list_14)
            {
                ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
                ProtoWriter.WriteString(item_14, dest);
            }
        }
        }
        // The last two string fields, 16 and 17, are written only when non-null and end the
        // message.
        if(obj.CurrentEventQuestsAssociatedEventId != null)
        { ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(obj.CurrentEventQuestsAssociatedEventId, dest);
        }
        if(obj.JoinedEventSetupNameId != null)
        { ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(obj.JoinedEventSetupNameId, dest);
        }
    }
}
}
