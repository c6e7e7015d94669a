/*
 * Reads and writes protobuf wire data for request objects covering currency purchase, special
 * offers, leagues and messaging, as static Read and Write overloads on the partial TypeModel. Each
 * Write first rejects subclasses, then emits only fields that differ from their defaults, so false
 * booleans, zero integers and null strings or lists never reach the wire. Each Read loops over
 * field headers until the reader returns zero, creates its target on the first field seen, merges
 * into any instance passed in, and skips field numbers it does not know. Repeated values take one
 * field header per element, and nested mailbox messages are framed with sub-item tokens and handed
 * to that element type's own overloads.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace PELVAVIO.Shared.Models
{

    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills an InstantBuyCurrencyRequestDTO from the reader, taking field 1 as the currency
        /// type string and field 2 as the amount. If the caller passes an existing instance, fields
        /// present in the input overwrite its values and absent fields keep their current values,
        /// so the result is a merge rather than a fresh object.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            // ReadFieldHeader returns zero at the end of the current message or sub-item, so this
            // loop consumes exactly one message's fields in whatever order they arrive.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        {
                            // The object is created only when the first field arrives and is then
                            // registered with the reader through NoteObject. Later fields find
                            // value non-null and reuse it.
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            var tmp = reader.ReadString();
                            // The null check means a null read result leaves the existing
                            // CurrencyType untouched instead of clearing it.
                            if (tmp != null) value.CurrencyType = tmp;
                            break;
                        }
                    case 2:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            // A repeated field 2 simply overwrites the amount, so the last
                            // occurrence in the stream wins.
                            value.CurrencyAmount = reader.ReadInt32();
                            break;
                        }
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            // Unknown field numbers are consumed and discarded, which lets newer
                            // senders add fields without breaking this reader. The instance is
                            // still created first, so even a message made only of unknown fields
                            // yields a non-null object.
                            reader.SkipField();
                            break;
                        }
                }
            // With empty input the loop never runs, and this line makes the method return a
            // default instance rather than null.
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Writes the single RefreshNews flag. Because false is the bool default, a false value
        /// produces no bytes at all, and the matching Read then leaves RefreshNews at whatever the
        /// target already holds, which is false for a fresh instance.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentRequestDTO value, global::ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted: a derived instance makes ThrowUnexpectedSubtype
            // throw before any bytes are written, because this method knows only the base type's
            // fields.
            if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentRequestDTO), value.GetType());
            var tmp1 = value.RefreshNews;
            if (tmp1 != default(bool))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                // Booleans are sent as varints under field 1; only true reaches this point.
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp1, writer);
            }
        }
        /// <summary>
        /// Reads field 1 as RefreshNews and skips every other field, creating an instance even when
        /// the input is empty.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            value.RefreshNews = reader.ReadBoolean();
                            break;
                        }
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        }
                }
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// This request has no fields, so after the subtype check nothing is written and the
        /// message is empty on the wire.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueRequestDTO value, global::ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueRequestDTO), value.GetType());
        }
        /// <summary>
        /// Every field is treated as unknown and skipped. The method's only effect is to return the
        /// passed instance, or a new one, after consuming the message.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        }
                }
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Writes CompetitorIds as field 1, LeagueIdentifier as field 2 and LeagueSetupId as field
        /// 3, each omitted when null. A list such as ["x","y"] yields two separate field-1 entries,
        /// one per element, and an empty list yields none, so on reading it cannot be told apart
        /// from a null list.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO value, global::ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO), value.GetType());
            var tmp1 = value.CompetitorIds;
            if (tmp1 != null)
            {
                // Each element gets its own header with the length-delimited String wire type, so
                // the list is written unpacked in enumeration order.
                foreach (var tmp2 in tmp1)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(tmp2, writer);
                }
            }
            var tmp3 = value.LeagueIdentifier;
            if (tmp3 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(tmp3, writer);
            }
            var tmp4 = value.LeagueSetupId;
            if (tmp4 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(tmp4, writer);
            }
        }
        /// <summary>
        /// Reads the three fields of GetCompetitorsRequestDTO. Field order on the wire does not
        /// matter, and repeated field-1 runs that are split by other fields each append to the same
        /// list.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            // Starting from the existing list means new ids are appended to, not
                            // replacing, any ids already on the object. For example, an existing
                            // ["a"] plus two incoming field-1 entries "b" and "c" gives
                            // ["a","b","c"].
                            var oldValue = value.CompetitorIds;
                            var list = oldValue ?? new global::System.Collections.Generic.List<string>();
                            // The field number is captured so the do-while can keep consuming
                            // adjacent headers with the same number as one batch.
                            int field = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(field));
                            // When the list was already on the object it was mutated in place, so
                            // no assignment is needed. The setter is called only when a new list
                            // had to be created because CompetitorIds was null.
                            var newValue = ReferenceEquals(oldValue, list) ? null : list;
                            if (newValue != null)
                            {
                                value.CompetitorIds = newValue;
                            }
                            break;
                        }
                    case 2:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            var tmp = reader.ReadString();
                            // A null string result keeps the previous LeagueIdentifier.
                            if (tmp != null) value.LeagueIdentifier = tmp;
                            break;
                        }
                    case 3:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            var tmp = reader.ReadString();
                            // Same rule for LeagueSetupId: field 3 overwrites it only with a
                            // non-null value.
                            if (tmp != null) value.LeagueSetupId = tmp;
                            break;
                        }
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        }
                }
            // An empty message still returns an instance whose properties are whatever the
            // constructor sets.
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// No fields are defined for this request, so only the subtype check runs and nothing is
        /// written.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupRequestDTO value, global::ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupRequestDTO), value.GetType());
        }
        /// <summary>
        /// Skips every field and returns an instance, new or passed in, that the input never
        /// changes.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        }
                }
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// IsFree is written under field 2 rather than field 1, and only when true. The field
        /// number must match the Read below, or the value would be skipped as unknown on the other
        /// side.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsRequestDTO value, global::ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsRequestDTO), value.GetType());
            var tmp1 = value.IsFree;
            if (tmp1 != default(bool))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp1, writer);
            }
        }
        /// <summary>
        /// Only field 2 is recognized. A field 1 in the input falls to the default branch and is
        /// discarded, so an IsFree sent under number 1 would be lost.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 2:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            // A later field-2 entry overwrites an earlier one.
                            value.IsFree = reader.ReadBoolean();
                            break;
                        }
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        }
                }
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Writes nothing beyond the subtype check, since this request carries no fields.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueRequestDTO value, global::ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueRequestDTO), value.GetType());
        }
        /// <summary>
        /// Consumes and ignores all fields, returning an instance in every case, including empty
        /// input.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        }
                }
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// This request is written as an empty message after the exact-type check.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersRequestDTO value, global::ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersRequestDTO), value.GetType());
        }
        /// <summary>
        /// All incoming fields are skipped. The returned object reflects only its constructor or
        /// the caller's instance.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        }
                }
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// No data fields exist for this request, so an exact-type instance writes zero bytes.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesRequestDTO value, global::ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesRequestDTO), value.GetType());
        }
        /// <summary>
        /// Skips every field in the message and returns a non-null instance.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        }
                }
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Writes each mailbox message in Messages as a nested message under field 1, in list
        /// order, and skips the whole field when Messages is null.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesRequestDTO value, global::ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesRequestDTO), value.GetType());
            var tmp1 = value.Messages;
            if (tmp1 != null)
            {
                foreach (var tmp2 in tmp1)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    // StartSubItem opens a length-delimited frame and returns a token that
                    // EndSubItem needs to close it. The nested Write must run between the two so
                    // its bytes land inside the frame with the right length prefix.
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp2, writer);
                    // This call goes to the Write overload for the mailbox message type, chosen at
                    // compile time by the element's static type.
                    Write(tmp2, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        /// <summary>
        /// Reads field 1 as a sequence of nested mailbox messages and appends each one to Messages,
        /// creating the list only when the property is null.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            var oldValue = value.Messages;
                            // Reusing an existing list makes repeated reads into the same object
                            // accumulate messages rather than replace them.
                            var list = oldValue ?? new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject>();
                            int field = reader.FieldNumber;
                            do
                            {
                                // Each element is read inside its own sub-item frame: StartSubItem
                                // limits the reader to that element's length, the element Read
                                // starts from default so every message is a new object, and
                                // EndSubItem restores the outer limit before the element is added.
                                var tmp = list; var token = global::ProtoBuf.ProtoReader.StartSubItem(reader); var tmp2 = Read(default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject), reader); global::ProtoBuf.ProtoReader.EndSubItem(token, reader); tmp.Add(tmp2);
                            } while (reader.TryReadFieldHeader(field));
                            // As with the string lists, the property is assigned only when a new
                            // list was created.
                            var newValue = ReferenceEquals(oldValue, list) ? null : list;
                            if (newValue != null)
                            {
                                value.Messages = newValue;
                            }
                            break;
                        }
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            // Unknown fields around the message list are consumed and dropped.
                            reader.SkipField();
                            break;
                        }
                }
            // If field 1 never appears, Messages is left as the constructor set it and an instance
            // is still returned.
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Same layout as the read-messages request: each mailbox message goes out as a
        /// length-delimited field 1, one frame per element.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesRequestDTO value, global::ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesRequestDTO), value.GetType());
            var tmp1 = value.Messages;
            if (tmp1 != null)
            {
                foreach (var tmp2 in tmp1)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    // The token from StartSubItem must be passed to EndSubItem, which closes the
                    // frame that wraps the nested Write below.
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp2, writer);
                    Write(tmp2, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        /// <summary>
        /// Rebuilds RemoveMessagesRequestDTO by appending each framed field-1 mailbox message to
        /// Messages.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            var oldValue = value.Messages;
                            // An existing Messages list is extended in place. A new list is
                            // created only when the property is null.
                            var list = oldValue ?? new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject>();
                            int field = reader.FieldNumber;
                            do
                            {
                                // Each element is read between StartSubItem and EndSubItem into a
                                // new object, and only then appended, so the reader is back at the
                                // outer message level before the next header check.
                                var tmp = list; var token = global::ProtoBuf.ProtoReader.StartSubItem(reader); var tmp2 = Read(default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject), reader); global::ProtoBuf.ProtoReader.EndSubItem(token, reader); tmp.Add(tmp2);
                            } while (reader.TryReadFieldHeader(field));
                            // Skipping the assignment when the list was reused avoids calling the
                            // setter with the same reference.
                            var newValue = ReferenceEquals(oldValue, list) ? null : list;
                            if (newValue != null)
                            {
                                value.Messages = newValue;
                            }
                            break;
                        }
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        }
                }
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Writes MessageBalancingId as field 1 and Parameter1 as field 2 when non-null, Parameter2
        /// as field 3 when non-zero, and each entry of Receivers as its own field 4. A Parameter2
        /// of 0 is omitted, so the reader keeps the target's existing value for it.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO value, global::ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO), value.GetType());
            var tmp1 = value.MessageBalancingId;
            if (tmp1 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(tmp1, writer);
            }
            var tmp2 = value.Parameter1;
            if (tmp2 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(tmp2, writer);
            }
            var tmp3 = value.Parameter2;
            // Zero is the int default and is left out, while negative values are still written.
            if (tmp3 != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                // WriteInt32 with the Variant wire type encodes the value as a varint, and Read
                // recovers it with ReadInt32.
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp3, writer);
            }
            var tmp4 = value.Receivers;
            if (tmp4 != null)
            {
                // An empty Receivers list writes no field-4 entries, the same as a null list.
                foreach (var tmp5 in tmp4)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(tmp5, writer);
                }
            }
        }
        /// <summary>
        /// Reads the four SendMessagesRequestDTO fields. Scalar and string fields take the last
        /// value seen, and Receivers entries are appended to any existing list.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            var tmp = reader.ReadString();
                            // A null string result leaves MessageBalancingId unchanged.
                            if (tmp != null) value.MessageBalancingId = tmp;
                            break;
                        }
                    case 2:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            var tmp = reader.ReadString();
                            // Same rule for Parameter1: it is set only from a non-null string.
                            if (tmp != null) value.Parameter1 = tmp;
                            break;
                        }
                    case 3:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            // Parameter2 is overwritten by each field-3 entry, so the final
                            // occurrence wins.
                            value.Parameter2 = reader.ReadInt32();
                            break;
                        }
                    case 4:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            var oldValue = value.Receivers;
                            // Receivers grows in place when it already exists. For example, an
                            // existing ["r1"] plus incoming "r2" gives ["r1","r2"] with no setter
                            // call.
                            var list = oldValue ?? new global::System.Collections.Generic.List<string>();
                            int field = reader.FieldNumber;
                            do
                            {
                                // Adjacent field-4 entries are consumed in one pass by the
                                // do-while. Non-adjacent runs are picked up on later passes of the
                                // outer loop and appended to the same list.
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(field));
                            // The new list is stored only when Receivers was null, because a
                            // reused list already holds the additions.
                            var newValue = ReferenceEquals(oldValue, list) ? null : list;
                            if (newValue != null)
                            {
                                value.Receivers = newValue;
                            }
                            break;
                        }
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            // Unrecognized fields are skipped, so the sender may include numbers
                            // beyond 4.
                            reader.SkipField();
                            break;
                        }
                }
            // Empty input returns a new SendMessagesRequestDTO rather than null.
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
