/*
 * Decodes a player record, and encodes and decodes a quest log, in the protobuf wire format as
 * part of the Serialization type model. The player Read walks field headers until the reader
 * reports the end of the current message. It creates the target object on the first field it sees
 * and sends each field number to a branch that reads a scalar, a repeated list, a map or a nested
 * message. Nested messages go through other Read overloads of this class, including the quest log
 * Read below for field 2, between a StartSubItem and EndSubItem pair on the same shared reader.
 * Each nested call must therefore leave the reader at the end of its own sub-item. The quest log
 * Write emits fields 1 to 3 and its Read accepts the same numbers, so the two must change
 * together.
 */
#pragma warning disable CS1591, CS0612, NS1591
using System;
using ProtoBuf;
using ProtoBuf.Meta;
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Merges one player message from the reader into obj, or into a new object when obj is
        /// null, and returns the object that received the fields. Values already in obj survive
        /// unless the message carries the same field: scalars are overwritten, nested messages are
        /// read into the existing instance, and repeated fields are appended to existing lists. An
        /// empty message still returns a new default instance rather than null.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject
            Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject obj, ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader returns the next field number, or zero at the end of the input or of
            // the enclosing sub-item, which ends the loop; each branch ends with continue to fetch
            // the next header.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        // Every branch creates the object before touching it, so the instance
                        // exists as soon as any field arrives; NoteObject registers the new
                        // instance with the reader before its fields are filled.
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // The current Inventory, possibly null, is handed to the nested Read, so
                        // an existing instance is given to it to fill rather than being replaced
                        // up front.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject oinventoryOfPlayerSharedDataObject = obj.Inventory;
                        // StartSubItem bounds the reader to this field's length-delimited payload,
                        // so the nested Read sees only its own fields and stops at the payload's
                        // end; EndSubItem with the same token must follow, or the outer loop would
                        // resume at the wrong position.
                        ProtoBuf.SubItemToken oinventoryOfPlayerSharedDataObject_token = ProtoReader.StartSubItem(reader);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject oinventoryOfPlayerSharedDataObject_value = Read(oinventoryOfPlayerSharedDataObject, reader);
                        ProtoReader.EndSubItem(oinventoryOfPlayerSharedDataObject_token, reader);
                        // Only a non-null result is assigned, so the existing Inventory is kept
                        // when the nested Read returns null; if it returns the instance it was
                        // given, this stores the same reference again.
                        if (oinventoryOfPlayerSharedDataObject_value != null) { obj.Inventory = oinventoryOfPlayerSharedDataObject_value; }
                        
                        continue;
                    case 2:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // The QuestLog Read defined below returns a non-null object in every path,
                        // so after this branch QuestLog is always set, to the same instance when
                        // one already existed.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject oquestLogOfPlayerSharedDataObject = obj.QuestLog;
                        ProtoBuf.SubItemToken oquestLogOfPlayerSharedDataObject_token = ProtoReader.StartSubItem(reader);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject oquestLogOfPlayerSharedDataObject_value = Read(oquestLogOfPlayerSharedDataObject, reader);
                        ProtoReader.EndSubItem(oquestLogOfPlayerSharedDataObject_token, reader);
                        if (oquestLogOfPlayerSharedDataObject_value != null) { obj.QuestLog = oquestLogOfPlayerSharedDataObject_value; }
                        
                        continue;
                    case 3:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // Same merge-into-existing pattern as Inventory, applied to field 3.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.SocialEnvironmentSharedDataObject osocialEnvironmentOfPlayerSharedDataObject = obj.SocialEnvironment;
                        ProtoBuf.SubItemToken osocialEnvironmentOfPlayerSharedDataObject_token = ProtoReader.StartSubItem(reader);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.SocialEnvironmentSharedDataObject osocialEnvironmentOfPlayerSharedDataObject_value = Read(osocialEnvironmentOfPlayerSharedDataObject, reader);
                        ProtoReader.EndSubItem(osocialEnvironmentOfPlayerSharedDataObject_token, reader);
                        if (osocialEnvironmentOfPlayerSharedDataObject_value != null) { obj.SocialEnvironment = osocialEnvironmentOfPlayerSharedDataObject_value; }
                        
                        continue;
                    case 4:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // Repeated messages use one pattern: the property's current list is
                        // remembered, a working list is taken from it or created, elements are
                        // appended, and the property is reassigned only when the working list is
                        // new.
                        var list_oldValueOfScoutTargetDataObjectListOfPlayerSharedDataObject = obj.ScoutTargetDataObjectList;
                        var list_newValueOfScoutTargetDataObjectListOfPlayerSharedDataObject = list_oldValueOfScoutTargetDataObjectListOfPlayerSharedDataObject;
                        // A fresh list is made only when the property is null; otherwise elements
                        // go into the existing list, so a pre-filled list or a second,
                        // non-adjacent run of field 4 is extended, not replaced.
                        if (list_oldValueOfScoutTargetDataObjectListOfPlayerSharedDataObject == null) { list_oldValueOfScoutTargetDataObjectListOfPlayerSharedDataObject = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>(); }
                        // Each element is its own field-4 entry; the number is kept so the loop
                        // can consume consecutive entries that carry the same number.
                        int lvalueOfScoutTargetDataObjectListOfPlayerSharedDataObject = reader.FieldNumber;
                        // The first pass uses the header the outer loop already consumed.
                        // TryReadFieldHeader then takes the next header only when it is again
                        // field 4, and leaves any other number for the outer ReadFieldHeader. For
                        // example, headers 4, 4, 5 give two elements here, and case 5 then handles
                        // field 5.
                        do
                        {
                            ProtoBuf.SubItemToken osoInList_token = ProtoReader.StartSubItem(reader);
                            // Passing default, which is null for this reference type, gives the
                            // nested Read no existing element to merge into, so each entry is read
                            // as a separate element.
                            var oso = Read(default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject), reader);
							ProtoReader.EndSubItem(osoInList_token, reader);
							list_oldValueOfScoutTargetDataObjectListOfPlayerSharedDataObject.Add(oso);
                        } while (reader.TryReadFieldHeader(lvalueOfScoutTargetDataObjectListOfPlayerSharedDataObject));
                        
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> ogleichungOfScoutTargetDataObjectListOfPlayerSharedDataObject = list_newValueOfScoutTargetDataObjectListOfPlayerSharedDataObject;
                        // The comparison yields null when the working list is the original one, so
                        // nothing is reassigned, and yields the working list only when the
                        // original was null. Example: with ScoutTargetDataObjectList null and two
                        // entries, a new two-element list is assigned; with an existing list of
                        // three, it grows to five and the property keeps the same reference.
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> ogleichungOfScoutTargetDataObjectListOfPlayerSharedDataObject_skip = (object)ogleichungOfScoutTargetDataObjectListOfPlayerSharedDataObject == (object)list_oldValueOfScoutTargetDataObjectListOfPlayerSharedDataObject ? null : list_oldValueOfScoutTargetDataObjectListOfPlayerSharedDataObject;
                        if (ogleichungOfScoutTargetDataObjectListOfPlayerSharedDataObject_skip != null) { obj.ScoutTargetDataObjectList = ogleichungOfScoutTargetDataObjectListOfPlayerSharedDataObject_skip; }
                        continue;
                    case 5:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // Strings and numbers are plain overwrites: if a field number repeats, the
                        // last value read wins.
                        obj.CurrentCampaign = reader.ReadString();
                        continue;
                    case 6:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // Field 6 repeats the field-4 list pattern for a second list of the same
                        // element type, read by the same nested Read.
                        var olist_oldValueOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject = obj.StoryScoutTargetDataObjectList;
                        var list_newValueOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject = olist_oldValueOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject;
                        if (olist_oldValueOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject == null) { olist_oldValueOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>(); }
                        int lvalueOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject = reader.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken osoInList_token = ProtoReader.StartSubItem(reader);
                            var oso = Read(default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject), reader);
							ProtoReader.EndSubItem(osoInList_token, reader);
							olist_oldValueOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject.Add(oso);
                        } while (reader.TryReadFieldHeader(lvalueOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject));
                        
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> ogleichungOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject = list_newValueOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject;
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> ogleichungOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject_skip = (object)ogleichungOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject == (object)olist_oldValueOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject ? null : olist_oldValueOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject;
                        if (ogleichungOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject_skip != null) { obj.StoryScoutTargetDataObjectList = ogleichungOfStoryScoutTargetDataObjectListOfPlayerSharedDataObject_skip; }
                        continue;
                    case 7:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // Here the working list is the first variable, taken from the property or
                        // created below, and the second keeps the original reference used
                        // afterwards for the reassignment test.
                        var olist_newValueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject = obj.NextRandomMarkerZoneIndicies;
                        var list_oldValueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject = olist_newValueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject;
                        if (olist_newValueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject == null) { olist_newValueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject = new global::System.Collections.Generic.List<int>(); }
                        // Integer lists accept both encodings: WireType.String means a packed
                        // block with all values in one length-delimited field, and any other wire
                        // type means one varint per field entry.
                        if (reader.WireType != WireType.String)
                        {
                            int lvalueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject = reader.FieldNumber;
                           // Unpacked example: three field-7 entries carrying 4, 9 and 2 add 4
                           // first. TryReadFieldHeader then matches twice more and adds 9 and 2,
                           // stopping at the first header with another number.
                           do {olist_newValueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(lvalueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject));
                        }
                        else
                        {
                            // Packed example: the same values 4, 9 and 2 inside one field-7
                            // payload are read by looping while HasSubValue finds another varint
                            // before the payload's end. An empty payload adds nothing but still
                            // leaves a non-null list on a property that was null.
                            ProtoBuf.SubItemToken token_innerPackedNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader)) {olist_newValueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject.Add(reader.ReadInt32()); }
                            ProtoReader.EndSubItem(token_innerPackedNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject, reader);
                        }
                        
                        // As with field 4, the property is set only when the list was created
                        // here, so an existing list is extended in place.
                        global::System.Collections.Generic.List<int> osimpleListOfPlayerSharedDataObject = list_oldValueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject;
                        global::System.Collections.Generic.List<int> osimpleListOfPlayerSharedDataObject_skip = (object)osimpleListOfPlayerSharedDataObject == (object)olist_newValueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject ? null : olist_newValueOfNextRandomMarkerZoneIndiciesOfPlayerSharedDataObject;
                        if (osimpleListOfPlayerSharedDataObject_skip != null) { obj.NextRandomMarkerZoneIndicies = osimpleListOfPlayerSharedDataObject_skip; }
                        continue;
                    case 8:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        obj.SharedAccountId = reader.ReadString();
                        continue;
                    case 9:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // ReadInt32 reads the value as a 32-bit integer; the same one-line
                        // assignment handles fields 9, 10, 12, 16, 22 and 23.
                        obj.NextFreeUniqueId = reader.ReadInt32();
                        continue;
                    case 10:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        obj.CurrentEvolutionProgressFlockerId = reader.ReadInt32();
                        continue;
                    case 11:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        obj.CurrentEvolutionProgressQuestId = reader.ReadString();
                        continue;
                    case 12:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        obj.CurrentEvolutionBranch = reader.ReadInt32();
                        continue;
                    case 13:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        obj.CountryFlagAssetId = reader.ReadString();
                        continue;
                    case 14:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // Field 14 is the only 64-bit read in this message, so it accepts values
                        // beyond the 32-bit range.
                        obj.LastProfilesaveTime = reader.ReadInt64();
                        continue;
                    case 15:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        var olist_newValueOfSelectedFlockersOfPlayerSharedDataObject = obj.SelectedFlockers;
                        var list_oldValueOfSelectedFlockersOfPlayerSharedDataObject = olist_newValueOfSelectedFlockersOfPlayerSharedDataObject;
                        if (olist_newValueOfSelectedFlockersOfPlayerSharedDataObject == null) { olist_newValueOfSelectedFlockersOfPlayerSharedDataObject = new global::System.Collections.Generic.List<int>(); }
                        // Field 15 uses the same packed and unpacked handling as field 7, with its
                        // own working list.
                        if (reader.WireType != WireType.String)
                        {
                            int lvalueOfSelectedFlockersOfPlayerSharedDataObject = reader.FieldNumber;
                           do {olist_newValueOfSelectedFlockersOfPlayerSharedDataObject.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(lvalueOfSelectedFlockersOfPlayerSharedDataObject));
                        }
                        else
                        {
                            ProtoBuf.SubItemToken token_innerPackedSelectedFlockersOfPlayerSharedDataObject = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader)) {olist_newValueOfSelectedFlockersOfPlayerSharedDataObject.Add(reader.ReadInt32()); }
                            ProtoReader.EndSubItem(token_innerPackedSelectedFlockersOfPlayerSharedDataObject, reader);
                        }
                        
                        global::System.Collections.Generic.List<int> osimpleListOfPlayerSharedDataObject_2 = list_oldValueOfSelectedFlockersOfPlayerSharedDataObject;
                        global::System.Collections.Generic.List<int> osimpleListOfPlayerSharedDataObject_skip_2 = (object)osimpleListOfPlayerSharedDataObject_2 == (object)olist_newValueOfSelectedFlockersOfPlayerSharedDataObject ? null : olist_newValueOfSelectedFlockersOfPlayerSharedDataObject;
                        if (osimpleListOfPlayerSharedDataObject_skip_2 != null) { obj.SelectedFlockers = osimpleListOfPlayerSharedDataObject_skip_2; }
                        continue;
                    case 16:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        obj.HatchAnalyticsSessionId = reader.ReadInt32();
                        continue;
                    case 17:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // Field 17 repeats the nested-message list pattern for
                        // AdventureMissionSharedDataObject entries.
                        var olist_oldValueOfAdventuresOfPlayerSharedDataObject = obj.Adventures;
                        var list_newValueOfAdventuresOfPlayerSharedDataObject = olist_oldValueOfAdventuresOfPlayerSharedDataObject;
                        if (olist_oldValueOfAdventuresOfPlayerSharedDataObject == null) { olist_oldValueOfAdventuresOfPlayerSharedDataObject = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject>(); }
                        int lvalueOfAdventuresOfPlayerSharedDataObject = reader.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken osoInList_token = ProtoReader.StartSubItem(reader);
                            var oso = Read(default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject), reader);
							ProtoReader.EndSubItem(osoInList_token, reader);
							olist_oldValueOfAdventuresOfPlayerSharedDataObject.Add(oso);
                        } while (reader.TryReadFieldHeader(lvalueOfAdventuresOfPlayerSharedDataObject));
                        
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject> ogleichungOfAdventuresOfPlayerSharedDataObject = list_newValueOfAdventuresOfPlayerSharedDataObject;
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject> ogleichungOfAdventuresOfPlayerSharedDataObject_skip = (object)ogleichungOfAdventuresOfPlayerSharedDataObject == (object)olist_oldValueOfAdventuresOfPlayerSharedDataObject ? null : olist_oldValueOfAdventuresOfPlayerSharedDataObject;
                        if (ogleichungOfAdventuresOfPlayerSharedDataObject_skip != null) { obj.Adventures = ogleichungOfAdventuresOfPlayerSharedDataObject_skip; }
                        continue;
                    case 18:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        var olist_newValueOfCompletedCampaignsOfPlayerSharedDataObject = obj.CompletedCampaigns;
                        var list_oldValueOfCompletedCampaignsOfPlayerSharedDataObject = olist_newValueOfCompletedCampaignsOfPlayerSharedDataObject;
                        if (olist_newValueOfCompletedCampaignsOfPlayerSharedDataObject == null) { olist_newValueOfCompletedCampaignsOfPlayerSharedDataObject = new global::System.Collections.Generic.List<string>(); }
                        // Field 18 has only the one-entry-per-string loop, because strings are
                        // length-delimited and are not read in packed form here; each string is
                        // appended, duplicates included.
                        int lvalueOfCompletedCampaignsOfPlayerSharedDataObject = reader.FieldNumber;
                        do {olist_newValueOfCompletedCampaignsOfPlayerSharedDataObject.Add(reader.ReadString()); } while (reader.TryReadFieldHeader(lvalueOfCompletedCampaignsOfPlayerSharedDataObject));
                        
                        global::System.Collections.Generic.List<string> osimpleListOfPlayerSharedDataObject_3 = list_oldValueOfCompletedCampaignsOfPlayerSharedDataObject;
                        // The list is reassigned only when it was created in this branch, as with
                        // the integer lists.
                        global::System.Collections.Generic.List<string> osimpleListOfPlayerSharedDataObject_skip_3 = (object)osimpleListOfPlayerSharedDataObject_3 == (object)olist_newValueOfCompletedCampaignsOfPlayerSharedDataObject ? null : olist_newValueOfCompletedCampaignsOfPlayerSharedDataObject;
                        if (osimpleListOfPlayerSharedDataObject_skip_3 != null) { obj.CompletedCampaigns = osimpleListOfPlayerSharedDataObject_skip_3; }
                        continue;
                    case 19:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // The map in field 19 arrives as repeated entries, each a nested message
                        // read into one key and value pair. The pairs are merged into the existing
                        // dictionary when there is one.
                        var odictionaryOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject = obj.CurrentAvailableScoutTargetSessionSlots;
                        var list_newValueOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject = odictionaryOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject;
                        if (odictionaryOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject == null) { odictionaryOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject = new global::System.Collections.Generic.Dictionary<PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes, global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject>>(); }
                        int lvalueOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject = reader.FieldNumber;
                        do
                        {
                            // KeyValuePair is a struct, so the default pair passed in cannot be
                            // filled in place; the entry read from the sub-item is taken from the
                            // return value.
                            var odictEntry = new global::System.Collections.Generic.KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes, global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject>>();
                            ProtoBuf.SubItemToken odict_token = ProtoReader.StartSubItem(reader);
                            // The entry is added through IDictionary.Add, which throws
                            // ArgumentException when the key is already present. A repeated key in
                            // the input, or a key already in a pre-filled dictionary, therefore
                            // ends the read with an exception instead of overwriting.
                            var odictEntry2 = Read(odictEntry, reader);
                            ProtoReader.EndSubItem(odict_token, reader);
                            ((global::System.Collections.Generic.IDictionary<PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes, global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject>>)odictionaryOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject).Add(odictEntry2);
                        } while (reader.TryReadFieldHeader(lvalueOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject));
                        
                        // Here the first variable is the working dictionary and the second is the
                        // original, so the result is non-null only when the dictionary was created
                        // in this branch.
                        global::System.Collections.Generic.Dictionary<PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes,global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject>> odictionaryOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject_skip = (object)odictionaryOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject == (object)list_newValueOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject ? null : odictionaryOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject;
                        if (odictionaryOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject_skip != null) { obj.CurrentAvailableScoutTargetSessionSlots = odictionaryOfCurrentAvailableScoutTargetSessionSlotsOfPlayerSharedDataObject_skip; }
                        continue;
                    case 20:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        obj.AppliedSessionSlotSetup = reader.ReadString();
                        continue;
                    case 21:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        // PaymentHistory uses the same merge-into-existing pattern as Inventory.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject opaymentHistoryOfPlayerSharedDataObject = obj.PaymentHistory;
                        ProtoBuf.SubItemToken opaymentHistoryOfPlayerSharedDataObject_token = ProtoReader.StartSubItem(reader);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject opaymentHistoryOfPlayerSharedDataObject_value = Read(opaymentHistoryOfPlayerSharedDataObject, reader);
                        ProtoReader.EndSubItem(opaymentHistoryOfPlayerSharedDataObject_token, reader);
                        // A null result from the nested Read leaves the current PaymentHistory
                        // untouched.
                        if (opaymentHistoryOfPlayerSharedDataObject_value != null) { obj.PaymentHistory = opaymentHistoryOfPlayerSharedDataObject_value; }
                        
                        continue;
                    case 22:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        obj.NotificationUsageState = reader.ReadInt32();
                        continue;
                    case 23:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        obj.PlayerInputAge = reader.ReadInt32();
                        continue;
                    case 24:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        obj.CurrentEpisode = reader.ReadString();
                        continue;
                    // Unknown field numbers are skipped with SkipField, so messages carrying
                    // fields not listed here still decode. The object is still created, so a
                    // message holding only such fields yields an instance.
                    default:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
                        reader.SkipField();
                        continue;
                }
            // Reached when the message has no fields at all or only skipped ones; this keeps the
            // return value non-null even for an empty payload.
            if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject(), reader); }
            return obj;
        }

        /// <summary>
        /// Writes the quest log's three fields in number order and leaves out null or zero values
        /// entirely; the Read below treats an absent field as leaving the object's value untouched.
        /// obj must not be null, since GetType is called on it first.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject obj, ProtoWriter writer)
        {
            // Only the exact QuestLogSharedDataObject type is accepted; an instance of a derived
            // type makes ThrowUnexpectedSubtype throw before anything is written.
            if ((object)obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject), obj.GetType());
            string oNameIdOfQuestLogSharedDataObject = obj.NameId;
            // A null NameId writes nothing, while an empty string is written as a zero-length
            // field. The two read back differently: null leaves NameId as the target object holds
            // it, and empty sets it to an empty string.
            if (oNameIdOfQuestLogSharedDataObject != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(oNameIdOfQuestLogSharedDataObject, writer);
            }
            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject> oNameIdOfQuestLogSharedDataObject_2 = obj.Quests;
            // A null list writes nothing and an empty list also writes no entries, so on read both
            // leave Quests as the target object already has it.
            if (oNameIdOfQuestLogSharedDataObject_2 != null)
            {
                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject> lstValueOfQuestsOfQuestLogSharedDataObject = oNameIdOfQuestLogSharedDataObject_2;
                foreach (var oso in lstValueOfQuestsOfQuestLogSharedDataObject)
                {
                    // Each quest is written as its own field-2 entry, matching the do-while in
                    // Read that consumes consecutive field-2 headers.
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    // StartSubItem opens a length-delimited frame for the nested message, and
                    // EndSubItem with the same token closes it after the nested Write, so the pair
                    // must enclose exactly one nested Write.
                    ProtoBuf.SubItemToken oso_token = ProtoWriter.StartSubItem(oso, writer);
                    Write(oso, writer);
                    ProtoWriter.EndSubItem(oso_token, writer);
                }
            }
            int oLastMaxUniqueIdOfQuestLogSharedDataObject = obj.LastMaxUniqueId;
            // Zero is omitted, so a log whose LastMaxUniqueId is 0 produces no field 3, and a Read
            // that starts from an object holding another value keeps that value.
            if (oLastMaxUniqueIdOfQuestLogSharedDataObject != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(oLastMaxUniqueIdOfQuestLogSharedDataObject, writer);
            }
        }
        /// <summary>
        /// Merges one quest log message into obj, or into a new instance when obj is null, and
        /// returns a non-null object in every path. Its field handling mirrors the Write above, and
        /// the player Read reaches it through field 2's sub-item.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject obj, ProtoReader reader)
        {
            int fieldNumber;
            // The loop ends when the reader returns zero, which happens at the end of this quest
            // log's sub-item when called from the player Read.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject(), reader); }
                        obj.NameId = reader.ReadString();
                        continue;
                    case 2:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject(), reader); }
                        // Quests use the same append-into-existing pattern as the player lists: an
                        // existing list is extended, and a null one is replaced by a new list
                        // holding the quests read.
                        var list_oldValueOfQuestsOfQuestLogSharedDataObject = obj.Quests;
                        var list_newValueOfQuestsOfQuestLogSharedDataObject = list_oldValueOfQuestsOfQuestLogSharedDataObject;
                        if (list_oldValueOfQuestsOfQuestLogSharedDataObject == null) { list_oldValueOfQuestsOfQuestLogSharedDataObject = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject>(); }
                        int lvalueOfQuestsOfQuestLogSharedDataObject = reader.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken osoInList_token = ProtoReader.StartSubItem(reader);
                            // Passing default gives the nested Read no existing quest to merge
                            // into, so each entry is read as a separate element.
                            var oso = Read(default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject), reader);
							ProtoReader.EndSubItem(osoInList_token, reader);
							list_oldValueOfQuestsOfQuestLogSharedDataObject.Add(oso);
                        } while (reader.TryReadFieldHeader(lvalueOfQuestsOfQuestLogSharedDataObject));
                        
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject> ogleichungOfQuestsOfQuestLogSharedDataObject = list_newValueOfQuestsOfQuestLogSharedDataObject;
                        // Example: with Quests null and headers 2, 2, 3, two quests go into a new
                        // list that is assigned here, then case 3 reads LastMaxUniqueId.
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject> ogleichungOfQuestsOfQuestLogSharedDataObject_skip = (object)ogleichungOfQuestsOfQuestLogSharedDataObject == (object)list_oldValueOfQuestsOfQuestLogSharedDataObject ? null : list_oldValueOfQuestsOfQuestLogSharedDataObject;
                        if (ogleichungOfQuestsOfQuestLogSharedDataObject_skip != null) { obj.Quests = ogleichungOfQuestsOfQuestLogSharedDataObject_skip; }
                        continue;
                    case 3:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject(), reader); }
                        // Reads the varint that Write emits for field 3 with WriteInt32.
                        obj.LastMaxUniqueId = reader.ReadInt32();
                        continue;
                    default:
                        if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject(), reader); }
                        // SkipField discards any field number not handled above, keeping the
                        // reader aligned for the next header.
                        reader.SkipField();
                        continue;
                }
            // Ensures an empty quest log payload still yields an object.
            if (obj == null) { ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject(), reader); }
            return obj;
        }
    }
}
#pragma warning restore CS1591, CS0612, NS1591
