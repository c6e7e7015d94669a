/*
 * Converts several shared game model types to and from the protobuf wire format using
 * protobuf-net's ProtoReader and ProtoWriter. Each type gets a private static Read or Write
 * overload inside the partial Serialization type model. The Read overloads for class and interface
 * types loop over field headers until the reader reports the end of the current message, and skip
 * field numbers they do not handle. The class-type Write overloads first require the exact runtime
 * type, then emit only fields that are set; nested values go through StartSubItem and EndSubItem
 * and are written by the overload for their own type. The two enum pairs map named values to fixed
 * wire numbers and throw on anything else, so each Write table must stay in step with its Read
 * table.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills a ScoutMarkerContentEntry from the current message: field 1 is ItemID, fields 2 to
        /// 4 are Probability, MinRank and MaxRank as varint integers, and any other field number is
        /// skipped. If the caller passes an existing entry, fields found in the stream overwrite it
        /// and absent fields keep their current values. If the caller passes null, a new entry is
        /// created when the first field arrives, or at the end if the message has no fields, so the
        /// result is never null.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry Read(PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry value, ProtoBuf.ProtoReader reader)
        {
            int field;
            // ReadFieldHeader returns 0 at the end of the current sub-message or stream, which
            // ends the loop; any positive number is a field tag to dispatch on.
            while ((field = reader.ReadFieldHeader()) > 0)
                switch (field)
                {
                    case 1:
                        {
                            // The object is created only when it is needed, so a non-null instance
                            // from the caller is updated in place rather than replaced.
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry created = new PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry();
                                // Registers the new entry with the reader as soon as it exists,
                                // before any of its fields are filled.
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }

                            string itemId = reader.ReadString();
                            // A null read leaves the existing ItemID untouched instead of clearing
                            // it.
                            if (itemId != null)
                            {
                                value.ItemID = itemId;
                            }

                            break;
                        }
                    case 2:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry created = new PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }

                            // If field 2 appears more than once, each read overwrites the last:
                            // values 10 then 25 leave Probability at 25.
                            int probability = reader.ReadInt32();
                            value.Probability = probability;
                            break;
                        }
                    case 3:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry created = new PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }

                            // MinRank and MaxRank are stored as read, with no check that the
                            // minimum is at most the maximum.
                            int minRank = reader.ReadInt32();
                            value.MinRank = minRank;
                            break;
                        }
                    case 4:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry created = new PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }

                            int maxRank = reader.ReadInt32();
                            value.MaxRank = maxRank;
                            break;
                        }
                    // Unknown field numbers are consumed and dropped, so a stream with extra
                    // fields still reads, but those fields are lost if the entry is written again.
                    default:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry created = new PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }

                            reader.SkipField();
                            break;
                        }
                }

            // Reached with value still null only when the caller passed null and the message had
            // no fields at all; the entry then keeps its constructor defaults.
            if ((object)value == null)
            {
                PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry created = new PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }

            return value;
        }

        /// <summary>
        /// Writes no fields for FriendLevelInfo, so its serialized body is always empty; the only
        /// work is the exact-type check.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.FriendLevelInfo value, ProtoBuf.ProtoWriter writer)
        {
            // Compares exact runtime types, so an instance of a derived class throws here even
            // though nothing would be written for it.
            if ((object)value.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.Generic.FriendLevelInfo))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.Generic.FriendLevelInfo), value.GetType());
            }
        }

        /// <summary>
        /// Skips every field it meets, so no data from the stream reaches the FriendLevelInfo; the
        /// result is the caller's instance unchanged, or a new one with constructor defaults.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.FriendLevelInfo Read(PELVAVIO.Shared.vLatest.Generic.FriendLevelInfo value, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if ((object)value == null)
                {
                    PELVAVIO.Shared.vLatest.Generic.FriendLevelInfo created = new PELVAVIO.Shared.vLatest.Generic.FriendLevelInfo();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }

                reader.SkipField();
            }

            if ((object)value == null)
            {
                PELVAVIO.Shared.vLatest.Generic.FriendLevelInfo created = new PELVAVIO.Shared.vLatest.Generic.FriendLevelInfo();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }

            return value;
        }

        private static void Write(PELVAVIO.Shared.vLatest.Generic.MessageType value, ProtoBuf.ProtoWriter writer)
        {
            // Field 1 is written as a varint before the value is matched, and every path below
            // then writes exactly one number or throws.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            // BaseMailboxMessage maps to 0, so it is also what a reader falls back to when the field is
            // absent.
            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.BaseMailboxMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);

                return;
            }

            // Each named value has a fixed wire number; for example, FriendSendGiftBoxMessage is
            // written as 6 and ClanApplicationRetracted as 28. These numbers must match the Read
            // overload below.
            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FlockerInventoryBufferMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.InviteFriendRequestMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.InviteFriendResponseMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.RemoveFriendResponseMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.NotificationMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(5, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FriendSendGiftBoxMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(6, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.DailyFriendshipEssenceMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(7, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FriendUsedFlockerMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(8, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FriendCompletedDungeonMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(9, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FriendCompletedStoryMilestoneMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(10, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FriendReceived5StarFlockerMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(11, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FriendPvPTop3Message)
            {
                ProtoBuf.ProtoWriter.WriteInt32(12, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FriendEndlessTowerTop3Message)
            {
                ProtoBuf.ProtoWriter.WriteInt32(13, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FriendEventTop3Message)
            {
                ProtoBuf.ProtoWriter.WriteInt32(14, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FriendActivityMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(15, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.ClanInviteRequestMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(16, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.ClanJoinRequestMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(17, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.ClanJoinResponseMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(18, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.ClanPlayerKickedResponseMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(19, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.ChatMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(20, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FriendsAwesomeRequest)
            {
                ProtoBuf.ProtoWriter.WriteInt32(21, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.GenericGiftResponse)
            {
                ProtoBuf.ProtoWriter.WriteInt32(22, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.GenericReward)
            {
                ProtoBuf.ProtoWriter.WriteInt32(23, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.GenericInfo)
            {
                ProtoBuf.ProtoWriter.WriteInt32(24, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.GenericGift)
            {
                ProtoBuf.ProtoWriter.WriteInt32(25, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.FriendRequestGiveGiftBox)
            {
                ProtoBuf.ProtoWriter.WriteInt32(26, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.ClanRankChanged)
            {
                ProtoBuf.ProtoWriter.WriteInt32(27, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageType.ClanApplicationRetracted)
            {
                ProtoBuf.ProtoWriter.WriteInt32(28, writer);

                return;
            }

            // Any value not among the 29 named members, such as an integer cast to MessageType,
            // ends here and raises the enum exception.
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }

        /// <summary>
        /// Ignores the incoming value and reads a single varint, which is the mirror of the number
        /// table in the Write overload above.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.MessageType Read(PELVAVIO.Shared.vLatest.Generic.MessageType value, ProtoBuf.ProtoReader reader)
        {
            PELVAVIO.Shared.vLatest.Generic.MessageType result = default(PELVAVIO.Shared.vLatest.Generic.MessageType);
            // Only 0 to 28 are accepted. A negative number or 29 and above throws, so a newer
            // sender with extra kinds cannot be read here.
            int number = reader.ReadInt32();
            // Tries the numbers in order; for example, 20 fails the first twenty checks and
            // returns ChatMessage.
            if (number == 0)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.BaseMailboxMessage;

                return result;
            }

            if (number == 1)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FlockerInventoryBufferMessage;

                return result;
            }

            if (number == 2)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.InviteFriendRequestMessage;

                return result;
            }

            if (number == 3)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.InviteFriendResponseMessage;

                return result;
            }

            if (number == 4)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.RemoveFriendResponseMessage;

                return result;
            }

            if (number == 5)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.NotificationMessage;

                return result;
            }

            if (number == 6)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FriendSendGiftBoxMessage;

                return result;
            }

            if (number == 7)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.DailyFriendshipEssenceMessage;

                return result;
            }

            if (number == 8)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FriendUsedFlockerMessage;

                return result;
            }

            if (number == 9)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FriendCompletedDungeonMessage;

                return result;
            }

            if (number == 10)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FriendCompletedStoryMilestoneMessage;

                return result;
            }

            if (number == 11)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FriendReceived5StarFlockerMessage;

                return result;
            }

            if (number == 12)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FriendPvPTop3Message;

                return result;
            }

            if (number == 13)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FriendEndlessTowerTop3Message;

                return result;
            }

            if (number == 14)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FriendEventTop3Message;

                return result;
            }

            if (number == 15)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FriendActivityMessage;

                return result;
            }

            if (number == 16)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.ClanInviteRequestMessage;

                return result;
            }

            if (number == 17)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.ClanJoinRequestMessage;

                return result;
            }

            if (number == 18)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.ClanJoinResponseMessage;

                return result;
            }

            if (number == 19)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.ClanPlayerKickedResponseMessage;

                return result;
            }

            if (number == 20)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.ChatMessage;

                return result;
            }

            if (number == 21)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FriendsAwesomeRequest;

                return result;
            }

            if (number == 22)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.GenericGiftResponse;

                return result;
            }

            if (number == 23)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.GenericReward;

                return result;
            }

            if (number == 24)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.GenericInfo;

                return result;
            }

            if (number == 25)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.GenericGift;

                return result;
            }

            if (number == 26)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.FriendRequestGiveGiftBox;

                return result;
            }

            if (number == 27)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.ClanRankChanged;

                return result;
            }

            if (number == 28)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageType.ClanApplicationRetracted;

                return result;
            }

            // Reports the unmatched number together with the enum type. The following return
            // yields default(MessageType) only if that call returns.
            reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.MessageType), number);
            return result;
        }

        /// <summary>
        /// Same scheme as MessageType: field 1 varint, Hidden as 0, then GeneralMessage to Read
        /// as 1 to 10.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory value, ProtoBuf.ProtoWriter writer)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            if (value == PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.Hidden)
            {
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.GeneralMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.FriendInvitation)
            {
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClanInvitation)
            {
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClanJoinMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClanPlayerKickedMessage)
            {
                ProtoBuf.ProtoWriter.WriteInt32(5, writer);

                return;
            }

            // WasMaxInvalidDoNotUse still keeps wire number 6 in both directions, so ClaimReject
            // through Read stay at 7 to 10.
            if (value == PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.WasMaxInvalidDoNotUse)
            {
                ProtoBuf.ProtoWriter.WriteInt32(6, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClaimReject)
            {
                ProtoBuf.ProtoWriter.WriteInt32(7, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClaimSnackable)
            {
                ProtoBuf.ProtoWriter.WriteInt32(8, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClaimAll)
            {
                ProtoBuf.ProtoWriter.WriteInt32(9, writer);

                return;
            }

            if (value == PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.Read)
            {
                ProtoBuf.ProtoWriter.WriteInt32(10, writer);

                return;
            }

            // Any value outside the eleven named members, such as a cast integer, throws after the
            // field header has been written.
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }

        /// <summary>
        /// Ignores the incoming value; it reads one varint and maps it back through the same table
        /// used by the Write overload.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory Read(PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory value, ProtoBuf.ProtoReader reader)
        {
            PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory result = default(PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory);
            // Numbers outside 0 to 10 throw below.
            int number = reader.ReadInt32();
            if (number == 0)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.Hidden;

                return result;
            }

            if (number == 1)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.GeneralMessage;

                return result;
            }

            if (number == 2)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.FriendInvitation;

                return result;
            }

            if (number == 3)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClanInvitation;

                return result;
            }

            if (number == 4)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClanJoinMessage;

                return result;
            }

            if (number == 5)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClanPlayerKickedMessage;

                return result;
            }

            if (number == 6)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.WasMaxInvalidDoNotUse;

                return result;
            }

            if (number == 7)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClaimReject;

                return result;
            }

            if (number == 8)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClaimSnackable;

                return result;
            }

            if (number == 9)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.ClaimAll;

                return result;
            }

            // The member named Read is an enum value of MessageSortingCategory and has nothing to
            // do with this method's name.
            if (number == 10)
            {
                result = PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory.Read;

                return result;
            }

            // For example, a stored 11 from a sender with one more category reaches this line and
            // throws.
            reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory), number);
            return result;
        }

        /// <summary>
        /// Writes no fields. The only step compares the runtime type of the value with the
        /// interface type named here, and calls ThrowUnexpectedSubtype when the two differ.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject value, ProtoBuf.ProtoWriter writer)
        {
            if ((object)value.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject), value.GetType());
            }
        }

        /// <summary>
        /// An interface cannot be instantiated, so a null value makes this throw through
        /// ThrowCannotCreateInstance, either on the first field or at the end. With a
        /// caller-supplied object, every field is skipped and that object is returned unchanged.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject Read(PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject value, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if ((object)value == null)
                {
                    ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject));
                    value = null;
                }

                reader.SkipField();
            }

            if ((object)value == null)
            {
                ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject));
                value = null;
            }

            return value;
        }

        /// <summary>
        /// Writes the three dictionaries as repeated fields 1, 2 and 3. Each entry becomes its own
        /// length-delimited sub-message. Null and empty dictionaries both write nothing, so a
        /// reader cannot tell them apart.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject value, ProtoBuf.ProtoWriter writer)
        {
            if ((object)value.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject), value.GetType());
            }

            Dictionary<string, int> intDictionary = value.IntDictionary;
            if (intDictionary != null)
            {
                Dictionary<string, int> intEntries = intDictionary;
                // For example, IntDictionary with two keys produces two field-1 sub-messages in
                // the dictionary's enumeration order.
                foreach (KeyValuePair<string, int> entry in intEntries)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    // No owning object is passed to StartSubItem for a pair; the returned token
                    // must be handed to EndSubItem to close this entry's length-delimited block.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    // Resolves to the overload taking KeyValuePair<string, int>, which writes the
                    // key and value inside the open sub-item.
                    Write(entry, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }

            Dictionary<string, float> floatDictionary = value.FloatDictionary;
            if (floatDictionary != null)
            {
                Dictionary<string, float> floatEntries = floatDictionary;
                foreach (KeyValuePair<string, float> entry in floatEntries)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    // Same pattern as the int entries, but with field 2 and the
                    // KeyValuePair<string, float> overload.
                    Write(entry, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }

            Dictionary<string, string> stringDictionary = value.StringDictionary;
            if (stringDictionary != null)
            {
                Dictionary<string, string> stringEntries = stringDictionary;
                foreach (KeyValuePair<string, string> entry in stringEntries)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    // Same pattern again, with field 3 and the KeyValuePair<string, string>
                    // overload.
                    Write(entry, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }

        /// <summary>
        /// Rebuilds the three dictionaries from repeated entry sub-messages. A run of entries with
        /// the same field number is read in an inner loop. Entries with that number that appear
        /// later in the stream come back through the outer switch and are added to the same
        /// dictionary. Unknown fields are skipped.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject value, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
                switch (field)
                {
                    case 1:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }

                            Dictionary<string, int> dictionary;
                            // Keeps the dictionary the object already holds, so new entries are
                            // merged into it. A new dictionary is created only when the property
                            // is null.
                            Dictionary<string, int> original = dictionary = value.IntDictionary;
                            if (dictionary == null)
                            {
                                dictionary = new Dictionary<string, int>();
                            }

                            // The current field number is saved so TryReadFieldHeader consumes the
                            // next header only if it repeats this number. Any other header is left
                            // for the outer loop.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                Dictionary<string, int> target = dictionary;
                                KeyValuePair<string, int> emptyPair = default(KeyValuePair<string, int>);
                                KeyValuePair<string, int> initialPair = emptyPair;
                                // Each entry is its own sub-message. StartSubItem and EndSubItem
                                // bound the read so that the pair Read stops at the end of this
                                // entry.
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                                KeyValuePair<string, int> pair = Read(initialPair, reader);
                                // The pair is added through ICollection, which calls
                                // Dictionary.Add. A key already present, whether repeated in the
                                // stream or already in the caller's dictionary, throws
                                // ArgumentException, and a null key throws ArgumentNullException.
                                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                ((ICollection<KeyValuePair<string, int>>)target).Add(pair);
                            }
                            while (reader.TryReadFieldHeader(fieldNumber));

                            // The setter runs only when a new dictionary was created. An existing
                            // dictionary was already filled in place.
                            if ((object)original != (object)dictionary)
                            {
                                value.IntDictionary = dictionary;
                            }

                            break;
                        }
                    case 2:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }

                            Dictionary<string, float> dictionary;
                            Dictionary<string, float> original = dictionary = value.FloatDictionary;
                            if (dictionary == null)
                            {
                                dictionary = new Dictionary<string, float>();
                            }

                            // Same run-reading as field 1; for example, three consecutive field-2
                            // entries are read in one pass of this do/while.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                Dictionary<string, float> target = dictionary;
                                KeyValuePair<string, float> emptyPair;
                                emptyPair = default(KeyValuePair<string, float>);
                                KeyValuePair<string, float> initialPair = emptyPair;
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                                KeyValuePair<string, float> pair = Read(initialPair, reader);
                                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                ((ICollection<KeyValuePair<string, float>>)target).Add(pair);
                            }
                            while (reader.TryReadFieldHeader(fieldNumber));

                            // Assigns FloatDictionary only when it was null on entry and had to be
                            // created here.
                            if ((object)original != (object)dictionary)
                            {
                                value.FloatDictionary = dictionary;
                            }

                            break;
                        }
                    case 3:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }

                            Dictionary<string, string> dictionary;
                            Dictionary<string, string> original = dictionary = value.StringDictionary;
                            if (dictionary == null)
                            {
                                dictionary = new Dictionary<string, string>();
                            }

                            // Same run-reading for the string entries of field 3.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                Dictionary<string, string> target = dictionary;
                                KeyValuePair<string, string> emptyPair;
                                emptyPair = default(KeyValuePair<string, string>);
                                KeyValuePair<string, string> initialPair = emptyPair;
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                                KeyValuePair<string, string> pair = Read(initialPair, reader);
                                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                ((ICollection<KeyValuePair<string, string>>)target).Add(pair);
                            }
                            while (reader.TryReadFieldHeader(fieldNumber));

                            // Assigns StringDictionary only when it was created here.
                            if ((object)original != (object)dictionary)
                            {
                                value.StringDictionary = dictionary;
                            }

                            break;
                        }
                    // Unknown fields are skipped, but the object is still created first, so the
                    // result is non-null even when every field is unknown.
                    default:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }

                            reader.SkipField();
                            break;
                        }
                }

            // An empty message returns a new object whose dictionaries are left as its constructor
            // sets them.
            if ((object)value == null)
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }

            return value;
        }

        /// <summary>
        /// Writes NameId as field 1, UniqueId as field 2 and TeamPower as field 3. The two int
        /// lists are written as repeated fields 4 and 5, and each reward is written as a field-6
        /// sub-message. Strings and lists that are null, and numbers equal to zero, are left out,
        /// so a reader sees them as absent.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject value, ProtoBuf.ProtoWriter writer)
        {
            if ((object)value.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject), value.GetType());
            }

            string nameId = value.NameId;
            // A null NameId writes nothing. An empty string is not null, so it is still written as
            // field 1.
            if (nameId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(nameId, writer);
            }

            int uniqueId = value.UniqueId;
            // UniqueId 0 is not written, so a reader keeps its own value for field 2. It therefore
            // ends up 0 only when the target starts at the default.
            if (uniqueId != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(uniqueId, writer);
            }

            float teamPower = value.TeamPower;
            // Comparison with 0.0f also matches -0.0f, so negative zero is dropped too. NaN is
            // never equal to zero, so a NaN power is written.
            if (teamPower != default(float))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(teamPower, writer);
            }

            // Each element gets its own header, so the list is not packed. For example, [5, 7]
            // becomes header 4, 5, header 4, 7. A null list and an empty list both write nothing.
            List<int> powerRequirement = value.PowerRequirement;
            if (powerRequirement != null)
            {
                List<int> entries = powerRequirement;
                foreach (int requirement in entries)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(requirement, writer);
                }
            }

            List<int> flockers = value.Flockers;
            if (flockers != null)
            {
                List<int> entries = flockers;
                // Flockers follow the same unpacked layout under field 5, in list order.
                foreach (int flocker in entries)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(flocker, writer);
                }
            }

            List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> rewards = value.Rewards;
            if (rewards != null)
            {
                List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> rewardEntries = rewards;
                foreach (PELVAVIO.Shared.vLatest.Generic.LootDropResult reward in rewardEntries)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                    // The reward itself is passed to StartSubItem, where the dictionary entries
                    // above pass null. The token returned here closes this reward's block in
                    // EndSubItem.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(reward, writer);
                    // Resolves to the LootDropResult overload, which writes the reward's own
                    // fields inside the sub-item.
                    Write(reward, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
    }
}
