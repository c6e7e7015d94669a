/*
 * Converts an InventoryChangesSharedDataObject to and from the protobuf wire format by hand, as
 * part of the Serialization type model. Write emits eight lists of nested messages as fields 1 to
 * 8, with each element length-prefixed and encoded by the Write overload for its own type. It then
 * emits four integer lists as fields 9 to 12, one varint per element. Read walks field headers
 * until the message ends and dispatches on field number into the matching list, calling the Read
 * overload for each element type, so the two methods must agree on every field number. Fields may
 * arrive in any order, and unknown numbers are skipped.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
namespace PELVAVIO.Shared.Models {
    public sealed partial class Serialization : TypeModel  {
/// <summary>
/// Writes only the body of the message: the caller must already have written this object's own
/// field header and opened its sub-item, the same way this method does for each nested element.
/// Lists are emitted in field-number order 1 to 12. A null list writes nothing, and an empty list
/// also writes nothing, so the two give identical bytes and cannot be told apart after a round
/// trip.
/// </summary>
private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject obj, ProtoWriter dest)
{
    // Exact type check: a derived instance would otherwise be written without its extra members,
    // so any subtype makes ThrowUnexpectedSubtype throw instead of being silently cut down.
    if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject))
    {
        TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject), obj.GetType());
    }
    // Each message-list field is unpacked, so the header is repeated before every element. With
    // two basic items the output is header 0x0A (field 1 shifted left three bits, OR wire type 2),
    // a length, the first body, then 0x0A again with the second length and body.
    if (obj.BasicItems != null)
    {
        // The enumerator with Dispose in a finally block is the expanded form of foreach. If the
        // list is added to or removed from while it is being written, MoveNext throws
        // InvalidOperationException.
        List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject>.Enumerator en = obj.BasicItems.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject item = en.Current;
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // StartSubItem opens a length-prefixed region and EndSubItem closes it once the
                // nested body is written. The token must be ended on the same writer before the
                // next header is written.
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                // Overload resolution picks the Write taking BasicItemSharedDataObject, which
                // writes that element's own fields inside the open sub-item.
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
    if (obj.NonStackableItems != null)
    {
        List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject>.Enumerator en = obj.NonStackableItems.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject item = en.Current;
                // Field 2 follows the same pattern as field 1, with each element delegated to the
                // NonStackableItemSharedDataObject overload.
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
    if (obj.QuestItems != null)
    {
        List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject>.Enumerator en = obj.QuestItems.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject item = en.Current;
                // Field 3: quest items, one length-prefixed element per header.
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
    if (obj.FlockerParts != null)
    {
        List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject>.Enumerator en = obj.FlockerParts.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject item = en.Current;
                // Field 4: flocker part items, encoded by the FlockerPartItemSharedDataObject
                // overload.
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
    if (obj.Flockers != null)
    {
        List<PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject>.Enumerator en = obj.Flockers.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject item = en.Current;
                // Field 5: flockers, encoded by the FlockerSharedDataObject overload.
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
    if (obj.RemovedItems != null)
    {
        List<PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo>.Enumerator en = obj.RemovedItems.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo item = en.Current;
                // Field 6: removal entries, encoded by the ItemRemoveInfo overload.
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
    if (obj.TimerChanges != null)
    {
        List<PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject>.Enumerator en = obj.TimerChanges.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject item = en.Current;
                // Field 7: timer changes, encoded by the TimerSharedDataObject overload.
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
    if (obj.TimerRemoves != null)
    {
        List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference>.Enumerator en = obj.TimerRemoves.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference item = en.Current;
                // Field 8: timer removals, encoded by the TimerReference overload. This is the
                // last message-list field before the integer lists.
                ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
    // Integer lists use wire type Variant with one header per value, not a packed block; Read
    // accepts both forms. For values [3, 7] this writes 0x48 0x03 0x48 0x07, because field 9 with
    // wire type 0 gives the header (9 << 3) | 0 = 72.
    if (obj.FlockerCollectionAdditions != null)
    {
        List<int>.Enumerator en = obj.FlockerCollectionAdditions.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                int item = en.Current;
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
                // Negative values are valid here, but under protobuf int32 rules they take ten
                // bytes each as varints.
                ProtoWriter.WriteInt32(item, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
    if (obj.PigCollectionAdditions != null)
    {
        List<int>.Enumerator en = obj.PigCollectionAdditions.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                int item = en.Current;
                // Field 10 gives the header (10 << 3) | 0 = 80, which is 0x50, before each value.
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
    if (obj.ClaimedFlockerCollectionRewards != null)
    {
        List<int>.Enumerator en = obj.ClaimedFlockerCollectionRewards.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                int item = en.Current;
                // Field 11 gives the header 88, which is 0x58, repeated before each value.
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
    if (obj.ClaimedPigCollectionRewards != null)
    {
        List<int>.Enumerator en = obj.ClaimedPigCollectionRewards.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                int item = en.Current;
                // Field 12 gives the header 96, which is 0x60. This is the highest field number
                // Write emits.
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item, dest);
            }
        }
        finally
        {
            en.Dispose();
        }
    }
}

/// <summary>
/// Deserializes into obj when one is supplied, merging: lists it already holds get new elements
/// appended rather than replaced. When obj is null, a new instance is created on the first field
/// read, or after the loop if the message had no fields, so the result is never null. The reader
/// must already be positioned inside this message's bounds. ReadFieldHeader returns 0 at the end of
/// those bounds, which stops the loop.
/// </summary>
private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject obj, ProtoReader source)
{
    int fieldNumber;
    // Fields are handled in whatever order they appear. If a field number shows up again after
    // other fields, it lands in the same case and appends to the list built the first time.
    while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber)
    {
        case 1:
            // The object is created only once a field is seen. NoteObject registers the new
            // instance with the reader's object tracking before any children are read.
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                // tmp starts as the list the object already holds, and oldVal remembers it, so
                // afterwards the code can tell whether a fresh list had to be created.
                List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject> tmp = obj.BasicItems, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject>();
                }
                // The field number is saved so the loop continues only while the next header
                // carries the same number. TryReadFieldHeader consumes the header on a match and
                // leaves the stream untouched otherwise, so the outer loop then reads the next,
                // different field.
                int field = source.FieldNumber;
                do
                {
                    List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject> tmp0 = tmp;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    // A null target makes the element's Read overload create a fresh instance, so
                    // incoming elements are never merged into existing ones.
                    PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject newItem = Read((PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject)null, source);
                    // EndSubItem checks that the element body consumed exactly its length prefix.
                    // A body that reads too little or too much fails here instead of shifting the
                    // reader into the following fields.
                    ProtoReader.EndSubItem(token, source);
                    tmp0.Add(newItem);
                } while (source.TryReadFieldHeader(field));
                // If tmp is still the list the object already held, the items were appended in
                // place and the setter is skipped; only a newly created list is assigned. For
                // example, if BasicItems was null and two field-1 elements arrive, a new two-item
                // list is assigned. If BasicItems already held one item, the same bytes leave it
                // with three and no assignment.
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.BasicItems = oldVal;
                }
            }
            break;
        // Field 2 follows the same read-append-assign pattern as field 1.
        case 2:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject> tmp = obj.NonStackableItems, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject>();
                }
                int field = source.FieldNumber;
                do
                {
                    List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject> tmp0 = tmp;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject newItem = Read((PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject)null, source);
                    ProtoReader.EndSubItem(token, source);
                    tmp0.Add(newItem);
                } while (source.TryReadFieldHeader(field));
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.NonStackableItems = oldVal;
                }
            }
            break;
        // Field 3 reads quest items the same way.
        case 3:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject> tmp = obj.QuestItems, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject>();
                }
                int field = source.FieldNumber;
                do
                {
                    List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject> tmp0 = tmp;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject newItem = Read((PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject)null, source);
                    ProtoReader.EndSubItem(token, source);
                    tmp0.Add(newItem);
                } while (source.TryReadFieldHeader(field));
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.QuestItems = oldVal;
                }
            }
            break;
        // Field 4 reads flocker parts the same way.
        case 4:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject> tmp = obj.FlockerParts, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject>();
                }
                int field = source.FieldNumber;
                do
                {
                    List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject> tmp0 = tmp;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject newItem = Read((PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject)null, source);
                    ProtoReader.EndSubItem(token, source);
                    tmp0.Add(newItem);
                } while (source.TryReadFieldHeader(field));
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.FlockerParts = oldVal;
                }
            }
            break;
        // Field 5 reads flockers the same way.
        case 5:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                List<PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject> tmp = obj.Flockers, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject>();
                }
                int field = source.FieldNumber;
                do
                {
                    List<PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject> tmp0 = tmp;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject newItem = Read((PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject)null, source);
                    ProtoReader.EndSubItem(token, source);
                    tmp0.Add(newItem);
                } while (source.TryReadFieldHeader(field));
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.Flockers = oldVal;
                }
            }
            break;
        // Field 6 reads removal entries the same way.
        case 6:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                List<PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo> tmp = obj.RemovedItems, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo>();
                }
                int field = source.FieldNumber;
                do
                {
                    List<PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo> tmp0 = tmp;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo newItem = Read((PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo)null, source);
                    ProtoReader.EndSubItem(token, source);
                    tmp0.Add(newItem);
                } while (source.TryReadFieldHeader(field));
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.RemovedItems = oldVal;
                }
            }
            break;
        // Field 7 reads timer changes the same way.
        case 7:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                List<PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject> tmp = obj.TimerChanges, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject>();
                }
                int field = source.FieldNumber;
                do
                {
                    List<PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject> tmp0 = tmp;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject newItem = Read((PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject)null, source);
                    ProtoReader.EndSubItem(token, source);
                    tmp0.Add(newItem);
                } while (source.TryReadFieldHeader(field));
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.TimerChanges = oldVal;
                }
            }
            break;
        // Field 8 reads timer removals. This is the last message-list field; the cases after it
        // read integers.
        case 8:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference> tmp = obj.TimerRemoves, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference>();
                }
                int field = source.FieldNumber;
                do
                {
                    List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference> tmp0 = tmp;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference newItem = Read((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference)null, source);
                    ProtoReader.EndSubItem(token, source);
                    tmp0.Add(newItem);
                } while (source.TryReadFieldHeader(field));
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.TimerRemoves = oldVal;
                }
            }
            break;
        // The integer fields accept both encodings of an int list: separate varints each with its
        // own header, as Write emits them, or one packed length-prefixed block.
        case 9:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                List<int> tmp = obj.FlockerCollectionAdditions, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<int>();
                }
                // Wire type String means packed: the header is (9 << 3) | 2 = 74, then a length,
                // then varints back to back. Any other wire type is treated as one unpacked value
                // per header, read in a run for as long as the same field number repeats.
                if (source.WireType != WireType.String)
                {
                    int field = source.FieldNumber;
                    do
                    {
                        tmp.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(field));
                }
                else
                {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    // HasSubValue stays true while bytes remain in the packed block. Packed [3, 7]
                    // arrives as length 2 followed by the values 3 and 7, and reading stops at the
                    // block's end.
                    while (ProtoReader.HasSubValue(WireType.Variant, source))
                    {
                        tmp.Add(source.ReadInt32());
                    }
                    // Closing the token checks that the packed block was consumed exactly, then
                    // returns the reader to the enclosing message.
                    ProtoReader.EndSubItem(token, source);
                }
                // As with the message lists, only a newly created list is assigned. An existing
                // FlockerCollectionAdditions keeps its earlier values, and the new ones go after
                // them.
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.FlockerCollectionAdditions = oldVal;
                }
            }
            break;
        // Field 10 is decoded the same way as field 9: unpacked or packed, appended to
        // PigCollectionAdditions.
        case 10:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                List<int> tmp = obj.PigCollectionAdditions, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<int>();
                }
                if (source.WireType != WireType.String)
                {
                    int field = source.FieldNumber;
                    do
                    {
                        tmp.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(field));
                }
                else
                {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    while (ProtoReader.HasSubValue(WireType.Variant, source))
                    {
                        tmp.Add(source.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token, source);
                }
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.PigCollectionAdditions = oldVal;
                }
            }
            break;
        // Field 11 is decoded the same way, into ClaimedFlockerCollectionRewards.
        case 11:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                List<int> tmp = obj.ClaimedFlockerCollectionRewards, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<int>();
                }
                if (source.WireType != WireType.String)
                {
                    int field = source.FieldNumber;
                    do
                    {
                        tmp.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(field));
                }
                else
                {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    while (ProtoReader.HasSubValue(WireType.Variant, source))
                    {
                        tmp.Add(source.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token, source);
                }
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.ClaimedFlockerCollectionRewards = oldVal;
                }
            }
            break;
        // Field 12 is decoded the same way, into ClaimedPigCollectionRewards.
        case 12:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            {
                List<int> tmp = obj.ClaimedPigCollectionRewards, oldVal = tmp;
                if (tmp == null)
                {
                    tmp = new List<int>();
                }
                if (source.WireType != WireType.String)
                {
                    int field = source.FieldNumber;
                    do
                    {
                        tmp.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(field));
                }
                else
                {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    while (ProtoReader.HasSubValue(WireType.Variant, source))
                    {
                        tmp.Add(source.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token, source);
                }
                oldVal = (oldVal == tmp ? null : tmp);
                if (oldVal != null)
                {
                    obj.ClaimedPigCollectionRewards = oldVal;
                }
            }
            break;
        // Unknown field numbers are skipped according to their wire type, so data containing extra
        // fields still decodes. The object is still created, so a message holding only unknown
        // fields yields an empty instance.
        default:
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
            }
            source.SkipField();
            break;
    }
    // This is reached when the message had no fields at all and no obj was passed in; an empty
    // instance is returned rather than null.
    if (obj == null)
    {
        ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(), source);
    }
    return obj;
}
    }
}
