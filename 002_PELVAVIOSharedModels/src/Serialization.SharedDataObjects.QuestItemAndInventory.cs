/*
 * Encodes a quest item and an inventory into protobuf wire format through protobuf-net's
 * ProtoWriter, and decodes a quest item back with ProtoReader, as part of a TypeModel. The
 * inventory writer writes its scalar fields directly and wraps each element of its object lists as
 * a length-delimited sub-message, handing the element's own fields to the Write overload for that
 * element type, such as the quest item writer here. The writers skip null references and default
 * scalars, so the reader sets only the fields it meets on the wire and leaves all others as they
 * were. The field numbers tie Write to Read and must stay the same on both sides.
 */
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
		/// <summary>
		/// Writes up to four fields, each only when it differs from its default: for NameId "a",
		/// Level 0, Value 3 and IsNew false, only field 1 (header byte 10, wire type 2) and field 3
		/// (header byte 24, wire type 0) reach the stream.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject instance, global::ProtoBuf.ProtoWriter dest)
        {
			 // The check uses exact type equality, so any derived type is rejected and its extra
			 // members never reach this field layout.
			 if(instance.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject)) {
                ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject), instance.GetType());
            }
			// String NameId = 1
            {
				string __x = instance.NameId;
				// A null NameId writes nothing, and an empty string still writes a header with a
				// zero length, so the reader can tell the two apart.
				if(__x != null) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
					global::ProtoBuf.ProtoWriter.WriteString(__x, dest);
				}
			}
			// Int32 Level = 2
            {
				int __x = instance.Level;
				// Zero is left out; a reader that starts from a new object still gets 0 because
				// that is the int default.
				if(__x != default(int)) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(__x, dest);
				}
			}
			// Int32 Value = 3
            {
				int __x = instance.Value;
				if(__x != default(int)) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(__x, dest);
				}
			}
			// Boolean IsNew = 4
            {
				bool __x = instance.IsNew;
				// Only true is written, since false is the bool default.
				if(__x) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteBoolean(__x, dest);
				}
			}
            
        }

		/// <summary>
		/// Merges the fields found on the wire into the given instance, or into a new one when it
		/// is null, and returns it. A field left out by the writer keeps whatever value the passed
		/// instance already had, so a reused object can keep a stale non-default Level or Value.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject instance, global::ProtoBuf.ProtoReader source)
        {
			int num;
            // ReadFieldHeader returns 0 at the end of the current message, or at the end of the
            // sub-message this call is reading, which ends the loop.
            while((num = source.ReadFieldHeader()) > 0)
            {
                switch(num)
                {
					    // The object is created before its first field is set, and NoteObject
					    // registers it with the reader; a null string from the reader leaves the
					    // old NameId in place.
					    case 1: { if(instance == null) { instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); } string __x = source.ReadString(); if(__x != null) instance.NameId = __x; break; }
					    case 2: { if(instance == null) { instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); } int _valx = source.ReadInt32(); instance.Level = _valx; break; }
					    case 3: { if(instance == null) { instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); } int _valx0 = source.ReadInt32(); instance.Value = _valx0; break; }
					    case 4: { if(instance == null) { instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); } bool ___x = source.ReadBoolean(); instance.IsNew = ___x; break; }
                    // Unknown field numbers still create the object and are then skipped, so data
                    // written with extra fields can still be read.
                    default:
				        if(instance == null) { instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						source.SkipField();
						break;
                }
            }
			// An empty message never enters the loop body, so this still returns a new default
			// object rather than null.
			if(instance == null) { instance = new PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
            return instance;
        }
		/// <summary>
		/// Writes the inventory's name, its object lists as repeated nested messages (fields 2 to 7
		/// and 9), two scalars (8 and 10) and four int collections (11 to 14), in field-number
		/// order.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject instance, global::ProtoBuf.ProtoWriter dest)
        {
			 if(instance.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject)) {
                ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject), instance.GetType());
            }
			// String NameId = 1
            {
				string __x = instance.NameId;
				if(__x != null) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
					global::ProtoBuf.ProtoWriter.WriteString(__x, dest);
				}
			}
			// List<BasicItemSharedDataObject> BasicItems = 2
            {
				System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject> list = instance.BasicItems;
                // A null list and an empty list both write nothing, so a reader cannot tell them
                // apart.
                if(list != null)
                {
					foreach(PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject __item in list)
					{
						// Each element gets its own field header with the length-delimited wire
						// type, so a list of three items writes three separate field-2 entries.
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
						// The token pairs StartSubItem with EndSubItem so the nested message's
						// length prefix covers exactly the fields written by the Write call
						// between them; the calls must stay in this order and pairing.
						global::ProtoBuf.SubItemToken __token = global::ProtoBuf.ProtoWriter.StartSubItem(__item, dest);
						Write(__item, dest);
						global::ProtoBuf.ProtoWriter.EndSubItem(__token, dest);
					}
                }
			}
			// List<NonStackableItemSharedDataObject> NonStackableItems = 3
            {
				System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject> list = instance.NonStackableItems;
                if(list != null)
                {
					foreach(PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject __item in list)
					{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
						global::ProtoBuf.SubItemToken __token = global::ProtoBuf.ProtoWriter.StartSubItem(__item, dest);
						Write(__item, dest);
						global::ProtoBuf.ProtoWriter.EndSubItem(__token, dest);
					}
                }
			}
			// List<QuestItemSharedDataObject> QuestItems = 4
            {
				System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject> list = instance.QuestItems;
                if(list != null)
                {
					foreach(PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject __item in list)
					{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
						global::ProtoBuf.SubItemToken __token = global::ProtoBuf.ProtoWriter.StartSubItem(__item, dest);
						Write(__item, dest);
						global::ProtoBuf.ProtoWriter.EndSubItem(__token, dest);
					}
                }
			}
			// List<FlockerPartItemSharedDataObject> FlockerParts = 5
            {
				System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject> list = instance.FlockerParts;
                if(list != null)
                {
					foreach(PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject __item in list)
					{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
						global::ProtoBuf.SubItemToken __token = global::ProtoBuf.ProtoWriter.StartSubItem(__item, dest);
						Write(__item, dest);
						global::ProtoBuf.ProtoWriter.EndSubItem(__token, dest);
					}
                }
			}
			// List<FlockerSharedDataObject> Flockers = 6
            {
				System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject> list = instance.Flockers;
                if(list != null)
                {
					foreach(PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject __item in list)
					{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
						global::ProtoBuf.SubItemToken __token = global::ProtoBuf.ProtoWriter.StartSubItem(__item, dest);
						Write(__item, dest);
						global::ProtoBuf.ProtoWriter.EndSubItem(__token, dest);
					}
                }
			}
			// List<ContainerItemSharedDataObject> Containers = 7
            {
				System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.ContainerItemSharedDataObject> list = instance.Containers;
                if(list != null)
                {
					foreach(PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.ContainerItemSharedDataObject __item in list)
					{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
						global::ProtoBuf.SubItemToken __token = global::ProtoBuf.ProtoWriter.StartSubItem(__item, dest);
						Write(__item, dest);
						global::ProtoBuf.ProtoWriter.EndSubItem(__token, dest);
					}
                }
			}
			// Int32 LastMaxUniqueId = 8
            {
				int __x = instance.LastMaxUniqueId;
				// Zero is left out like the other int fields, so a reader that starts from a new
				// object gets 0 for it.
				if(__x != default(int)) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(__x, dest);
				}
			}
			// List<TimerSharedDataObject> Timers = 9
            {
				System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject> list = instance.Timers;
                if(list != null)
                {
					foreach(PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject __item in list)
					{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
						global::ProtoBuf.SubItemToken __token = global::ProtoBuf.ProtoWriter.StartSubItem(__item, dest);
						Write(__item, dest);
						global::ProtoBuf.ProtoWriter.EndSubItem(__token, dest);
					}
                }
			}
			// Single TimeZoneOffset = 10
            {
				float __x = instance.TimeZoneOffset;
				// Uses the fixed 32-bit wire type, always four bytes. With float comparison, -0.0
				// equals the default and is left out, while NaN is not equal to it and is written.
				if(__x != default(float)) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed32, dest);
					global::ProtoBuf.ProtoWriter.WriteSingle(__x, dest);
				}
			}
			// Each int is written as its own varint entry with a field-11 header, not as one
			// packed block, so two collected values produce two headers.
			if(instance.CollectedFlockers != null) {
				foreach(int collectedFlocker in instance.CollectedFlockers) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(collectedFlocker, dest);
				}
			}
			// Field 12 uses the same one-header-per-value layout as field 11; a null collection
			// writes nothing.
			if(instance.CollectedPigs != null) {
				foreach(int collectedPigs in instance.CollectedPigs) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(collectedPigs, dest);
				}
			}
			// Field 13 follows the same one-header-per-value varint layout.
			if(instance.UnclaimedFlockerCollectionRewards != null) {
				foreach(int unclaimedReward in instance.UnclaimedFlockerCollectionRewards) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(unclaimedReward, dest);
				}
			}
			// Field 14 follows the same one-header-per-value varint layout.
			if(instance.UnclaimedPigCollectionRewards != null) {
				foreach(int unclaimedReward in instance.UnclaimedPigCollectionRewards) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(unclaimedReward, dest);
				}
			}
            
        }

    }
}
