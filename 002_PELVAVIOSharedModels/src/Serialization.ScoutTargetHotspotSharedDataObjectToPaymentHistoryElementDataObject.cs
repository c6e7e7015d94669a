/*
 * Converts scout-target map objects and payment-history objects to and from the protocol buffer
 * wire format through protobuf-net's ProtoReader and ProtoWriter, as static Read and Write
 * overloads on the partial Serialization type model. Each Write checks the exact runtime type,
 * then emits fields in ascending field-number order, skipping null strings, null lists, zeros and
 * false. Each Read loops over field headers until the reader reports the end of the current
 * message, creates the target object on the first field, and always returns a non-null instance.
 * Nested messages and list elements are framed by matching StartSubItem and EndSubItem calls
 * around a call to the element type's own overload, so payment histories nest payment elements and
 * scout targets nest hotspots, which in turn nest loot results.
 */
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;

namespace PELVAVIO.Shared.Models
{
  public sealed partial class Serialization : TypeModel
  {
    /// <summary>
    /// Rebuilds a hotspot from a message: fields 1 to 7 map to NameId, UniqueId, ResolveDepth,
    /// HotspotSlotIndex, DroppedLoot, ZoneIndex and TargetIds, and any other field number is
    /// skipped. When obj is passed in, fields are merged into it; when it is null, a fresh instance
    /// is made.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject Read(
      PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject obj,
      global::ProtoBuf.ProtoReader source)
    {
      int field1;
      // ReadFieldHeader returns zero at the end of the current message or sub-item, which ends the
      // loop; inside a sub-item that end is fixed by the caller's StartSubItem.
      while ((field1 = source.ReadFieldHeader()) > 0)
      {
        // The instance is created only once a field arrives, so a caller-supplied object is filled
        // in place and a null one is created on first use; NoteObject registers the new instance
        // with the reader straight after construction.
        if (obj == null)
        {
          obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject();
          global::ProtoBuf.ProtoReader.NoteObject((object) obj, source);
        }
        switch (field1)
        {
          case 1:
          {
            string nameId = source.ReadString();
            // A null result leaves any existing NameId untouched rather than clearing it.
            if (nameId != null)
              obj.NameId = nameId;
            break;
          }
          case 2:
            obj.UniqueId = source.ReadInt32();
            break;
          case 3:
            obj.ResolveDepth = source.ReadInt32();
            break;
          case 4:
            obj.HotspotSlotIndex = source.ReadInt32();
            break;
          case 5:
          {
            List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> droppedLoot = obj.DroppedLoot;
            // Reuses the existing list when present, so decoded entries are appended to what obj
            // already holds; for example, a hotspot whose DroppedLoot already has 2 entries and
            // whose stream has 3 field-5 entries ends with 5.
            List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> lootList = droppedLoot ?? new List<PELVAVIO.Shared.vLatest.Generic.LootDropResult>();
            // Remembering the field number lets TryReadFieldHeader below consume the next header
            // only when it repeats field 5, so a run of adjacent entries is read in one pass; a
            // later, non-adjacent field 5 re-enters this case and appends to the same list,
            // because the list has been assigned to obj by then.
            int lootField = source.FieldNumber;
            do
            {
              // Each loot entry is a length-delimited sub-message; the token from StartSubItem
              // must be passed back to EndSubItem so the reader checks the entry's length and
              // resumes at the parent's next header.
              global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
              // Passing null makes the LootDropResult overload create a fresh object for every
              // entry instead of merging into a shared one.
              PELVAVIO.Shared.vLatest.Generic.LootDropResult item = Serialization.Read((PELVAVIO.Shared.vLatest.Generic.LootDropResult) null, source);
              global::ProtoBuf.ProtoReader.EndSubItem(token, source);
              lootList.Add(item);
            }
            while (source.TryReadFieldHeader(lootField));
            // Only a newly created list needs assigning; an existing one was filled in place.
            if (lootList != droppedLoot)
              obj.DroppedLoot = lootList;
            break;
          }
          case 6:
            obj.ZoneIndex = source.ReadInt32();
            break;
          case 7:
          {
            List<string> targetIds = obj.TargetIds;
            List<string> idList = targetIds ?? new List<string>();
            int idField = source.FieldNumber;
            do
            {
              // String entries are plain length-delimited values, so no sub-item framing is
              // needed; like case 5, this appends to an existing TargetIds list.
              idList.Add(source.ReadString());
            }
            while (source.TryReadFieldHeader(idField));
            if (idList != targetIds)
              obj.TargetIds = idList;
            break;
          }
          // Unknown field numbers are skipped according to their wire type, so unrecognised data
          // is ignored rather than rejected.
          default:
            source.SkipField();
            break;
        }
      }
      // An empty message, or one holding only unknown fields, still yields a default instance, so
      // list entries built from it are never null.
      if (obj == null)
      {
        obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject();
        global::ProtoBuf.ProtoReader.NoteObject((object) obj, source);
      }
      return obj;
    }

