/*
 * Serializes and deserializes two server reply objects, a collect-item result and a sell result,
 * in protocol buffer wire format, as part of a shared TypeModel partial class. Each Write walks
 * its fields in ascending number and skips unset ones. It hands each nested object to the matching
 * Write overload inside a length-prefixed sub-item. Each Read loops over field headers, creating
 * its target lazily, merging into any existing nested object or list, and skipping unknown fields.
 * Both replies carry the same inventory, quest and social change payloads, under fields 7 to 9 in
 * one and 1 to 3 in the other. Enums map member by member to fixed wire numbers, and unmapped
 * values throw in both directions.
 */
#pragma warning disable CS1591

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes a collect-item reply as fields 1 to 10 in ascending order. Null references, a
        /// zero target id and a None error are left out entirely, so a reader cannot tell them
        /// apart from a field that was never sent.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject obj, global::ProtoBuf.ProtoWriter dest)
        {
            // An exact type match is required, so a subclass instance is rejected rather than
            // written with only the fields listed here. The caller must pass a non-null obj, since
            // GetType on null throws.
            if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject), obj.GetType());
            // A null list and an empty list both produce no bytes. After a round trip into a fresh
            // object, an empty list therefore comes back as null, because Read creates a list only
            // when field 1 appears.
            if (obj.NewScoutTargetHotspots != null)
            {
            var tail = obj.NewScoutTargetHotspots;
            foreach(var item in tail)
            {
            // Every element gets its own field-1 header, so a list of three hotspots becomes three
            // separate field-1 records rather than one combined block.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            // StartSubItem opens a length-prefixed nested message. The returned token must be
            // handed to EndSubItem after the nested Write so the prefix can be completed with the
            // element's byte count. Elements are expected to be non-null, since the nested Write
            // starts with a GetType call on them.
            ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            // The overload is picked by the element's static type and writes the hotspot's own
            // fields inside this sub-item.
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            }
            if (obj.RemovedScoutTargetHotspot != null)
            {
                // A single nested object uses the same sub-item pattern as a list element, but
                // appears at most once.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.RemovedScoutTargetHotspot, dest);
                Write(obj.RemovedScoutTargetHotspot, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            if (obj.AssociatedScoutTargetId != 0)
            {
                // The id goes out as a plain int32 varint. Under standard int32 encoding, a
                // negative id is still written, taking ten bytes on the wire.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(obj.AssociatedScoutTargetId, dest);
            }
            // None is the default and is omitted. Because of this guard, the None case in
            // the switch below never runs here.
            if (obj.Error != global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError.None)
            {
                // The header is written before the switch, so the enum value that follows must
                // come out of one of the switch arms.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                var typedValue = obj.Error;
                // Only None has a wire number for this enum. Any other value reaching this
                // point throws through ThrowEnumException instead of being written as an unknown
                // number.
                switch(typedValue)
                {
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError.None:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, typedValue);
                        break;
                }
            }
            // An empty string differs from null here: "" is written as a zero-length field 5 and
            // reads back as "", while null writes nothing.
            if (obj.ErrorText != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.ErrorText, dest);
            }
            // Field 6 repeats the field-1 pattern with scout target elements: one header and one
            // sub-item per list entry.
            if (obj.RemoveScoutTargets != null)
            {
            var tail = obj.RemoveScoutTargets;
            foreach(var item in tail)
            {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            }
            // This change payload shares its Write overload with field 1 of the sell result, so
            // changes to that overload affect both replies.
            if (obj.InventoryChanges != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.InventoryChanges, dest);
                Write(obj.InventoryChanges, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            if (obj.QuestChanges != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.QuestChanges, dest);
                Write(obj.QuestChanges, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            if (obj.SocialChanges != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.SocialChanges, dest);
                Write(obj.SocialChanges, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            if (obj.CompletedCampaignsToRemove != null)
            {
            // The campaign strings are written straight into field 10 with no sub-item token,
            // because a string is already length-delimited on the wire.
            var tail = obj.CompletedCampaignsToRemove;
            foreach(var item in tail)
            {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(item, dest);
            }
            }
        }

        /// <summary>
        /// Reads one collect-item reply, merging into obj when a non-null instance is passed in. It
        /// creates a new instance otherwise and returns the instance either way.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns 0 at the end of the enclosing sub-item or stream, which ends
            // the loop. Each positive number is dispatched to its field below.
            while ((num = source.ReadFieldHeader()) > 0)
            {
            switch (num)
            {
                case 1:
                {
                    // The target is created on the first field actually seen. NoteObject registers
                    // the new instance with the reader before its fields are filled.
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject> tmp;
                    // If the target already holds a list, new hotspots are appended to it; a fresh
                    // list is made only when none exists.
                    var oldVal = tmp = obj.NewScoutTargetHotspots;
                    if (oldVal == null)
                    {
                        tmp = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>();
                    }
                    // The current field number is remembered so the inner loop consumes only
                    // consecutive headers with that same number.
                    var field = source.FieldNumber;
                    // A do-while is used because the outer loop has already consumed the first
                    // header. For wire order 1,1,3,1, the first visit adds two hotspots. Field 3
                    // is then handled, and the second visit to case 1 finds the list already set
                    // and appends a third.
                    do
                    {
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // The null cast selects the hotspot overload and makes the nested Read
                        // build a fresh element for each record.
                        var item = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject)null, source);
                        // EndSubItem is paired with the token from StartSubItem and closes the
                        // nested message's length boundary before the next header is read.
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        tmp.Add(item);
                    } while(source.TryReadFieldHeader(field));

                    // The property is assigned only when a new list was created, because an
                    // existing list has already been extended in place.
                    if (!object.ReferenceEquals(oldVal, tmp))
                    {
                        obj.NewScoutTargetHotspots = tmp;
                    }
                    break;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject val;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Passing the current value lets a repeated field 2 merge into the same
                    // hotspot instead of replacing it.
                    val = Read(obj.RemovedScoutTargetHotspot, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (val != null)
                    {
                        obj.RemovedScoutTargetHotspot = val;
                    }
                    break;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    // If field 3 appears more than once, the last value read wins.
                    obj.AssociatedScoutTargetId = source.ReadInt32();
                    break;
                }
                case 4:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    int enumValue = source.ReadInt32();
                    // Only wire value 0 is accepted. Any other number, such as 2 from a sender
                    // with more error codes, throws and aborts the whole read.
                    switch(enumValue)
                    {
                        case 0:
                            obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError.None;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError), enumValue);
                            break;
                    }

                    break;
                }
                case 5:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    global::System.String str;
                    // The string is stored only when ReadString yields non-null. A repeated field
                    // 5 leaves the last value in place.
                    if ((str = source.ReadString()) != null)
                    {
                        obj.ErrorText = str;
                    }
                    break;
                }
                case 6:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> tmp;
                    // This follows the same append-or-create rule as field 1, applied to the scout
                    // target removal list.
                    var oldVal = tmp = obj.RemoveScoutTargets;
                    if (oldVal == null)
                    {
                        tmp = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>();
                    }
                    var field = source.FieldNumber;
                    do
                    {
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each scout target element is read into a fresh instance inside its own
                        // sub-item.
                        var item = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject)null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        tmp.Add(item);
                    } while(source.TryReadFieldHeader(field));

                    // Reassignment happens only for a newly created list, matching field 1.
                    if (!object.ReferenceEquals(oldVal, tmp))
                    {
                        obj.RemoveScoutTargets = tmp;
                    }
                    break;
                }
                case 7:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    val = Read(obj.InventoryChanges, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (val != null)
                    {
                        obj.InventoryChanges = val;
                    }
                    break;
                }
                case 8:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    val = Read(obj.QuestChanges, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (val != null)
                    {
                        obj.QuestChanges = val;
                    }
                    break;
                }
                case 9:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    val = Read(obj.SocialChanges, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (val != null)
                    {
                        obj.SocialChanges = val;
                    }
                    break;
                }
                case 10:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    System.Collections.Generic.List<global::System.String> tmp;
                    // Campaign strings follow the append-or-create rule, so non-adjacent field-10
                    // runs end up in one list in wire order.
                    var oldVal = tmp = obj.CompletedCampaignsToRemove;
                    if (oldVal == null)
                    {
                        tmp = new global::System.Collections.Generic.List<global::System.String>();
                    }
                    var field = source.FieldNumber;
                    do
                    {
                        // Each string is read directly, without a sub-item token, since the string
                        // value itself carries the length.
                        tmp.Add(source.ReadString());
                    } while(source.TryReadFieldHeader(field));

                    if (!object.ReferenceEquals(oldVal, tmp))
                    {
                        obj.CompletedCampaignsToRemove = tmp;
                    }
                    break;
                }
                default:
                {
                    // The target is created even for an unknown field, so a message holding only
                    // unknown fields still yields an instance.
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    // SkipField consumes the unknown field's payload according to its wire type,
                    // so the loop resumes at the next header. Unknown fields are discarded, not
                    // kept on the object.
                    source.SkipField();
                    break;
                }
            }
            }
            // A message with zero fields still returns a new default instance, so callers get a
            // non-null result whenever this method returns.
            if (obj == null)
            {
                obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }

        /// <summary>
        /// Writes a sell reply as fields 1 to 5 in ascending order. Null nested objects, null text
        /// and the None error are left out.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject obj, global::ProtoBuf.ProtoWriter dest)
        {
            // The same exact-type rule applies: subclasses throw, and obj must be non-null.
            if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject), obj.GetType());
            if (obj.InventoryChanges != null)
            {
                // The inventory change payload is field 1 here but field 7 in the collect reply;
                // only the number differs, and the nested encoding is shared.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.InventoryChanges, dest);
                Write(obj.InventoryChanges, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            if (obj.QuestChanges != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.QuestChanges, dest);
                Write(obj.QuestChanges, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            if (obj.SocialChanges != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.SocialChanges, dest);
                Write(obj.SocialChanges, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            // None is omitted on the wire and restored by default on read.
            if (obj.Error != global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError.None)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                var typedValue = obj.Error;
                // Wire numbers come from this explicit mapping, not from the enum's underlying
                // values. For example, FlockerInEvolution is always written as 2, even if the C#
                // members are reordered.
                switch(typedValue)
                {
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError.None:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError.OnlyOneFlockerLeft:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError.FlockerInEvolution:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError.FlockerNull:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError.FlockerOnAdventure:
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    default:
                        // Any value outside the five named members, such as an integer cast to the
                        // enum, throws instead of being written.
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, typedValue);
                        break;
                }
            }
            if (obj.ErrorText != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                // As in the collect reply, "" is written as an empty field while null is omitted.
                global::ProtoBuf.ProtoWriter.WriteString(obj.ErrorText, dest);
            }
        }

        /// <summary>
        /// Reads one sell reply with the same lazy creation, merging and unknown-field skipping as
        /// the collect reply Read.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject obj, global::ProtoBuf.ProtoReader source)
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
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // The existing inventory change object, if any, is passed in, so a repeated
                    // field 1 merges into it rather than replacing it.
                    val = Read(obj.InventoryChanges, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (val != null)
                    {
                        obj.InventoryChanges = val;
                    }
                    break;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Quest changes merge the same way; the property is replaced only when a
                    // non-null result comes back.
                    val = Read(obj.QuestChanges, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (val != null)
                    {
                        obj.QuestChanges = val;
                    }
                    break;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Social changes merge the same way as fields 1 and 2.
                    val = Read(obj.SocialChanges, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (val != null)
                    {
                        obj.SocialChanges = val;
                    }
                    break;
                }
                case 4:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    int enumValue = source.ReadInt32();
                    // This is the inverse of the write mapping: 0 to 4 map back to the five
                    // members, so 3 becomes FlockerNull. A value of 5 or a negative number throws.
                    switch(enumValue)
                    {
                        case 0:
                            obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError.None;
                            break;
                        case 1:
                            obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError.OnlyOneFlockerLeft;
                            break;
                        case 2:
                            obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError.FlockerInEvolution;
                            break;
                        case 3:
                            obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError.FlockerNull;
                            break;
                        case 4:
                            obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError.FlockerOnAdventure;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError), enumValue);
                            break;
                    }

                    break;
                }
                case 5:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    global::System.String str;
                    // Text is stored only when non-null, and the last occurrence wins.
                    if ((str = source.ReadString()) != null)
                    {
                        obj.ErrorText = str;
                    }
                    break;
                }
                default:
                {
                    if (obj == null)
                    {
                        obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    // Unknown fields are skipped by wire type, so extra fields from another sender
                    // do not stop the read.
                    source.SkipField();
                    break;
                }
            }
            }
            // A sell reply with no fields at all still comes back as a default, non-null instance.
            if (obj == null)
            {
                obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }

    }
}
#pragma warning restore CS1591
