/*
 * Converts quest and server-request error enums, and an int-keyed list of scout target hotspots,
 * to and from the protobuf wire format through paired static Write and Read overloads on the
 * partial Serialization type model. Each enum Write emits field 1 as a varint, passes only its
 * listed codes through unchanged, and throws through the writer for any other value. The matching
 * Read takes the varint the caller has already positioned it on and maps it back with the same
 * code list. The key-value pair overloads frame the key as field 1 and each hotspot as a
 * length-delimited field 2, handing each item to the hotspot overloads. A Write and its Read must
 * keep identical code lists, or values one side produces are rejected by the other.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ProtoBuf;

namespace PELVAVIO.Shared.Models {
  public sealed partial class Serialization : TypeModel {
    /// <summary>
    /// Decodes a RegisterClientQuestTriggerError, accepting only codes 0 and 1; the method reads no
    /// field header itself, so the caller must already have read the header and left the reader
    /// positioned on the varint value.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError value, global::ProtoBuf.ProtoReader reader) {
      // The result starts at the enum's zero value and is replaced only by a matching case.
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError result = default;
      // ReadInt32 decodes the varint as a signed 32-bit number, so an unknown or negative code
      // still arrives here as an int and is sorted out by the switch below.
      int raw = reader.ReadInt32();
      // Mapping through explicit cases rather than a plain cast means a raw value such as 2 is
      // never stored in the enum; it falls to the default branch instead.
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError) 0;
        break;
        case 1:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError) 1;
        break;
        default:
        // An unlisted code raises an exception naming the enum type and the raw number, so a
        // stream carrying, for example, code 5 for this type fails the read rather than yielding
        // an undefined enum value.
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError), raw);
        break;
      }
      return result;
    }
    /// <summary>
    /// Encodes a SkipTaskError as field 1, passing codes 0 to 4 through unchanged; for code 3 the
    /// bytes are the header 0x08, which is field number 1 shifted left three bits with varint wire
    /// type 0, followed by 0x03.
    /// </summary>
    static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError value, global::ProtoBuf.ProtoWriter writer) {
      // The header goes out before the switch, so when a value fails to match, the exception is
      // raised after the tag has already reached the writer, leaving that field without a value.
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      // Each case writes a literal code, which fixes the wire number per case; renumbering a case
      // here changes the protocol and has to be mirrored in the Read below.
      switch (value) {
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError) 0:
        ProtoWriter.WriteInt32(0, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError) 1:
        ProtoWriter.WriteInt32(1, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError) 2:
        ProtoWriter.WriteInt32(2, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError) 3:
        ProtoWriter.WriteInt32(3, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError) 4:
        ProtoWriter.WriteInt32(4, writer);
        break;
        default:
        // Any value outside 0 to 4, such as one made by casting 7 to the enum, lands here and is
        // rejected by the writer instead of being sent as an undefined code.
        ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
      }
    }
    /// <summary>
    /// Decodes a SkipTaskError over the same 0 to 4 range the Write above accepts, so every value
    /// that side produces reads back and nothing else does.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError value, global::ProtoBuf.ProtoReader reader) {
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError result = default;
      int raw = reader.ReadInt32();
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError) 0;
        break;
        case 1:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError) 1;
        break;
        case 2:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError) 2;
        break;
        case 3:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError) 3;
        break;
        case 4:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError) 4;
        break;
        default:
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError), raw);
        break;
      }
      return result;
    }
    /// <summary>
    /// ResolveCollectibleError has a single wire code, 0; writing any other value throws, so this
    /// type only ever carries its zero value across the wire.
    /// </summary>
    static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError value, global::ProtoBuf.ProtoWriter writer) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      switch (value) {
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError) 0:
        ProtoWriter.WriteInt32(0, writer);
        break;
        default:
        ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
      }
    }
    /// <summary>
    /// Reads ResolveCollectibleError; a raw 0 is the only accepted input, and any other number,
    /// including 1, raises the enum exception.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError value, global::ProtoBuf.ProtoReader reader) {
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError result = default;
      int raw = reader.ReadInt32();
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError) 0;
        break;
        default:
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError), raw);
        break;
      }
      return result;
    }
    /// <summary>
    /// Encodes a SellFlockerError with codes 0 to 4 in the same layout as SkipTaskError: header
    /// byte 0x08, then the code as a single varint byte, since every accepted code is below 128.
    /// </summary>
    static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError value, global::ProtoBuf.ProtoWriter writer) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      switch (value) {
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError) 0:
        ProtoWriter.WriteInt32(0, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError) 1:
        ProtoWriter.WriteInt32(1, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError) 2:
        ProtoWriter.WriteInt32(2, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError) 3:
        ProtoWriter.WriteInt32(3, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError) 4:
        ProtoWriter.WriteInt32(4, writer);
        break;
        default:
        ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
      }
    }
    /// <summary>
    /// Reads SellFlockerError back over the same 0 to 4 range; adding a code to the enum means
    /// adding the case both here and in the Write above.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError value, global::ProtoBuf.ProtoReader reader) {
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError result = default;
      int raw = reader.ReadInt32();
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError) 0;
        break;
        case 1:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError) 1;
        break;
        case 2:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError) 2;
        break;
        case 3:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError) 3;
        break;
        case 4:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError) 4;
        break;
        default:
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError), raw);
        break;
      }
      return result;
    }
    /// <summary>
    /// SetPlayerNameError codes 0 to 7 go out unchanged. Keep this list and the Read below
    /// identical.
    /// </summary>
    static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError value, global::ProtoBuf.ProtoWriter writer) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      // Every accepted code fits in one varint byte, so each encoded field here is exactly two
      // bytes, for example 0x08 0x07 for code 7.
      switch (value) {
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 0:
        ProtoWriter.WriteInt32(0, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 1:
        ProtoWriter.WriteInt32(1, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 2:
        ProtoWriter.WriteInt32(2, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 3:
        ProtoWriter.WriteInt32(3, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 4:
        ProtoWriter.WriteInt32(4, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 5:
        ProtoWriter.WriteInt32(5, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 6:
        ProtoWriter.WriteInt32(6, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 7:
        ProtoWriter.WriteInt32(7, writer);
        break;
        default:
        ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
      }
    }
    /// <summary>
    /// Decodes SetPlayerNameError codes; an out-of-range number such as 8 is rejected by the
    /// default branch with the enum type and raw value.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError value, global::ProtoBuf.ProtoReader reader) {
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError result = default;
      int raw = reader.ReadInt32();
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 0;
        break;
        case 1:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 1;
        break;
        case 2:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 2;
        break;
        case 3:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 3;
        break;
        case 4:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 4;
        break;
        case 5:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 5;
        break;
        case 6:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 6;
        break;
        case 7:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError) 7;
        break;
        default:
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError), raw);
        break;
      }
      return result;
    }
    /// <summary>
    /// SpawnCampaignError carries only codes 0 and 1; anything else fails on write before a value
    /// byte is emitted.
    /// </summary>
    static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError value, global::ProtoBuf.ProtoWriter writer) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      switch (value) {
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError) 0:
        ProtoWriter.WriteInt32(0, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError) 1:
        ProtoWriter.WriteInt32(1, writer);
        break;
        default:
        ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
      }
    }
    /// <summary>
    /// Reads SpawnCampaignError, accepting exactly 0 and 1 to match the Write above.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError value, global::ProtoBuf.ProtoReader reader) {
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError result = default;
      int raw = reader.ReadInt32();
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError) 0;
        break;
        case 1:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError) 1;
        break;
        default:
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError), raw);
        break;
      }
      return result;
    }
    /// <summary>
    /// Encodes one map entry of an int key to a list of scout target hotspots: the key as varint
    /// field 1, then each list item as its own length-delimited field 2, in list order. A key of 5
    /// with two items produces 0x08 0x05, then 0x12 with a length and the first item's bytes, then
    /// 0x12 with a length and the second item's bytes.
    /// </summary>
    static void Write(KeyValuePair<int, List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>> value, global::ProtoBuf.ProtoWriter writer) {
      int key = value.Key;
      // The key is always written, even when it is 0, so every encoded entry carries field 1.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
      List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject> items = value.Value;
      // A null list and an empty list both produce only the key on the wire, so after a round trip
      // through the Read below the two cases look the same.
      if (items != null) {
        foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject item in items) {
          // Field 2 uses the length-delimited wire type, header byte 0x12, because each hotspot is
          // a nested message.
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
          // StartSubItem opens the length-prefixed frame for the nested message and returns the
          // token EndSubItem needs; the item has to be written between the two calls so its bytes
          // fall inside the frame.
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
          // Hands the item to the Write overload for the hotspot type, which emits that item's own
          // fields inside the open frame.
          Write(item, writer);
          // Closing with the same token completes this item's frame before the next field 2 header
          // is written.
          global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
      }
    }
    /// <summary>
    /// Decodes one map entry, starting from the key and list already in value, so an entry passed
    /// in with a list gets the decoded hotspots appended to it instead of replaced. Fields may
    /// arrive in any order, and unknown fields are skipped.
    /// </summary>
    static KeyValuePair<int, List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>> Read(KeyValuePair<int, List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>> value, global::ProtoBuf.ProtoReader reader) {
      // If field 1 never appears, the key keeps the incoming value, which is 0 for a default
      // entry.
      int key = value.Key;
      List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject> items = value.Value;
      int field;
      // ReadFieldHeader returns 0 at the end of the current message or frame, which ends the loop;
      // each positive result is a field number to dispatch.
      while ((field = reader.ReadFieldHeader()) > 0) {
        switch (field) {
          case 1:
          // A repeated field 1 overwrites the key, so the last key on the wire wins.
          key = reader.ReadInt32();
          break;
          case 2:
          // The list is created only once a field 2 appears, so an entry with no items and no
          // incoming list comes back with a null list rather than an empty one.
          if (items == null) {
            items = new List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>();
          }
          // The field number is saved so the loop below can keep consuming consecutive items with
          // the same number without going back through the outer switch.
          int fieldNumber = reader.FieldNumber;
          do {
            // Each item is a length-delimited nested message; StartSubItem limits the reader to
            // that item's bytes so its Read stops at the item boundary.
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            // The hotspot Read overload receives null as its starting item and returns the decoded
            // one.
            PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject item = Read((PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject) null, reader);
            // EndSubItem takes the token from the matching StartSubItem and has to run before the
            // next header is read, returning the reader to the entry's own fields.
            ProtoReader.EndSubItem(token, reader);
            // Items are appended in wire order, so the list order matches the order in which the
            // Write above sent them.
            items.Add(item);
          } while (reader.TryReadFieldHeader(fieldNumber));
          break;
          default:
          // Fields other than 1 and 2 are skipped according to their wire type, so an entry
          // carrying extra fields still decodes.
          reader.SkipField();
          break;
        }
      }
      // KeyValuePair is immutable, so the result is rebuilt from the gathered key and list and
      // returned; the caller's own entry is not changed.
      value = new KeyValuePair<int, List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>>(key, items);
      return value;
    }
    /// <summary>
    /// Encodes SpawnScoutTargetHotspotsError with codes 0 to 3 as field 1; code 4 or above throws.
    /// </summary>
    static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError value, global::ProtoBuf.ProtoWriter writer) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      switch (value) {
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) 0:
        ProtoWriter.WriteInt32(0, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) 1:
        ProtoWriter.WriteInt32(1, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) 2:
        ProtoWriter.WriteInt32(2, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) 3:
        ProtoWriter.WriteInt32(3, writer);
        break;
        default:
        ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
      }
    }
    /// <summary>
    /// Reads SpawnScoutTargetHotspotsError over the same 0 to 3 range as its Write.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError value, global::ProtoBuf.ProtoReader reader) {
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError result = default;
      int raw = reader.ReadInt32();
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) 0;
        break;
        case 1:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) 1;
        break;
        case 2:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) 2;
        break;
        case 3:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError) 3;
        break;
        default:
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError), raw);
        break;
      }
      return result;
    }
    /// <summary>
    /// SpawnScoutTargetsError accepts 0 to 6 in both directions.
    /// </summary>
    static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError value, global::ProtoBuf.ProtoWriter writer) {
      // The header byte 0x08 is written first, then one value byte, so code 6 becomes 0x08 0x06.
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      switch (value) {
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 0:
        ProtoWriter.WriteInt32(0, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 1:
        ProtoWriter.WriteInt32(1, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 2:
        ProtoWriter.WriteInt32(2, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 3:
        ProtoWriter.WriteInt32(3, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 4:
        ProtoWriter.WriteInt32(4, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 5:
        ProtoWriter.WriteInt32(5, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 6:
        ProtoWriter.WriteInt32(6, writer);
        break;
        default:
        ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
      }
    }
    /// <summary>
    /// Rejects raw values outside 0 to 6, for example 7 or -1, through the default branch.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError value, global::ProtoBuf.ProtoReader reader) {
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError result = default;
      int raw = reader.ReadInt32();
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 0;
        break;
        case 1:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 1;
        break;
        case 2:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 2;
        break;
        case 3:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 3;
        break;
        case 4:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 4;
        break;
        case 5:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 5;
        break;
        case 6:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError) 6;
        break;
        default:
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError), raw);
        break;
      }
      return result;
    }
    /// <summary>
    /// Encodes StartAdventureError codes 0 to 5; this range has to stay equal to that of the Read
    /// below.
    /// </summary>
    static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError value, global::ProtoBuf.ProtoWriter writer) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      switch (value) {
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 0:
        ProtoWriter.WriteInt32(0, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 1:
        ProtoWriter.WriteInt32(1, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 2:
        ProtoWriter.WriteInt32(2, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 3:
        ProtoWriter.WriteInt32(3, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 4:
        ProtoWriter.WriteInt32(4, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 5:
        ProtoWriter.WriteInt32(5, writer);
        break;
        default:
        ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
      }
    }
    /// <summary>
    /// Reads StartAdventureError, mapping 0 to 5 and throwing for any other raw number.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError value, global::ProtoBuf.ProtoReader reader) {
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError result = default;
      int raw = reader.ReadInt32();
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 0;
        break;
        case 1:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 1;
        break;
        case 2:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 2;
        break;
        case 3:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 3;
        break;
        case 4:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 4;
        break;
        case 5:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError) 5;
        break;
        default:
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError), raw);
        break;
      }
      return result;
    }
    /// <summary>
    /// StartEvolveQuestError passes codes 0 to 3 unchanged; a value such as 4 throws after the
    /// field header is written.
    /// </summary>
    static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError value, global::ProtoBuf.ProtoWriter writer) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      switch (value) {
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError) 0:
        ProtoWriter.WriteInt32(0, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError) 1:
        ProtoWriter.WriteInt32(1, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError) 2:
        ProtoWriter.WriteInt32(2, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError) 3:
        ProtoWriter.WriteInt32(3, writer);
        break;
        default:
        ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
      }
    }
    /// <summary>
    /// Reads StartEvolveQuestError over the same 0 to 3 range as its Write.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError value, global::ProtoBuf.ProtoReader reader) {
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError result = default;
      int raw = reader.ReadInt32();
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError) 0;
        break;
        case 1:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError) 1;
        break;
        case 2:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError) 2;
        break;
        case 3:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError) 3;
        break;
        default:
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError), raw);
        break;
      }
      return result;
    }
    /// <summary>
    /// UpdateScoutsError, like ResolveCollectibleError, has only code 0 on the wire, so its encoded
    /// field is always 0x08 0x00.
    /// </summary>
    static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError value, global::ProtoBuf.ProtoWriter writer) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      switch (value) {
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError) 0:
        ProtoWriter.WriteInt32(0, writer);
        break;
        default:
        ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
      }
    }
    /// <summary>
    /// Reads UpdateScoutsError; only a raw 0 is accepted.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError value, global::ProtoBuf.ProtoReader reader) {
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError result = default;
      int raw = reader.ReadInt32();
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError) 0;
        break;
        default:
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError), raw);
        break;
      }
      return result;
    }
    /// <summary>
    /// UpdateScoutLevelError carries codes 0 and 1 as field 1, each encoding to two bytes.
    /// </summary>
    static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError value, global::ProtoBuf.ProtoWriter writer) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      switch (value) {
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError) 0:
        ProtoWriter.WriteInt32(0, writer);
        break;
        case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError) 1:
        ProtoWriter.WriteInt32(1, writer);
        break;
        default:
        ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
      }
    }
    /// <summary>
    /// Reads UpdateScoutLevelError, accepting 0 and 1 and throwing for any other number.
    /// </summary>
    static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError value, global::ProtoBuf.ProtoReader reader) {
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError result = default;
      int raw = reader.ReadInt32();
      switch (raw) {
        case 0:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError) 0;
        break;
        case 1:
        result = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError) 1;
        break;
        default:
        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError), raw);
        break;
      }
      return result;
    }
  }
}
