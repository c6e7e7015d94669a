/*
 * Reads three league and chat result objects from the protobuf wire format, and writes two of
 * them, as members of the Serialization type model. Each Read walks the field headers of one
 * message and creates the target object when it is first needed, registering it with the reader
 * through NoteObject. It then stores each known field and skips unknown ones. Nested objects and
 * list entries go to other Read and Write overloads of this class inside StartSubItem/EndSubItem
 * pairs. Each Write emits fields in ascending number and omits null values, so a Write and its
 * matching Read must agree on field numbers, wire types and enum codes.
 */
using System;




using ProtoBuf;
using ProtoBuf.Meta;


#pragma warning disable CS0612, CS0618, CS1591, CS3021, IDE0079, IDE1006
namespace PELVAVIO.Shared.Models
{
  public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Merges one FinishLeague message into a, or into a new object when a is null, and returns it.
    /// The result is never null, because the block after the loop creates the object for an empty
    /// message. Fields 1 to 11 are known, and a field absent from the stream leaves the object's
    /// current value untouched.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject a, ProtoBuf.ProtoReader b)
    {
      // d holds the decoded error code for the whole message. Each field 1 occurrence overwrites
      // it before use, so when field 1 is repeated, the last value read is the one kept.
      PELVAVIO.Shared.vLatest.Generic.LeagueRequestError d = default(PELVAVIO.Shared.vLatest.Generic.LeagueRequestError);
      int field;
      // ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the loop.
      // Fields may arrive in any order, and each one is matched by its number.
      while ((field = b.ReadFieldHeader()) > 0)
      {
        int num;
        if (field == 1)
        {
          // Every branch repeats this null check. The object is created only when the first field
          // arrives, and NoteObject registers it with the reader before anything is assigned to
          // it.
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          // The raw integer maps one to one onto the error enum for 0 through 9. For example, a 4
          // on the wire sets d to 4 and then Error to that value. Any other integer, whether
          // negative or above 9, is passed to ThrowEnumException and is not stored.
          num = b.ReadInt32();
          if (num != 0)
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
                              b.ThrowEnumException(typeof (PELVAVIO.Shared.vLatest.Generic.LeagueRequestError), num);
                            else
                              d = (PELVAVIO.Shared.vLatest.Generic.LeagueRequestError) 9;
                          }
                          else
                            d = (PELVAVIO.Shared.vLatest.Generic.LeagueRequestError) 8;
                        }
                        else
                          d = (PELVAVIO.Shared.vLatest.Generic.LeagueRequestError) 7;
                      }
                      else
                        d = (PELVAVIO.Shared.vLatest.Generic.LeagueRequestError) 6;
                    }
                    else
                      d = (PELVAVIO.Shared.vLatest.Generic.LeagueRequestError) 5;
                  }
                  else
                    d = (PELVAVIO.Shared.vLatest.Generic.LeagueRequestError) 4;
                }
                else
                  d = (PELVAVIO.Shared.vLatest.Generic.LeagueRequestError) 3;
              }
              else
                d = (PELVAVIO.Shared.vLatest.Generic.LeagueRequestError) 2;
            }
            else
              d = (PELVAVIO.Shared.vLatest.Generic.LeagueRequestError) 1;
          }
          else
            d = (PELVAVIO.Shared.vLatest.Generic.LeagueRequestError) 0;
          PELVAVIO.Shared.vLatest.Generic.LeagueRequestError leagueRequestError = d;
          // Error is assigned on every field 1, including code 0. A stream that carries field 1
          // with 0 therefore does overwrite an existing value, unlike a stream where the field is
          // missing.
          a.Error = leagueRequestError;
        }
        else if (field == 2)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          string str;
          // A null from ReadString leaves ErrorText as it was. Fields 3, 9, 10 and 11 treat their
          // strings the same way.
          if ((str = b.ReadString()) != null)
            a.ErrorText = str;
        }
        else if (field == 3)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          string str;
          if ((str = b.ReadString()) != null)
            a.JoinedLeagueGroupId = str;
        }
        else if (field == 4)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          // The current InventoryChanges is passed in, so a repeated or split field 4 merges into
          // the existing object rather than replacing it. StartSubItem and EndSubItem bound the
          // nested message, so the inner Read stops at its end and the outer loop resumes after
          // it.
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject obj1 = a.InventoryChanges;
          SubItemToken token = ProtoReader.StartSubItem(b);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject changesSharedDataObject = PELVAVIO.Shared.Models.Serialization.Read(obj1, b);
          ProtoReader.EndSubItem(token, b);
          if (changesSharedDataObject != null)
            a.InventoryChanges = changesSharedDataObject;
        }
        else if (field == 5)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          // Fields 5, 6 and 7 follow the same merge pattern as field 4. Each uses the nested Read
          // overload chosen by the property's type.
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject obj1 = a.QuestChanges;
          SubItemToken token = ProtoReader.StartSubItem(b);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject changesSharedDataObject = PELVAVIO.Shared.Models.Serialization.Read(obj1, b);
          ProtoReader.EndSubItem(token, b);
          if (changesSharedDataObject != null)
            a.QuestChanges = changesSharedDataObject;
        }
        else if (field == 6)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject obj1 = a.SocialChanges;
          SubItemToken token = ProtoReader.StartSubItem(b);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject changesSharedDataObject = PELVAVIO.Shared.Models.Serialization.Read(obj1, b);
          ProtoReader.EndSubItem(token, b);
          if (changesSharedDataObject != null)
            a.SocialChanges = changesSharedDataObject;
        }
        else if (field == 7)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange obj1 = a.LeagueLevelChange;
          SubItemToken token = ProtoReader.StartSubItem(b);
          PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange leagueLevelChange = PELVAVIO.Shared.Models.Serialization.Read(obj1, b);
          ProtoReader.EndSubItem(token, b);
          if (leagueLevelChange != null)
            a.LeagueLevelChange = leagueLevelChange;
        }
        else if (field == 8)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          // If RawDrops already holds a list, entries are appended to it in place. Otherwise a
          // fresh list is built. lootDropResultList1 keeps the original reference so the two cases
          // can be told apart afterwards.
          System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> rawDrops = a.RawDrops;
          System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> lootDropResultList1 = rawDrops;
          if (rawDrops == null)
            rawDrops = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult>();
          // num is reused here as the field number, 8, so the do-while keeps consuming consecutive
          // field 8 entries. For example, three adjacent entries are read in one pass. An entry
          // that follows some other field re-enters this branch and appends to the list already
          // set.
          num = b.FieldNumber;
          do
          {
            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> lootDropResultList2 = rawDrops;
            SubItemToken token = ProtoReader.StartSubItem(b);
            // Each entry is decoded from null rather than from an existing object, so entries
            // never merge into one another.
            PELVAVIO.Shared.vLatest.Generic.LootDropResult dataObject = PELVAVIO.Shared.Models.Serialization.Read((PELVAVIO.Shared.vLatest.Generic.LootDropResult) null, b);
            ProtoReader.EndSubItem(token, b);
            lootDropResultList2.Add(dataObject);
          }
          while (b.TryReadFieldHeader(num));
          // The list is assigned only when it was created in this branch. If an existing list was
          // appended to, the reference comparison yields null and the property is not set again.
          System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> lootDropResultList3 = object.ReferenceEquals((object) lootDropResultList1, (object) rawDrops) ? (System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult>) null : rawDrops;
          if (lootDropResultList3 != null)
            a.RawDrops = lootDropResultList3;
        }
        else if (field == 9)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          string str;
          if ((str = b.ReadString()) != null)
            a.JoinedScheduleId = str;
        }
        else if (field == 10)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          string str;
          if ((str = b.ReadString()) != null)
            a.LastJoinedScheduleId = str;
        }
        else if (field == 11)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          string str;
          if ((str = b.ReadString()) != null)
            a.JoinedLeagueNameId = str;
        }
        else
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          // Unknown field numbers still cause the object to be created, and SkipField then
          // consumes the value by its wire type so the next header is read from the right
          // position.
          b.SkipField();
        }
      }
      // This runs only when the message had no fields at all. The caller still receives a new,
      // noted object rather than null.
      if ((object) a == null)
      {
        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject();
        ProtoReader.NoteObject((object) dataObject, b);
        a = dataObject;
      }
      return a;
    }

    /// <summary>
    /// Writes the opponent list result as fields 1 to 6, in ascending order, omitting null members
    /// and a None error.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject a, ProtoBuf.ProtoWriter b)
    {
      // Only the exact type is written. A subclass instance goes to ThrowUnexpectedSubtype,
      // because the writes below cover only this type's own fields.
      if (a.GetType() != typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject), a.GetType());
      PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError error = a.Error;
      // None is never written, so a reader that meets no field 1 never assigns Error and keeps
      // whatever the constructed object holds. The None case inside the switch cannot be reached
      // from here.
      if (error != PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.None)
      {
        // Codes 1 to 4 are written as the integers that the matching Read maps back, so
        // NotEnoughCurrency goes out as 4. For an enum value outside the listed members, the
        // header is written and the default branch then calls ThrowEnumException.
        switch (error)
        {
          case PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.None:
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(0, b);
            break;
          case PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.UnableToFindMatch:
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(1, b);
            break;
          case PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.InvalidLeagueSetup:
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(2, b);
            break;
          case PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.Exception:
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(3, b);
            break;
          case PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.NotEnoughCurrency:
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(4, b);
            break;
          default:
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.ThrowEnumException(b, (object) error);
            break;
        }
      }
      // A null ErrorText writes nothing. The reader treats the field as absent and keeps its own
      // value.
      string errorText = a.ErrorText;
      if (errorText != null)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, b);
        ProtoWriter.WriteString(errorText, b);
      }
      // Each key/value pair is written as its own field 3 sub-item through the KeyValuePair Write
      // overload, in the dictionary's enumeration order. An empty dictionary writes nothing, so on
      // reading it cannot be told apart from a null one.
      System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> opponents = a.Opponents;
      if (opponents != null)
      {
        using (System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>.Enumerator enumerator = opponents.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>> current = enumerator.Current;
            ProtoWriter.WriteFieldHeader(3, WireType.String, b);
            // StartSubItem receives null here because the pair is a struct value. The nested
            // objects below pass their own reference instead.
            SubItemToken token = ProtoWriter.StartSubItem((object) null, b);
            PELVAVIO.Shared.Models.Serialization.Write(current, b);
            ProtoWriter.EndSubItem(token, b);
          }
        }
      }
      // Fields 4 to 6 are nested messages. Each is written only when non-null, and the
      // StartSubItem/EndSubItem pair around its Write overload makes it length-delimited.
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = a.InventoryChanges;
      if (inventoryChanges != null)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.String, b);
        SubItemToken token = ProtoWriter.StartSubItem((object) inventoryChanges, b);
        PELVAVIO.Shared.Models.Serialization.Write(inventoryChanges, b);
        ProtoWriter.EndSubItem(token, b);
      }
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = a.QuestChanges;
      if (questChanges != null)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.String, b);
        SubItemToken token = ProtoWriter.StartSubItem((object) questChanges, b);
        PELVAVIO.Shared.Models.Serialization.Write(questChanges, b);
        ProtoWriter.EndSubItem(token, b);
      }
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = a.SocialChanges;
      // Returning here skips only field 6, since it is the last field written.
      if (socialChanges == null)
        return;
      ProtoWriter.WriteFieldHeader(6, WireType.String, b);
      SubItemToken token1 = ProtoWriter.StartSubItem((object) socialChanges, b);
      PELVAVIO.Shared.Models.Serialization.Write(socialChanges, b);
      ProtoWriter.EndSubItem(token1, b);
    }

    /// <summary>
    /// Works like the FinishLeague reader, for fields 1 to 6 of the opponent list result. It merges
    /// into a or into a new object and never returns null.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject a, ProtoBuf.ProtoReader b)
    {
      PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError d = default(PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError);
      int field;
      while ((field = b.ReadFieldHeader()) > 0)
      {
        int num;
        if (field == 1)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          // Codes 0 to 4 map to None, UnableToFindMatch, InvalidLeagueSetup, Exception and
          // NotEnoughCurrency, which inverts the switch in Write. For example, 2 becomes
          // InvalidLeagueSetup. Any other value goes to ThrowEnumException.
          num = b.ReadInt32();
          if (num != 0)
          {
            if (num != 1)
            {
              if (num != 2)
              {
                if (num != 3)
                {
                  if (num != 4)
                    b.ThrowEnumException(typeof (PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError), num);
                  else
                    d = PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.NotEnoughCurrency;
                }
                else
                  d = PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.Exception;
              }
              else
                d = PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.InvalidLeagueSetup;
            }
            else
              d = PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.UnableToFindMatch;
          }
          else
            d = PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.None;
          PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError getPvPopponentError = d;
          // The Write above never emits code 0, so Error is set to None here only when the stream
          // itself contains field 1 with 0.
          a.Error = getPvPopponentError;
        }
        else if (field == 2)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          string str;
          if ((str = b.ReadString()) != null)
            a.ErrorText = str;
        }
        else if (field == 3)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          // Decoded pairs are added to the existing Opponents dictionary when there is one.
          // Otherwise they go into a new dictionary that is assigned at the end; dictionary1 keeps
          // the original reference for that test.
          System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> opponents = a.Opponents;
          System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dictionary1 = opponents;
          if (opponents == null)
            opponents = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
          // num becomes 3, so consecutive field 3 entries are consumed in one pass, as in the
          // RawDrops loop.
          num = b.FieldNumber;
          do
          {
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dictionary2 = opponents;
            // Each entry starts from a default pair, and the KeyValuePair Read overload decodes
            // the sub-item into the pair it returns.
            System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>> pair = new System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>>();
            SubItemToken token = ProtoReader.StartSubItem(b);
            System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>> valuePair = PELVAVIO.Shared.Models.Serialization.Read(pair, b);
            ProtoReader.EndSubItem(token, b);
            // Dictionary.Add throws on a key that is already present. A stream that repeats a key
            // fails the whole read, and so does a key already held by an existing Opponents
            // dictionary. A null key would also throw.
            dictionary2.Add(valuePair.Key, valuePair.Value);
          }
          while (b.TryReadFieldHeader(num));
          // The dictionary is assigned only when it was created here. An existing dictionary has
          // already been filled in place, so the reference test yields null.
          System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dictionary3 = object.ReferenceEquals((object) dictionary1, (object) opponents) ? (System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>) null : opponents;
          if (dictionary3 != null)
            a.Opponents = dictionary3;
        }
        else if (field == 4)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          // Fields 4 to 6 merge into the current nested objects in the same way as in the
          // FinishLeague reader.
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject obj1 = a.InventoryChanges;
          SubItemToken token = ProtoReader.StartSubItem(b);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject changesSharedDataObject = PELVAVIO.Shared.Models.Serialization.Read(obj1, b);
          ProtoReader.EndSubItem(token, b);
          if (changesSharedDataObject != null)
            a.InventoryChanges = changesSharedDataObject;
        }
        else if (field == 5)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject obj1 = a.QuestChanges;
          SubItemToken token = ProtoReader.StartSubItem(b);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject changesSharedDataObject = PELVAVIO.Shared.Models.Serialization.Read(obj1, b);
          ProtoReader.EndSubItem(token, b);
          if (changesSharedDataObject != null)
            a.QuestChanges = changesSharedDataObject;
        }
        else if (field == 6)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject obj1 = a.SocialChanges;
          SubItemToken token = ProtoReader.StartSubItem(b);
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject changesSharedDataObject = PELVAVIO.Shared.Models.Serialization.Read(obj1, b);
          ProtoReader.EndSubItem(token, b);
          if (changesSharedDataObject != null)
            a.SocialChanges = changesSharedDataObject;
        }
        else
        {
          // Any field number other than 1 to 6 is skipped after the object has been created.
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          b.SkipField();
        }
      }
      // An empty message yields a fresh, noted object.
      if ((object) a == null)
      {
        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject();
        ProtoReader.NoteObject((object) dataObject, b);
        a = dataObject;
      }
      return a;
    }

    /// <summary>
    /// Writes ErrorText as field 1 and then each chat entry as a field 2 sub-item, in list order.
    /// Only the exact type passes the subtype check.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject a, ProtoBuf.ProtoWriter b)
    {
      if (a.GetType() != typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject), a.GetType());
      string errorText = a.ErrorText;
      if (errorText != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, b);
        ProtoWriter.WriteString(errorText, b);
      }
      System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject> chatInfoEntries = a.PlayerChatInfoEntries;
      // A null list ends the write here. An empty list also writes no field 2, so in both cases
      // the reader leaves PlayerChatInfoEntries as the constructed object sets it.
      if (chatInfoEntries == null)
        return;
      using (System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject>.Enumerator enumerator = chatInfoEntries.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject current = enumerator.Current;
          // Every entry gets its own field 2 header and length-delimited body. The reader's
          // do-while picks consecutive entries back up in the same order.
          ProtoWriter.WriteFieldHeader(2, WireType.String, b);
          SubItemToken token = ProtoWriter.StartSubItem((object) current, b);
          PELVAVIO.Shared.Models.Serialization.Write(current, b);
          ProtoWriter.EndSubItem(token, b);
        }
      }
    }

    /// <summary>
    /// Reads field 1 into ErrorText and appends field 2 entries. It merges into a when a is given
    /// and returns a non-null object.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject a, ProtoBuf.ProtoReader b)
    {
      int field;
      while ((field = b.ReadFieldHeader()) > 0)
      {
        if (field == 1)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          string str;
          if ((str = b.ReadString()) != null)
            a.ErrorText = str;
        }
        else if (field == 2)
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject> playerChatInfoEntries = a.PlayerChatInfoEntries;
          System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject> entrySharedDataObjectList1 = playerChatInfoEntries;
          if (playerChatInfoEntries == null)
            playerChatInfoEntries = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject>();
          // num is local here and set to 2. It drives the same consecutive-entry loop as the other
          // list readers.
          int num = b.FieldNumber;
          do
          {
            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject> entrySharedDataObjectList2 = playerChatInfoEntries;
            SubItemToken token = ProtoReader.StartSubItem(b);
            // Each entry is decoded fresh from null, so entries never share an object.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject dataObject = PELVAVIO.Shared.Models.Serialization.Read((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject) null, b);
            ProtoReader.EndSubItem(token, b);
            entrySharedDataObjectList2.Add(dataObject);
          }
          while (b.TryReadFieldHeader(num));
          // Only a newly created list is assigned. An existing list was filled in place: a list
          // that held 2 entries, plus 3 read here, ends with 5 entries and is not reassigned.
          System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject> entrySharedDataObjectList3 = object.ReferenceEquals((object) entrySharedDataObjectList1, (object) playerChatInfoEntries) ? (System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject>) null : playerChatInfoEntries;
          if (entrySharedDataObjectList3 != null)
            a.PlayerChatInfoEntries = entrySharedDataObjectList3;
        }
        else
        {
          if ((object) a == null)
          {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject();
            ProtoReader.NoteObject((object) dataObject, b);
            a = dataObject;
          }
          // Unknown fields are consumed by their wire type so that the loop stays aligned on the
          // next header.
          b.SkipField();
        }
      }
      if ((object) a == null)
      {
        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject dataObject = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject();
        ProtoReader.NoteObject((object) dataObject, b);
        a = dataObject;
      }
      return a;
    }
  }
}
#pragma warning restore CS0612, CS0618, CS1591, CS3021, IDE0079, IDE1006
