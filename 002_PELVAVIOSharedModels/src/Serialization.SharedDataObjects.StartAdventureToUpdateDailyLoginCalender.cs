/*
 * Turns three request result objects into protobuf wire data and back, using protobuf-net's
 * low-level ProtoWriter and ProtoReader. Each Write method first checks that it has the exact
 * type. It then writes only fields that are set, as a field header followed by either a value or a
 * length-delimited sub-message; each sub-message is written by the Write overload for that
 * property's type. Each Read method loops over field headers and creates its target object only
 * when it first needs one. It merges nested messages into any value already present. The field
 * numbers and enum numbers in a Write method must match the matching Read method exactly, case by
 * case.
 */
using ProtoBuf;
using ProtoBuf.Meta;

namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
	{
		  /// <summary>
		  /// Writes fields 1 to 6 in ascending order: the three change sets, Error, ErrorText and
		  /// NewAdventure.
		  /// </summary>
		  static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject obj, ProtoBuf.ProtoWriter writer)
		  {
		      // Compares against the exact type, so a subclass instance throws here instead of
		      // being written as the base type and losing its extra data.
		      var actualType = obj.GetType();
		      if(actualType != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject))
		        TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject), actualType);
		      // A null sub-message writes nothing at all, not even its header, so Read never
		      // touches the property and it keeps whatever value the target already had.
		      if(obj.InventoryChanges!= null)
		      {    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
		        // WireType.String marks a length-delimited field. The token from StartSubItem must
		        // be passed to the matching EndSubItem, which closes the sub-message and finishes
		        // its length prefix, so these three calls must stay together and in this order.
		        var tok = ProtoWriter.StartSubItem(obj.InventoryChanges, writer);
		        // Overload resolution on the property's static type picks the matching Write
		        // method of this partial class, so the nested object is written with its own field
		        // numbers.
		        Write(obj.InventoryChanges, writer);
		        ProtoWriter.EndSubItem(tok, writer);
		      }
		      if(obj.QuestChanges!= null)
		      {    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
		        var tok = ProtoWriter.StartSubItem(obj.QuestChanges, writer);
		        Write(obj.QuestChanges, writer);
		        ProtoWriter.EndSubItem(tok, writer);
		      }
		      if(obj.SocialChanges!= null)
		      {    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		        var tok = ProtoWriter.StartSubItem(obj.SocialChanges, writer);
		        Write(obj.SocialChanges, writer);
		        ProtoWriter.EndSubItem(tok, writer);
		      }
		      // None maps to 0, the proto default, so it is left out of the output.
		      // A reply with no error field therefore reads back as None, not as "no
		      // error".
		      if(obj.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.None)
		      {    ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		        var tmp = obj.Error;
		        switch(tmp)
		        {
		          case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.None: ProtoWriter.WriteInt32(0, writer);
		              break;
		          // Each enum member is mapped explicitly to a fixed wire number rather than cast.
		          // For example, InsufficientRequirements is written as 4, and Read's case 4 turns
		          // 4 back into InsufficientRequirements.
		          case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.AdventureNotFound: ProtoWriter.WriteInt32(1, writer);
		              break;
		          case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.DuplicateAdventureActive: ProtoWriter.WriteInt32(2, writer);
		              break;
		          case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.MaximumAdventuresReached: ProtoWriter.WriteInt32(3, writer);
		              break;
		          case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.InsufficientRequirements: ProtoWriter.WriteInt32(4, writer);
		              break;
		          case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.FlockerAlreadyOnAdventure: ProtoWriter.WriteInt32(5, writer);
		              break;
		          // Any Error value that is not one of the listed members throws instead of
		          // writing an unknown number.
		          default: ProtoWriter.ThrowEnumException(writer, tmp);break;
		        }
		      }
		      // Only null is left out; an empty string is non-null, so it is written as a
		      // zero-length field 5.
		      if(obj.ErrorText != null)
		      {    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
		        ProtoWriter.WriteString(obj.ErrorText, writer);
		      }
		      // NewAdventure goes through the same sub-item framing as the change sets, under
		      // field 6.
		      if(obj.NewAdventure!= null)
		      {    ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
		        var tok = ProtoWriter.StartSubItem(obj.NewAdventure, writer);
		        Write(obj.NewAdventure, writer);
		        ProtoWriter.EndSubItem(tok, writer);
		      }
		  }
		  /// <summary>
		  /// Takes an existing instance to fill in, or null, and returns the filled instance. The
		  /// result is a fresh object if null was passed, even when no fields are present.
		  /// </summary>
		  static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject obj, ProtoBuf.ProtoReader reader)
		  {
		      int num;
		      // ReadFieldHeader returns 0 at the end of the current sub-message or stream, which
		      // ends the loop. Fields may arrive in any order and may repeat.
		      while ((num = reader.ReadFieldHeader()) > 0) switch(num)
		      {
		        // The object is created lazily on the first field and registered with the reader
		        // through NoteObject before its fields are filled.
		        case 1: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        // The current property value is passed in so that a repeated field 1 merges into
		        // the sub-object already read, following protobuf merge rules, instead of
		        // replacing it.
		        var field = obj.InventoryChanges;
		        var tok = ProtoReader.StartSubItem(reader);
		        var value = Read(field, reader);
		        ProtoReader.EndSubItem(tok, reader);
		        // A null result leaves the existing property untouched.
		        if(value != null)
		          obj.InventoryChanges = value;
		        break;}
		        case 2: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        var field = obj.QuestChanges;
		        var tok = ProtoReader.StartSubItem(reader);
		        var value = Read(field, reader);
		        ProtoReader.EndSubItem(tok, reader);
		        if(value != null)
		          obj.QuestChanges = value;
		        break;}
		        case 3: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        var field = obj.SocialChanges;
		        var tok = ProtoReader.StartSubItem(reader);
		        var value = Read(field, reader);
		        ProtoReader.EndSubItem(tok, reader);
		        if(value != null)
		          obj.SocialChanges = value;
		        break;}
		        case 4: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        // The raw number is mapped back member by member. A number outside 0 to 5 throws
		        // through ThrowEnumException rather than storing an undefined enum value.
		        var raw = reader.ReadInt32();
		        switch(raw)
		        {
		          case 0: obj.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.None;
		              break;
		          case 1: obj.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.AdventureNotFound;
		              break;
		          case 2: obj.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.DuplicateAdventureActive;
		              break;
		          case 3: obj.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.MaximumAdventuresReached;
		              break;
		          case 4: obj.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.InsufficientRequirements;
		              break;
		          case 5: obj.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError.FlockerAlreadyOnAdventure;
		              break;
		          default: reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError), raw);break;
		        }
		        break;}
		        case 5: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        // If field 5 repeats, the last string read wins; a null result keeps the earlier
		        // text.
		        var value = reader.ReadString();
		        if(value != null) obj.ErrorText = value;
		        break;}
		        case 6: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        var field = obj.NewAdventure;
		        var tok = ProtoReader.StartSubItem(reader);
		        var value = Read(field, reader);
		        ProtoReader.EndSubItem(tok, reader);
		        if(value != null)
		          obj.NewAdventure = value;
		        break;}
		        // Unknown field numbers are skipped using their wire type, so extra fields in the
		        // input do not break reading. An object is still created, so the result is never
		        // null.
		        default:if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        reader.SkipField();break;
		      }
		      // Covers an empty message with no fields: the caller gets a new default instance,
		      // and Error stays at its default.
		      if(obj == null)
		      {
		        var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject();
		        ProtoReader.NoteObject(tmp, reader);
		        obj = tmp;
		      } 
		      return obj;
		  }
		  /// <summary>
		  /// Same pattern with eight fields: the three change sets first, then the evolution
		  /// progress values, Error and ErrorText.
		  /// </summary>
		  static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject obj, ProtoBuf.ProtoWriter writer)
		  {
		      var actualType = obj.GetType();
		      if(actualType != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject))
		        TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject), actualType);
		      if(obj.InventoryChanges!= null)
		      {    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
		        var tok = ProtoWriter.StartSubItem(obj.InventoryChanges, writer);
		        Write(obj.InventoryChanges, writer);
		        ProtoWriter.EndSubItem(tok, writer);
		      }
		      if(obj.QuestChanges!= null)
		      {    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
		        var tok = ProtoWriter.StartSubItem(obj.QuestChanges, writer);
		        Write(obj.QuestChanges, writer);
		        ProtoWriter.EndSubItem(tok, writer);
		      }
		      if(obj.SocialChanges!= null)
		      {    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		        var tok = ProtoWriter.StartSubItem(obj.SocialChanges, writer);
		        Write(obj.SocialChanges, writer);
		        ProtoWriter.EndSubItem(tok, writer);
		      }
		      // Zero is the int default and is not written, so a flocker id of 0 and a missing
		      // field 4 both read back as 0.
		      if(obj.CurrentEvolutionProgressFlockerId != default(int))
		      {    ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		      ProtoWriter.WriteInt32(obj.CurrentEvolutionProgressFlockerId, writer);
		      }
		      // A null quest id is omitted; Read then leaves the property as it was.
		      if(obj.CurrentEvolutionProgressQuestId != null)
		      {    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
		        ProtoWriter.WriteString(obj.CurrentEvolutionProgressQuestId, writer);
		      }
		      // As with field 4, a branch value of 0 is not written and reads back as the default.
		      if(obj.CurrentEvolutionBranch != default(int))
		      {    ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
		      ProtoWriter.WriteInt32(obj.CurrentEvolutionBranch, writer);
		      }
		      // None is wire 0 and is left out, so a missing field 7 reads as
		      // None.
		      if(obj.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError.None)
		      {    ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
		        // Wire numbers 0 to 3 follow the member order shown. NotEnoughEvolutionMaterial
		        // becomes 3 and is read back by case 3 of the Read method below.
		        var tmp = obj.Error;
		        switch(tmp)
		        {
		          case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError.None: ProtoWriter.WriteInt32(0, writer);
		              break;
		          case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError.NotMaxLevel: ProtoWriter.WriteInt32(1, writer);
		              break;
		          case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError.NoValidEvolution: ProtoWriter.WriteInt32(2, writer);
		              break;
		          case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError.NotEnoughEvolutionMaterial: ProtoWriter.WriteInt32(3, writer);
		              break;
		          // Throws for any value outside the four listed members, instead of writing it.
		          default: ProtoWriter.ThrowEnumException(writer, tmp);break;
		        }
		      }
		      if(obj.ErrorText != null)
		      {    ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
		        ProtoWriter.WriteString(obj.ErrorText, writer);
		      }
		  }
		  /// <summary>
		  /// Mirrors the Write method above. Field numbers 1 to 8 must line up with it; each case
		  /// creates the object on demand before assigning.
		  /// </summary>
		  static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject obj, ProtoBuf.ProtoReader reader)
		  {
		      int num;
		      while ((num = reader.ReadFieldHeader()) > 0) switch(num)
		      {
		        case 1: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        var field = obj.InventoryChanges;
		        var tok = ProtoReader.StartSubItem(reader);
		        var value = Read(field, reader);
		        ProtoReader.EndSubItem(tok, reader);
		        if(value != null)
		          obj.InventoryChanges = value;
		        break;}
		        case 2: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        var field = obj.QuestChanges;
		        var tok = ProtoReader.StartSubItem(reader);
		        var value = Read(field, reader);
		        ProtoReader.EndSubItem(tok, reader);
		        if(value != null)
		          obj.QuestChanges = value;
		        break;}
		        case 3: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        var field = obj.SocialChanges;
		        var tok = ProtoReader.StartSubItem(reader);
		        var value = Read(field, reader);
		        ProtoReader.EndSubItem(tok, reader);
		        if(value != null)
		          obj.SocialChanges = value;
		        break;}
		        case 4: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        // Field 4 is read as a varint int32. A repeated field simply overwrites, so the
		        // last value wins.
		        var value = reader.ReadInt32();
		        obj.CurrentEvolutionProgressFlockerId = value;
		        break;}
		        case 5: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        var value = reader.ReadString();
		        if(value != null) obj.CurrentEvolutionProgressQuestId = value;
		        break;}
		        case 6: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        var value = reader.ReadInt32();
		        obj.CurrentEvolutionBranch = value;
		        break;}
		        case 7: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        // Unlike the int fields, Error is read as a raw number and only accepted if it
		        // maps to a listed member.
		        var raw = reader.ReadInt32();
		        switch(raw)
		        {
		          case 0: obj.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError.None;
		              break;
		          case 1: obj.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError.NotMaxLevel;
		              break;
		          case 2: obj.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError.NoValidEvolution;
		              break;
		          case 3: obj.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError.NotEnoughEvolutionMaterial;
		              break;
		          // Any number other than 0 to 3 throws here.
		          default: reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError), raw);break;
		        }
		        break;}
		        case 8: {if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        var value = reader.ReadString();
		        if(value != null) obj.ErrorText = value;
		        break;}
		        default:if(obj == null)
		        {
		          var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject();
		          ProtoReader.NoteObject(tmp, reader);
		          obj = tmp;
		        } 
		        // Unknown fields are consumed by SkipField so that the next header lines up
		        // correctly.
		        reader.SkipField();break;
		      }
		      if(obj == null)
		      {
		        var tmp = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject();
		        ProtoReader.NoteObject(tmp, reader);
		        obj = tmp;
		      } 
		      // Never returns null, because of the fallback creation just above.
		      return obj;
		  }
		  /// <summary>
		  /// The field numbering differs from the two types above. Here ErrorText is field 1,
		  /// DailyLoginCalender is 2, and the change sets move to 3 to 5, so their numbers cannot
		  /// be copied from the other methods. This type has no Error enum field.
		  /// </summary>
		  static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject obj, ProtoBuf.ProtoWriter writer)
		  {
		      var actualType = obj.GetType();
		      if(actualType != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject))
		        TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject), actualType);
		      // ErrorText comes first here, as field 1, and is omitted only when null.
		      if(obj.ErrorText != null)
		      {    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
		        ProtoWriter.WriteString(obj.ErrorText, writer);
		      }
		      // The calendar is written as a length-delimited sub-message by the Write overload
		      // for its own type, with the same token pairing.
		      if(obj.DailyLoginCalender!= null)
		      {    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
		        var tok = ProtoWriter.StartSubItem(obj.DailyLoginCalender, writer);
		        Write(obj.DailyLoginCalender, writer);
		        ProtoWriter.EndSubItem(tok, writer);
		      }
		      // InventoryChanges uses field 3 here, where it is field 1 in the other two types.
		      if(obj.InventoryChanges!= null)
		      {    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		        var tok = ProtoWriter.StartSubItem(obj.InventoryChanges, writer);
		        Write(obj.InventoryChanges, writer);
		        ProtoWriter.EndSubItem(tok, writer);
		      }
		      if(obj.QuestChanges!= null)
		      {    ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
		        var tok = ProtoWriter.StartSubItem(obj.QuestChanges, writer);
		        Write(obj.QuestChanges, writer);
		        ProtoWriter.EndSubItem(tok, writer);
		      }
		      // SocialChanges is field 5 and is the last field written. With every property null,
		      // this method writes nothing and produces an empty message.
		      if(obj.SocialChanges!= null)
		      {    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
		        var tok = ProtoWriter.StartSubItem(obj.SocialChanges, writer);
		        Write(obj.SocialChanges, writer);
		        ProtoWriter.EndSubItem(tok, writer);
		      }
		  }
	}
}
