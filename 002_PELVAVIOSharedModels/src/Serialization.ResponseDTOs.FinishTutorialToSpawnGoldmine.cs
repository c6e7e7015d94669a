/*
 * Converts ten response DTOs to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader, and every DTO carries one shared-data payload as field 1. Each
 * Write first rejects subclasses of its DTO. It then writes field 1 as a length-delimited
 * sub-message only when the payload is non-null, and hands the body to the Write overload for the
 * payload type. Each Read walks the field headers and creates its DTO only when it first needs
 * one, registering it with the reader. It merges field 1 into any payload already present and
 * skips every other field number. Sub-item tokens must be ended in the reverse order of starting,
 * so each nested Write or Read sits between its own StartSubItem and EndSubItem.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
namespace PELVAVIO.Shared.Models
{
  public sealed partial class Serialization: TypeModel
  {
    /// <summary>
    /// Writes the tutorial response as at most one field; the overload is chosen by the static type
    /// of obj, so callers must already hold the exact DTO type.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.DTO.FinishTutorialResponseDTO obj, ProtoWriter writer) {
      // Only the exact type is accepted because a subclass could carry extra members that this
      // method would silently drop; ThrowUnexpectedSubtype raises an exception instead of writing
      // a partial message.
      if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.FinishTutorialResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.FinishTutorialResponseDTO), obj.GetType());
      // The type pattern fails on null, so a missing payload writes nothing at all and the message
      // body stays empty rather than holding an empty field 1.
      if(obj.GenericSharedData is PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject val00) {
        // Field 1 with wire type String (length-delimited) gives the tag (1 << 3) | 2 = 10, which
        // fits in the single byte 0x0A.
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        // StartSubItem and EndSubItem frame the nested body with its length prefix; for a 7-byte
        // payload body the output is 0x0A, 0x07, then those 7 bytes.
        SubItemToken token00 = ProtoWriter.StartSubItem(val00, writer);
        // Overload resolution on val00's type routes this call to the GenericSharedDataObject
        // writer in Serialization, not back into this method.
        Write(val00, writer);
        ProtoWriter.EndSubItem(token00, writer);
      }
    }
    /// <summary>
    /// obj is either null, in which case a new DTO is built, or an existing instance that incoming
    /// fields are merged into; the return value is that same instance or the new one.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.FinishTutorialResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.FinishTutorialResponseDTO obj, ProtoReader reader) {
      int num;
      // ReadFieldHeader returns 0 once the current message's bounds or the stream end, which stops
      // the loop; any positive value is a field number.
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          // The DTO is created only when a field arrives, and NoteObject registers it with the
          // reader before any nested data is read into it.
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.FinishTutorialResponseDTO(), reader);
          // Handing the current payload to the nested Read lets it merge rather than replace, so a
          // second field 1 in the same message adds onto the first one's result, as protobuf
          // merging of embedded messages requires.
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject val00 = obj.GenericSharedData;
          { SubItemToken token00 = ProtoReader.StartSubItem(reader);
            // Inside the sub-item the reader is limited to the declared length, so the nested Read
            // stops at the end of the payload and cannot consume the outer message's later fields.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject tmp00 = Read(val00, reader);
            // EndSubItem restores the outer message's bounds and must receive the token from the
            // matching StartSubItem; skipping it would leave the reader confined to the finished
            // payload.
            ProtoReader.EndSubItem(token00, reader);
            // A null result leaves the existing property value untouched instead of clearing it.
            if(tmp00 != null) obj.GenericSharedData = tmp00; }
        break;
        default:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.FinishTutorialResponseDTO(), reader);
          // Field numbers other than 1 are skipped by wire type, so a sender that adds fields
          // still produces messages this reader can load.
          reader.SkipField();
        break;
      }
      // An empty message with no fields at all still yields a fresh DTO, so callers never get null
      // back from a successful read.
      if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.FinishTutorialResponseDTO(), reader);
      return obj;
    }
    /// <summary>
    /// Writes the task-reward response; its single field 1 holds a ClaimTaskRewardSharedDataObject
    /// from the Quests namespace.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardResponseDTO obj, ProtoWriter writer) {
      if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardResponseDTO), obj.GetType());
      // A null ClaimTaskRewardSharedData omits field 1, and reading such a message leaves the
      // property at whatever the DTO constructor set.
      if(obj.ClaimTaskRewardSharedData is PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject val00) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        SubItemToken token00 = ProtoWriter.StartSubItem(val00, writer);
        Write(val00, writer);
        ProtoWriter.EndSubItem(token00, writer);
      }
    }
    /// <summary>
    /// Reads field 1 into ClaimTaskRewardSharedData using the same create-on-demand, merge and skip
    /// rules as the tutorial reader.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardResponseDTO obj, ProtoReader reader) {
      int num;
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardResponseDTO(), reader);
          // The existing payload, which may be null, is passed down so the nested reader can merge
          // into it or build a new one.
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject val00 = obj.ClaimTaskRewardSharedData;
          { SubItemToken token00 = ProtoReader.StartSubItem(reader);
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject tmp00 = Read(val00, reader);
            ProtoReader.EndSubItem(token00, reader);
            // The nested result replaces the property only when it is non-null.
            if(tmp00 != null) obj.ClaimTaskRewardSharedData = tmp00; }
        break;
        default:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardResponseDTO(), reader);
          reader.SkipField();
        break;
      }
      // Covers the case of a zero-length message, where the loop body never runs.
      if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardResponseDTO(), reader);
      return obj;
    }
    /// <summary>
    /// Produces the same bytes as the tutorial and goldmine-spawn writers, because all three carry
    /// a GenericSharedDataObject as field 1; the wire data alone cannot tell these responses apart.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineResponseDTO obj, ProtoWriter writer) {
      if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineResponseDTO), obj.GetType());
      if(obj.GenericSharedData is PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject val00) {
        // The tag is again 0x0A, for field 1 with the length-delimited wire type.
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        SubItemToken token00 = ProtoWriter.StartSubItem(val00, writer);
        Write(val00, writer);
        ProtoWriter.EndSubItem(token00, writer);
      }
    }
    /// <summary>
    /// Any field number other than 1 is skipped, and repeated field 1 entries merge into one
    /// GenericSharedDataObject.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineResponseDTO obj, ProtoReader reader) {
      int num;
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineResponseDTO(), reader);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject val00 = obj.GenericSharedData;
          { SubItemToken token00 = ProtoReader.StartSubItem(reader);
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject tmp00 = Read(val00, reader);
            ProtoReader.EndSubItem(token00, reader);
            // When the nested reader returns null, any GenericSharedData already on the DTO is
            // kept.
            if(tmp00 != null) obj.GenericSharedData = tmp00; }
        break;
        default:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineResponseDTO(), reader);
          reader.SkipField();
        break;
      }
      if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineResponseDTO(), reader);
      return obj;
    }
    /// <summary>
    /// Writes the quest confirmation response, with the ConfirmAndRewardQuestSharedDataObject
    /// payload as the only field.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestResponseDTO obj, ProtoWriter writer) {
      if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestResponseDTO), obj.GetType());
      // The type pattern both tests for null and narrows the property's value for the nested Write
      // call.
      if(obj.ConfirmAndRewardQuestSharedData is PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject val00) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        SubItemToken token00 = ProtoWriter.StartSubItem(val00, writer);
        Write(val00, writer);
        ProtoWriter.EndSubItem(token00, writer);
      }
    }
    /// <summary>
    /// Reads the quest confirmation response; the nested Read for
    /// ConfirmAndRewardQuestSharedDataObject sees only the bytes inside field 1's length prefix.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestResponseDTO obj, ProtoReader reader) {
      int num;
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestResponseDTO(), reader);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject val00 = obj.ConfirmAndRewardQuestSharedData;
          { SubItemToken token00 = ProtoReader.StartSubItem(reader);
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject tmp00 = Read(val00, reader);
            ProtoReader.EndSubItem(token00, reader);
            if(tmp00 != null) obj.ConfirmAndRewardQuestSharedData = tmp00; }
        break;
        default:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestResponseDTO(), reader);
          // Unknown fields are consumed here so the loop can go on to later headers in the same
          // message.
          reader.SkipField();
        break;
      }
      if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestResponseDTO(), reader);
      return obj;
    }
    /// <summary>
    /// Writes the frequent-update response; its payload type comes from the FrequentUpdate
    /// namespace but is framed exactly like the others as field 1.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateResponseDTO obj, ProtoWriter writer) {
      if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateResponseDTO), obj.GetType());
      if(obj.ManagedFrequentUpdateSharedData is PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject val00) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        SubItemToken token00 = ProtoWriter.StartSubItem(val00, writer);
        // The nested Write must finish before EndSubItem, since the length prefix is fixed from
        // the bytes written between the two calls.
        Write(val00, writer);
        ProtoWriter.EndSubItem(token00, writer);
      }
    }
    /// <summary>
    /// Reads the frequent-update response into obj or a new instance, merging field 1 into
    /// ManagedFrequentUpdateSharedData.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateResponseDTO obj, ProtoReader reader) {
      int num;
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateResponseDTO(), reader);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject val00 = obj.ManagedFrequentUpdateSharedData;
          { SubItemToken token00 = ProtoReader.StartSubItem(reader);
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject tmp00 = Read(val00, reader);
            ProtoReader.EndSubItem(token00, reader);
            // The nested result is assigned back so that a payload built fresh from a null
            // property ends up stored on the DTO.
            if(tmp00 != null) obj.ManagedFrequentUpdateSharedData = tmp00; }
        break;
        default:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateResponseDTO(), reader);
          reader.SkipField();
        break;
      }
      if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateResponseDTO(), reader);
      return obj;
    }
    /// <summary>
    /// Writes the quest-trigger response, whose single field 1 holds a
    /// RegisterClientQuestTriggerSharedDataObject.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerResponseDTO obj, ProtoWriter writer) {
      if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerResponseDTO), obj.GetType());
      if(obj.RegisterClientQuestTriggerSharedData is PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject val00) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        SubItemToken token00 = ProtoWriter.StartSubItem(val00, writer);
        Write(val00, writer);
        ProtoWriter.EndSubItem(token00, writer);
      }
    }
    /// <summary>
    /// Reads the quest-trigger response; when the input is empty the loop is skipped and the
    /// fallback after it supplies the DTO.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerResponseDTO obj, ProtoReader reader) {
      int num;
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerResponseDTO(), reader);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject val00 = obj.RegisterClientQuestTriggerSharedData;
          { SubItemToken token00 = ProtoReader.StartSubItem(reader);
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject tmp00 = Read(val00, reader);
            ProtoReader.EndSubItem(token00, reader);
            // The property is replaced only by a non-null result, so an earlier value survives a
            // null return.
            if(tmp00 != null) obj.RegisterClientQuestTriggerSharedData = tmp00; }
        break;
        default:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerResponseDTO(), reader);
          reader.SkipField();
        break;
      }
      if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerResponseDTO(), reader);
      return obj;
    }
    /// <summary>
    /// Writes the collectible response; this payload type sits directly under ServerRequests rather
    /// than the Quests namespace.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleResponseDTO obj, ProtoWriter writer) {
      if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleResponseDTO), obj.GetType());
      if(obj.ResolveCollectibleSharedData is PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject val00) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        SubItemToken token00 = ProtoWriter.StartSubItem(val00, writer);
        Write(val00, writer);
        ProtoWriter.EndSubItem(token00, writer);
      }
    }
    /// <summary>
    /// Reads the collectible response, building the DTO the first time any field header appears,
    /// whether known or not.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleResponseDTO obj, ProtoReader reader) {
      int num;
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleResponseDTO(), reader);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject val00 = obj.ResolveCollectibleSharedData;
          { SubItemToken token00 = ProtoReader.StartSubItem(reader);
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject tmp00 = Read(val00, reader);
            ProtoReader.EndSubItem(token00, reader);
            if(tmp00 != null) obj.ResolveCollectibleSharedData = tmp00; }
        break;
        default:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleResponseDTO(), reader);
          // Skipping an unknown field still creates the DTO first, so a message holding only
          // unknown fields returns a new instance.
          reader.SkipField();
        break;
      }
      if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleResponseDTO(), reader);
      return obj;
    }
    /// <summary>
    /// Writes the instant task-skip response, whose payload property is SkipTaskSharedData even
    /// though the DTO is named SkipTaskInstant.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantResponseDTO obj, ProtoWriter writer) {
      if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantResponseDTO), obj.GetType());
      if(obj.SkipTaskSharedData is PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject val00) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        SubItemToken token00 = ProtoWriter.StartSubItem(val00, writer);
        Write(val00, writer);
        ProtoWriter.EndSubItem(token00, writer);
      }
    }
    /// <summary>
    /// Reads the task-skip response; the nested Read receives the current SkipTaskSharedData so
    /// that repeated field 1 entries merge.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantResponseDTO obj, ProtoReader reader) {
      int num;
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantResponseDTO(), reader);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject val00 = obj.SkipTaskSharedData;
          { SubItemToken token00 = ProtoReader.StartSubItem(reader);
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject tmp00 = Read(val00, reader);
            ProtoReader.EndSubItem(token00, reader);
            if(tmp00 != null) obj.SkipTaskSharedData = tmp00; }
        break;
        default:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantResponseDTO(), reader);
          reader.SkipField();
        break;
      }
      if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantResponseDTO(), reader);
      return obj;
    }
    /// <summary>
    /// Writes the avatar response from the Messaging DTO namespace, using the same single-field
    /// framing as the Worldmap responses.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarResponseDTO obj, ProtoWriter writer) {
      if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarResponseDTO), obj.GetType());
      if(obj.SetPlayerAvatarSharedData is PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject val00) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        SubItemToken token00 = ProtoWriter.StartSubItem(val00, writer);
        Write(val00, writer);
        ProtoWriter.EndSubItem(token00, writer);
      }
    }
    /// <summary>
    /// Reads the avatar response, merging field 1 into SetPlayerAvatarSharedData and skipping every
    /// other field number.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarResponseDTO obj, ProtoReader reader) {
      int num;
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarResponseDTO(), reader);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject val00 = obj.SetPlayerAvatarSharedData;
          { SubItemToken token00 = ProtoReader.StartSubItem(reader);
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject tmp00 = Read(val00, reader);
            ProtoReader.EndSubItem(token00, reader);
            if(tmp00 != null) obj.SetPlayerAvatarSharedData = tmp00; }
        break;
        default:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarResponseDTO(), reader);
          reader.SkipField();
        break;
      }
      if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarResponseDTO(), reader);
      return obj;
    }
    /// <summary>
    /// Writes the goldmine-spawn response, which shares its GenericSharedDataObject field 1 layout
    /// with the tutorial and goldmine-collect responses.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineResponseDTO obj, ProtoWriter writer) {
      if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineResponseDTO), obj.GetType());
      if(obj.GenericSharedData is PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject val00) {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        SubItemToken token00 = ProtoWriter.StartSubItem(val00, writer);
        Write(val00, writer);
        ProtoWriter.EndSubItem(token00, writer);
      }
    }
    /// <summary>
    /// Reads the goldmine-spawn response; because the layout matches the other
    /// GenericSharedDataObject responses, the caller's choice of overload decides which DTO type
    /// the bytes become.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineResponseDTO obj, ProtoReader reader) {
      int num;
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineResponseDTO(), reader);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject val00 = obj.GenericSharedData;
          { SubItemToken token00 = ProtoReader.StartSubItem(reader);
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject tmp00 = Read(val00, reader);
            ProtoReader.EndSubItem(token00, reader);
            // A non-null nested result is stored on GenericSharedData, and a null one leaves the
            // previous value in place.
            if(tmp00 != null) obj.GenericSharedData = tmp00; }
        break;
        default:
          if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineResponseDTO(), reader);
          reader.SkipField();
        break;
      }
      // Makes sure an empty or missing body still produces a SpawnGoldmineResponseDTO rather than
      // null.
      if(obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineResponseDTO(), reader);
      return obj;
    }
  }
}
