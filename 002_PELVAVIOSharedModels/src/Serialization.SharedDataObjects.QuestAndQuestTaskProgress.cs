/*
 * Converts quest records and quest task-progress records to and from the protobuf wire format by
 * hand, as members of a TypeModel subclass. Each Write method checks that the object is exactly
 * the expected type. It then emits the fields in ascending number order and hands nested task and
 * loot entries to the Write overloads for those types. The quest Read runs a loop over field
 * headers and creates its object lazily on the first field. It merges values into an existing
 * object when one is passed in. Enum members are mapped by explicit switches to fixed wire
 * integers, so writer and reader have to share the same numbering tables.
 */
namespace PELVAVIO.Shared.Models
{
  public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
  {
      /// <summary>
      /// Writes one quest record field by field in ascending field order (1 to 6). A field holding
      /// its default value (null string, zero int, Unknown status, null list) is left out, so
      /// a reader sees it as absent and keeps its own default.
      /// </summary>
      private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject obj, global::ProtoBuf.ProtoWriter dest)
      {
          // Only the exact quest type passes this check. An instance of any derived type throws
          // through ThrowUnexpectedSubtype instead of being written as if it were the base type.
          if ((object)obj.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject), obj.GetType());
          
          string nameId = obj.NameId;
          if (nameId != null)
          {
            // Field 1 is length-delimited. Only null is skipped, so an empty name is still written
            // as a zero-length string and read back as empty, not as null.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(nameId, dest);
          }
          
