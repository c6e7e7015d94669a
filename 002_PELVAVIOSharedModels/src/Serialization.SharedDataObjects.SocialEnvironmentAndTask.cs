/*
 * Converts social-environment and task data objects to and from the protocol buffers wire format
 * through protobuf-net's ProtoWriter and ProtoReader, with one Write and one Read per type. Each
 * Write emits fields in ascending field-number order and leaves out null references, zero integers
 * and zero-valued enums. Child objects are nested as length-prefixed sub-items by calling the
 * matching Write or Read overload in this partial class. Each Read loops over field headers,
 * creates its target on first need, merges values into it and skips unknown numbers. A field that
 * is absent leaves the target untouched, so reading into a reused object keeps old values, and
 * lists are appended to rather than replaced.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.League;

namespace PELVAVIO.Shared.Models
{
  public sealed partial class Serialization : TypeModel
  {
    /// <summary>
    /// Writes one SocialEnvironmentSharedDataObject into the current message. The object must not
    /// be null, because GetType is called on it before anything else.
    /// </summary>
    private static void Write(SocialEnvironmentSharedDataObject a, ProtoWriter b)
    {
      // An instance of any subclass is rejected through ThrowUnexpectedSubtype, so this overload
      // writes only objects whose runtime type is exactly SocialEnvironmentSharedDataObject.
      if ((object) a.GetType() != (object) typeof (SocialEnvironmentSharedDataObject))
        TypeModel.ThrowUnexpectedSubtype(typeof (SocialEnvironmentSharedDataObject), a.GetType());
      // A string field is written only when it is non-null. An empty string is not null, so it is
      // still written and reads back as an empty string rather than as an absent field.
      string nameId = a.NameId;
      if (nameId != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, b);
        ProtoWriter.WriteString(nameId, b);
      }
      string socialId = a.SocialId;
      if (socialId != null)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, b);
        ProtoWriter.WriteString(socialId, b);
      }
      // Repeated fields are written unpacked, so every element gets its own field-3 header and
      // three ids become three consecutive field-3 entries. An empty list writes nothing, so the
      // reader keeps whatever list its target already had.
      List<string> invitedFriendIds = a.InvitedFriendIds;
      if (invitedFriendIds != null)
      {
        List<string> stringList = invitedFriendIds;
        using (List<string>.Enumerator enumerator = stringList.GetEnumerator())
        {
          // The list is enumerated while it is written, so it must not be modified during the
          // call; a List enumerator throws if that happens.
          while (enumerator.MoveNext())
          {
            string current = enumerator.Current;
            ProtoWriter.WriteFieldHeader(3, WireType.String, b);
            ProtoWriter.WriteString(current, b);
          }
        }
      }
      // Accepted ids use the same unpacked layout as invited ids, under field 4.
      List<string> acceptedFriendIds = a.AcceptedFriendIds;
      if (acceptedFriendIds != null)
      {
        List<string> stringList = acceptedFriendIds;
        using (List<string>.Enumerator enumerator = stringList.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            string current = enumerator.Current;
            ProtoWriter.WriteFieldHeader(4, WireType.String, b);
            ProtoWriter.WriteString(current, b);
          }
        }
      }
      // Every message is written, including when the list is empty, in which case nothing appears
      // under field 5.
      List<MailboxMessageSharedDataObject> messages = a.Messages;
      if (messages != null)
      {
        List<MailboxMessageSharedDataObject> dataObjectList = messages;
        using (List<MailboxMessageSharedDataObject>.Enumerator enumerator = dataObjectList.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            MailboxMessageSharedDataObject current = enumerator.Current;
            ProtoWriter.WriteFieldHeader(5, WireType.String, b);
            // The token from StartSubItem is what lets EndSubItem close the length-prefixed block
            // around the fields written by the MailboxMessageSharedDataObject overload. The two
            // calls must stay paired around the inner Write, or the following fields land inside
            // the sub-item.
            SubItemToken token = ProtoWriter.StartSubItem((object) current, b);
            Serialization.Write(current, b);
            ProtoWriter.EndSubItem(token, b);
          }
        }
      }
      string avatarName = a.InternalAvatarName;
      if (avatarName != null)
      {
        ProtoWriter.WriteFieldHeader(6, WireType.String, b);
        ProtoWriter.WriteString(avatarName, b);
      }
      string socialPlayerName = a.SocialPlayerName;
      if (socialPlayerName != null)
      {
        ProtoWriter.WriteFieldHeader(7, WireType.String, b);
        ProtoWriter.WriteString(socialPlayerName, b);
      }
      // Fields 6 to 10 are plain strings and follow the same null check as fields 1 and 2.
      string externalSocialId = a.ExternalSocialId;
      if (externalSocialId != null)
      {
        ProtoWriter.WriteFieldHeader(8, WireType.String, b);
        ProtoWriter.WriteString(externalSocialId, b);
      }
      string countyFlagAssetId = a.CountyFlagAssetId;
      if (countyFlagAssetId != null)
      {
        ProtoWriter.WriteFieldHeader(9, WireType.String, b);
        ProtoWriter.WriteString(countyFlagAssetId, b);
      }
      string friendSelectedAsCoopFriend = a.LastSelectedCoopFriend;
      if (friendSelectedAsCoopFriend != null)
      {
        ProtoWriter.WriteFieldHeader(10, WireType.String, b);
        ProtoWriter.WriteString(friendSelectedAsCoopFriend, b);
      }
      AvatarSource source = a.Source;
      // Internal is the zero value and is left off the wire, in the same way as null strings and a
      // zero clan level; a reader that finds no field 14 leaves Source unchanged, so a reused
      // object keeps its old value.
      if (source != AvatarSource.Internal)
      {
        ProtoWriter.WriteFieldHeader(14, WireType.Variant, b);
        AvatarSource avatarSource = source;
        if (avatarSource != AvatarSource.Internal)
        {
          // Enum members are written as fixed wire numbers (Internal 0, External 1) and not by their
          // CLR values, so the enum can be reordered; any other member throws rather than writing
          // a number that Read would reject.
          if (avatarSource != AvatarSource.External)
            ProtoWriter.ThrowEnumException(b, (object) avatarSource);
          else
            ProtoWriter.WriteInt32(1, b);
        }
        else
          ProtoWriter.WriteInt32(0, b);
      }
      string currentClanId = a.CurrentClanId;
      if (currentClanId != null)
      {
        ProtoWriter.WriteFieldHeader(15, WireType.String, b);
        ProtoWriter.WriteString(currentClanId, b);
      }
      // Banner, EventEnvironmentData and LeagueEnvironmentData are nested the same way as
      // messages, but each is a single optional sub-item rather than a repeated one.
      ClanBanner banner = a.Banner;
      if (banner != null)
      {
        ProtoWriter.WriteFieldHeader(16, WireType.String, b);
        SubItemToken token = ProtoWriter.StartSubItem((object) banner, b);
        Serialization.Write(banner, b);
        ProtoWriter.EndSubItem(token, b);
      }
      // A value of zero is omitted. A negative level is written as a ten-byte varint, because
      // protocol buffers sign-extend negative int32 values to 64 bits.
      int lastClanLevel = a.LastClanLevel;
      if (lastClanLevel != 0)
      {
        ProtoWriter.WriteFieldHeader(17, WireType.Variant, b);
        ProtoWriter.WriteInt32(lastClanLevel, b);
      }
      EventEnvironmentSharedDataObject environmentData = a.EventEnvironmentData;
      if (environmentData != null)
      {
        ProtoWriter.WriteFieldHeader(18, WireType.String, b);
        SubItemToken token = ProtoWriter.StartSubItem((object) environmentData, b);
        Serialization.Write(environmentData, b);
        ProtoWriter.EndSubItem(token, b);
      }
      string selectedAvatarFrame = a.SelectedAvatarFrame;
      if (selectedAvatarFrame != null)
      {
        ProtoWriter.WriteFieldHeader(20, WireType.String, b);
        ProtoWriter.WriteString(selectedAvatarFrame, b);
      }
      // Server message ids are written unpacked, with one field-21 header per id. Read also
      // accepts them as a packed block under field 21.
      List<int> serverMessagesIds = a.ReadServerMessagesIds;
      if (serverMessagesIds != null)
      {
        List<int> intList = serverMessagesIds;
        using (List<int>.Enumerator enumerator = intList.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            int current = enumerator.Current;
            ProtoWriter.WriteFieldHeader(21, WireType.Variant, b);
            ProtoWriter.WriteInt32(current, b);
          }
        }
      }
      // LeagueEnvironmentData is the last field, so a null value just returns early with nothing
      // written for field 22. A field added after this one would be skipped by that return unless
      // it is changed into an if block.
      LeagueEnvironmentSharedDataObject environmentData1 = a.LeagueEnvironmentData;
      if (environmentData1 == null)
        return;
      ProtoWriter.WriteFieldHeader(22, WireType.String, b);
      SubItemToken subItemToken = ProtoWriter.StartSubItem((object) environmentData1, b);
      Serialization.Write(environmentData1, b);
      ProtoWriter.EndSubItem(subItemToken, b);
    }

    /// <summary>
    /// Builds or fills a SocialEnvironmentSharedDataObject from the current message. The object
    /// passed in is merged into when it is not null; otherwise the first field handled, or the end
    /// of the message, creates a new one and registers it with NoteObject before any value is set
    /// on it. ReadFieldHeader returns 0 at the end of the message, which ends the loop.
    /// </summary>
    private static SocialEnvironmentSharedDataObject Read(
      SocialEnvironmentSharedDataObject a,
      ProtoReader b)
    {
      // Holds the decoded Source. It is set only here and in the field-14 branch, and that branch
      // assigns it from the wire value every time before use, so a value never carries over from
      // one field-14 entry to the next.
      AvatarSource avatarSource = AvatarSource.Internal;
      int num;
      // Headers may come in any order and may repeat. Each pass handles one field, or one run of a
      // repeated field, and a repeated scalar field overwrites the property, so the last
      // occurrence wins.
      while ((num = b.ReadFieldHeader()) > 0)
      {
        if (num != 1)
        {
          if (num != 2)
          {
            if (num != 3)
            {
              if (num != 4)
              {
                if (num != 5)
                {
                  if (num != 6)
                  {
                    if (num != 7)
                    {
                      if (num != 8)
                      {
                        if (num != 9)
                        {
                          if (num != 10)
                          {
                            if (num != 14)
                            {
                              if (num != 15)
                              {
                                if (num != 16)
                                {
                                  if (num != 17)
                                  {
                                    if (num != 18)
                                    {
                                      if (num != 20)
                                      {
                                        if (num != 21)
                                        {
                                          if (num != 22)
                                          {
                                            // Unknown field numbers are skipped with SkipField
                                            // after the object is created. This includes 11 to 13
                                            // and 19, which neither method handles. An
                                            // unrecognised field therefore still yields an object.
                                            if (a == null)
                                            {
                                              SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                                              // Every branch repeats this create-and-note block.
                                              // In each branch it runs before the field's value is
                                              // read, so the new instance is registered with the
                                              // reader before any nested Read sees the stream.
                                              ProtoReader.NoteObject((object) dataObject, b);
                                              a = dataObject;
                                            }
                                            b.SkipField();
                                          }
                                          else
                                          {
                                            if (a == null)
                                            {
                                              SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                                              ProtoReader.NoteObject((object) dataObject, b);
                                              a = dataObject;
                                            }
                                            // The current LeagueEnvironmentData is passed down as
                                            // the merge target, so a second field-22 entry fills
                                            // the object the first one built instead of replacing
                                            // it. The property is set only when the nested Read
                                            // returns non-null.
                                            LeagueEnvironmentSharedDataObject environmentData1 = a.LeagueEnvironmentData;
                                            SubItemToken subItemToken = ProtoReader.StartSubItem(b);
                                            LeagueEnvironmentSharedDataObject environmentSharedDataObject = Serialization.Read(environmentData1, b);
                                            ProtoReader.EndSubItem(subItemToken, b);
                                            LeagueEnvironmentSharedDataObject environmentData2 = environmentSharedDataObject;
                                            if (environmentData2 != null)
                                              a.LeagueEnvironmentData = environmentData2;
                                          }
                                        }
                                        else
                                        {
                                          if (a == null)
                                          {
                                            SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                                            ProtoReader.NoteObject((object) dataObject, b);
                                            a = dataObject;
                                          }
                                          // values1 keeps the original reference, which lets the
                                          // identity test below tell whether a new list had to be
                                          // created.
                                          List<int> intList1 = a.ReadServerMessagesIds;
                                          List<int> values1 = intList1;
                                          if (intList1 == null)
                                            intList1 = new List<int>();
                                          // Two encodings are accepted. In the unpacked one, each
                                          // id has its own Variant header and TryReadFieldHeader
                                          // consumes consecutive field-21 headers. In the packed
                                          // one, with wire type String, a single length-delimited
                                          // block holds all the varints and HasSubValue reports
                                          // values until the block ends. For example, ids 4 and 9
                                          // arrive either as two field-21 entries or as one
                                          // field-21 block holding both.
                                          if (b.WireType != WireType.String)
                                          {
                                            int fieldNumber = b.FieldNumber;
                                            do
                                            {
                                              intList1.Add(b.ReadInt32());
                                            }
                                            while (b.TryReadFieldHeader(fieldNumber));
                                          }
                                          else
                                          {
                                            SubItemToken subItemToken = ProtoReader.StartSubItem(b);
                                            while (ProtoReader.HasSubValue(WireType.Variant, b))
                                              intList1.Add(b.ReadInt32());
                                            ProtoReader.EndSubItem(subItemToken, b);
                                          }
                                          // The setter runs only when the property was null and a
                                          // new list was made. An existing list is appended to in
                                          // place, so existing [1] plus stream ids 2 and 3 gives
                                          // [1, 2, 3].
                                          List<int> intList2 = (List<int>) ((object) values1 == (object) intList1 ? null : intList1);
                                          if (intList2 != null)
                                            a.ReadServerMessagesIds = intList2;
                                        }
                                      }
                                      else
                                      {
                                        if (a == null)
                                        {
                                          SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                                          ProtoReader.NoteObject((object) dataObject, b);
                                          a = dataObject;
                                        }
                                        // A null result from ReadString is not assigned, so any
                                        // SelectedAvatarFrame already on a reused object stays.
                                        string str = b.ReadString();
                                        if (str != null)
                                          a.SelectedAvatarFrame = str;
                                      }
                                    }
                                    else
                                    {
                                      if (a == null)
                                      {
                                        SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                                        ProtoReader.NoteObject((object) dataObject, b);
                                        a = dataObject;
                                      }
                                      // As with field 22, the existing EventEnvironmentData is the
                                      // merge target for the nested Read, and a null result leaves
                                      // the property alone.
                                      EventEnvironmentSharedDataObject environmentData1 = a.EventEnvironmentData;
                                      SubItemToken subItemToken = ProtoReader.StartSubItem(b);
                                      EventEnvironmentSharedDataObject environmentSharedDataObject = Serialization.Read(environmentData1, b);
                                      ProtoReader.EndSubItem(subItemToken, b);
                                      EventEnvironmentSharedDataObject environmentData2 = environmentSharedDataObject;
                                      if (environmentData2 != null)
                                        a.EventEnvironmentData = environmentData2;
                                    }
                                  }
                                  else
                                  {
                                    if (a == null)
                                    {
                                      SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                                      ProtoReader.NoteObject((object) dataObject, b);
                                      a = dataObject;
                                    }
                                    // The value is assigned as read, so an explicit 0 in the
                                    // stream does overwrite the level. The writer itself never
                                    // emits 0 for field 17.
                                    int num1 = b.ReadInt32();
                                    a.LastClanLevel = num1;
                                  }
                                }
                                else
                                {
                                  if (a == null)
                                  {
                                    SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                                    ProtoReader.NoteObject((object) dataObject, b);
                                    a = dataObject;
                                  }
                                  // ClanBanner is merged in the same way through its own Read
                                  // overload, starting from the current Banner.
                                  ClanBanner banner1 = a.Banner;
                                  SubItemToken subItemToken = ProtoReader.StartSubItem(b);
                                  ClanBanner banner2 = Serialization.Read(banner1, b);
                                  ProtoReader.EndSubItem(subItemToken, b);
                                  ClanBanner banner3 = banner2;
                                  if (banner3 != null)
                                    a.Banner = banner3;
                                }
                              }
                              else
                              {
                                if (a == null)
                                {
                                  SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                                  ProtoReader.NoteObject((object) dataObject, b);
                                  a = dataObject;
                                }
                                string str = b.ReadString();
                                if (str != null)
                                  a.CurrentClanId = str;
                              }
                            }
                            else
                            {
                              if (a == null)
                              {
                                SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                                ProtoReader.NoteObject((object) dataObject, b);
                                a = dataObject;
                              }
                              // Only wire values 0 and 1 are accepted, matching the numbers the
                              // writer emits. Any other value makes ThrowEnumException throw
                              // before Source is assigned.
                              int value = b.ReadInt32();
                              if (value != 0)
                              {
                                if (value != 1)
                                  b.ThrowEnumException(typeof (AvatarSource), value);
                                else
                                  avatarSource = AvatarSource.External;
                              }
                              else
                                avatarSource = AvatarSource.Internal;
                              AvatarSource source = avatarSource;
                              a.Source = source;
                            }
                          }
                          else
                          {
                            if (a == null)
                            {
                              SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                              ProtoReader.NoteObject((object) dataObject, b);
                              a = dataObject;
                            }
                            string str = b.ReadString();
                            if (str != null)
                              a.LastSelectedCoopFriend = str;
                          }
                        }
                        else
                        {
                          if (a == null)
                          {
                            SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                            ProtoReader.NoteObject((object) dataObject, b);
                            a = dataObject;
                          }
                          // Like the other string fields, CountyFlagAssetId is replaced only by a
                          // non-null string.
                          string str = b.ReadString();
                          if (str != null)
                            a.CountyFlagAssetId = str;
                        }
                      }
                      else
                      {
                        if (a == null)
                        {
                          SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                          ProtoReader.NoteObject((object) dataObject, b);
                          a = dataObject;
                        }
                        string str = b.ReadString();
                        if (str != null)
                          a.ExternalSocialId = str;
                      }
                    }
                    else
                    {
                      if (a == null)
                      {
                        SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                        ProtoReader.NoteObject((object) dataObject, b);
                        a = dataObject;
                      }
                      string str = b.ReadString();
                      if (str != null)
                        a.SocialPlayerName = str;
                    }
                  }
                  else
                  {
                    if (a == null)
                    {
                      SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                      ProtoReader.NoteObject((object) dataObject, b);
                      a = dataObject;
                    }
                    string str = b.ReadString();
                    if (str != null)
                      a.InternalAvatarName = str;
                  }
                }
                else
                {
                  if (a == null)
                  {
                    SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                    ProtoReader.NoteObject((object) dataObject, b);
                    a = dataObject;
                  }
                  // Messages accumulate into the existing list. Consecutive field-5 headers are
                  // consumed in one pass, and field-5 entries separated by other fields re-enter
                  // this branch and append to the same list.
                  List<MailboxMessageSharedDataObject> messageSharedDataObjectList1 = a.Messages;
                  List<MailboxMessageSharedDataObject> values1 = messageSharedDataObjectList1;
                  if (messageSharedDataObjectList1 == null)
                    messageSharedDataObjectList1 = new List<MailboxMessageSharedDataObject>();
                  int fieldNumber = b.FieldNumber;
                  do
                  {
                    List<MailboxMessageSharedDataObject> dataObjectList = messageSharedDataObjectList1;
                    SubItemToken subItemToken = ProtoReader.StartSubItem(b);
                    // A null target is passed, so every entry becomes a fresh
                    // MailboxMessageSharedDataObject. Unlike the single sub-objects, repeated
                    // messages are never merged into existing entries.
                    MailboxMessageSharedDataObject dataObject = Serialization.Read((MailboxMessageSharedDataObject) null, b);
                    ProtoReader.EndSubItem(subItemToken, b);
                    dataObjectList.Add(dataObject);
                  }
                  while (b.TryReadFieldHeader(fieldNumber));
                  List<MailboxMessageSharedDataObject> dataObjectList1 = (List<MailboxMessageSharedDataObject>) ((object) values1 == (object) messageSharedDataObjectList1 ? null : messageSharedDataObjectList1);
                  if (dataObjectList1 != null)
                    a.Messages = dataObjectList1;
                }
              }
              else
              {
                if (a == null)
                {
                  SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                  ProtoReader.NoteObject((object) dataObject, b);
                  a = dataObject;
                }
                List<string> stringList1 = a.AcceptedFriendIds;
                List<string> values2 = stringList1;
                if (stringList1 == null)
                  stringList1 = new List<string>();
                // Friend ids are read only in unpacked form, one string per header, which is how
                // Write emits fields 3 and 4. TryReadFieldHeader keeps reading while the next
                // header repeats the same number.
                int fieldNumber = b.FieldNumber;
                do
                {
                  stringList1.Add(b.ReadString());
                }
                while (b.TryReadFieldHeader(fieldNumber));
                List<string> stringList2 = (List<string>) ((object) values2 == (object) stringList1 ? null : stringList1);
                if (stringList2 != null)
                  a.AcceptedFriendIds = stringList2;
              }
            }
            else
            {
              if (a == null)
              {
                SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
                ProtoReader.NoteObject((object) dataObject, b);
                a = dataObject;
              }
              // Invited ids accumulate into the existing list exactly as accepted ids do, and the
              // setter runs only when a new list was created.
              List<string> stringList1 = a.InvitedFriendIds;
              List<string> values1 = stringList1;
              if (stringList1 == null)
                stringList1 = new List<string>();
              int fieldNumber = b.FieldNumber;
              do
              {
                stringList1.Add(b.ReadString());
              }
              while (b.TryReadFieldHeader(fieldNumber));
              List<string> stringList2 = (List<string>) ((object) values1 == (object) stringList1 ? null : stringList1);
              if (stringList2 != null)
                a.InvitedFriendIds = stringList2;
            }
          }
          else
          {
            if (a == null)
            {
              SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
              ProtoReader.NoteObject((object) dataObject, b);
              a = dataObject;
            }
            string str = b.ReadString();
            if (str != null)
              a.SocialId = str;
          }
        }
        else
        {
          if (a == null)
          {
            SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          string str = b.ReadString();
          if (str != null)
            a.NameId = str;
        }
      }
      // An empty message never enters the loop, so this block creates and registers the object in
      // that case. As a result the method never returns null.
      if (a == null)
      {
        SocialEnvironmentSharedDataObject dataObject = new SocialEnvironmentSharedDataObject();
        ProtoReader.NoteObject((object) dataObject, b);
        a = dataObject;
      }
      return a;
    }

    /// <summary>
    /// Writes one TaskSharedDataObject: NameId as field 1, TriggersDone as field 2, Status as field
    /// 3 and each LootDropResult as a nested field-4 sub-item. As in the social writer, the object
    /// must not be null and any subclass instance is rejected.
    /// </summary>
    private static void Write(TaskSharedDataObject a, ProtoWriter b)
    {
      if ((object) a.GetType() != (object) typeof (TaskSharedDataObject))
        TypeModel.ThrowUnexpectedSubtype(typeof (TaskSharedDataObject), a.GetType());
      string nameId = a.NameId;
      if (nameId != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, b);
        ProtoWriter.WriteString(nameId, b);
      }
      // A zero count is left off. Reading into a reused task then keeps its previous TriggersDone,
      // and a fresh object keeps whatever value it started with.
      int triggersDone = a.TriggersDone;
      if (triggersDone != 0)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
        ProtoWriter.WriteInt32(triggersDone, b);
      }
      TaskDoneState status = a.Status;
      // Progressing is the zero value and is omitted; the other states map to fixed wire numbers: Skipped 1,
      // Completed 2, CompletedAndCollected 3.
      if (status != TaskDoneState.Progressing)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
        TaskDoneState taskDoneState = status;
        if (taskDoneState != TaskDoneState.Progressing)
        {
          // A state that has no mapping throws through ThrowEnumException rather than writing a
          // number Read would reject.
          if (taskDoneState != TaskDoneState.Skipped)
          {
            if (taskDoneState != TaskDoneState.Completed)
            {
              if (taskDoneState != TaskDoneState.CompletedAndCollected)
                ProtoWriter.ThrowEnumException(b, (object) taskDoneState);
              else
                ProtoWriter.WriteInt32(3, b);
            }
            else
              ProtoWriter.WriteInt32(2, b);
          }
          else
            ProtoWriter.WriteInt32(1, b);
        }
        else
          ProtoWriter.WriteInt32(0, b);
      }
      // Loot is the last field. A null list returns early and an empty list writes nothing, so in
      // both cases field 4 is absent and the reader keeps the target's existing Loot.
      List<LootDropResult> loot = a.Loot;
      if (loot == null)
        return;
      List<LootDropResult> lootDropResultList = loot;
      using (List<LootDropResult>.Enumerator enumerator = lootDropResultList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          LootDropResult current = enumerator.Current;
          // Each drop is its own length-delimited field-4 entry written by the LootDropResult
          // overload, so two drops produce two field-4 sub-items.
          ProtoWriter.WriteFieldHeader(4, WireType.String, b);
          SubItemToken token = ProtoWriter.StartSubItem((object) current, b);
          Serialization.Write(current, b);
          ProtoWriter.EndSubItem(token, b);
        }
      }
    }

    /// <summary>
    /// Mirrors the social Read for the four task fields. The object passed in is merged into, or a
    /// new one is created and registered on first need, unknown fields are skipped, and the end of
    /// the message is reached when ReadFieldHeader returns 0.
    /// </summary>
    private static TaskSharedDataObject Read(TaskSharedDataObject a, ProtoReader b)
    {
      // Holds the decoded status. Each field-3 branch sets it from the wire value before Status is
      // assigned, so nothing carries over between two field-3 entries.
      TaskDoneState taskDoneState = TaskDoneState.Progressing;
      int num;
      while ((num = b.ReadFieldHeader()) > 0)
      {
        if (num != 1)
        {
          if (num != 2)
          {
            if (num != 3)
            {
              if (num != 4)
              {
                if (a == null)
                {
                  TaskSharedDataObject dataObject = new TaskSharedDataObject();
                  ProtoReader.NoteObject((object) dataObject, b);
                  a = dataObject;
                }
                // Skipping still happens after the object is created, so a message that holds only
                // unknown fields yields an empty task.
                b.SkipField();
              }
              else
              {
                if (a == null)
                {
                  TaskSharedDataObject dataObject = new TaskSharedDataObject();
                  ProtoReader.NoteObject((object) dataObject, b);
                  a = dataObject;
                }
                List<LootDropResult> lootDropResultList1 = a.Loot;
                List<LootDropResult> values = lootDropResultList1;
                if (lootDropResultList1 == null)
                  lootDropResultList1 = new List<LootDropResult>();
                // Consecutive field-4 headers are gathered in one pass. Each entry is read with a
                // null target, so every drop is a new LootDropResult appended after any entries
                // the list already held.
                int fieldNumber = b.FieldNumber;
                do
                {
                  List<LootDropResult> lootDropResultList2 = lootDropResultList1;
                  SubItemToken subItemToken = ProtoReader.StartSubItem(b);
                  LootDropResult lootDropResult = Serialization.Read((LootDropResult) null, b);
                  ProtoReader.EndSubItem(subItemToken, b);
                  lootDropResultList2.Add(lootDropResult);
                }
                while (b.TryReadFieldHeader(fieldNumber));
                // The setter runs only when Loot was null and a new list was built. Otherwise the
                // existing list has already been extended in place.
                List<LootDropResult> lootDropResultList3 = (List<LootDropResult>) ((object) values == (object) lootDropResultList1 ? null : lootDropResultList1);
                if (lootDropResultList3 != null)
                  a.Loot = lootDropResultList3;
              }
            }
            else
            {
              if (a == null)
              {
                TaskSharedDataObject dataObject = new TaskSharedDataObject();
                ProtoReader.NoteObject((object) dataObject, b);
                a = dataObject;
              }
              // Negative values and values above 3 throw through ThrowEnumException. An explicit 0
              // sets Progressing, a value the writer itself does not emit.
              int value = b.ReadInt32();
              if (value != 0)
              {
                if (value == 1)
                {
                  taskDoneState = TaskDoneState.Skipped;
                }
                else
                {
                  if (value != 2)
                  {
                    if (value != 3)
                      b.ThrowEnumException(typeof (TaskDoneState), value);
                    else
                      taskDoneState = TaskDoneState.CompletedAndCollected;
                  }
                  else
                    taskDoneState = TaskDoneState.Completed;
                }
              }
              else
                taskDoneState = TaskDoneState.Progressing;
              TaskDoneState taskDoneState1 = taskDoneState;
              a.Status = taskDoneState1;
            }
          }
          else
          {
            if (a == null)
            {
              TaskSharedDataObject dataObject = new TaskSharedDataObject();
              ProtoReader.NoteObject((object) dataObject, b);
              a = dataObject;
            }
            // The count is assigned as read, so an explicit 0 in the stream overwrites an existing
            // count, and a repeated field 2 keeps the last value.
            int num1 = b.ReadInt32();
            a.TriggersDone = num1;
          }
        }
        else
        {
          if (a == null)
          {
            TaskSharedDataObject dataObject = new TaskSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          // A null result from ReadString is not assigned, leaving an existing NameId in place.
          string str = b.ReadString();
          if (str != null)
            a.NameId = str;
        }
      }
      // An empty message lands here without any field having created the object, so the task is
      // built and registered now and the result is not null.
      if (a == null)
      {
        TaskSharedDataObject dataObject = new TaskSharedDataObject();
        ProtoReader.NoteObject((object) dataObject, b);
        a = dataObject;
      }
      return a;
    }
  }
}
