/*
 * Serializes and deserializes eight response types in the protobuf wire format, on the
 * Serialization TypeModel, and calls the Serialization.Write and Serialization.Read overloads for
 * each nested object they hold. Each Write first checks the object's exact runtime type. It then
 * emits only members that are non-null or non-zero, each as a numbered, tagged field, and wraps
 * every nested object in StartSubItem/EndSubItem so its byte length is framed. Each Read loops
 * over field headers until ReadFieldHeader returns 0 and dispatches by field number. It creates
 * the target lazily, registers it with NoteObject, skips unknown numbers, and returns a fresh
 * instance even for empty input. The field numbers used by a type's Write and its Read must stay
 * identical, or values land in the wrong property or are skipped.
 */
using System;
using ProtoBuf.Meta;

namespace PELVAVIO.Shared.Models
{
   public sealed partial class Serialization : TypeModel
   {
      /// <summary>
      /// Writes an IncreaseInventoryLimitResponseDTO as at most one field, number 1, which holds
      /// InventoryIncreaseSharedData as a length-delimited nested message. obj must be non-null,
      /// because GetType is called on it before anything else.
      /// </summary>
      private static void Write(PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitResponseDTO obj, global::ProtoBuf.ProtoWriter dest)
      {
         // Throws when obj's runtime type is a subclass rather than exactly this type, so a
         // derived instance is never written with only the fields this method knows about.
         if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitResponseDTO), obj.GetType());
         
         PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject oInventoryIncreaseSharedData = obj.InventoryIncreaseSharedData;
         // A null nested object writes no bytes at all, and the matching Read then leaves the
         // property as the constructor set it.
         if (oInventoryIncreaseSharedData == null) {}
         else
         {
            // Field 1 with wire type String (length-delimited) encodes as the single tag byte
            // 0x0A, that is (1 << 3) | 2. The header must come before StartSubItem because the
            // length prefix follows the tag on the wire.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            // StartSubItem and EndSubItem bracket the nested write so the writer can record the
            // nested message's byte length. The two calls must stay paired, with the nested Write
            // between them.
            global::ProtoBuf.SubItemToken oInventoryIncreaseSharedData_token = global::ProtoBuf.ProtoWriter.StartSubItem(oInventoryIncreaseSharedData, dest);
            Serialization.Write(oInventoryIncreaseSharedData, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(oInventoryIncreaseSharedData_token, dest);
         }
      }
      