    /// <summary>
    /// Writes a scout target as fields 1 to 10; each scalar is written only when it differs from
    /// its default, and the method returns early at the last field because nothing follows it. obj
    /// must be non-null, since GetType is called on it first.
    /// </summary>
    private static void Write(
      PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject obj,
      global::ProtoBuf.ProtoWriter ctx)
    {
      // The exact-type comparison makes an instance of a derived type throw through
      // ThrowUnexpectedSubtype instead of being written with only the base fields.
      if (obj.GetType() != typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject), obj.GetType());
      string nameId = obj.NameId;
      if (nameId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, ctx);
        global::ProtoBuf.ProtoWriter.WriteString(nameId, ctx);
      }
      float positionX = obj.PositionX;
      // The float is widened to double for the comparison; 0.0 and -0.0 both compare equal to zero
      // and are omitted, while NaN compares unequal and is written as four Fixed32 bytes.
      if ((double) positionX != 0.0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, ctx);
        global::ProtoBuf.ProtoWriter.WriteSingle(positionX, ctx);
      }
      float positionZ = obj.PositionZ;
      if ((double) positionZ != 0.0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, ctx);
        global::ProtoBuf.ProtoWriter.WriteSingle(positionZ, ctx);
      }
      long spawnTimeStamp = obj.SpawnTimeStamp;
      // Int64 goes out as a varint, so small values stay short, while a negative value takes ten
      // bytes.
      if (spawnTimeStamp != 0L)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, ctx);
        global::ProtoBuf.ProtoWriter.WriteInt64(spawnTimeStamp, ctx);
      }
      List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject> scoutTargetHotspots = obj.ScoutTargetHotspots;
      // A null list writes nothing, and an empty list also writes nothing, so a reader sees no
      // field 5 in either case and keeps whatever ScoutTargetHotspots list it started with.
      if (scoutTargetHotspots != null)
      {
        foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject obj1 in scoutTargetHotspots)
        {
          // Every hotspot repeats the field-5 header and is framed as its own length-delimited
          // sub-item, the unpacked layout that the reader's TryReadFieldHeader loop consumes; the
          // element itself is written by the hotspot Write overload.
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, ctx);
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) obj1, ctx);
          Serialization.Write(obj1, ctx);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, ctx);
        }
      }
      bool isScouted = obj.IsScouted;
      // Booleans are written only when true, so false is carried by the field's absence.
      if (isScouted)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, ctx);
        global::ProtoBuf.ProtoWriter.WriteBoolean(isScouted, ctx);
      }
      int zoneIndex = obj.ZoneIndex;
      // WriteInt32 sign-extends a negative ZoneIndex to a ten-byte varint; zero is omitted.
      if (zoneIndex != 0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, ctx);
        global::ProtoBuf.ProtoWriter.WriteInt32(zoneIndex, ctx);
      }
      // PositionY carries field 8 while X and Z carry 2 and 3, so it comes after ZoneIndex in the
      // output; readers match fields by number, so this order does not affect decoding.
      float positionY = obj.PositionY;
      if ((double) positionY != 0.0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, ctx);
        global::ProtoBuf.ProtoWriter.WriteSingle(positionY, ctx);
      }
      int uniqueId = obj.UniqueId;
      if (uniqueId != 0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, ctx);
        global::ProtoBuf.ProtoWriter.WriteInt32(uniqueId, ctx);
      }
      string spawnLocationId = obj.SpawnLocationId;
      // Returns on null because field 10 is the last one written.
      if (spawnLocationId == null)
        return;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, ctx);
      global::ProtoBuf.ProtoWriter.WriteString(spawnLocationId, ctx);
    }

    /// <summary>
    /// Mirrors the scout-target Write: each field number from 1 to 10 sets the property it came
    /// from, with floats read from Fixed32 and ids, counts and the timestamp from varints. Missing
    /// fields leave obj's existing values, and unknown numbers are skipped.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject Read(
      PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject obj,
      global::ProtoBuf.ProtoReader source)
    {
      int field1;
      while ((field1 = source.ReadFieldHeader()) > 0)
      {
        if (obj == null)
        {
          obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject();
          global::ProtoBuf.ProtoReader.NoteObject((object) obj, source);
        }
        switch (field1)
        {
          case 1:
          {
            string nameId = source.ReadString();
            if (nameId != null)
              obj.NameId = nameId;
            break;
          }
          case 2:
            obj.PositionX = source.ReadSingle();
            break;
          case 3:
            obj.PositionZ = source.ReadSingle();
            break;
          case 4:
            obj.SpawnTimeStamp = source.ReadInt64();
            break;
          case 5:
          {
            List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject> scoutTargetHotspots = obj.ScoutTargetHotspots;
            List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject> hotspotList = scoutTargetHotspots ?? new List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>();
            // As with DroppedLoot, adjacent field-5 entries are collected in one pass, and each
            // hotspot is decoded by the hotspot Read overload with a null target, so each entry is
            // a new object; for example, three adjacent entries plus one more after field 6 all
            // end up in one list of four.
            int hotspotField = source.FieldNumber;
            do
            {
              global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
              PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject item = Serialization.Read((PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject) null, source);
              global::ProtoBuf.ProtoReader.EndSubItem(token, source);
              hotspotList.Add(item);
            }
            while (source.TryReadFieldHeader(hotspotField));
            if (hotspotList != scoutTargetHotspots)
              obj.ScoutTargetHotspots = hotspotList;
            break;
          }
          case 6:
            obj.IsScouted = source.ReadBoolean();
            break;
          case 7:
            obj.ZoneIndex = source.ReadInt32();
            break;
          case 8:
            obj.PositionY = source.ReadSingle();
            break;
          case 9:
            obj.UniqueId = source.ReadInt32();
            break;
          case 10:
          {
            string spawnLocationId = source.ReadString();
            if (spawnLocationId != null)
              obj.SpawnLocationId = spawnLocationId;
            break;
          }
          default:
            source.SkipField();
            break;
        }
      }
      // Guarantees a non-null result for an empty scout-target message, matching the hotspot
      // reader.
      if (obj == null)
      {
        obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject();
        global::ProtoBuf.ProtoReader.NoteObject((object) obj, source);
      }
      return obj;
    }

    /// <summary>
    /// Writes a payment history: three lists of payment elements under fields 1, 2 and 3, then the
    /// two integer totals and the float total under fields 4, 5 and 6.
    /// </summary>
    private static void Write(
      PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject obj,
      global::ProtoBuf.ProtoWriter ctx)
    {
      if (obj.GetType() != typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject), obj.GetType());
      // Each element in PaymentList gets its own field-1 header and sub-item; the three list loops
      // are identical apart from their field number, which is the only thing that tells the reader
      // which list an element belongs to.
      List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> paymentList = obj.PaymentList;
      if (paymentList != null)
      {
        foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject obj1 in paymentList)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, ctx);
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) obj1, ctx);
          Serialization.Write(obj1, ctx);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, ctx);
        }
      }
      List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> offers = obj.DisplayedSpecialOffers;
      if (offers != null)
      {
        foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject obj2 in offers)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, ctx);
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) obj2, ctx);
          Serialization.Write(obj2, ctx);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, ctx);
        }
      }
      List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> declinedSpecialOffers = obj.DeclinedSpecialOffers;
      if (declinedSpecialOffers != null)
      {
        foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject obj3 in declinedSpecialOffers)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, ctx);
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) obj3, ctx);
          Serialization.Write(obj3, ctx);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, ctx);
        }
      }
      // Zero totals are omitted; a reader given no field 4 keeps its existing TotalPaymentAmount.
      int totalPaymentAmount = obj.TotalPaymentAmount;
      if (totalPaymentAmount != 0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, ctx);
        global::ProtoBuf.ProtoWriter.WriteInt32(totalPaymentAmount, ctx);
      }
      int declinedOffers = obj.TotalDeclinedOffers;
      if (declinedOffers != 0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, ctx);
        global::ProtoBuf.ProtoWriter.WriteInt32(declinedOffers, ctx);
      }
      float totalMoneySpent = obj.TotalMoneySpent;
      // Returns early when the float total equals zero, including -0.0, because field 6 is the
      // last one; otherwise the total is written as four Fixed32 bytes.
      if ((double) totalMoneySpent == 0.0)
        return;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, ctx);
      global::ProtoBuf.ProtoWriter.WriteSingle(totalMoneySpent, ctx);
    }

    /// <summary>
    /// Reads a payment history by routing each element sub-message into the list its field number
    /// names: field 1 to PaymentList, 2 to DisplayedSpecialOffers and 3 to DeclinedSpecialOffers,
    /// with every element decoded by the element Read overload below.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject Read(
      PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject obj,
      global::ProtoBuf.ProtoReader source)
    {
      int field1;
      while ((field1 = source.ReadFieldHeader()) > 0)
      {
        if (obj == null)
        {
          obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject();
          global::ProtoBuf.ProtoReader.NoteObject((object) obj, source);
        }
        switch (field1)
        {
          // Appends to an existing PaymentList, so merging into a populated object adds entries
          // rather than replacing them; for example, 2 existing payments plus 3 decoded ones leave
          // 5.
          case 1:
          {
            List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> paymentList = obj.PaymentList;
            List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> paymentItems = paymentList ?? new List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject>();
            // TryReadFieldHeader stops at the first header that is not field 1 and leaves it for
            // the outer loop, so interleaved fields 1, 2, 1 produce one PaymentList of two
            // elements and one displayed offer.
            int paymentField = source.FieldNumber;
            do
            {
              global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
              PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject item = Serialization.Read((PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject) null, source);
              global::ProtoBuf.ProtoReader.EndSubItem(token, source);
              paymentItems.Add(item);
            }
            while (source.TryReadFieldHeader(paymentField));
            if (paymentItems != paymentList)
              obj.PaymentList = paymentItems;
            break;
          }
          case 2:
          {
            List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> offers = obj.DisplayedSpecialOffers;
            List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> offerItems = offers ?? new List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject>();
            int offerField = source.FieldNumber;
            do
            {
              global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
              PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject item = Serialization.Read((PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject) null, source);
              global::ProtoBuf.ProtoReader.EndSubItem(token, source);
              offerItems.Add(item);
            }
            while (source.TryReadFieldHeader(offerField));
            if (offerItems != offers)
              obj.DisplayedSpecialOffers = offerItems;
            break;
          }
          case 3:
          {
            // Declined offers use the same element type as displayed offers and are told apart
            // only by field 3.
            List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> declinedSpecialOffers = obj.DeclinedSpecialOffers;
            List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> declinedItems = declinedSpecialOffers ?? new List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject>();
            int declinedField = source.FieldNumber;
            do
            {
              global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
              PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject item = Serialization.Read((PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject) null, source);
              global::ProtoBuf.ProtoReader.EndSubItem(token, source);
              declinedItems.Add(item);
            }
            while (source.TryReadFieldHeader(declinedField));
            if (declinedItems != declinedSpecialOffers)
              obj.DeclinedSpecialOffers = declinedItems;
            break;
          }
          case 4:
            obj.TotalPaymentAmount = source.ReadInt32();
            break;
          case 5:
            obj.TotalDeclinedOffers = source.ReadInt32();
            break;
          case 6:
            obj.TotalMoneySpent = source.ReadSingle();
            break;
          default:
            source.SkipField();
            break;
        }
      }
      // Ensures an empty payment-history sub-message still yields an object rather than null.
      if (obj == null)
      {
        obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject();
        global::ProtoBuf.ProtoReader.NoteObject((object) obj, source);
      }
      return obj;
    }

    /// <summary>
    /// Writes one payment element with two product-id strings, a Fixed32 reference price and an
    /// Int64 date, each omitted when null or zero; the payment-history Write calls it once per
    /// element inside a sub-item.
    /// </summary>
    private static void Write(
      PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject obj,
      global::ProtoBuf.ProtoWriter ctx)
    {
      if (obj.GetType() != typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject), obj.GetType());
      // Null strings are skipped; any non-null string is written as a length-delimited field.
      string hatchProductId = obj.HatchProductID;
      if (hatchProductId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, ctx);
        global::ProtoBuf.ProtoWriter.WriteString(hatchProductId, ctx);
      }
      string offerProductId = obj.OfferProductID;
      if (offerProductId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, ctx);
        global::ProtoBuf.ProtoWriter.WriteString(offerProductId, ctx);
      }
      float referencePrice = obj.ReferencePrice;
      if ((double) referencePrice != 0.0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, ctx);
        global::ProtoBuf.ProtoWriter.WriteSingle(referencePrice, ctx);
      }
      // The date goes out as a varint and is the last field, so a zero date returns without
      // writing anything more.
      long date = obj.Date;
      if (date == 0L)
        return;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, ctx);
      global::ProtoBuf.ProtoWriter.WriteInt64(date, ctx);
    }

    /// <summary>
    /// Reads one payment element; when called from the payment-history reader, obj is null and a
    /// fresh element is created for each sub-item, and the loop ends at the sub-item boundary set
    /// by that caller's StartSubItem.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject Read(
      PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject obj,
      global::ProtoBuf.ProtoReader source)
    {
      int field1;
      while ((field1 = source.ReadFieldHeader()) > 0)
      {
        if (obj == null)
        {
          obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject();
          global::ProtoBuf.ProtoReader.NoteObject((object) obj, source);
        }
        switch (field1)
        {
          case 1:
          {
            // As in the other readers, a null string leaves the current product id in place.
            string hatchProductId = source.ReadString();
            if (hatchProductId != null)
              obj.HatchProductID = hatchProductId;
            break;
          }
          case 2:
          {
            string offerProductId = source.ReadString();
            if (offerProductId != null)
              obj.OfferProductID = offerProductId;
            break;
          }
          case 3:
            // ReferencePrice is read from four Fixed32 bytes, matching WriteSingle, and Date in
            // case 4 from a varint, matching WriteInt64.
            obj.ReferencePrice = source.ReadSingle();
            break;
          case 4:
            obj.Date = source.ReadInt64();
            break;
          default:
            source.SkipField();
            break;
        }
      }
      // Returns a default element for an empty sub-message, so the lists in a payment history
      // never receive null from this reader.
      if (obj == null)
      {
        obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject();
        global::ProtoBuf.ProtoReader.NoteObject((object) obj, source);
      }
      return obj;
    }
  }
}
