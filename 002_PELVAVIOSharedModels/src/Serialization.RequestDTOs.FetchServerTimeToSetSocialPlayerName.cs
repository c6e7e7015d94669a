/*
 * Serializes and deserializes a set of request DTOs in the protobuf wire format, using
 * protobuf-net's ProtoWriter and ProtoReader. It forms one part of the partial Serialization type
 * model. Each DTO has a Write overload and a Read overload. Write first rejects derived types,
 * then emits only non-default members under fixed field numbers. Read walks field headers until
 * the message ends, creates the target instance when it is first needed and registers that
 * instance with the reader. Five of the DTOs carry no fields at all, and a round trip restores an
 * object only while the field numbers in its Write and Read stay the same.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
namespace PELVAVIO.Shared.Models
{
  /// <summary>PELVAVIO.Shared.Models.Serialization</summary>
  public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
  {

    /// <summary>
    /// Writes an empty message. The only work is the exact-type check, so an instance of a derived
    /// type is refused through ThrowUnexpectedSubtype instead of being written as the base type.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO obj, ProtoWriter writer)
    {
      // Compares exact runtime types rather than assignability, so even a subclass that adds no
      // members fails here.
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO), obj.GetType());
    }
    /// <summary>
    /// Fills obj, or a new instance when obj is null, and returns it. The type has no known fields,
    /// so every field in the input is skipped, and input that carries fields still yields an empty
    /// object.
    /// </summary>
    private static global::PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO Read(global::PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO obj, ProtoReader reader)
    {
      int field;
      // ReadFieldHeader returns zero at the end of the message, which ends the loop. A positive
      // value is the field number of the next entry.
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        // The instance is created at the first header. A caller-supplied obj is reused, and a null
        // obj causes only one allocation.
        if (obj == null)
        {
          global::PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO typedObj = new global::PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO();
          // NoteObject registers the new instance with the reader as soon as it exists, before any
          // field data is applied to it.
          ProtoReader.NoteObject(typedObj, reader);
          obj = typedObj;
        }
        // SkipField consumes the payload according to its wire type. Without this call the reader
        // would still sit on the payload, and the next header read would misparse it.
        reader.SkipField();
      }
      // Reached when the input had no fields at all, for example a zero-length message. An empty
      // instance is still returned, so this method never returns null.
      if (obj == null)
      {
        global::PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO typedResult = new global::PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }

    /// <summary>
    /// Has the same shape as the server-time request. Beyond the type check, this method
    /// contributes no bytes to the output.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO obj, ProtoWriter writer)
    {
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO), obj.GetType());
    }
    /// <summary>
    /// Accepts any field content and discards it. The result is obj itself when one was passed,
    /// otherwise a fresh empty instance.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO obj, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        if (obj == null)
        {
          global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO();
          ProtoReader.NoteObject(typedObj, reader);
          obj = typedObj;
        }
        reader.SkipField();
      }
      if (obj == null)
      {
        global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO typedResult = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }

    /// <summary>
    /// Another fieldless request. The exact-type check is still needed, because the check is the
    /// only thing that stops a derived instance from being encoded as this type.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO obj, ProtoWriter writer)
    {
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO), obj.GetType());
    }
    /// <summary>
    /// Skips every incoming field. An unknown field number therefore never causes an error here;
    /// only malformed bytes that SkipField cannot consume would.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO obj, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        if (obj == null)
        {
          global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO();
          ProtoReader.NoteObject(typedObj, reader);
          obj = typedObj;
        }
        reader.SkipField();
      }
      if (obj == null)
      {
        global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO typedResult = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }

    /// <summary>
    /// Fieldless request: the output depends only on passing the type check.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO obj, ProtoWriter writer)
    {
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO), obj.GetType());
    }
    /// <summary>
    /// Reads to the end of the message without keeping any data. The returned object has only the
    /// state it was constructed or passed with.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO obj, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        if (obj == null)
        {
          global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO();
          ProtoReader.NoteObject(typedObj, reader);
          obj = typedObj;
        }
        reader.SkipField();
      }
      if (obj == null)
      {
        global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO typedResult = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }

    /// <summary>
    /// Fieldless request, written and read exactly like the other empty DTOs in this part.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO obj, ProtoWriter writer)
    {
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO), obj.GetType());
    }
    /// <summary>
    /// Because the loop must still consume every field to reach the end marker, a message with many
    /// unknown fields costs one SkipField per field.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO obj, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        if (obj == null)
        {
          global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO();
          ProtoReader.NoteObject(typedObj, reader);
          obj = typedObj;
        }
        reader.SkipField();
      }
      if (obj == null)
      {
        global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO typedResult = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }

    /// <summary>
    /// Writes SenderIds as the repeated string field 1, with one header per element. A null list
    /// and an empty list both write nothing, so the reader cannot tell them apart. For example,
    /// ["a","b"] becomes the bytes 0A 01 61 0A 01 62, where 0A is field 1 with the length-delimited
    /// wire type.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO obj, ProtoWriter writer)
    {
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO), obj.GetType());
      global::System.Collections.Generic.List<global::System.String> ___SenderIds = obj.SenderIds;
      if (___SenderIds != null)
      {
        global::System.Collections.Generic.List<global::System.String> values = ___SenderIds;
        foreach (global::System.String value in values)
        {
          // Strings cannot use packed encoding, so the header is repeated before every element
          // instead of being written once.
          ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
          ProtoWriter.WriteString(value, writer);
        }
      }
    }
    /// <summary>
    /// Collects every field-1 string into SenderIds and skips other fields. Entries are appended to
    /// any list obj already holds: reading input ["a"] into an object whose SenderIds is ["x"]
    /// leaves ["x","a"] rather than replacing it.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO obj, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        // Any field other than 1 is unknown to this DTO. It is skipped after making sure an
        // instance exists.
        if (field != 1)
        {
          if (obj == null)
          {
            global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO();
            ProtoReader.NoteObject(typedObj, reader);
            obj = typedObj;
          }
          reader.SkipField();
        }
        else
        {
          if (obj == null)
          {
            global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO();
            ProtoReader.NoteObject(typedObj, reader);
            obj = typedObj;
          }
          // Reuses the existing list when there is one. original remembers that list, so the
          // property is assigned only when a new list had to be made.
          global::System.Collections.Generic.List<global::System.String> ___SenderIds = obj.SenderIds;
          global::System.Collections.Generic.List<global::System.String> original = ___SenderIds;
          if (___SenderIds == null) ___SenderIds = new global::System.Collections.Generic.List<global::System.String>();
          // FieldNumber is the number of the header just read, 1 here. It drives the loop that
          // consumes a run of consecutive entries.
          int fieldNumber = reader.FieldNumber;
          // The first value is read without a check because the outer loop already consumed its
          // header. TryReadFieldHeader then advances only if the next header repeats the same
          // field, and otherwise leaves that header for the outer loop. If field-1 entries are
          // separated by other fields, a later pass through this branch appends to the same list,
          // which is now non-null.
          do ___SenderIds.Add(reader.ReadString()); while (reader.TryReadFieldHeader(fieldNumber));
          // original becomes null when the list was already on obj, and becomes the new list
          // otherwise. Only in the second case is the setter called.
          original = original == ___SenderIds ? null : ___SenderIds;
          if (original != null) obj.SenderIds = original;
          // The payload is already consumed, so the loop goes straight to the next header.
          continue;
        }
      }
      if (obj == null)
      {
        global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO typedResult = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }

    /// <summary>
    /// Writes three members: SocialNetworkFriendsIds as the repeated string field 1, and the two
    /// Int32 counts as varint fields 2 and 3. Each count is left out when it equals 0.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO obj, ProtoWriter writer)
    {
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO), obj.GetType());
      global::System.Collections.Generic.List<global::System.String> ___SocialNetworkFriendsIds = obj.SocialNetworkFriendsIds;
      if (___SocialNetworkFriendsIds != null)
      {
        global::System.Collections.Generic.List<global::System.String> values = ___SocialNetworkFriendsIds;
        foreach (global::System.String value in values)
        {
          ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
          ProtoWriter.WriteString(value, writer);
        }
      }
      global::System.Int32 matchmakedFriendsAmount = obj.MatchmakedFriendsAmount;
      // A reader that finds field 2 absent keeps MatchmakedFriendsAmount at its value on the newly
      // created or passed instance, so a written 0 is not restored when that value differs.
      if (matchmakedFriendsAmount != 0)
      {
        // Example: 5 is written as the header byte 0x10 (2 << 3 | varint 0) followed by 0x05.
        // Under protobuf varint rules, a negative Int32 takes ten bytes.
        ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(matchmakedFriendsAmount, writer);
      }
      global::System.Int32 maxSummedAmount = obj.MaxSummedAmount;
      if (maxSummedAmount != 0)
      {
        // Same rule for MaxSummedAmount, under the header byte 0x18 (3 << 3 | 0).
        ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(maxSummedAmount, writer);
      }
    }
    /// <summary>
    /// Dispatches on the field number. Each known case creates the instance if needed, reads its
    /// payload and continues the loop; unknown numbers fall to default and are skipped.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO obj, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            {
              if (obj == null)
              {
                global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO();
                ProtoReader.NoteObject(typedObj, reader);
                obj = typedObj;
              }
              // Follows the same append-into-existing-list rule as SenderIds: the setter runs only
              // when the property was null.
              global::System.Collections.Generic.List<global::System.String> ___SocialNetworkFriendsIds = obj.SocialNetworkFriendsIds;
              global::System.Collections.Generic.List<global::System.String> original = ___SocialNetworkFriendsIds;
              if (___SocialNetworkFriendsIds == null) ___SocialNetworkFriendsIds = new global::System.Collections.Generic.List<global::System.String>();
              int fieldNumber = reader.FieldNumber;
              do ___SocialNetworkFriendsIds.Add(reader.ReadString()); while (reader.TryReadFieldHeader(fieldNumber));
              original = original == ___SocialNetworkFriendsIds ? null : ___SocialNetworkFriendsIds;
              if (original != null) obj.SocialNetworkFriendsIds = original;
              continue;
            }
          case 2:
            {
              if (obj == null)
              {
                global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO();
                ProtoReader.NoteObject(typedObj, reader);
                obj = typedObj;
              }
              // A 0 that is present on the wire is still assigned, even though Write never emits
              // one.
              int matchmakedFriendsAmount = reader.ReadInt32();
              obj.MatchmakedFriendsAmount = matchmakedFriendsAmount;
              continue;
            }
          case 3:
            {
              if (obj == null)
              {
                global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO();
                ProtoReader.NoteObject(typedObj, reader);
                obj = typedObj;
              }
              int maxSummedAmount = reader.ReadInt32();
              // If field 3 appears more than once, the last occurrence wins, because each
              // occurrence overwrites the property.
              obj.MaxSummedAmount = maxSummedAmount;
              continue;
            }
          default:
            {
              if (obj == null)
              {
                global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO();
                ProtoReader.NoteObject(typedObj, reader);
                obj = typedObj;
              }
              reader.SkipField();
              // break leaves only the switch. The while loop then reads the next header, just as
              // continue does in the other cases.
              break;
            }
        }
      }
      if (obj == null)
      {
        global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO typedResult = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }

    /// <summary>
    /// Writes SocialIds under field 1 in list order. Read appends entries in the order they arrive,
    /// so a round trip keeps that order.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO obj, ProtoWriter writer)
    {
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO), obj.GetType());
      global::System.Collections.Generic.List<global::System.String> ___SocialIds = obj.SocialIds;
      if (___SocialIds != null)
      {
        global::System.Collections.Generic.List<global::System.String> values = ___SocialIds;
        foreach (global::System.String value in values)
        {
          ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
          ProtoWriter.WriteString(value, writer);
        }
      }
    }
    /// <summary>
    /// Mirrors the Write above, using an if/else instead of a switch because only one field is
    /// known.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO obj, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        if (field != 1)
        {
          if (obj == null)
          {
            global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO();
            ProtoReader.NoteObject(typedObj, reader);
            obj = typedObj;
          }
          reader.SkipField();
        }
        else
        {
          if (obj == null)
          {
            global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO();
            ProtoReader.NoteObject(typedObj, reader);
            obj = typedObj;
          }
          global::System.Collections.Generic.List<global::System.String> ___SocialIds = obj.SocialIds;
          global::System.Collections.Generic.List<global::System.String> original = ___SocialIds;
          if (___SocialIds == null) ___SocialIds = new global::System.Collections.Generic.List<global::System.String>();
          int fieldNumber = reader.FieldNumber;
          // Example: the bytes 0A 01 61 0A 01 62 read into a new object give SocialIds ["a","b"].
          // The outer loop takes the first header and TryReadFieldHeader takes the second.
          do ___SocialIds.Add(reader.ReadString()); while (reader.TryReadFieldHeader(fieldNumber));
          original = original == ___SocialIds ? null : ___SocialIds;
          if (original != null) obj.SocialIds = original;
          continue;
        }
      }
      if (obj == null)
      {
        global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO typedResult = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }

    /// <summary>
    /// Writes RemovedAcceptedFriendIds as the repeated string field 1. Duplicate ids are written as
    /// separate entries and come back as duplicates.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO obj, ProtoWriter writer)
    {
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO), obj.GetType());
      global::System.Collections.Generic.List<global::System.String> ___RemovedAcceptedFriendIds = obj.RemovedAcceptedFriendIds;
      if (___RemovedAcceptedFriendIds != null)
      {
        global::System.Collections.Generic.List<global::System.String> values = ___RemovedAcceptedFriendIds;
        foreach (global::System.String value in values)
        {
          ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
          ProtoWriter.WriteString(value, writer);
        }
      }
    }
    /// <summary>
    /// Reads field-1 strings into RemovedAcceptedFriendIds and ignores any other field.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO obj, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        if (field != 1)
        {
          if (obj == null)
          {
            global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO();
            ProtoReader.NoteObject(typedObj, reader);
            obj = typedObj;
          }
          reader.SkipField();
        }
        else
        {
          if (obj == null)
          {
            global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO();
            ProtoReader.NoteObject(typedObj, reader);
            obj = typedObj;
          }
          global::System.Collections.Generic.List<global::System.String> ___RemovedAcceptedFriendIds = obj.RemovedAcceptedFriendIds;
          global::System.Collections.Generic.List<global::System.String> original = ___RemovedAcceptedFriendIds;
          if (___RemovedAcceptedFriendIds == null) ___RemovedAcceptedFriendIds = new global::System.Collections.Generic.List<global::System.String>();
          int fieldNumber = reader.FieldNumber;
          // The run also ends at the end of the message, because TryReadFieldHeader returns false
          // when no data remains.
          do ___RemovedAcceptedFriendIds.Add(reader.ReadString()); while (reader.TryReadFieldHeader(fieldNumber));
          original = original == ___RemovedAcceptedFriendIds ? null : ___RemovedAcceptedFriendIds;
          if (original != null) obj.RemovedAcceptedFriendIds = original;
          continue;
        }
      }
      if (obj == null)
      {
        global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO typedResult = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }

    /// <summary>
    /// Writes SocialId as field 1 only when it is non-null. An empty string is not null, so it is
    /// written as a zero-length value, which keeps empty and null apart on the wire.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO obj, ProtoWriter writer)
    {
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO), obj.GetType());
      global::System.String socialId = obj.SocialId;
      if (socialId != null)
      {
        ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        ProtoWriter.WriteString(socialId, writer);
      }
    }
    /// <summary>
    /// Reads at most one meaningful field. Repeated field-1 entries each replace SocialId, so the
    /// last one is kept.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO obj, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        if (field != 1)
        {
          if (obj == null)
          {
            global::PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO();
            ProtoReader.NoteObject(typedObj, reader);
            obj = typedObj;
          }
          reader.SkipField();
        }
        else
        {
          if (obj == null)
          {
            global::PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO();
            ProtoReader.NoteObject(typedObj, reader);
            obj = typedObj;
          }
          global::System.String socialId = reader.ReadString();
          // Only a non-null result replaces SocialId. When field 1 is missing, the property keeps
          // its value on obj.
          if (socialId != null) obj.SocialId = socialId;
          continue;
        }
      }
      if (obj == null)
      {
        global::PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO typedResult = new global::PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }

    /// <summary>
    /// Writes Source as an enum varint in field 1, followed by three optional sprite strings in
    /// fields 2 to 4. Internal counts as the default value and is left out.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO obj, ProtoWriter writer)
    {
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO), obj.GetType());
      global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource source = obj.Source;
      // Only non-Internal values reach the switch. There, External is written as 1 and any
      // undefined numeric value reaches ThrowEnumException.
      if (source != global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource.Internal)
      {
        ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        // Maps members to wire numbers 0 and 1 by name rather than by cast. Renumbering
        // AvatarSource members therefore does not change the bytes, and a value outside the
        // mapping fails instead of being sent.
        switch (source)
        {
          case global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource.Internal:
            ProtoWriter.WriteInt32(0, writer);
            break;
          case global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource.External:
            ProtoWriter.WriteInt32(1, writer);
            break;
          default:
            ProtoWriter.ThrowEnumException(writer, source);
            break;
        }
      }
      // Each sprite string is handled independently: null skips its field, and any other value is
      // written under its own header, 0x12, 0x1A and 0x22 for fields 2, 3 and 4.
      global::System.String internalSprite = obj.InternalSprite;
      if (internalSprite != null)
      {
        ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        ProtoWriter.WriteString(internalSprite, writer);
      }
      global::System.String externalSprite = obj.ExternalSprite;
      if (externalSprite != null)
      {
        ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        ProtoWriter.WriteString(externalSprite, writer);
      }
      global::System.String selectedFrameSprite = obj.SelectedFrameSprite;
      if (selectedFrameSprite != null)
      {
        ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
        ProtoWriter.WriteString(selectedFrameSprite, writer);
      }
    }
    /// <summary>
    /// Decodes the same four fields. Unknown fields are skipped, and absent fields leave the
    /// matching property as it was on obj.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO obj, ProtoReader reader)
    {
      // Holds default(AvatarSource) until field 1 is read. Its value is copied to obj only after a
      // wire value has been mapped.
      global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource source = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource);
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            {
              if (obj == null)
              {
                global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO();
                ProtoReader.NoteObject(typedObj, reader);
                obj = typedObj;
              }
              int value = reader.ReadInt32();
              // Wire 0 maps to Internal and 1 to External. Any other number, for example 2, makes
              // ThrowEnumException fail the whole read.
              switch (value)
              {
                case 0:
                  source = global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource.Internal;
                  break;
                case 1:
                  source = global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource.External;
                  break;
                default:
                  reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource), value);
                  break;
              }
              // Assigned even when the wire value is 0, so an explicit Internal on the wire
              // overwrites a different Source already on obj.
              obj.Source = source;
              continue;
            }
          case 2:
            {
              if (obj == null)
              {
                global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO();
                ProtoReader.NoteObject(typedObj, reader);
                obj = typedObj;
              }
              global::System.String internalSprite = reader.ReadString();
              if (internalSprite != null) obj.InternalSprite = internalSprite;
              continue;
            }
          case 3:
            {
              if (obj == null)
              {
                global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO();
                ProtoReader.NoteObject(typedObj, reader);
                obj = typedObj;
              }
              global::System.String externalSprite = reader.ReadString();
              if (externalSprite != null) obj.ExternalSprite = externalSprite;
              continue;
            }
          case 4:
            {
              if (obj == null)
              {
                global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO();
                ProtoReader.NoteObject(typedObj, reader);
                obj = typedObj;
              }
              // Fields 2 to 4 may arrive in any order. Each case handles only its own field, so
              // reading does not depend on the order Write uses.
              global::System.String selectedFrameSprite = reader.ReadString();
              if (selectedFrameSprite != null) obj.SelectedFrameSprite = selectedFrameSprite;
              continue;
            }
          default:
            {
              if (obj == null)
              {
                global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO();
                ProtoReader.NoteObject(typedObj, reader);
                obj = typedObj;
              }
              // An unknown field still creates the instance first, so even a message made only of
              // unknown fields returns a non-null object.
              reader.SkipField();
              break;
            }
        }
      }
      if (obj == null)
      {
        global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO typedResult = new global::PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }

    /// <summary>
    /// Writes PlayerName as field 1 when it is not null. No length or content check is made here:
    /// any string the object holds is encoded as UTF-8 bytes with a length prefix.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO obj, ProtoWriter writer)
    {
      if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO)) ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO), obj.GetType());
      global::System.String playerName = obj.PlayerName;
      if (playerName != null)
      {
        ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        ProtoWriter.WriteString(playerName, writer);
      }
    }
    /// <summary>
    /// If the name is sent more than once, the last field-1 value wins, because each occurrence
    /// overwrites PlayerName.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO obj, ProtoReader reader)
    {
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
      {
        if (field != 1)
        {
          if (obj == null)
          {
            global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO();
            ProtoReader.NoteObject(typedObj, reader);
            obj = typedObj;
          }
          reader.SkipField();
        }
        else
        {
          if (obj == null)
          {
            global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO typedObj = new global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO();
            ProtoReader.NoteObject(typedObj, reader);
            obj = typedObj;
          }
          global::System.String playerName = reader.ReadString();
          if (playerName != null) obj.PlayerName = playerName;
          continue;
        }
      }
      // Guarantees a non-null result for an empty message, as every Read overload in this part
      // does.
      if (obj == null)
      {
        global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO typedResult = new global::PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO();
        ProtoReader.NoteObject(typedResult, reader);
        obj = typedResult;
      }
      return obj;
    }
  }
}