          int uniqueId = obj.UniqueId;
          // Zero is left out because it is the default. Any other value, negative ones included,
          // is written as an Int32 varint. Under standard protobuf encoding a negative Int32 takes
          // ten bytes.
          if (uniqueId != default(int))
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(uniqueId, dest);
          }
          
          int level = obj.Level;
          if (level != default(int))
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(level, dest);
          }
          
          PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType status = obj.Status;
          // Unknown is the default and is never written, so its case inside the switch below
          // is never taken.
          if (status != PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Unknown)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            // Each status maps to a fixed wire number, independent of how the enum itself is
            // numbered. For example, Accepted is written as 2 and Claimed as 11. The reader's
            // switch must use the same numbers.
            switch(status)
            {
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Unknown: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.PendingOnHub: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Accepted: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Resolved: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.ResolvedAndUserConfirmed: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.New: global::ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Failed: global::ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.FailedAndUserConfirmed: global::ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.OnlyTalk: global::ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.NewAndAccepted: global::ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Removed: global::ProtoBuf.ProtoWriter.WriteInt32(10, dest); break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Claimed: global::ProtoBuf.ProtoWriter.WriteInt32(11, dest); break;
                // A status value outside the listed members, such as one cast from an unlisted
                // integer, throws here instead of being written as a raw number.
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, status); break;
            }
          }
          
          System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.TaskSharedDataObject> tasks = obj.Tasks;
          // A null list writes nothing. An empty list also writes nothing, because the loop runs
          // zero times. A reader therefore cannot tell the two apart.
          if (tasks != null)
          {
            // Every task is written as its own field-5 record, one after another, instead of one
            // combined block. On the reading side, each such record adds one element.
            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.TaskSharedDataObject>.Enumerator en = tasks.GetEnumerator();
            while (en.MoveNext())
            {
               PELVAVIO.Shared.vLatest.SharedDataObjects.TaskSharedDataObject tmp = en.Current;
               global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
               // StartSubItem and EndSubItem bracket the nested message so that its length prefix
               // covers exactly the bytes written by the inner Write. The token from this call
               // must be handed back to the matching EndSubItem.
               global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
               // Calls the overload of Write for the task type, which writes the nested record's
               // own fields.
               Write(tmp, dest);
               global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
          }
          
          System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> loot = obj.Loot;
          if (loot != null)
          {
            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult>.Enumerator en = loot.GetEnumerator();
            while (en.MoveNext())
            {
               PELVAVIO.Shared.vLatest.Generic.LootDropResult tmp = en.Current;
               // Loot entries follow the same pattern as tasks, with one length-delimited field-6
               // record per element.
               global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
               global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
               Write(tmp, dest);
               global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
          }
      }
      /// <summary>
      /// Reads one quest record and returns it. If obj is passed in, fields are merged into it:
      /// scalars are overwritten and list items are appended. If obj is null, a new instance is
      /// created on first use.
      /// </summary>
      private static PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject obj, global::ProtoBuf.ProtoReader source)
      {
          // Holds the decoded status. It starts at the enum default, which matches the writer
          // leaving Unknown out.
          PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType tmp0 = default(PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType);
          int num;
          // ReadFieldHeader returns zero or less at the end of the current message, which ends the
          // loop. Fields are accepted in any order. When a scalar field appears twice, the later
          // value wins.
          while((num = source.ReadFieldHeader()) > 0)
              switch(num)
              {
                  case 1:
                  {
                      
                      // The object is created on the first field that arrives, and NoteObject
                      // registers the new instance with the reader. Each case repeats this check
                      // because any field may come first.
                      if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject(), source);
                      
                      string tmp1 = source.ReadString();
                      // A null from ReadString leaves the existing NameId unchanged rather than
                      // clearing it.
                      if (tmp1 != null) obj.NameId = tmp1;
                      break;
                  }
                  case 2:
                  {
                      
                      if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject(), source);
                      
                      int tmp2 = source.ReadInt32();
                      // The value is assigned directly, so a zero on the wire does overwrite a
                      // non-zero UniqueId already present on a passed-in object.
                      obj.UniqueId = tmp2;
                      break;
                  }
                  case 3:
                  {
                      
                      if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject(), source);
                      
                      int tmp3 = source.ReadInt32();
                      // As with UniqueId, the last field 3 read decides Level.
                      obj.Level = tmp3;
                      break;
                  }
                  case 4:
                  {
                      
                      if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject(), source);
                      
                      // The raw number is mapped back through a switch that mirrors the writer's
                      // table. For example, 3 becomes Resolved and 9 becomes NewAndAccepted.
                      int value = source.ReadInt32();
                      switch (value)
                      {
                          case 0: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Unknown; break;
                          case 1: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.PendingOnHub; break;
                          case 2: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Accepted; break;
                          case 3: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Resolved; break;
                          case 4: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.ResolvedAndUserConfirmed; break;
                          case 5: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.New; break;
                          case 6: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Failed; break;
                          case 7: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.FailedAndUserConfirmed; break;
                          case 8: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.OnlyTalk; break;
                          case 9: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.NewAndAccepted; break;
                          case 10: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Removed; break;
                          case 11: tmp0 = PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Claimed; break;
                          // Any number outside 0 to 11 throws. For example, a stream carrying 12
                          // for field 4 fails to read instead of storing an unlisted status.
                          default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType), value); break;
                      }
                      obj.Status = tmp0;
                      break;
                  }
                  case 5:
                  {
                      
                      if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject(), source);
                      
                      // tmp6 keeps the list reference the object already had, so the code can
                      // later tell whether a new list was created.
                      System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.TaskSharedDataObject> tmp4 = obj.Tasks, tmp6 = tmp4;
                      if (tmp4 == null) tmp4 = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.TaskSharedDataObject>();
                      // The current field number is remembered so that the inner loop keeps
                      // reading consecutive records with the same number.
                      int field = source.FieldNumber;
                      do
                      {
                          System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.TaskSharedDataObject> tmp5 = tmp4;
                          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                          // Each element is read into a fresh object, since null is passed as the
                          // target, and then appended.
                          PELVAVIO.Shared.vLatest.SharedDataObjects.TaskSharedDataObject tmp7 = Read((PELVAVIO.Shared.vLatest.SharedDataObjects.TaskSharedDataObject)null, source);
                          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                          tmp5.Add(tmp7);
                      } while(source.TryReadFieldHeader(field));
                      // If the existing list was reused, items were appended in place and no
                      // assignment is needed. Only a newly created list is assigned. For example,
                      // with a null Tasks and two field-5 records, a new two-item list is set.
                      // With an existing three-item list, that same list ends up with five items.
                      tmp6 = ((object)tmp6 == (object)tmp4) ? null : tmp4;
                      
                      if (tmp6 != null) obj.Tasks = tmp6;
                      break;
                  }
                  case 6:
                  {
                      
                      if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject(), source);
                      
                      // Loot uses the same reuse-or-create logic as Tasks, with tmp10 holding the
                      // original reference.
                      System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> tmp8 = obj.Loot, tmp10 = tmp8;
                      if (tmp8 == null) tmp8 = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult>();
                      int field = source.FieldNumber;
                      do
                      {
                          System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> tmp9 = tmp8;
                          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                          PELVAVIO.Shared.vLatest.Generic.LootDropResult tmp11 = Read((PELVAVIO.Shared.vLatest.Generic.LootDropResult)null, source);
                          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                          tmp9.Add(tmp11);
                      } while(source.TryReadFieldHeader(field));
                      // A new loot list replaces a null Loot. An existing list keeps its reference
                      // and simply gains the appended entries.
                      tmp10 = ((object)tmp10 == (object)tmp8) ? null : tmp8;
                      
                      if (tmp10 != null) obj.Loot = tmp10;
                      break;
                  }
                  default:
                  {
                      // An unknown field number is skipped rather than rejected. For example, a
                      // field 7 in the stream is consumed and ignored, and the rest of the record
                      // still loads.
                      if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject(), source);
                      source.SkipField();
                      break;
                  }
              }
          // A message with no fields still produces a new, empty quest, so this method returns a
          // non-null object whenever obj started out null.
          if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject(), source);
          return obj;
      }
      /// <summary>
      /// Writes one task-progress record with fields 1 to 7. As in the quest writer, a field at its
      /// default value (null, zero, None, Any, false) is not written.
      /// </summary>
      private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject obj, global::ProtoBuf.ProtoWriter dest)
      {
          // The same exact-type check as for quests. A derived task-progress instance throws
          // instead of being written.
          if ((object)obj.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject), obj.GetType());
          
          string nameID = obj.NameID;
          // As with quest names, only null is skipped, and an empty NameID is still written.
          if (nameID != null)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(nameID, dest);
          }
          
          int currentAmount = obj.CurrentAmount;
          // Each amount is left out when it is zero. For example, progress 0 of target 10 writes
          // only field 4, carrying 10. The current and last-displayed amounts are then read as
          // zero by default.
          if (currentAmount != default(int))
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(currentAmount, dest);
          }
          
          int lastDisplayedAmount = obj.LastDisplayedAmount;
          if (lastDisplayedAmount != default(int))
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(lastDisplayedAmount, dest);
          }
          
          int targetAmount = obj.TargetAmount;
          if (targetAmount != default(int))
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(targetAmount, dest);
          }
          
          PELVAVIO.Shared.vLatest.BalancingData.TargetType taskType = obj.TaskType;
          // None is the default task type and is never written, so its case inside the switch
          // is never taken.
          if (taskType != PELVAVIO.Shared.vLatest.BalancingData.TargetType.None)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            // Task types map to fixed wire numbers 1 to 49. For example, Defeat writes 1,
            // OpenChest writes 17 and ObtainedFlocker writes 49.
            switch(taskType)
            {
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.None: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.Defeat: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.Collect: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.Mission: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.EnterUiState: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectType: global::ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.LevelUp: global::ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.LevelReached: global::ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerLevelUp: global::ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerLevelReached: global::ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerAddXP: global::ProtoBuf.ProtoWriter.WriteInt32(10, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerSell: global::ProtoBuf.ProtoWriter.WriteInt32(11, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerFuse: global::ProtoBuf.ProtoWriter.WriteInt32(12, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerEvolve: global::ProtoBuf.ProtoWriter.WriteInt32(13, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.ChangeName: global::ProtoBuf.ProtoWriter.WriteInt32(14, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.EditProfilePicture: global::ProtoBuf.ProtoWriter.WriteInt32(15, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.UseScout: global::ProtoBuf.ProtoWriter.WriteInt32(16, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.OpenChest: global::ProtoBuf.ProtoWriter.WriteInt32(17, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FinishQuest: global::ProtoBuf.ProtoWriter.WriteInt32(18, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.BuyOffer: global::ProtoBuf.ProtoWriter.WriteInt32(19, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.VisitScreen: global::ProtoBuf.ProtoWriter.WriteInt32(20, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.CompleteBattle: global::ProtoBuf.ProtoWriter.WriteInt32(21, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectQuestItem: global::ProtoBuf.ProtoWriter.WriteInt32(22, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.SkippedTask: global::ProtoBuf.ProtoWriter.WriteInt32(23, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpc: global::ProtoBuf.ProtoWriter.WriteInt32(24, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpcMerchant: global::ProtoBuf.ProtoWriter.WriteInt32(25, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.TalkToNpcFriend: global::ProtoBuf.ProtoWriter.WriteInt32(26, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeLevelUp: global::ProtoBuf.ProtoWriter.WriteInt32(27, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeLevelReached: global::ProtoBuf.ProtoWriter.WriteInt32(28, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeAddXP: global::ProtoBuf.ProtoWriter.WriteInt32(29, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FlockerPrestigeFuse: global::ProtoBuf.ProtoWriter.WriteInt32(30, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.LoginOnExternalSocialService: global::ProtoBuf.ProtoWriter.WriteInt32(31, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.OwnItem: global::ProtoBuf.ProtoWriter.WriteInt32(32, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.StartAdventure: global::ProtoBuf.ProtoWriter.WriteInt32(33, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.FinishAdventure: global::ProtoBuf.ProtoWriter.WriteInt32(34, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.SendGift: global::ProtoBuf.ProtoWriter.WriteInt32(35, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.HitEnemy: global::ProtoBuf.ProtoWriter.WriteInt32(36, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.CritEnemy: global::ProtoBuf.ProtoWriter.WriteInt32(37, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.UseFlockerSkill: global::ProtoBuf.ProtoWriter.WriteInt32(38, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.UnlockRegion: global::ProtoBuf.ProtoWriter.WriteInt32(39, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.DefeatWithTag: global::ProtoBuf.ProtoWriter.WriteInt32(40, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectPig: global::ProtoBuf.ProtoWriter.WriteInt32(41, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectFlocker: global::ProtoBuf.ProtoWriter.WriteInt32(42, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.HatchGachaFlocker: global::ProtoBuf.ProtoWriter.WriteInt32(43, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.ActivateClanPerk: global::ProtoBuf.ProtoWriter.WriteInt32(44, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.JoinClan: global::ProtoBuf.ProtoWriter.WriteInt32(45, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.CreateClan: global::ProtoBuf.ProtoWriter.WriteInt32(46, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.EnterDungeon: global::ProtoBuf.ProtoWriter.WriteInt32(47, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.DestroyArenaProp: global::ProtoBuf.ProtoWriter.WriteInt32(48, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TargetType.ObtainedFlocker: global::ProtoBuf.ProtoWriter.WriteInt32(49, dest); break;
                // A task type value outside the listed members throws here instead of being
                // written as a raw integer.
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, taskType); break;
            }
          }
          
          PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty difficulty = obj.Difficulty;
          // Any is treated as the default and left out, so a reader has to take a missing field 6
          // to mean Any.
          if (difficulty != PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty.Any)
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            // Normal, Hard and Insane are written as 1, 2 and 3 respectively.
            switch(difficulty)
            {
                case PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty.Any: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty.Normal: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty.Hard: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty.Insane: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                // A difficulty outside Any to Insane throws.
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, difficulty); break;
            }
          }
          
          bool updateWasShown = obj.UpdateWasShown;
          // A false flag is left out, and only true is written, as a varint in field 7. A reader
          // therefore sees a missing field 7 as false.
          if (updateWasShown != default(bool))
          {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(updateWasShown, dest);
          }
      }
  }
}
