/*
 * Serializes and deserializes quest, social, event-item-collection and competitor-fetch objects
 * with protobuf-net's low-level ProtoWriter and ProtoReader API, as part of a TypeModel. Each
 * Write method first checks the exact runtime type. It then emits the non-null members in
 * ascending field-number order and nests child objects as length-delimited sub-messages through
 * the matching Write overload of this same class. Each Read method loops over field headers until
 * the message ends, creates its target lazily and registers it with NoteObject, and skips unknown
 * fields. Field numbers and enum codes on both sides define the wire format and must stay in step.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;

namespace PELVAVIO.Shared.Models
{
  public sealed partial class Serialization : TypeModel
  {
    /// <summary>
    /// Writes each quest as its own field-1 record holding one length-delimited sub-message, so a
    /// list of three quests yields three field-1 records that the reader gathers back into one
    /// list.
    /// </summary>
    private static void Write(QuestChangesSharedDataObject target, ProtoWriter writer)
    {
      // The check is an exact type match, not an is-a test: a derived instance throws instead of
      // being written with this layout.
      if ((object)((object)target).GetType() != typeof (QuestChangesSharedDataObject))
        TypeModel.ThrowUnexpectedSubtype(typeof (QuestChangesSharedDataObject), ((object)target).GetType());
      List<QuestSharedDataObject> questChanges = target.QuestChanges;
      // A null list writes nothing, and an empty list also writes no records, so the reader cannot
      // tell null from empty.
      if (questChanges == null)
      {
        return;
      }
      using (List<QuestSharedDataObject>.Enumerator enumerator = questChanges.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          QuestSharedDataObject current = enumerator.Current;
          // Field header, StartSubItem and EndSubItem must come in this order, because the token
          // marks the nested message whose length prefix is settled once its body has been
          // written.
          ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
          SubItemToken token = ProtoWriter.StartSubItem((object) current, writer);
          // Resolves to the QuestSharedDataObject overload of Write in this class, which writes
          // the quest's own fields inside the sub-message.
          Write(current, writer);
          ProtoWriter.EndSubItem(token, writer);
        }
      }
    }

    /// <summary>
    /// Returns the passed target filled from the stream, or a new object if target is null. Even a
    /// message with no fields yields a non-null instance.
    /// </summary>
    private static QuestChangesSharedDataObject Read(QuestChangesSharedDataObject target, ProtoReader reader)
    {
      int num;
      // ReadFieldHeader returns 0 at the end of the current message or sub-message, which ends the
      // loop.
      while ((num = reader.ReadFieldHeader()) > 0)
      {
        if (num == 1)
        {
          // The object is created only when the first field is reached. It is registered with
          // NoteObject at once so the reader's reference tracking knows it before any nested
          // reads.
          if (target == null)
          {
            QuestChangesSharedDataObject note = new QuestChangesSharedDataObject();
            ProtoReader.NoteObject((object) note, reader);
            target = note;
          }
          List<QuestSharedDataObject> list = target.QuestChanges;
          // Keeps the original reference so the code can tell afterwards whether a new list had to
          // be created.
          List<QuestSharedDataObject> otherValue = list;
          if (list == null)
            list = new List<QuestSharedDataObject>();
          int fieldNumber = reader.FieldNumber;
          // Consecutive field-1 records are read in one run. With three quests in a row, the body
          // runs once, TryReadFieldHeader(1) succeeds twice and then fails, leaving three items
          // and the next header for the outer loop.
          do
          {
            List<QuestSharedDataObject> obj = list;
            SubItemToken token = ProtoReader.StartSubItem(reader);
            // Passing null makes the nested reader build a fresh quest for every element instead
            // of merging into an existing one.
            QuestSharedDataObject instance = Read((QuestSharedDataObject) null, reader);
            ProtoReader.EndSubItem(token, reader);
            obj.Add(instance);
          }
          while (reader.TryReadFieldHeader(fieldNumber));
          // The setter runs only when the list was created here; an existing list was appended to
          // in place. A later field 1 that comes after other fields lands in the same list.
          List<QuestSharedDataObject> local = (object) otherValue == (object) list ? (List<QuestSharedDataObject>) null : list;
          if (local != null)
            target.QuestChanges = local;
        }
        else
        {
          // Unknown field numbers still bring the target into existence. SkipField then consumes
          // their payload whatever its wire type, so the stream stays aligned on the next header.
          if (target == null)
          {
            QuestChangesSharedDataObject note = new QuestChangesSharedDataObject();
            ProtoReader.NoteObject((object) note, reader);
            target = note;
          }
          reader.SkipField();
        }
      }
      // Reached only when the message had no fields at all, for example when the writer's quest
      // list was null or empty.
      if (target == null)
      {
        QuestChangesSharedDataObject note = new QuestChangesSharedDataObject();
        ProtoReader.NoteObject((object) note, reader);
        target = note;
      }
      return target;
    }

    /// <summary>
    /// Writes five independent members as fields 1 to 5: two lists of mailbox messages as nested
    /// sub-messages, then three string lists. Each element gets its own record.
    /// </summary>
    private static void Write(SocialChangesSharedDataObject target, ProtoWriter writer)
    {
      if ((object)((object)target).GetType() != typeof (SocialChangesSharedDataObject))
        TypeModel.ThrowUnexpectedSubtype(typeof (SocialChangesSharedDataObject), ((object)target).GetType());
      List<MailboxMessageSharedDataObject> messageChanges = target.MessageChanges;
      if (messageChanges != null)
      {
        using (List<MailboxMessageSharedDataObject>.Enumerator enumerator = messageChanges.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            MailboxMessageSharedDataObject current = enumerator.Current;
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem((object) current, writer);
            Write(current, writer);
            ProtoWriter.EndSubItem(token, writer);
          }
        }
      }
      List<MailboxMessageSharedDataObject> newMessages = target.NewMessages;
      if (newMessages != null)
      {
        using (List<MailboxMessageSharedDataObject>.Enumerator enumerator = newMessages.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            MailboxMessageSharedDataObject current = enumerator.Current;
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem((object) current, writer);
            Write(current, writer);
            ProtoWriter.EndSubItem(token, writer);
          }
        }
      }
      // Strings need no sub-item token, because WriteString emits the length prefix and the UTF-8
      // bytes itself.
      List<string> removedMessages = target.RemovedMessages;
      if (removedMessages != null)
      {
        using (List<string>.Enumerator enumerator = removedMessages.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            string current = enumerator.Current;
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(current, writer);
          }
        }
      }
      List<string> addedFriendIds = target.AddedFriendIds;
      if (addedFriendIds != null)
      {
        using (List<string>.Enumerator enumerator = addedFriendIds.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            string current = enumerator.Current;
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(current, writer);
          }
        }
      }
      List<string> removedFriendIds = target.RemovedFriendIds;
      // Only the last member returns early. The earlier members use if-blocks so that a null list
      // does not skip the members after it.
      if (removedFriendIds == null)
        return;
      using (List<string>.Enumerator enumerator = removedFriendIds.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          string current = enumerator.Current;
          ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
          ProtoWriter.WriteString(current, writer);
        }
      }
    }

    /// <summary>
    /// Dispatches on field number. Each of the five cases follows the quest reader's pattern:
    /// create and note the target, reuse or create the list, read the consecutive records of that
    /// field, and assign the list only if it is new.
    /// </summary>
    private static SocialChangesSharedDataObject Read(SocialChangesSharedDataObject target, ProtoReader reader)
    {
      int num;
      while ((num = reader.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          case 1:
            if (target == null)
            {
              SocialChangesSharedDataObject note1 = new SocialChangesSharedDataObject();
              ProtoReader.NoteObject((object) note1, reader);
              target = note1;
            }
            List<MailboxMessageSharedDataObject> list1 = target.MessageChanges;
            List<MailboxMessageSharedDataObject> otherValue1 = list1;
            if (list1 == null)
              list1 = new List<MailboxMessageSharedDataObject>();
            int fieldNumber1 = reader.FieldNumber;
            do
            {
              List<MailboxMessageSharedDataObject> obj = list1;
              SubItemToken token1 = ProtoReader.StartSubItem(reader);
              MailboxMessageSharedDataObject instance1 = Read((MailboxMessageSharedDataObject) null, reader);
              ProtoReader.EndSubItem(token1, reader);
              obj.Add(instance1);
            }
            while (reader.TryReadFieldHeader(fieldNumber1));
            // If MessageChanges already existed, the messages were appended to it in place and no
            // assignment is needed.
            List<MailboxMessageSharedDataObject> local1 = (object) otherValue1 == (object) list1 ? (List<MailboxMessageSharedDataObject>) null : list1;
            if (local1 != null)
            {
              target.MessageChanges = local1;
              // Both branches continue to the next field header of the while loop; only the
              // assignment differs.
              continue;
            }
            continue;
          case 2:
            if (target == null)
            {
              SocialChangesSharedDataObject note1 = new SocialChangesSharedDataObject();
              ProtoReader.NoteObject((object) note1, reader);
              target = note1;
            }
            List<MailboxMessageSharedDataObject> list2 = target.NewMessages;
            List<MailboxMessageSharedDataObject> otherValue2 = list2;
            if (list2 == null)
              list2 = new List<MailboxMessageSharedDataObject>();
            int fieldNumber2 = reader.FieldNumber;
            do
            {
              List<MailboxMessageSharedDataObject> obj = list2;
              SubItemToken token2 = ProtoReader.StartSubItem(reader);
              MailboxMessageSharedDataObject instance2 = Read((MailboxMessageSharedDataObject) null, reader);
              ProtoReader.EndSubItem(token2, reader);
              obj.Add(instance2);
            }
            while (reader.TryReadFieldHeader(fieldNumber2));
            List<MailboxMessageSharedDataObject> local2 = (object) otherValue2 == (object) list2 ? (List<MailboxMessageSharedDataObject>) null : list2;
            if (local2 != null)
            {
              target.NewMessages = local2;
              continue;
            }
            continue;
          case 3:
            if (target == null)
            {
              SocialChangesSharedDataObject note1 = new SocialChangesSharedDataObject();
              ProtoReader.NoteObject((object) note1, reader);
              target = note1;
            }
            List<string> list3 = target.RemovedMessages;
            List<string> otherValue3 = list3;
            if (list3 == null)
              list3 = new List<string>();
            int fieldNumber3 = reader.FieldNumber;
            // Each field-3 record adds one entry, so two consecutive ids a and b give a list of
            // two in the order sent.
            do
              list3.Add(reader.ReadString());
            while (reader.TryReadFieldHeader(fieldNumber3));
            List<string> local3 = (object) otherValue3 == (object) list3 ? (List<string>) null : list3;
            if (local3 != null)
            {
              target.RemovedMessages = local3;
              continue;
            }
            continue;
          case 4:
            if (target == null)
            {
              SocialChangesSharedDataObject note1 = new SocialChangesSharedDataObject();
              ProtoReader.NoteObject((object) note1, reader);
              target = note1;
            }
            List<string> list4 = target.AddedFriendIds;
            List<string> otherValue4 = list4;
            if (list4 == null)
              list4 = new List<string>();
            int fieldNumber4 = reader.FieldNumber;
            do
              list4.Add(reader.ReadString());
            while (reader.TryReadFieldHeader(fieldNumber4));
            List<string> local4 = (object) otherValue4 == (object) list4 ? (List<string>) null : list4;
            if (local4 != null)
            {
              target.AddedFriendIds = local4;
              continue;
            }
            continue;
          case 5:
            if (target == null)
            {
              SocialChangesSharedDataObject note1 = new SocialChangesSharedDataObject();
              ProtoReader.NoteObject((object) note1, reader);
              target = note1;
            }
            List<string> list5 = target.RemovedFriendIds;
            List<string> otherValue5 = list5;
            if (list5 == null)
              list5 = new List<string>();
            int fieldNumber5 = reader.FieldNumber;
            do
              list5.Add(reader.ReadString());
            while (reader.TryReadFieldHeader(fieldNumber5));
            List<string> local5 = (object) otherValue5 == (object) list5 ? (List<string>) null : list5;
            if (local5 != null)
            {
              target.RemovedFriendIds = local5;
              continue;
            }
            continue;
          default:
            if (target == null)
            {
              SocialChangesSharedDataObject note1 = new SocialChangesSharedDataObject();
              ProtoReader.NoteObject((object) note1, reader);
              target = note1;
            }
            // Skipping an unknown field leaves every list already read untouched.
            reader.SkipField();
            continue;
        }
      }
      if (target == null)
      {
        SocialChangesSharedDataObject note = new SocialChangesSharedDataObject();
        ProtoReader.NoteObject((object) note, reader);
        target = note;
      }
      return target;
    }

    /// <summary>
    /// Writes the result of collecting an event item: an error code as field 1, its text as field
    /// 2, and optional nested inventory, quest and social change sets as fields 3, 4 and 5.
    /// </summary>
    private static void Write(CollectEventItemSharedDataObject target, ProtoWriter writer)
    {
      if ((object)((object)target).GetType() != typeof (CollectEventItemSharedDataObject))
        TypeModel.ThrowUnexpectedSubtype(typeof (CollectEventItemSharedDataObject), ((object)target).GetType());
      CollectEventItemRequestError error = target.Error;
      // None is left out of the stream, so a successful result carries no field 1 and the reader
      // then never assigns Error.
      if (error != CollectEventItemRequestError.None)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Maps each enum member to an explicit wire number rather than casting it. An undefined
        // enum value throws through ThrowEnumException instead of writing an arbitrary number.
        switch (error)
        {
          case CollectEventItemRequestError.None:
            ProtoWriter.WriteInt32(0, writer);
            break;
          case CollectEventItemRequestError.NoEventJoined:
            ProtoWriter.WriteInt32(1, writer);
            break;
          case CollectEventItemRequestError.NoEventRunning:
            ProtoWriter.WriteInt32(2, writer);
            break;
          case CollectEventItemRequestError.NoItemsToCollect:
            ProtoWriter.WriteInt32(3, writer);
            break;
          default:
            ProtoWriter.ThrowEnumException(writer, (object) error);
            break;
        }
      }
      string errorText = target.ErrorText;
      if (errorText != null)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        ProtoWriter.WriteString(errorText, writer);
      }
      InventoryChangesSharedDataObject inventoryChanges = target.InventoryChanges;
      if (inventoryChanges != null)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem((object) inventoryChanges, writer);
        // Nested change sets go through the overloads for their types in this class, so the
        // QuestChanges written as field 4 are encoded exactly as the QuestChanges Write above
        // produces them.
        PELVAVIO.Shared.Models.Serialization.Write(inventoryChanges, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      QuestChangesSharedDataObject questChanges = target.QuestChanges;
      if (questChanges != null)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem((object) questChanges, writer);
        PELVAVIO.Shared.Models.Serialization.Write(questChanges, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      SocialChangesSharedDataObject socialChanges = target.SocialChanges;
      if (socialChanges == null)
        return;
      ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
      SubItemToken token1 = ProtoWriter.StartSubItem((object) socialChanges, writer);
      PELVAVIO.Shared.Models.Serialization.Write(socialChanges, writer);
      ProtoWriter.EndSubItem(token1, writer);
    }

    /// <summary>
    /// Accepts fields 1 to 5 in any order and merges nested change sets into the objects the target
    /// already holds.
    /// </summary>
    private static CollectEventItemSharedDataObject Read(CollectEventItemSharedDataObject target, ProtoReader reader)
    {
      // Holds the decoded error only while field 1 is being mapped. It reaches the target only
      // when field 1 is present.
      CollectEventItemRequestError eventItemRequestError = CollectEventItemRequestError.None;
      int num;
      while ((num = reader.ReadFieldHeader()) > 0)
      {
        int field;
        switch (num)
        {
          case 1:
            if (target == null)
            {
              CollectEventItemSharedDataObject note = new CollectEventItemSharedDataObject();
              ProtoReader.NoteObject((object) note, reader);
              target = note;
            }
            // The code is read as a varint Int32, matching WriteInt32 on the write side.
            field = reader.ReadInt32();
            // The numbers must match the writer: 0 None, 1 NoEventJoined, 2 NoEventRunning, 3
            // NoItemsToCollect. Any other value throws.
            switch (field)
            {
              case 0:
                eventItemRequestError = CollectEventItemRequestError.None;
                break;
              case 1:
                eventItemRequestError = CollectEventItemRequestError.NoEventJoined;
                break;
              case 2:
                eventItemRequestError = CollectEventItemRequestError.NoEventRunning;
                break;
              case 3:
                eventItemRequestError = CollectEventItemRequestError.NoItemsToCollect;
                break;
              default:
                reader.ThrowEnumException(typeof (CollectEventItemRequestError), field);
                break;
            }
            target.Error = eventItemRequestError;
            continue;
          case 2:
            if (target == null)
            {
              CollectEventItemSharedDataObject note = new CollectEventItemSharedDataObject();
              ProtoReader.NoteObject((object) note, reader);
              target = note;
            }
            string str = reader.ReadString();
            // An absent field 2 leaves ErrorText as the target already holds it, because
            // assignment happens only here.
            if (str != null)
            {
              target.ErrorText = str;
              continue;
            }
            continue;
          case 3:
            if (target == null)
            {
              CollectEventItemSharedDataObject note = new CollectEventItemSharedDataObject();
              ProtoReader.NoteObject((object) note, reader);
              target = note;
            }
            SubItemToken token1 = ProtoReader.StartSubItem(reader);
            // Passes the existing InventoryChanges, so a second field 3 merges into the object
            // read from the first instead of replacing it. A null value leaves creation to the
            // nested Read.
            InventoryChangesSharedDataObject local1 = PELVAVIO.Shared.Models.Serialization.Read(target.InventoryChanges, reader);
            ProtoReader.EndSubItem(token1, reader);
            InventoryChangesSharedDataObject changesSharedDataObject1 = local1;
            if (changesSharedDataObject1 != null)
            {
              target.InventoryChanges = changesSharedDataObject1;
              continue;
            }
            continue;
          case 4:
            if (target == null)
            {
              CollectEventItemSharedDataObject note = new CollectEventItemSharedDataObject();
              ProtoReader.NoteObject((object) note, reader);
              target = note;
            }
            SubItemToken token2 = ProtoReader.StartSubItem(reader);
            // The QuestChanges reader above returns a non-null object in every case, so the check
            // that follows never skips this assignment.
            QuestChangesSharedDataObject local2 = PELVAVIO.Shared.Models.Serialization.Read(target.QuestChanges, reader);
            ProtoReader.EndSubItem(token2, reader);
            QuestChangesSharedDataObject changesSharedDataObject2 = local2;
            if (changesSharedDataObject2 != null)
            {
              target.QuestChanges = changesSharedDataObject2;
              continue;
            }
            continue;
          case 5:
            if (target == null)
            {
              CollectEventItemSharedDataObject note = new CollectEventItemSharedDataObject();
              ProtoReader.NoteObject((object) note, reader);
              target = note;
            }
            SubItemToken token3 = ProtoReader.StartSubItem(reader);
            // The same merge rule applies to social changes: an existing SocialChanges gets new
            // records appended to its lists.
            SocialChangesSharedDataObject local3 = PELVAVIO.Shared.Models.Serialization.Read(target.SocialChanges, reader);
            ProtoReader.EndSubItem(token3, reader);
            SocialChangesSharedDataObject changesSharedDataObject3 = local3;
            if (changesSharedDataObject3 != null)
            {
              target.SocialChanges = changesSharedDataObject3;
              continue;
            }
            continue;
          default:
            if (target == null)
            {
              CollectEventItemSharedDataObject note = new CollectEventItemSharedDataObject();
              ProtoReader.NoteObject((object) note, reader);
              target = note;
            }
            reader.SkipField();
            continue;
        }
      }
      // A message with no fields still yields an instance whose members keep their constructor
      // values.
      if (target == null)
      {
        CollectEventItemSharedDataObject note = new CollectEventItemSharedDataObject();
        ProtoReader.NoteObject((object) note, reader);
        target = note;
      }
      return target;
    }

    /// <summary>
    /// Writes a competitor fetch result in field order 1 to 7: error code and text, the two group
    /// ids as strings, each group's leaderboard scores as nested messages, and optional inventory
    /// changes.
    /// </summary>
    private static void Write(FetchEventCompetitorsSharedDataObject target, ProtoWriter writer)
    {
      if ((object)((object)target).GetType() != typeof (FetchEventCompetitorsSharedDataObject))
        TypeModel.ThrowUnexpectedSubtype(typeof (FetchEventCompetitorsSharedDataObject), ((object)target).GetType());
      FetchCompetitorRequestError error = target.Error;
      // As in the collect result, None is not written, so a successful result has no field 1.
      if (error != FetchCompetitorRequestError.None)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // The codes are 0 None, 1 UnableToFetchCompetitors, 2 InvalidGroupId, 3 UnableToFetchScores, 4 InvalidLeaderboardId,
        // 5 Pending, 6 QueuedForPreviousEvent. They are part of the wire format,
        // so reordering the enum must not change these numbers.
        switch (error)
        {
          case FetchCompetitorRequestError.None:
            ProtoWriter.WriteInt32(0, writer);
            break;
          case FetchCompetitorRequestError.UnableToFetchCompetitors:
            ProtoWriter.WriteInt32(1, writer);
            break;
          case FetchCompetitorRequestError.InvalidGroupId:
            ProtoWriter.WriteInt32(2, writer);
            break;
          case FetchCompetitorRequestError.UnableToFetchScores:
            ProtoWriter.WriteInt32(3, writer);
            break;
          case FetchCompetitorRequestError.InvalidLeaderboardId:
            ProtoWriter.WriteInt32(4, writer);
            break;
          case FetchCompetitorRequestError.Pending:
            ProtoWriter.WriteInt32(5, writer);
            break;
          case FetchCompetitorRequestError.QueuedForPreviousEvent:
            ProtoWriter.WriteInt32(6, writer);
            break;
          default:
            ProtoWriter.ThrowEnumException(writer, (object) error);
            break;
        }
      }
      string errorText = target.ErrorText;
      if (errorText != null)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        ProtoWriter.WriteString(errorText, writer);
      }
      // A null group id writes no field, so a reader cannot tell it apart from an id that was
      // never set.
      string ownGroupId = target.OwnGroupId;
      if (ownGroupId != null)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
        ProtoWriter.WriteString(ownGroupId, writer);
      }
      string otherGroupId = target.OtherGroupId;
      if (otherGroupId != null)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
        ProtoWriter.WriteString(otherGroupId, writer);
      }
      LeaderboardScores ownGroupMembers = target.OwnGroupMembers;
      if (ownGroupMembers != null)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem((object) ownGroupMembers, writer);
        // LeaderboardScores goes through its own Write overload in this class. The own and other
        // group use the same layout and differ only in field numbers 5 and 6.
        PELVAVIO.Shared.Models.Serialization.Write(ownGroupMembers, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      LeaderboardScores otherGroupMembers = target.OtherGroupMembers;
      if (otherGroupMembers != null)
      {
        ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem((object) otherGroupMembers, writer);
        PELVAVIO.Shared.Models.Serialization.Write(otherGroupMembers, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
      InventoryChangesSharedDataObject inventoryChanges = target.InventoryChanges;
      // Returning here ends this message's fields; the caller's EndSubItem, if there is one,
      // closes the enclosing sub-message.
      if (inventoryChanges == null)
        return;
      ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
      SubItemToken token1 = ProtoWriter.StartSubItem((object) inventoryChanges, writer);
      PELVAVIO.Shared.Models.Serialization.Write(inventoryChanges, writer);
      ProtoWriter.EndSubItem(token1, writer);
    }
  }
}