      /// <summary>
      /// Reads fields into obj, or into a new instance when obj is null, until the current message
      /// or enclosing sub-item ends. Passing a non-null obj merges the stream's values into that
      /// existing object.
      /// </summary>
      private static PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitResponseDTO obj, global::ProtoBuf.ProtoReader source)
      {
         int num;
         // ReadFieldHeader returns 0 once the current message or sub-item is exhausted, which is
         // the only way this loop ends.
         while ((num = source.ReadFieldHeader()) > 0)
         {
            if (num == 1)
            {
               // The instance is created only when the first field arrives and is handed to
               // NoteObject so the reader can track it for reference handling. Every branch
               // repeats this step, so whichever field comes first creates it.
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // The current nested value is passed to Serialization.Read so a repeated field 1
               // merges into the object already read instead of replacing it.
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject oInventoryIncreaseSharedData = obj.InventoryIncreaseSharedData;
               // Entering the sub-item limits the nested Read to the bytes given by field 1's
               // length prefix. EndSubItem then returns the reader to the outer message's bounds,
               // so the outer loop resumes right after the nested message.
               global::ProtoBuf.SubItemToken oInventoryIncreaseSharedData_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject oInventoryIncreaseSharedData_tmp = Serialization.Read(oInventoryIncreaseSharedData, source);
               global::ProtoBuf.ProtoReader.EndSubItem(oInventoryIncreaseSharedData_token, source);
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject oInventoryIncreaseSharedData_3_ = oInventoryIncreaseSharedData_tmp;
               // A null result from the nested Read leaves the property's existing value
               // untouched.
               if (oInventoryIncreaseSharedData_3_ != null) obj.InventoryIncreaseSharedData = oInventoryIncreaseSharedData_3_;
            }
            else
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // Any number other than 1 is skipped according to its wire type, so a message
               // carrying extra fields still reads without error.
               source.SkipField();
            }
         }
         // Input with no fields at all reaches here with obj still null when the caller passed
         // null. It still yields a new, registered instance, so callers never receive null.
         if (obj == null)
         {
            obj = new PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitResponseDTO();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
         }
         return obj;
      }
      
      /// <summary>
      /// Same layout as the inventory writer: FinishLeagueSharedData goes out as nested field 1 and
      /// is omitted entirely when null.
      /// </summary>
      private static void Write(PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueResponseDTO obj, global::ProtoBuf.ProtoWriter dest)
      {
         // Exact-type guard. A subclass instance throws here instead of being written as this
         // type.
         if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueResponseDTO), obj.GetType());
         
         PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject oFinishLeagueSharedData = obj.FinishLeagueSharedData;
         if (oFinishLeagueSharedData == null) {}
         else
         {
            // Tag byte 0x0A, for field 1 length-delimited, followed by the length prefix that
            // StartSubItem and EndSubItem produce.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken oFinishLeagueSharedData_token = global::ProtoBuf.ProtoWriter.StartSubItem(oFinishLeagueSharedData, dest);
            Serialization.Write(oFinishLeagueSharedData, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(oFinishLeagueSharedData_token, dest);
         }
      }
      
      /// <summary>
      /// Reads a FinishCurrentLeagueResponseDTO field by field. Only field 1 is understood, and
      /// everything else is skipped.
      /// </summary>
      private static PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueResponseDTO obj, global::ProtoBuf.ProtoReader source)
      {
         int num;
         while ((num = source.ReadFieldHeader()) > 0)
         {
            if (num == 1)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // If field 1 appears twice, as when two encoded messages are concatenated, the
               // second occurrence merges into the FinishLeagueSharedData read from the first
               // through the object passed here.
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject oFinishLeagueSharedData = obj.FinishLeagueSharedData;
               global::ProtoBuf.SubItemToken oFinishLeagueSharedData_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject oFinishLeagueSharedData_tmp = Serialization.Read(oFinishLeagueSharedData, source);
               global::ProtoBuf.ProtoReader.EndSubItem(oFinishLeagueSharedData_token, source);
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject oFinishLeagueSharedData_3_ = oFinishLeagueSharedData_tmp;
               // The assignment happens only for a non-null result, so an earlier value survives a
               // nested Read that yields null.
               if (oFinishLeagueSharedData_3_ != null) obj.FinishLeagueSharedData = oFinishLeagueSharedData_3_;
            }
            else
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // Skipped fields still create the instance first, so a message holding only unknown
               // fields returns a non-null, empty object.
               source.SkipField();
            }
         }
         // Reached with obj null only when the caller passed null and the stream had no fields.
         // The new instance is still noted like the others.
         if (obj == null)
         {
            obj = new PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueResponseDTO();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
         }
         return obj;
      }
      
      /// <summary>
      /// Writes GenericSharedData as nested field 1. The same GenericSharedDataObject layout is
      /// also used by the two response types that follow.
      /// </summary>
      private static void Write(PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentResponseDTO obj, global::ProtoBuf.ProtoWriter dest)
      {
         // Guard against subclasses: only an exact UpdateSpecialOfferEnvironmentResponseDTO is
         // accepted.
         if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentResponseDTO), obj.GetType());
         
         PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData = obj.GenericSharedData;
         // Null means the field is absent on the wire, which a reader cannot tell apart from an
         // empty message.
         if (oGenericSharedData == null) {}
         else
         {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            // The token returned by StartSubItem must be the one passed to EndSubItem, because
            // nested sub-items, such as those inside GenericSharedData, are tracked by these
            // tokens.
            global::ProtoBuf.SubItemToken oGenericSharedData_token = global::ProtoBuf.ProtoWriter.StartSubItem(oGenericSharedData, dest);
            Serialization.Write(oGenericSharedData, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(oGenericSharedData_token, dest);
         }
      }
      
      /// <summary>
      /// Reads an UpdateSpecialOfferEnvironmentResponseDTO. If obj is supplied, field 1 merges into
      /// its existing GenericSharedData rather than starting fresh.
      /// </summary>
      private static PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentResponseDTO obj, global::ProtoBuf.ProtoReader source)
      {
         int num;
         while ((num = source.ReadFieldHeader()) > 0)
         {
            if (num == 1)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData = obj.GenericSharedData;
               global::ProtoBuf.SubItemToken oGenericSharedData_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
               // The nested Read may return the object it was given or a new one. Either way the
               // result is assigned back below when non-null.
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData_tmp = Serialization.Read(oGenericSharedData, source);
               global::ProtoBuf.ProtoReader.EndSubItem(oGenericSharedData_token, source);
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData_3_ = oGenericSharedData_tmp;
               if (oGenericSharedData_3_ != null) obj.GenericSharedData = oGenericSharedData_3_;
            }
            else
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // Unknown numbers are skipped by wire type, so a varint, a fixed-width value or a
               // length-delimited block is consumed whole.
               source.SkipField();
            }
         }
         // Guarantees a non-null return for empty input.
         if (obj == null)
         {
            obj = new PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentResponseDTO();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
         }
         return obj;
      }
      
      /// <summary>
      /// Writes CollectCoinDoublerVideoRewardResponseDTO with the GenericSharedData layout at field
      /// 1, identical on the wire to the other GenericSharedData responses.
      /// </summary>
      private static void Write(PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardResponseDTO obj, global::ProtoBuf.ProtoWriter dest)
      {
         if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardResponseDTO), obj.GetType());
         
         PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData = obj.GenericSharedData;
         // Omitted when null, so the encoded message is then zero bytes long.
         if (oGenericSharedData == null) {}
         else
         {
            // Field header 0x0A, then the framed nested message.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken oGenericSharedData_token = global::ProtoBuf.ProtoWriter.StartSubItem(oGenericSharedData, dest);
            Serialization.Write(oGenericSharedData, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(oGenericSharedData_token, dest);
         }
      }
      
      /// <summary>
      /// Reads field 1 into GenericSharedData and skips all other numbers until the end of the
      /// message.
      /// </summary>
      private static PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardResponseDTO obj, global::ProtoBuf.ProtoReader source)
      {
         int num;
         while ((num = source.ReadFieldHeader()) > 0)
         {
            // Any field number other than 1 falls to the skip branch below.
            if (num == 1)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData = obj.GenericSharedData;
               global::ProtoBuf.SubItemToken oGenericSharedData_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
               // Merging read: the existing GenericSharedData, possibly null, is the starting
               // object for the nested Read.
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData_tmp = Serialization.Read(oGenericSharedData, source);
               global::ProtoBuf.ProtoReader.EndSubItem(oGenericSharedData_token, source);
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData_3_ = oGenericSharedData_tmp;
               if (oGenericSharedData_3_ != null) obj.GenericSharedData = oGenericSharedData_3_;
            }
            else
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // Skipping keeps the loop in step with the stream, because each skipped field is
               // fully consumed before the next header is read.
               source.SkipField();
            }
         }
         // An empty stream still produces an instance.
         if (obj == null)
         {
            obj = new PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardResponseDTO();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
         }
         return obj;
      }
      
      /// <summary>
      /// Writes SetPlayerAgeResponseDTO as nested GenericSharedData at field 1, and writes nothing
      /// when it is null.
      /// </summary>
      private static void Write(PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeResponseDTO obj, global::ProtoBuf.ProtoWriter dest)
      {
         // Only this exact type may be written here, and a subclass throws.
         if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeResponseDTO), obj.GetType());
         
         PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData = obj.GenericSharedData;
         if (oGenericSharedData == null) {}
         else
         {
            // Tag 0x0A: field 1, wire type String.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken oGenericSharedData_token = global::ProtoBuf.ProtoWriter.StartSubItem(oGenericSharedData, dest);
            Serialization.Write(oGenericSharedData, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(oGenericSharedData_token, dest);
         }
      }
      
      /// <summary>
      /// Reads a SetPlayerAgeResponseDTO, merging into obj when one is passed in.
      /// </summary>
      private static PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeResponseDTO obj, global::ProtoBuf.ProtoReader source)
      {
         int num;
         while ((num = source.ReadFieldHeader()) > 0)
         {
            if (num == 1)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // Passing the current value lets a repeated field 1 accumulate into one
               // GenericSharedData object.
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData = obj.GenericSharedData;
               global::ProtoBuf.SubItemToken oGenericSharedData_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData_tmp = Serialization.Read(oGenericSharedData, source);
               global::ProtoBuf.ProtoReader.EndSubItem(oGenericSharedData_token, source);
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject oGenericSharedData_3_ = oGenericSharedData_tmp;
               // Non-null results replace the property, and null leaves it alone.
               if (oGenericSharedData_3_ != null) obj.GenericSharedData = oGenericSharedData_3_;
            }
            else
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // Fields this type does not know are consumed and discarded.
               source.SkipField();
            }
         }
         // Returns a new empty instance when the stream held no fields and no obj was given.
         if (obj == null)
         {
            obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeResponseDTO();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
         }
         return obj;
      }
      
      /// <summary>
      /// Writes up to twelve fields in ascending field-number order. Strings go at 1, 3 to 5 and 7
      /// to 11, ints at 2 and 6, and a nested FetchPlayerSharedData at 12. Each null string, zero
      /// int or null object is left out, so an instance with every member unset encodes to zero
      /// bytes.
      /// </summary>
      private static void Write(PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO obj, global::ProtoBuf.ProtoWriter dest)
      {
         if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO), obj.GetType());
         
         string oUserToken = obj.UserToken;
         // A null UserToken is omitted. The reader then keeps whatever value its target already
         // holds.
         if (oUserToken == null) {}
         else
         {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(oUserToken, dest);
         }
         int oValidDuration = obj.ValidDuration;
         // A zero ValidDuration is never written. On read the property keeps the constructor's
         // value, so zero round-trips only if that is also the default.
         if (oValidDuration == 0) {}
         else
         {
            // Field 2 as Variant has the tag byte 0x10. WriteInt32 writes a varint, so 3600 takes
            // two bytes, 0x90 0x1C, while any negative value takes ten.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(oValidDuration, dest);
         }
         string oJabberId = obj.JabberId;
         if (oJabberId == null) {}
         else
         {
            // Field 3, tag byte 0x1A. Each string is written as a length prefix followed by its
            // UTF-8 bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(oJabberId, dest);
         }
         string oJabberPassword = obj.JabberPassword;
         if (oJabberPassword == null) {}
         else
         {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(oJabberPassword, dest);
         }
         string oJabberHost = obj.JabberHost;
         if (oJabberHost == null) {}
         else
         {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(oJabberHost, dest);
         }
         int oJabberPort = obj.JabberPort;
         // A JabberPort of 0 is omitted, so on the wire it cannot be told apart from an absent
         // port.
         if (oJabberPort == 0) {}
         else
         {
            // Field 6 as Variant gives the tag byte 0x30.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(oJabberPort, dest);
         }
         string oJabberConferenceHost = obj.JabberConferenceHost;
         if (oJabberConferenceHost == null) {}
         else
         {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(oJabberConferenceHost, dest);
         }
         string oJabberDomain = obj.JabberDomain;
         if (oJabberDomain == null) {}
         else
         {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(oJabberDomain, dest);
         }
         string oGlobalChatRoomName = obj.GlobalChatRoomName;
         if (oGlobalChatRoomName == null) {}
         else
         {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(oGlobalChatRoomName, dest);
         }
         string oServerVersion = obj.ServerVersion;
         if (oServerVersion == null) {}
         else
         {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(oServerVersion, dest);
         }
         // Error is field 11 and is written like any other optional string. Nothing here ties it
         // to the other fields being present or absent.
         string oError = obj.Error;
         if (oError == null) {}
         else
         {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(oError, dest);
         }
         PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject oFetchPlayerSharedData = obj.FetchPlayerSharedData;
         if (oFetchPlayerSharedData == null) {}
         else
         {
            // Field 12, length-delimited, gives the tag byte (12 << 3) | 2 = 0x62. This is still
            // one byte because field numbers up to 15 fit in a single tag byte.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken oFetchPlayerSharedData_token = global::ProtoBuf.ProtoWriter.StartSubItem(oFetchPlayerSharedData, dest);
            // The nested Write runs inside the sub-item so its output is counted in field 12's
            // length prefix.
            Serialization.Write(oFetchPlayerSharedData, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(oFetchPlayerSharedData_token, dest);
         }
      }
      
      /// <summary>
      /// Dispatches by field number, so fields may arrive in any order. A later occurrence of a
      /// string or int field overwrites the earlier value, while a repeated field 12 merges into
      /// the existing nested object.
      /// </summary>
      private static PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO obj, global::ProtoBuf.ProtoReader source)
      {
         int num;
         while ((num = source.ReadFieldHeader()) > 0)
         {
            // Every branch creates and notes the instance first if needed, so the first field to
            // arrive, whichever it is, establishes obj.
            if (num == 1)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               string oUserToken = source.ReadString();
               // The null check keeps any existing UserToken if the reader yields null.
               if (oUserToken != null)
                  obj.UserToken = oUserToken;
            }
            else if (num == 2)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               int oValidDuration = source.ReadInt32();
               // Ints are assigned without a check, so an explicit 0 on the wire does overwrite a
               // non-zero value already in obj.
               obj.ValidDuration = oValidDuration;
            }
            else if (num == 3)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               string oJabberId = source.ReadString();
               if (oJabberId != null)
                  obj.JabberId = oJabberId;
            }
            else if (num == 4)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               string oJabberPassword = source.ReadString();
               if (oJabberPassword != null)
                  obj.JabberPassword = oJabberPassword;
            }
            else if (num == 5)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               string oJabberHost = source.ReadString();
               if (oJabberHost != null)
                  obj.JabberHost = oJabberHost;
            }
            else if (num == 6)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // ReadInt32 decodes the varint written for field 6. A ten-byte varint from a
               // negative value reads back as that negative number.
               int oJabberPort = source.ReadInt32();
               obj.JabberPort = oJabberPort;
            }
            else if (num == 7)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               string oJabberConferenceHost = source.ReadString();
               if (oJabberConferenceHost != null)
                  obj.JabberConferenceHost = oJabberConferenceHost;
            }
            else if (num == 8)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               string oJabberDomain = source.ReadString();
               if (oJabberDomain != null)
                  obj.JabberDomain = oJabberDomain;
            }
            else if (num == 9)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               string oGlobalChatRoomName = source.ReadString();
               if (oGlobalChatRoomName != null)
                  obj.GlobalChatRoomName = oGlobalChatRoomName;
            }
            else if (num == 10)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               string oServerVersion = source.ReadString();
               if (oServerVersion != null)
                  obj.ServerVersion = oServerVersion;
            }
            else if (num == 11)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // Error is read like the other strings. Its presence does not stop the remaining
               // fields from being read.
               string oError = source.ReadString();
               if (oError != null)
                  obj.Error = oError;
            }
            else if (num == 12)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // The existing FetchPlayerSharedData, possibly null, is passed in so the nested
               // Read can fill or merge into it.
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject oFetchPlayerSharedData = obj.FetchPlayerSharedData;
               // Limits the nested Read to field 12's length prefix. After EndSubItem the loop
               // continues with the next Login field.
               global::ProtoBuf.SubItemToken oFetchPlayerSharedData_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject oFetchPlayerSharedData_tmp = Serialization.Read(oFetchPlayerSharedData, source);
               global::ProtoBuf.ProtoReader.EndSubItem(oFetchPlayerSharedData_token, source);
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject oFetchPlayerSharedData_31_ = oFetchPlayerSharedData_tmp;
               // Assigned only when the nested Read returns non-null.
               if (oFetchPlayerSharedData_31_ != null) obj.FetchPlayerSharedData = oFetchPlayerSharedData_31_;
            }
            else
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // Any number outside 1 to 12 is skipped, so extra fields from a larger encoding of
               // this message still read.
               source.SkipField();
            }
         }
         // An empty stream with no obj passed still returns a new, noted LoginResponseDTO.
         if (obj == null)
         {
            obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
         }
         return obj;
      }
      
      /// <summary>
      /// Writes a FinishAdventureResponseDTO, a type from the PELVAVIO.Shared.DTO.Event namespace
      /// whose nested object comes from vLatest. Its wire layout is the same single nested field 1.
      /// </summary>
      private static void Write(PELVAVIO.Shared.DTO.Event.FinishAdventureResponseDTO obj, global::ProtoBuf.ProtoWriter dest)
      {
         // Exact-type check, as in every writer here.
         if (obj.GetType() != typeof(PELVAVIO.Shared.DTO.Event.FinishAdventureResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.FinishAdventureResponseDTO), obj.GetType());
         
         PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject oFinishAdventureSharedData = obj.FinishAdventureSharedData;
         // A null FinishAdventureSharedData produces an empty message.
         if (oFinishAdventureSharedData == null) {}
         else
         {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken oFinishAdventureSharedData_token = global::ProtoBuf.ProtoWriter.StartSubItem(oFinishAdventureSharedData, dest);
            Serialization.Write(oFinishAdventureSharedData, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(oFinishAdventureSharedData_token, dest);
         }
      }
      
      /// <summary>
      /// Reads field 1 into FinishAdventureSharedData and skips everything else.
      /// </summary>
      private static PELVAVIO.Shared.DTO.Event.FinishAdventureResponseDTO Read(PELVAVIO.Shared.DTO.Event.FinishAdventureResponseDTO obj, global::ProtoBuf.ProtoReader source)
      {
         int num;
         while ((num = source.ReadFieldHeader()) > 0)
         {
            if (num == 1)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.DTO.Event.FinishAdventureResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject oFinishAdventureSharedData = obj.FinishAdventureSharedData;
               global::ProtoBuf.SubItemToken oFinishAdventureSharedData_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
               // Merging nested read bounded by the sub-item opened on the line above.
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject oFinishAdventureSharedData_tmp = Serialization.Read(oFinishAdventureSharedData, source);
               global::ProtoBuf.ProtoReader.EndSubItem(oFinishAdventureSharedData_token, source);
               PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject oFinishAdventureSharedData_3_ = oFinishAdventureSharedData_tmp;
               // A null result keeps the previous value.
               if (oFinishAdventureSharedData_3_ != null) obj.FinishAdventureSharedData = oFinishAdventureSharedData_3_;
            }
            else
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.DTO.Event.FinishAdventureResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               source.SkipField();
            }
         }
         // Guarantees a non-null return for empty input.
         if (obj == null)
         {
            obj = new PELVAVIO.Shared.DTO.Event.FinishAdventureResponseDTO();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
         }
         return obj;
      }
      
      /// <summary>
      /// Writes only RefreshedChimeraAccessToken, as string field 1 with tag byte 0x0A. A null
      /// token yields an empty message.
      /// </summary>
      private static void Write(PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenResponseDTO obj, global::ProtoBuf.ProtoWriter dest)
      {
         // Subclasses of UpdateCytavikAccessTokenResponseDTO throw here instead of being written.
         if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenResponseDTO), obj.GetType());
         
         string oRefreshedChimeraAccessToken = obj.RefreshedChimeraAccessToken;
         if (oRefreshedChimeraAccessToken == null) {}
         else
         {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(oRefreshedChimeraAccessToken, dest);
         }
      }
      
      /// <summary>
      /// Reads the single string field 1. If it repeats, the last occurrence wins because each read
      /// overwrites the property.
      /// </summary>
      private static PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenResponseDTO obj, global::ProtoBuf.ProtoReader source)
      {
         int num;
         while ((num = source.ReadFieldHeader()) > 0)
         {
            if (num == 1)
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               string oRefreshedChimeraAccessToken = source.ReadString();
               // A null string from the reader leaves the existing token in obj unchanged.
               if (oRefreshedChimeraAccessToken != null)
                  obj.RefreshedChimeraAccessToken = oRefreshedChimeraAccessToken;
            }
            else
            {
               if (obj == null)
               {
                  obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenResponseDTO();
                  global::ProtoBuf.ProtoReader.NoteObject(obj, source);
               }
               // Unknown numbers are consumed by wire type and ignored.
               source.SkipField();
            }
         }
         // With no fields and no obj passed, a new empty instance is created, noted and returned.
         if (obj == null)
         {
            obj = new PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenResponseDTO();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
         }
         return obj;
      }
   }
}
