/*
 * Converts NPC item and quest item balancing records to and from the protocol buffer wire format
 * by hand, as part of the Serialization type model. Each Write method emits only fields whose
 * values are not the default, in ascending field number, and hands nested records and list entries
 * to the matching Write overloads inside length-prefixed sub-items. Each Read method loops over
 * field headers, creates the target record when the first field arrives, and passes nested records
 * to the matching Read overloads. The Write and Read for one type must agree on field numbers,
 * wire types and accepted enum values. The numbers are not shared between the two types:
 * AssetBaseId, for example, is field 8 for NPC items and field 3 for quest items.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes an NPC item record as fields 1 to 11 in ascending order. The record passed in
        /// must not be null, because GetType is called on it first. Each nested child is wrapped
        /// here in its own sub-item, while any framing around this record itself is left to whoever
        /// calls it.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData a, global::ProtoBuf.ProtoWriter b)
        {
            // Only the exact type is accepted. A derived instance would be written with just these
            // fields and read back as the base type, so its extra members would not survive the
            // round trip.
            if (((object)a.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData), a.GetType()); }
            string nameid = a.NameId;
            // A null NameId writes nothing, and on read the property keeps whatever value the
            // record already has. An empty string is not null, so it is written as a field of
            // length zero.
            if (!((object)nameid == null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
                global::ProtoBuf.ProtoWriter.WriteString(nameid, b);
            }
            global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType itemType = a.ItemType;
            // Zero is the default and is skipped. Example: ItemType 4 writes the field 2 varint
            // header, which is the byte 16, then the byte 4. ItemType 0 writes neither the header
            // nor the value.
            if (itemType != (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)0)
            {
                // The header is written before the switch runs. A value the switch rejects
                // therefore throws after the header is already in the output, leaving a partial
                // record behind.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
                // Only the values 0 to 12 are allowed on the wire. Any other cast value throws
                // instead of writing an unknown number. A new enum member needs a case here and in
                // both Read methods, or it fails on save.
                switch (itemType)
                {
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)0):
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)1):
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)2):
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)3):
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)4):
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)5):
                        global::ProtoBuf.ProtoWriter.WriteInt32(5, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)6):
                        global::ProtoBuf.ProtoWriter.WriteInt32(6, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)7):
                        global::ProtoBuf.ProtoWriter.WriteInt32(7, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)8):
                        global::ProtoBuf.ProtoWriter.WriteInt32(8, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)9):
                        global::ProtoBuf.ProtoWriter.WriteInt32(9, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)10):
                        global::ProtoBuf.ProtoWriter.WriteInt32(10, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)11):
                        global::ProtoBuf.ProtoWriter.WriteInt32(11, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)12):
                        global::ProtoBuf.ProtoWriter.WriteInt32(12, b);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, itemType);
                        break;
                }
            }
            global::PELVAVIO.Shared.vLatest.Generic.NpcType npctype = a.NpcType;
            // NpcType follows the same rule as ItemType, but only 0 to 3 are accepted. Zero is
            // skipped and any other value throws on write. A new NpcType member needs a case here
            // and in the field 3 branch of Read.
            if (npctype != (global::PELVAVIO.Shared.vLatest.Generic.NpcType)0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
                switch (npctype)
                {
                    case ((global::PELVAVIO.Shared.vLatest.Generic.NpcType)0):
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.NpcType)1):
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.NpcType)2):
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.NpcType)3):
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, b);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, npctype);
                        break;
                }
            }
            List<global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionList> interactionLists = a.InteractionSetupLists;
            // A null list writes nothing, and so does an empty one. On read, both cases leave the
            // property as the record already had it, so the two cannot be told apart after a round
            // trip.
            if (interactionLists != null)
            {
                List<global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionList> _list = interactionLists;
                // The list's own enumerator is used, so adding or removing entries on another path
                // while the write runs makes MoveNext throw instead of writing a changed list.
                List<global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionList>.Enumerator enumerator = _list.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionList li = enumerator.Current;
                        // Repeated entries are written unpacked, each with its own field 4 header.
                        // Read consumes a run of these headers with TryReadFieldHeader and appends
                        // the entries in wire order.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, b);
                        // StartSubItem and EndSubItem frame the nested record as a
                        // length-delimited value, which matches the String wire type in the header
                        // above. The token pairs this start with its end, so the nested Write must
                        // return normally before EndSubItem runs.
                        SubItemToken st = global::ProtoBuf.ProtoWriter.StartSubItem(li, b);
                        // Overload resolution on the element type selects the NpcInteractionList
                        // writer in this partial class.
                        Write(li, b);
                        global::ProtoBuf.ProtoWriter.EndSubItem(st, b);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
            List<string> spawnSlots = a.PossibleSpawnSlots;
            if (spawnSlots != null)
            {
                List<string> _list1 = spawnSlots;
                List<string>.Enumerator enumerator1 = _list1.GetEnumerator();
                try
                {
                    while (enumerator1.MoveNext())
                    {
                        string s = enumerator1.Current;
                        // Each spawn slot is a separate field 5 entry holding a plain string, with
                        // no sub-item framing. List order is kept on the wire, and Read appends
                        // the entries in the same order.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, b);
                        global::ProtoBuf.ProtoWriter.WriteString(s, b);
                    }
                }
                finally
                {
                    enumerator1.Dispose();
                }
            }
            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> requirement = a.ResolveTalkRequirements;
            if (requirement != null)
            {
                List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> _list2 = requirement;
                List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>.Enumerator enumerator2 = _list2.GetEnumerator();
                try
                {
                    while (enumerator2.MoveNext())
                    {
                        global::PELVAVIO.Shared.vLatest.Generic.Requirement r = enumerator2.Current;
                        // Requirements use field 6 and the same per-element header and sub-item
                        // framing as the interaction lists. The Requirement writer is chosen by
                        // overload.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, b);
                        SubItemToken st1 = global::ProtoBuf.ProtoWriter.StartSubItem(r, b);
                        Write(r, b);
                        global::ProtoBuf.ProtoWriter.EndSubItem(st1, b);
                    }
                }
                finally
                {
                    enumerator2.Dispose();
                }
            }
            List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> lootDropTables = a.ResolveTalkLootDropTables;
            if (lootDropTables != null)
            {
                List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> _list3 = lootDropTables;
                List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>.Enumerator enumerator3 = _list3.GetEnumerator();
                try
                {
                    while (enumerator3.MoveNext())
                    {
                        global::PELVAVIO.Shared.vLatest.Generic.LootDropTable l = enumerator3.Current;
                        // Loot drop tables use field 7 and follow the same framing. The
                        // LootDropTable writer is chosen by overload.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, b);
                        SubItemToken st2 = global::ProtoBuf.ProtoWriter.StartSubItem(l, b);
                        Write(l, b);
                        global::ProtoBuf.ProtoWriter.EndSubItem(st2, b);
                    }
                }
                finally
                {
                    enumerator3.Dispose();
                }
            }
            string assetBaseId = a.AssetBaseId;
            // AssetBaseId is field 8 for this type. It is skipped when null, like NameId.
            if (!((object)assetBaseId == null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, b);
                global::ProtoBuf.ProtoWriter.WriteString(assetBaseId, b);
            }
            string locaBaseId = a.LocaBaseId;
            // LocaBaseId is field 9 and is skipped when null.
            if (!((object)locaBaseId == null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, b);
                global::ProtoBuf.ProtoWriter.WriteString(locaBaseId, b);
            }
            int sortPriority = a.SortPriority;
            // Zero is skipped. WriteInt32 sign-extends a negative value to 64 bits, so -1 takes
            // ten varint bytes, while 300 takes two bytes.
            if (sortPriority != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, b);
                global::ProtoBuf.ProtoWriter.WriteInt32(sortPriority, b);
            }
            bool ispublic = a.IsPublic;
            // Only true is written, as field 11 with varint 1. False is left out, so on read
            // IsPublic keeps the value the record already had.
            if (ispublic)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, b);
                global::ProtoBuf.ProtoWriter.WriteBoolean(ispublic, b);
            }
        }
        /// <summary>
        /// Reads fields until ReadFieldHeader returns zero, which marks the end of the current
        /// sub-item or of the input. The caller can pass an existing record to merge into, or null
        /// to have one created, and the result is never null. A field that does not appear in the
        /// input leaves the matching property untouched, so a merge overwrites only what the input
        /// carries.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData a, global::ProtoBuf.ProtoReader b)
        {
            // These locals are declared outside the loop and are overwritten on every occurrence
            // of their field. Example: if field 2 arrives twice, first with 3 and then with 5,
            // ItemType ends as 5.
            global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType itemType = default(global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType);
            global::PELVAVIO.Shared.vLatest.Generic.NpcType npctype = default(global::PELVAVIO.Shared.vLatest.Generic.NpcType);
            int num;
            // Field numbers are positive, so zero stops the loop. Fields may arrive in any order,
            // and each case ends with continue so that it returns to the next header.
            while ((num = b.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            // Every branch creates the record on its first field. Each branch
                            // registers the new record with the reader through NoteObject before
                            // setting any property or reading any nested record.
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData nii = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii, b);
                                a = nii;
                            }
                            string nameId = b.ReadString();
                            // A non-null result replaces NameId, and that includes an empty
                            // string.
                            if (nameId != null)
                            {
                                a.NameId = nameId;
                            }
                        }
                        continue;
                    case 2:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData nii1 = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii1, b);
                                a = nii1;
                            }
                            // The field is read as a 32-bit varint. The writer puts each enum
                            // member's own number on the wire, so the numbers 0 to 12 map straight
                            // back to the same members.
                            int num1 = b.ReadInt32();
                            // Numbers outside 0 to 12 throw through the reader instead of becoming
                            // undefined enum values. Keep this set the same as the writer's.
                            switch (num1)
                            {
                                case 0:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)0;
                                    break;
                                case 1:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)1;
                                    break;
                                case 2:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)2;
                                    break;
                                case 3:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)3;
                                    break;
                                case 4:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)4;
                                    break;
                                case 5:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)5;
                                    break;
                                case 6:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)6;
                                    break;
                                case 7:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)7;
                                    break;
                                case 8:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)8;
                                    break;
                                case 9:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)9;
                                    break;
                                case 10:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)10;
                                    break;
                                case 11:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)11;
                                    break;
                                case 12:
                                    itemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)12;
                                    break;
                                default:
                                    b.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType), num1);
                                    break;
                            }
                            // The assignment comes after the switch, so an invalid number throws
                            // before ItemType changes. An explicit 0 on the wire is accepted and
                            // sets ItemType to 0, even though the writer leaves 0 out.
                            a.ItemType = itemType;
                        }
                        continue;
                    case 3:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData nii2 = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii2, b);
                                a = nii2;
                            }
                            // Only 0 to 3 are accepted for NpcType, the same set the writer
                            // allows.
                            int num2 = b.ReadInt32();
                            switch (num2)
                            {
                                case 0:
                                    npctype = (global::PELVAVIO.Shared.vLatest.Generic.NpcType)0;
                                    break;
                                case 1:
                                    npctype = (global::PELVAVIO.Shared.vLatest.Generic.NpcType)1;
                                    break;
                                case 2:
                                    npctype = (global::PELVAVIO.Shared.vLatest.Generic.NpcType)2;
                                    break;
                                case 3:
                                    npctype = (global::PELVAVIO.Shared.vLatest.Generic.NpcType)3;
                                    break;
                                default:
                                    b.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.NpcType), num2);
                                    break;
                            }
                            // NpcType is set only after a valid number has been decoded, so a
                            // rejected number leaves the record's NpcType as it was.
                            a.NpcType = npctype;
                        }
                        continue;
                    case 4:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData nii3 = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii3, b);
                                a = nii3;
                            }
                            // Entries are appended to any list the record already holds instead of
                            // replacing it. Example: a record passed in with 2 interaction lists,
                            // read against input carrying 3 field 4 entries, ends with 5 entries
                            // in the same list instance.
                            List<global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionList> interactionSetupLists = a.InteractionSetupLists;
                            // The original reference is kept so the code can tell afterwards
                            // whether the list it filled belongs to the record.
                            List<global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionList> _interactionSetupLists = interactionSetupLists;
                            if (interactionSetupLists == null)
                            {
                                // A new list is made only when the record has none. A later field
                                // 4 run, separated from this one by other fields, enters this
                                // branch again, finds this list on the record and appends to it.
                                interactionSetupLists = new List<global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionList>();
                            }
                            // The current field number, 4 in this branch, is kept so that
                            // TryReadFieldHeader below only consumes a following header with that
                            // same number. Any other header is left for the outer loop.
                            int fieldNumber = b.FieldNumber;
                            // A do-while is needed because the header of the first entry was
                            // already consumed at the top of the outer loop.
                            do
                            {
                                List<global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionList> lists = interactionSetupLists;
                                SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                // Null is passed so that the NpcInteractionList reader creates a
                                // fresh instance for each entry. StartSubItem and EndSubItem limit
                                // that reader to this entry's length prefix.
                                global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionList interactionList = Read((global::PELVAVIO.Shared.vLatest.Generic.NpcInteractionList)null, b);
                                global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, b);
                                lists.Add(interactionList);
                            }
                            while (b.TryReadFieldHeader(fieldNumber));
                            // When the filled list is the record's own, it was changed in place,
                            // so clearing the local here skips setting the property again. Only a
                            // newly created list is assigned to the property.
                            if (_interactionSetupLists == interactionSetupLists)
                            {
                                interactionSetupLists = null;
                            }
                            if (interactionSetupLists != null)
                            {
                                a.InteractionSetupLists = interactionSetupLists;
                            }
                        }
                        continue;
                    case 5:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData nii4 = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii4, b);
                                a = nii4;
                            }
                            // Spawn slots use the same append-in-place scheme as field 4, but for
                            // plain strings with no sub-item framing.
                            List<string> possibleSpawnSlots = a.PossibleSpawnSlots;
                            List<string> _possibleSpawnSlots = possibleSpawnSlots;
                            if (possibleSpawnSlots == null)
                            {
                                possibleSpawnSlots = new List<string>();
                            }
                            int fieldNumber1 = b.FieldNumber;
                            do
                            {
                                // Entries are added in wire order, and an empty string counts as
                                // an entry.
                                possibleSpawnSlots.Add(b.ReadString());
                            }
                            while (b.TryReadFieldHeader(fieldNumber1));
                            if (_possibleSpawnSlots == possibleSpawnSlots)
                            {
                                possibleSpawnSlots = null;
                            }
                            if (possibleSpawnSlots != null)
                            {
                                a.PossibleSpawnSlots = possibleSpawnSlots;
                            }
                        }
                        continue;
                    case 6:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData nii5 = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii5, b);
                                a = nii5;
                            }
                            // Requirements use field 6 with the same merge rule. A record that
                            // already holds requirements keeps them, and the entries read here are
                            // appended after them.
                            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> resolveTalkRequirements = a.ResolveTalkRequirements;
                            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> _resolveTalkRequirements = resolveTalkRequirements;
                            if (resolveTalkRequirements == null)
                            {
                                resolveTalkRequirements = new List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>();
                            }
                            int fieldNumber2 = b.FieldNumber;
                            do
                            {
                                List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> requirements = resolveTalkRequirements;
                                SubItemToken subItemToken1 = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                // Each requirement is created by the Requirement reader and
                                // bounded by its own sub-item.
                                global::PELVAVIO.Shared.vLatest.Generic.Requirement requirement = Read((global::PELVAVIO.Shared.vLatest.Generic.Requirement)null, b);
                                global::ProtoBuf.ProtoReader.EndSubItem(subItemToken1, b);
                                requirements.Add(requirement);
                            }
                            while (b.TryReadFieldHeader(fieldNumber2));
                            if (_resolveTalkRequirements == resolveTalkRequirements)
                            {
                                resolveTalkRequirements = null;
                            }
                            if (resolveTalkRequirements != null)
                            {
                                a.ResolveTalkRequirements = resolveTalkRequirements;
                            }
                        }
                        continue;
                    case 7:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData nii6 = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii6, b);
                                a = nii6;
                            }
                            // Loot drop tables use field 7 and are merged the same way, keeping
                            // any tables the record already holds.
                            List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> resolveTalkLootDropTables = a.ResolveTalkLootDropTables;
                            List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> _resolveTalkLootDropTables = resolveTalkLootDropTables;
                            if (resolveTalkLootDropTables == null)
                            {
                                resolveTalkLootDropTables = new List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
                            }
                            int fieldNumber3 = b.FieldNumber;
                            do
                            {
                                List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> tables = resolveTalkLootDropTables;
                                SubItemToken subItemToken2 = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                // Each table is created by the LootDropTable reader inside its
                                // sub-item.
                                global::PELVAVIO.Shared.vLatest.Generic.LootDropTable lootDropTable = Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropTable)null, b);
                                global::ProtoBuf.ProtoReader.EndSubItem(subItemToken2, b);
                                tables.Add(lootDropTable);
                            }
                            while (b.TryReadFieldHeader(fieldNumber3));
                            if (_resolveTalkLootDropTables == resolveTalkLootDropTables)
                            {
                                resolveTalkLootDropTables = null;
                            }
                            if (resolveTalkLootDropTables != null)
                            {
                                a.ResolveTalkLootDropTables = resolveTalkLootDropTables;
                            }
                        }
                        continue;
                    case 8:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData nii7 = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii7, b);
                                a = nii7;
                            }
                            // AssetBaseId for this type is field 8, matching the writer.
                            string str = b.ReadString();
                            if (str != null)
                            {
                                a.AssetBaseId = str;
                            }
                        }
                        continue;
                    case 9:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData nii8 = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii8, b);
                                a = nii8;
                            }
                            // LocaBaseId is field 9. A non-null result, including an empty string,
                            // replaces the current value.
                            string str1 = b.ReadString();
                            if (str1 != null)
                            {
                                a.LocaBaseId = str1;
                            }
                        }
                        continue;
                    case 10:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData nii9 = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii9, b);
                                a = nii9;
                            }
                            // SortPriority is set even when the wire holds an explicit 0. A
                            // ten-byte varint for a negative number is read back as the same
                            // negative int.
                            int num3 = b.ReadInt32();
                            a.SortPriority = num3;
                        }
                        continue;
                    case 11:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData niii = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(niii, b);
                                a = niii;
                            }
                            // IsPublic is set from whatever boolean the wire holds. An explicit
                            // false therefore clears a true value on a merged record, although the
                            // writer never emits false.
                            bool flag = b.ReadBoolean();
                            a.IsPublic = flag;
                        }
                        continue;
                }
                // A field number that no case handles falls through the switch to here. The record
                // is still created, so input made up only of unknown fields produces an empty
                // record.
                if (a == null)
                {
                    global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData nii10 = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                    global::ProtoBuf.ProtoReader.NoteObject(nii10, b);
                    a = nii10;
                }
                // SkipField discards the value using the wire type in its header, so input that
                // carries field numbers this reader does not handle can still be read.
                b.SkipField();
            }
            // Input with no fields at all, such as a sub-item of length zero, never enters the
            // loop. The record is created here so the result is never null and keeps the
            // constructor's defaults.
            if (a == null)
            {
                global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData niii1 = new global::PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData();
                global::ProtoBuf.ProtoReader.NoteObject(niii1, b);
                a = niii1;
            }
            return a;
        }
        /// <summary>
        /// Writes a quest item record as fields 1 to 6 in ascending order. It has no lists or
        /// nested records, so no sub-item framing happens here. The field numbers differ from the
        /// NPC record's, so the two layouts cannot be read with each other's reader.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData a, global::ProtoBuf.ProtoWriter b)
        {
            // This is the same exact-type check as the NPC writer, applied to quest items.
            if (((object)a.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData), a.GetType()); }
            string nameid = a.NameId;
            // NameId is field 1 and is skipped when null. An empty string is still written.
            if (!((object)nameid == null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
                global::ProtoBuf.ProtoWriter.WriteString(nameid, b);
            }
            global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType itemType = a.ItemType;
            // ItemType 0 is never written. Other values must be in 0 to 12, or the write throws.
            if (itemType != (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)0)
            {
                // As in the NPC writer, the header goes out before the switch, so a rejected value
                // leaves a partial record in the output.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
                switch (itemType)
                {
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)0):
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)1):
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)2):
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)3):
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)4):
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)5):
                        global::ProtoBuf.ProtoWriter.WriteInt32(5, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)6):
                        global::ProtoBuf.ProtoWriter.WriteInt32(6, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)7):
                        global::ProtoBuf.ProtoWriter.WriteInt32(7, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)8):
                        global::ProtoBuf.ProtoWriter.WriteInt32(8, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)9):
                        global::ProtoBuf.ProtoWriter.WriteInt32(9, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)10):
                        global::ProtoBuf.ProtoWriter.WriteInt32(10, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)11):
                        global::ProtoBuf.ProtoWriter.WriteInt32(11, b);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)12):
                        global::ProtoBuf.ProtoWriter.WriteInt32(12, b);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, itemType);
                        break;
                }
            }
            string assetBaseId = a.AssetBaseId;
            // AssetBaseId is field 3 for quest items, unlike field 8 for NPC items.
            if (!((object)assetBaseId == null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, b);
                global::ProtoBuf.ProtoWriter.WriteString(assetBaseId, b);
            }
            string locaBaseId = a.LocaBaseId;
            // LocaBaseId is field 4 here and is skipped when null.
            if (!((object)locaBaseId == null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, b);
                global::ProtoBuf.ProtoWriter.WriteString(locaBaseId, b);
            }
            int sortPriority = a.SortPriority;
            // SortPriority is field 5. Zero is skipped, and a negative value takes ten varint
            // bytes.
            if (sortPriority != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, b);
                global::ProtoBuf.ProtoWriter.WriteInt32(sortPriority, b);
            }
            string linkedQuestNameId = a.LinkedQuestNameId;
            // LinkedQuestNameId is field 6 and is written as a plain string. Nothing here checks
            // its content or whether it refers to anything.
            if (!((object)linkedQuestNameId == null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, b);
                global::ProtoBuf.ProtoWriter.WriteString(linkedQuestNameId, b);
            }
        }
        /// <summary>
        /// Uses the same loop, lazy creation and merge rule as the NPC reader, over fields 1 to 6.
        /// An existing record passed in keeps the properties whose fields are absent from the
        /// input, and the result is never null.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData a, global::ProtoBuf.ProtoReader b)
        {
            // This local is overwritten on every field 2 occurrence, so the last valid number in
            // the input decides ItemType.
            global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType inventoryItemType = default(global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType);
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData nii = new global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii, b);
                                a = nii;
                            }
                            string nameId = b.ReadString();
                            if (nameId != null)
                            {
                                a.NameId = nameId;
                            }
                        }
                        continue;
                    case 2:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData nii1 = new global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii1, b);
                                a = nii1;
                            }
                            // The number is read as a 32-bit varint and mapped one to one onto the
                            // enum members.
                            int num1 = b.ReadInt32();
                            // Numbers outside 0 to 12 throw through the reader, matching the
                            // writer's accepted set.
                            switch (num1)
                            {
                                case 0:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)0;
                                    break;
                                case 1:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)1;
                                    break;
                                case 2:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)2;
                                    break;
                                case 3:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)3;
                                    break;
                                case 4:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)4;
                                    break;
                                case 5:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)5;
                                    break;
                                case 6:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)6;
                                    break;
                                case 7:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)7;
                                    break;
                                case 8:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)8;
                                    break;
                                case 9:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)9;
                                    break;
                                case 10:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)10;
                                    break;
                                case 11:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)11;
                                    break;
                                case 12:
                                    inventoryItemType = (global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType)12;
                                    break;
                                default:
                                    b.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType), num1);
                                    break;
                            }
                            // ItemType is set only after a valid decode. An explicit 0 is accepted
                            // even though the writer never emits it.
                            a.ItemType = inventoryItemType;
                        }
                        continue;
                    case 3:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData nii2 = new global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii2, b);
                                a = nii2;
                            }
                            // AssetBaseId is field 3 for this type. A non-null result, including
                            // an empty string, replaces the current value.
                            string str = b.ReadString();
                            if (str != null)
                            {
                                a.AssetBaseId = str;
                            }
                        }
                        continue;
                    case 4:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData nii3 = new global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii3, b);
                                a = nii3;
                            }
                            // LocaBaseId is field 4, under the same null rule.
                            string str1 = b.ReadString();
                            if (str1 != null)
                            {
                                a.LocaBaseId = str1;
                            }
                        }
                        continue;
                    case 5:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData nii4 = new global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii4, b);
                                a = nii4;
                            }
                            // SortPriority is field 5 and is set even for an explicit 0.
                            int num2 = b.ReadInt32();
                            a.SortPriority = num2;
                        }
                        continue;
                    case 6:
                        {
                            if (a == null)
                            {
                                global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData nii5 = new global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(nii5, b);
                                a = nii5;
                            }
                            // LinkedQuestNameId is field 6. It is replaced only by a non-null
                            // result.
                            string str2 = b.ReadString();
                            if (str2 != null)
                            {
                                a.LinkedQuestNameId = str2;
                            }
                        }
                        continue;
                }
                // Unknown field numbers still cause the record to be created, and their values are
                // skipped by wire type.
                if (a == null)
                {
                    global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData nii6 = new global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData();
                    global::ProtoBuf.ProtoReader.NoteObject(nii6, b);
                    a = nii6;
                }
                b.SkipField();
            }
            // Empty input yields a new record with constructor defaults instead of null.
            if (a == null)
            {
                global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData niii = new global::PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData();
                global::ProtoBuf.ProtoReader.NoteObject(niii, b);
                a = niii;
            }
            return a;
        }
    }
}
