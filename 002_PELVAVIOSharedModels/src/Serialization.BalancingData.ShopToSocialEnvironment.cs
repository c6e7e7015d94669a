/*
 * Converts game balancing records to and from the protobuf wire format using protobuf-net's
 * ProtoReader and ProtoWriter. Shop records are read here, mailbox message records are both
 * written and read, and social environment records are written. Each Read loops over field headers
 * until the reader reports the end of the current message, and branches on the field number. It
 * creates the target object the first time a field arrives, or at the end if no field came, and
 * skips numbers it does not know. Each Write rejects subclasses, then emits fields in ascending
 * number order and leaves out nulls, zeros and false, so a reader's defaults stand in for them.
 * Nested Requirement and LootDropTable values are framed as length-prefixed sub-items and handed
 * to the matching Read or Write overloads of this partial class.
 */
using System;
using System.Collections.Generic;
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills a ShopBalancingData from the reader, either merging into the instance passed in as
        /// a or building a new one when a is null, and returns it, never null. The field numbers
        /// are 1 NameId, 2 ShowableSlots, 3 Categories (repeated string), 4 AssetId, 5 LocaId, 6
        /// ShopStateId and 7 ShopkeeperId. Any other number is skipped. A field that appears more
        /// than once overwrites a scalar and appends to the list.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData a, ProtoBuf.ProtoReader b)
        {
            // Holds the field number of the header just read. The nested tests below compare it
            // against each known number in turn.
            int num;
            // ReadFieldHeader returns 0 when the current message or sub-item has no bytes left,
            // which is what ends the loop. Because of this, the method reads exactly one message
            // and leaves the reader positioned after it, ready for the caller's next field.
            while ((num = b.ReadFieldHeader()) > 0)
            {
                // Shared by every string field branch. Each branch reads into it, then copies it
                // to the matching property only when it is not null.
                string text;
                // The test chain is inverted: each `num != k` check falls through to the next
                // number, and the code for field k sits in the matching else branch further down.
                // Field 1 is handled at the very bottom of the loop body and field 2 just above
                // it, so the code order does not match the field order.
                if (num != 1)
                {
                    int num2;
                    if (num != 2)
                    {
                        if (num == 3)
                        {
                            // Lazy creation: the instance is built only once a field actually
                            // arrives. When a caller passes an existing object, fields are merged
                            // into it and nothing is created. Each branch repeats this check
                            // because any field number may be the first one on the wire.
                            if (a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData shopBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData();
                                // Registers the new instance with the reader before any of its
                                // fields are filled in, as protobuf-net expects for objects the
                                // reader creates. Every creation site in this file follows the
                                // same order: construct, note, then assign to a.
                                ProtoBuf.ProtoReader.NoteObject(shopBalancingData, b);
                                a = shopBalancingData;
                            }
                            // Categories is a repeated field, so values are appended to the
                            // existing list, not used to replace it. list2 keeps the original
                            // reference so that the code after the loop can tell whether a new
                            // list had to be created.
                            List<string> list = a.Categories;
                            List<string> list2 = list;
                            if (list == null)
                            {
                                // A list is allocated only when the property is null. An existing
                                // list, even an empty one, is reused and grows in place.
                                list = new List<string>();
                            }
                            // Captures the field number, 3, so that the do-while below keeps
                            // consuming values only while the next header carries that same
                            // number. Occurrences of field 3 separated by other fields arrive
                            // through later passes of the outer loop and are appended to the same
                            // list.
                            num2 = b.FieldNumber;
                            do
                            {
                                // One string is read for each occurrence of field 3. The do-while
                                // runs at least once because the header for the first value has
                                // already been consumed by the outer loop.
                                list.Add(b.ReadString());
                            }
                            while (b.TryReadFieldHeader(num2));
                            // If the existing list was reused, list2 equals list and becomes null,
                            // so the property is not assigned again. If a new list was made, it is
                            // written back. Example: Categories null, wire carries 3:"a", 3:"b". A
                            // new list becomes ["a","b"] and is assigned. If Categories already
                            // held ["x"], the result is ["x","a","b"] in the same list object.
                            list2 = ((list2 == list) ? null : list);
                            if (list2 != null)
                            {
                                a.Categories = list2;
                            }
                        }
                        else if (num != 4)
                        {
                            // Reached when num is neither 1, 2, 3 nor 4. The else at the matching
                            // level further down handles field 4, AssetId. The checks below split
                            // out 5, 6 and 7, and the last branch catches every other number.
                            if (num != 5)
                            {
                                if (num != 6)
                                {
                                    if (num != 7)
                                    {
                                        // Unknown field number: the instance is still created so
                                        // that a exists from the first field on, whatever its
                                        // number.
                                        if (a == null)
                                        {
                                            PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData shopBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData();
                                            ProtoBuf.ProtoReader.NoteObject(shopBalancingData, b);
                                            a = shopBalancingData;
                                        }
                                        // SkipField consumes the field's payload according to the
                                        // wire type in its header. Without it, the next
                                        // ReadFieldHeader would start in the middle of that
                                        // payload and misread the stream.
                                        b.SkipField();
                                    }
                                    else
                                    {
                                        if (a == null)
                                        {
                                            PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData shopBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData();
                                            ProtoBuf.ProtoReader.NoteObject(shopBalancingData, b);
                                            a = shopBalancingData;
                                        }
                                        // Field 7, ShopkeeperId. A later occurrence of the same
                                        // number replaces the earlier value.
                                        text = b.ReadString();
                                        if (text != null)
                                        {
                                            a.ShopkeeperId = text;
                                        }
                                    }
                                }
                                else
                                {
                                    if (a == null)
                                    {
                                        PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData shopBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData();
                                        ProtoBuf.ProtoReader.NoteObject(shopBalancingData, b);
                                        a = shopBalancingData;
                                    }
                                    // Field 6, ShopStateId, read as a length-prefixed string. The
                                    // property is set only when the read yields a non-null string.
                                    text = b.ReadString();
                                    if (text != null)
                                    {
                                        a.ShopStateId = text;
                                    }
                                }
                            }
                            else
                            {
                                if (a == null)
                                {
                                    PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData shopBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData();
                                    ProtoBuf.ProtoReader.NoteObject(shopBalancingData, b);
                                    a = shopBalancingData;
                                }
                                // Field 5, LocaId. As with the other string fields, a null result
                                // leaves the property as the instance already had it.
                                text = b.ReadString();
                                if (text != null)
                                {
                                    a.LocaId = text;
                                }
                            }
                        }
                        else
                        {
                            if (a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData shopBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData();
                                ProtoBuf.ProtoReader.NoteObject(shopBalancingData, b);
                                a = shopBalancingData;
                            }
                            // Field 4, AssetId.
                            text = b.ReadString();
                            if (text != null)
                            {
                                a.AssetId = text;
                            }
                        }
                    }
                    else
                    {
                        if (a == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData shopBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(shopBalancingData, b);
                            a = shopBalancingData;
                        }
                        // Field 2, ShowableSlots, decoded as a varint int32 and assigned without a
                        // null or range check. An explicit 0 on the wire therefore sets 0. If the
                        // field repeats, the last value wins.
                        num2 = b.ReadInt32();
                        a.ShowableSlots = num2;
                    }
                }
                else
                {
                    if (a == null)
                    {
                        PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData shopBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData();
                        ProtoBuf.ProtoReader.NoteObject(shopBalancingData, b);
                        a = shopBalancingData;
                    }
                    // Field 1, NameId. This is the last branch of the dispatch, reached when num
                    // equals 1.
                    text = b.ReadString();
                    if (text != null)
                    {
                        a.NameId = text;
                    }
                }
            }
            // Covers a message with no fields at all, such as a zero-length sub-item. The loop
            // body never ran, so a default instance is created and noted here. This guarantees the
            // caller a non-null result.
            if (a == null)
            {
                PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData shopBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData();
                ProtoBuf.ProtoReader.NoteObject(shopBalancingData, b);
                a = shopBalancingData;
            }
            return a;
        }
        /// <summary>
        /// Writes a MailboxMessageBalancingData as protobuf fields 1 to 10 in ascending order.
        /// Strings and lists are omitted when null, and the two enums and two ints are omitted when
        /// zero. a must not be null, because the first statement calls a.GetType() on it. The field
        /// numbers match those the Read overload for this type dispatches on, so anything written
        /// here is read back into the same properties.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData a, ProtoBuf.ProtoWriter b)
        {
            // Only the exact type is accepted. A subclass instance makes ThrowUnexpectedSubtype
            // report the mismatch instead of silently dropping the subclass's extra members.
            if (a.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData), a.GetType());
            }
            // Field 1. Null strings are left out of the output entirely, so a reader never sees
            // the field and leaves its own value in place.
            string nameId = a.NameId;
            if (nameId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(nameId, b);
            }
            // Field 2, LocaId, written as a length-prefixed string.
            string locaId = a.LocaId;
            if (locaId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(locaId, b);
            }
            // Field 3, AssetId.
            string assetId = a.AssetId;
            if (assetId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(assetId, b);
            }
            // Field 4. The value 0 is not written at all, which matches Read: its local defaults
            // to 0 and the property stays untouched when the field is absent.
            PELVAVIO.Shared.vLatest.Generic.MessageType messageType = a.MessageType;
            PELVAVIO.Shared.vLatest.Generic.MessageType messageType2;
            if (messageType != (PELVAVIO.Shared.vLatest.Generic.MessageType)0)
            {
                // The header is emitted before the value is mapped below. An unmapped value
                // therefore throws after the header has already gone to the writer.
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
                // Copies the value into the second local that the mapping chain below tests.
                messageType2 = messageType;
                // Each known enum member is mapped explicitly to its wire number, 0 to 28. A value
                // outside that range, such as a cast int, throws instead of writing a number that
                // Read would reject.
                if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)0)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(0, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)1)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(1, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)2)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(2, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)3)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(3, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)4)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(4, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)5)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(5, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)6)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(6, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)7)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(7, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)8)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(8, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)9)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(9, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)10)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(10, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)11)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(11, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)12)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(12, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)13)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(13, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)14)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(14, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)15)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(15, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)16)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(16, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)17)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(17, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)18)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(18, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)19)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(19, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)20)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(20, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)21)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(21, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)22)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(22, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)23)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(23, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)24)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(24, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)25)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(25, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)26)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(26, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)27)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(27, b);
                }
                else if (messageType2 == (PELVAVIO.Shared.vLatest.Generic.MessageType)28)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(28, b);
                }
                else
                    ProtoBuf.ProtoWriter.ThrowEnumException(b, (object)messageType2);
            }
            // Field 5. Each LootDropTable in the list becomes its own field-5 record. An empty
            // list and a null list both produce no output, and Read cannot tell the two apart.
            List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> messageReward = a.MessageReward;
            List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list;
            if (messageReward != null)
            {
                list = messageReward;
                using (List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PELVAVIO.Shared.vLatest.Generic.LootDropTable v = enumerator.Current;
                        // WireType.String marks a length-delimited payload, which is how protobuf
                        // frames a nested message as well as text.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
                        // StartSubItem opens a length-prefixed region, and the token it returns
                        // must be passed to the matching EndSubItem. The tokens nest, so each
                        // element's Start and End must pair up in order around its Write.
                        ProtoBuf.SubItemToken value = ProtoBuf.ProtoWriter.StartSubItem(v, b);
                        // Overload resolution picks the LootDropTable writer of this partial
                        // class. That writer fills the sub-item opened just above.
                        PELVAVIO.Shared.Models.Serialization.Write(v, b);
                        ProtoBuf.ProtoWriter.EndSubItem(value, b);
                    }
                }
            }
            // Field 6, written as a varint. A negative value such as -1 is still written, and
            // WriteInt32 encodes it in ten bytes on a Variant wire type.
            int lifeTimeInSec = a.LifeTimeInSec;
            if (lifeTimeInSec != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(lifeTimeInSec, b);
            }
            // Field 7, framed the same way as field 5, with each Requirement handed to the
            // Requirement writer.
            List<PELVAVIO.Shared.vLatest.Generic.Requirement> addMessageRequirements = a.AddMessageRequirements;
            List<PELVAVIO.Shared.vLatest.Generic.Requirement> list2;
            if (addMessageRequirements != null)
            {
                list2 = addMessageRequirements;
                using (List<PELVAVIO.Shared.vLatest.Generic.Requirement>.Enumerator enumerator2 = list2.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        PELVAVIO.Shared.vLatest.Generic.Requirement v2 = enumerator2.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, b);
                        ProtoBuf.SubItemToken value = ProtoBuf.ProtoWriter.StartSubItem(v2, b);
                        PELVAVIO.Shared.Models.Serialization.Write(v2, b);
                        ProtoBuf.ProtoWriter.EndSubItem(value, b);
                    }
                }
            }
            // Field 8 holds the same element type as field 7. The two lists are told apart on the
            // wire only by their field number, so swapping 7 and 8 here or in Read would exchange
            // the lists' contents.
            List<PELVAVIO.Shared.vLatest.Generic.Requirement> readMessageRequirements = a.ReadMessageRequirements;
            List<PELVAVIO.Shared.vLatest.Generic.Requirement> list3;
            if (readMessageRequirements != null)
            {
                list3 = readMessageRequirements;
                using (List<PELVAVIO.Shared.vLatest.Generic.Requirement>.Enumerator enumerator3 = list3.GetEnumerator())
                {
                    while (enumerator3.MoveNext())
                    {
                        PELVAVIO.Shared.vLatest.Generic.Requirement v3 = enumerator3.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, b);
                        ProtoBuf.SubItemToken value = ProtoBuf.ProtoWriter.StartSubItem(v3, b);
                        PELVAVIO.Shared.Models.Serialization.Write(v3, b);
                        ProtoBuf.ProtoWriter.EndSubItem(value, b);
                    }
                }
            }
            PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory messageSortingCategory = a.MessageSortingCategory;
            // The same scheme applies as for MessageType: 0 is omitted, and 1 to 10 are the only
            // other values accepted. Anything else throws.
            if (messageSortingCategory != (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)0)
            {
                // As with field 4, the header for field 9 is written before the value is checked
                // against the accepted range.
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, b);
                PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory messageSortingCategory2 = messageSortingCategory;
                if (messageSortingCategory2 == (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)0)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(0, b);
                }
                else if (messageSortingCategory2 == (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)1)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(1, b);
                }
                else if (messageSortingCategory2 == (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)2)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(2, b);
                }
                else if (messageSortingCategory2 == (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)3)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(3, b);
                }
                else if (messageSortingCategory2 == (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)4)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(4, b);
                }
                else if (messageSortingCategory2 == (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)5)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(5, b);
                }
                else if (messageSortingCategory2 == (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)6)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(6, b);
                }
                else if (messageSortingCategory2 == (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)7)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(7, b);
                }
                else if (messageSortingCategory2 == (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)8)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(8, b);
                }
                else if (messageSortingCategory2 == (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)9)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(9, b);
                }
                else if (messageSortingCategory2 == (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)10)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(10, b);
                }
                else
                    ProtoBuf.ProtoWriter.ThrowEnumException(b, (object)messageSortingCategory2);
            }
            // Field 10, the last one. Zero is omitted, and Read leaves the property as is when the
            // field is absent.
            int friendshipXPToAdd = a.FriendshipXPToAdd;
            if (friendshipXPToAdd != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(friendshipXPToAdd, b);
            }
        }
        /// <summary>
        /// Fills a MailboxMessageBalancingData from the reader, merging into a when one is passed
        /// and otherwise creating a new instance. It returns a non-null instance. Scalars take the
        /// last value seen, and the three lists (fields 5, 7 and 8) are appended to. Enum numbers
        /// outside the ranges Write emits are rejected through ThrowEnumException. Unknown field
        /// numbers are skipped.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData a, ProtoBuf.ProtoReader b)
        {
            // These two enum locals are declared outside the loop, so they keep their last mapped
            // value between fields. Each is assigned to its property right after a successful
            // mapping.
            PELVAVIO.Shared.vLatest.Generic.MessageType messageType = default(PELVAVIO.Shared.vLatest.Generic.MessageType);
            PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory messageSortingCategory = default(PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory);
            int num;
            // Loops until the end of the current message is reached, the same way as the shop
            // reader above. A nested call for a Requirement or LootDropTable stops at its own
            // sub-item boundary.
            while ((num = b.ReadFieldHeader()) > 0)
            {
                string text;
                int num2;
                // Inverted dispatch again: each number is tested with `!=`, and its handling sits
                // in the else branch at the same depth. Fields 1, 2 and 3 are therefore the last
                // three branches in the code.
                if (num != 1)
                {
                    if (num != 2)
                    {
                        if (num != 3)
                        {
                            if (num != 4)
                            {
                                List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list;
                                ProtoBuf.SubItemToken value;
                                if (num != 5)
                                {
                                    if (num != 6)
                                    {
                                        List<PELVAVIO.Shared.vLatest.Generic.Requirement> list2;
                                        if (num != 7)
                                        {
                                            List<PELVAVIO.Shared.vLatest.Generic.Requirement> list3;
                                            if (num != 8)
                                            {
                                                if (num != 9)
                                                {
                                                    if (num != 10)
                                                    {
                                                        // Any number other than 1 to 10 ends up here. The
                                                        // instance is created, and SkipField then consumes
                                                        // the unknown payload so that the next header lines
                                                        // up.
                                                        if (a == null)
                                                        {
                                                            PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                                                            ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                                                            a = mailboxMessageBalancingData;
                                                        }
                                                        b.SkipField();
                                                    }
                                                    else
                                                    {
                                                        if (a == null)
                                                        {
                                                            PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                                                            ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                                                            a = mailboxMessageBalancingData;
                                                        }
                                                        // Field 10, FriendshipXPToAdd. A zero on the wire is
                                                        // accepted and stored.
                                                        num2 = b.ReadInt32();
                                                        a.FriendshipXPToAdd = num2;
                                                    }
                                                }
                                                else
                                                {
                                                    if (a == null)
                                                    {
                                                        PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                                                        ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                                                        a = mailboxMessageBalancingData;
                                                    }
                                                    // Field 9 is decoded as a varint before being mapped
                                                    // onto MessageSortingCategory.
                                                    num2 = b.ReadInt32();
                                                    // Only 0 to 10 are accepted here, matching Write. A 0
                                                    // sent explicitly on the wire is still valid even
                                                    // though Write never emits it.
                                                    if (num2 == 0)
                                                    {
                                                        messageSortingCategory = (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)0;
                                                    }
                                                    else if (num2 == 1)
                                                    {
                                                        messageSortingCategory = (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)1;
                                                    }
                                                    else if (num2 == 2)
                                                    {
                                                        messageSortingCategory = (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)2;
                                                    }
                                                    else if (num2 == 3)
                                                    {
                                                        messageSortingCategory = (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)3;
                                                    }
                                                    else if (num2 == 4)
                                                    {
                                                        messageSortingCategory = (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)4;
                                                    }
                                                    else if (num2 == 5)
                                                    {
                                                        messageSortingCategory = (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)5;
                                                    }
                                                    else if (num2 == 6)
                                                    {
                                                        messageSortingCategory = (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)6;
                                                    }
                                                    else if (num2 == 7)
                                                    {
                                                        messageSortingCategory = (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)7;
                                                    }
                                                    else if (num2 == 8)
                                                    {
                                                        messageSortingCategory = (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)8;
                                                    }
                                                    else if (num2 == 9)
                                                    {
                                                        messageSortingCategory = (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)9;
                                                    }
                                                    else if (num2 == 10)
                                                    {
                                                        messageSortingCategory = (PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)10;
                                                    }
                                                    else
                                                        b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory), num2);
                                                    // The mapped value is stored only after the whole
                                                    // chain has run. With repeated field-9 entries, the
                                                    // last one decides the property.
                                                    a.MessageSortingCategory = messageSortingCategory;
                                                }
                                            }
                                            else
                                            {
                                                if (a == null)
                                                {
                                                    PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                                                    ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                                                    a = mailboxMessageBalancingData;
                                                }
                                                // Field 8 is appended to the existing
                                                // ReadMessageRequirements list when there is one.
                                                // list4 remembers the original reference so the
                                                // write-back below happens only for a newly made
                                                // list.
                                                list3 = a.ReadMessageRequirements;
                                                List<PELVAVIO.Shared.vLatest.Generic.Requirement> list4 = list3;
                                                if (list3 == null)
                                                {
                                                    list3 = new List<PELVAVIO.Shared.vLatest.Generic.Requirement>();
                                                }
                                                // Limits the do-while to consecutive field-8
                                                // headers. Any other header is left for the outer
                                                // loop to read.
                                                num2 = b.FieldNumber;
                                                do
                                                {
                                                    // Enters the element's length-prefixed region.
                                                    // Inside it, the nested Read sees the end of data at
                                                    // the element's boundary, not at the end of the
                                                    // outer message.
                                                    value = ProtoBuf.ProtoReader.StartSubItem(b);
                                                    // Passing null makes the Requirement reader create a
                                                    // fresh element each time, instead of merging into a
                                                    // previous one.
                                                    PELVAVIO.Shared.vLatest.Generic.Requirement requirement = PELVAVIO.Shared.Models.Serialization.Read((PELVAVIO.Shared.vLatest.Generic.Requirement)null, b);
                                                    // Closes the region opened by StartSubItem and
                                                    // returns the reader to the enclosing message's
                                                    // bounds, so the next header belongs to the mailbox
                                                    // message again.
                                                    ProtoBuf.ProtoReader.EndSubItem(value, b);
                                                    list3.Add(requirement);
                                                }
                                                while (b.TryReadFieldHeader(num2));
                                                // Same rule as Categories: a reused list is already
                                                // attached, so only a newly created list is assigned
                                                // to the property. Example: with
                                                // ReadMessageRequirements null and two field-8
                                                // elements on the wire, a new two-item list is
                                                // assigned.
                                                list4 = ((list4 == list3) ? null : list3);
                                                if (list4 != null)
                                                {
                                                    a.ReadMessageRequirements = list4;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (a == null)
                                            {
                                                PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                                                ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                                                a = mailboxMessageBalancingData;
                                            }
                                            // Field 7 mirrors field 8 but fills
                                            // AddMessageRequirements. list5 tracks the original
                                            // list to decide whether it needs to be written back.
                                            list2 = a.AddMessageRequirements;
                                            List<PELVAVIO.Shared.vLatest.Generic.Requirement> list5 = list2;
                                            if (list2 == null)
                                            {
                                                list2 = new List<PELVAVIO.Shared.vLatest.Generic.Requirement>();
                                            }
                                            // Reuses num2 to hold the current field number, 7, for
                                            // the same-number loop condition below.
                                            num2 = b.FieldNumber;
                                            do
                                            {
                                                value = ProtoBuf.ProtoReader.StartSubItem(b);
                                                PELVAVIO.Shared.vLatest.Generic.Requirement requirement2 = PELVAVIO.Shared.Models.Serialization.Read((PELVAVIO.Shared.vLatest.Generic.Requirement)null, b);
                                                ProtoBuf.ProtoReader.EndSubItem(value, b);
                                                list2.Add(requirement2);
                                            }
                                            while (b.TryReadFieldHeader(num2));
                                            list5 = ((list5 == list2) ? null : list2);
                                            if (list5 != null)
                                            {
                                                a.AddMessageRequirements = list5;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (a == null)
                                        {
                                            PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                                            ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                                            a = mailboxMessageBalancingData;
                                        }
                                        // Field 6, LifeTimeInSec. The varint is read as a signed
                                        // int32, so the ten-byte negative values Write can emit
                                        // come back as negative numbers.
                                        num2 = b.ReadInt32();
                                        a.LifeTimeInSec = num2;
                                    }
                                }
                                else
                                {
                                    if (a == null)
                                    {
                                        PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                                        ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                                        a = mailboxMessageBalancingData;
                                    }
                                    // Field 5, MessageReward. Elements are read one sub-item at a
                                    // time and appended, so any rewards already in the list stay
                                    // ahead of the new ones.
                                    list = a.MessageReward;
                                    List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list6 = list;
                                    if (list == null)
                                    {
                                        list = new List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
                                    }
                                    // Captures the field number so the do-while keeps reading only
                                    // while the next header is field 5.
                                    num2 = b.FieldNumber;
                                    do
                                    {
                                        value = ProtoBuf.ProtoReader.StartSubItem(b);
                                        // Each element comes from the LootDropTable reader,
                                        // starting from null, inside the sub-item bounds opened
                                        // just above.
                                        PELVAVIO.Shared.vLatest.Generic.LootDropTable lootDropTable = PELVAVIO.Shared.Models.Serialization.Read((PELVAVIO.Shared.vLatest.Generic.LootDropTable)null, b);
                                        ProtoBuf.ProtoReader.EndSubItem(value, b);
                                        list.Add(lootDropTable);
                                    }
                                    while (b.TryReadFieldHeader(num2));
                                    // Writes back only a list created here. An existing list has
                                    // already received the appended elements in place.
                                    list6 = ((list6 == list) ? null : list);
                                    if (list6 != null)
                                    {
                                        a.MessageReward = list6;
                                    }
                                }
                            }
                            else
                            {
                                if (a == null)
                                {
                                    PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                                    ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                                    a = mailboxMessageBalancingData;
                                }
                                // Only 0 to 28 are accepted, the same set that Write emits. Any
                                // other number throws through the reader.
                                num2 = b.ReadInt32();
                                // Each accepted number maps to the enum value with the same
                                // number. Example: a wire value of 7 sets messageType to 7, which
                                // is then assigned to MessageType.
                                if (num2 == 0)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)0;
                                }
                                else if (num2 == 1)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)1;
                                }
                                else if (num2 == 2)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)2;
                                }
                                else if (num2 == 3)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)3;
                                }
                                else if (num2 == 4)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)4;
                                }
                                else if (num2 == 5)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)5;
                                }
                                else if (num2 == 6)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)6;
                                }
                                else if (num2 == 7)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)7;
                                }
                                else if (num2 == 8)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)8;
                                }
                                else if (num2 == 9)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)9;
                                }
                                else if (num2 == 10)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)10;
                                }
                                else if (num2 == 11)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)11;
                                }
                                else if (num2 == 12)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)12;
                                }
                                else if (num2 == 13)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)13;
                                }
                                else if (num2 == 14)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)14;
                                }
                                else if (num2 == 15)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)15;
                                }
                                else if (num2 == 16)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)16;
                                }
                                else if (num2 == 17)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)17;
                                }
                                else if (num2 == 18)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)18;
                                }
                                else if (num2 == 19)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)19;
                                }
                                else if (num2 == 20)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)20;
                                }
                                else if (num2 == 21)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)21;
                                }
                                else if (num2 == 22)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)22;
                                }
                                else if (num2 == 23)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)23;
                                }
                                else if (num2 == 24)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)24;
                                }
                                else if (num2 == 25)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)25;
                                }
                                else if (num2 == 26)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)26;
                                }
                                else if (num2 == 27)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)27;
                                }
                                else if (num2 == 28)
                                {
                                    messageType = (PELVAVIO.Shared.vLatest.Generic.MessageType)28;
                                }
                                else
                                    b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.MessageType), num2);
                                // Assigned only after the mapping chain. An explicit 0 on the wire
                                // resets MessageType to 0 even on a merged instance.
                                a.MessageType = messageType;
                            }
                        }
                        else
                        {
                            if (a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                                ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                                a = mailboxMessageBalancingData;
                            }
                            // Field 3, AssetId. It is stored only when the string read is not
                            // null.
                            text = b.ReadString();
                            if (text != null)
                            {
                                a.AssetId = text;
                            }
                        }
                    }
                    else
                    {
                        if (a == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                            ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                            a = mailboxMessageBalancingData;
                        }
                        // Field 2, LocaId.
                        text = b.ReadString();
                        if (text != null)
                        {
                            a.LocaId = text;
                        }
                    }
                }
                else
                {
                    if (a == null)
                    {
                        PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                        ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                        a = mailboxMessageBalancingData;
                    }
                    // Field 1, NameId, which is the final else of the dispatch chain.
                    text = b.ReadString();
                    if (text != null)
                    {
                        a.NameId = text;
                    }
                }
            }
            // An empty message leaves a null after the loop. A default instance is created here so
            // the method never returns null.
            if (a == null)
            {
                PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData mailboxMessageBalancingData = new PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData();
                ProtoBuf.ProtoReader.NoteObject(mailboxMessageBalancingData, b);
                a = mailboxMessageBalancingData;
            }
            return a;
        }
        /// <summary>
        /// Writes a SocialEnvironmentBalancingData as fields 1 to 9 in ascending order. Null
        /// strings, a zero MaxFriendsCount and a false UseAsFallbackMatch are omitted. a must not
        /// be null, and it must be exactly this type or ThrowUnexpectedSubtype is called.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.SocialEnvironmentBalancingData a, ProtoBuf.ProtoWriter b)
        {
            // Same exact-type check as the mailbox writer. Derived instances are reported, not
            // written as the base type.
            if (a.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.SocialEnvironmentBalancingData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.SocialEnvironmentBalancingData), a.GetType());
            }
            // Field 1, written only when not null.
            string nameId = a.NameId;
            if (nameId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(nameId, b);
            }
            // Field 2 is the only integer in this record. Zero is omitted, and a negative count
            // would be written as a ten-byte varint.
            int maxFriendsCount = a.MaxFriendsCount;
            if (maxFriendsCount != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(maxFriendsCount, b);
            }
            // Fields 3, 4 and 5 are three independent strings. Each one is omitted when null and
            // written as length-prefixed text otherwise.
            string initialPlayerName = a.InitialPlayerName;
            if (initialPlayerName != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(initialPlayerName, b);
            }
            string initialFriendSocialId = a.InitialFriendSocialId;
            if (initialFriendSocialId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(initialFriendSocialId, b);
            }
            string initialFriendExternalSocialId = a.InitialFriendExternalSocialId;
            if (initialFriendExternalSocialId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(initialFriendExternalSocialId, b);
            }
            // Field 6, DummyClanName.
            string dummyClanName = a.DummyClanName;
            if (dummyClanName != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(dummyClanName, b);
            }
            // Field 7 is written as a varint only when true, so a reader sees either the value 1
            // or no field at all. False is never put on the wire.
            bool useAsFallbackMatch = a.UseAsFallbackMatch;
            if (useAsFallbackMatch)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(useAsFallbackMatch, b);
            }
            // Field 8, InitialAvatarAsset.
            string initialAvatarAsset = a.InitialAvatarAsset;
            if (initialAvatarAsset != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(initialAvatarAsset, b);
            }
            // Field 9, the last one. Nothing closes the message here: the caller that opened the
            // sub-item, or the top-level serializer, finishes the framing.
            string linkedStartupInventory = a.LinkedStartupInventory;
            if (linkedStartupInventory != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(linkedStartupInventory, b);
            }
        }
    }
}
