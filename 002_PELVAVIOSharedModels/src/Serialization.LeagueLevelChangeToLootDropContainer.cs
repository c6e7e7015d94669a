/*
 * Converts several league, leaderboard, loot and item-removal models to and from protocol buffer
 * wire format, using protobuf-net's ProtoReader and ProtoWriter. It does this through private
 * static Write and Read overloads chosen by parameter type. Each Write checks the exact runtime
 * type, then emits fields in ascending number and leaves out zero, false and null values. Each
 * Read loops over field headers in any order, creates the instance on the first field, skips
 * unknown numbers and returns a non-null object even for an empty message. Container types call
 * the element overloads, wrapping each element in a length-prefixed sub-item so the nested Read
 * stops at that element's end.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace PELVAVIO.Shared.Models
{
  public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel { 
    /// <summary>
    /// Builds or fills a LeagueLevelChange from the current message. With a non-null instance,
    /// decoded fields overwrite its properties in place and any field absent from the stream keeps
    /// its old value; with null, an object is made as soon as the first field header arrives.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange Read(global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange instance, global::ProtoBuf.ProtoReader source)
    {
      // Holds the decoded enum between the inner switch and the property assignment; the default
      // branch hands unknown values to ThrowEnumException, and the named cases set it before it is
      // assigned.
      global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType type = default(global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType);
      int fieldNumber;
      int enumValue;
      // ReadFieldHeader returns zero at the end of the enclosing message or sub-item, which ends
      // the loop; fields may come in any order, and a repeated scalar field overwrites the earlier
      // value.
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        switch(fieldNumber)
        {
          case 1:
            // NoteObject registers the new object with the reader right after construction and
            // before any field is decoded into it.
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange(); ProtoReader.NoteObject(instance, source); }
            instance.NewLevel = source.ReadInt32();
            continue;
          case 2:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange(); ProtoReader.NoteObject(instance, source); }
            // The wire value is an int32 varint, matched against the five declared members rather
            // than cast directly, so an undeclared number goes to ThrowEnumException instead of
            // being stored in LevelChangeType.
            enumValue = source.ReadInt32();
            switch (enumValue)
            {
              default:
                source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType), enumValue);
                break;
 				case (int)global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.None: type = global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.None; break;
				case (int)global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.Promotion: type = global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.Promotion; break;
				case (int)global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByMissedLeagues: type = global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByMissedLeagues; break;
				case (int)global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByNoParticipation: type = global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByNoParticipation; break;
				case (int)global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByInsufficientRank: type = global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByInsufficientRank; break;
            }
            instance.LevelChangeType = type;
            continue;
          case 3:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange(); ProtoReader.NoteObject(instance, source); }
            instance.Rank = source.ReadInt32();
            continue;
          // Unknown field numbers are consumed by SkipField according to their wire type, so
          // messages with extra fields still decode; the object is still created, so a message
          // holding only unknown fields yields an instance.
          default:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange(); ProtoReader.NoteObject(instance, source); }
            source.SkipField();
            continue;
        }
      }
      // Reached when the message had no fields at all, such as a zero-length sub-item; the caller
      // still gets a fresh, registered object whose properties keep their constructor values.
      if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange(); ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    
    /// <summary>
    /// Writes a LeaderBoardScore as up to three fields: 1 Rank as a varint, 2 UniqueId as a
    /// length-delimited string, 3 Points as a 64-bit varint. When nested, the caller has already
    /// written the field header and started the sub-item.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore instance, global::ProtoBuf.ProtoWriter dest)
    {
      Type type = instance.GetType();
      // Only the exact declared type is accepted; an instance of a derived class is passed to
      // ThrowUnexpectedSubtype rather than being written with the base type's fields.
      if(type != typeof(global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore), type);
      int rank;
      string uniqueId;
      long points;
      rank = instance.Rank;
      // Zero is the protobuf default and is omitted, so a Rank of 0 produces no bytes and a reader
      // leaves the property at its constructor value; a negative rank is still written, as a
      // ten-byte varint under standard int32 encoding.
      if(rank != default(int))
      {
        // The header packs field number and wire type as (1 << 3) | 0 = 8, a single byte, followed
        // by the varint value.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(rank, dest);
        
      }
      
      uniqueId = instance.UniqueId;
      // A null UniqueId is omitted, while an empty string is written as field 2 with length zero,
      // so the two stay distinguishable on the wire.
      if(uniqueId != null)
      {
        // Header (2 << 3) | 2 = 18 comes first, then a length prefix and the UTF-8 bytes of the
        // string.
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoWriter.WriteString(uniqueId, dest);
        
      }
      points = instance.Points;
      if(points != default(long))
      {
        // Points uses the 64-bit writer; for example 300 encodes as the two bytes 0xAC 0x02 after
        // the header byte 24.
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt64(points, dest);
        
      }
      
    }
    
    /// <summary>
    /// Reverses the Write above by field number: 1 to Rank, 2 to UniqueId, 3 to Points, decoding
    /// Points with ReadInt64 to match the 64-bit write.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore Read(global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore instance, global::ProtoBuf.ProtoReader source)
    {
      int fieldNumber;
      string tmpstring72;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        switch(fieldNumber)
        {
          case 1:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore(); ProtoReader.NoteObject(instance, source); }
            instance.Rank = source.ReadInt32();
            continue;
          case 2:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore(); ProtoReader.NoteObject(instance, source); }
            tmpstring72 = source.ReadString();
            // The null check keeps the property's current value if the reader yields no string; an
            // empty string from a zero-length field is still assigned.
            if (tmpstring72 != null)
            {
              instance.UniqueId = tmpstring72;
            }
            continue;
          case 3:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore(); ProtoReader.NoteObject(instance, source); }
            instance.Points = source.ReadInt64();
            continue;
          default:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore(); ProtoReader.NoteObject(instance, source); }
            source.SkipField();
            continue;
        }
      }
      if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore(); ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    
    /// <summary>
    /// Writes LevelName as field 1, then each entry of LeaderBoardEntries as a separate field 2
    /// sub-message in list order; a null list and an empty list both write nothing, so the two
    /// cannot be told apart after a round trip.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores instance, global::ProtoBuf.ProtoWriter dest)
    {
      Type type = instance.GetType();
      if(type != typeof(global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores), type);
      string tmpstring75;
      List<global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore> valuescore;
      tmpstring75 = instance.LevelName;
      if(tmpstring75 != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(tmpstring75, dest);
        
      }
      
      // The property is cast to List<LeaderBoardScore>, so it must hold that list type or null for
      // the cast to succeed before any entry is written.
      valuescore = (List<global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore>)instance.LeaderBoardEntries;
      if(valuescore != null)
      {
        foreach(global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore valueitem in valuescore)
        {
          // Entries use wire type String, one header per element rather than a packed block;
          // StartSubItem and EndSubItem bracket the nested Write so the element's byte length is
          // recorded and the reader can stop exactly at its end.
          ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
          SubItemToken token = ProtoWriter.StartSubItem(valueitem, dest);
          Write(valueitem, dest);
          ProtoWriter.EndSubItem(token, dest);
        }
      }
    }
    
    /// <summary>
    /// Reads a LeaderboardScores into the given instance: string field 1 replaces LevelName, while
    /// field 2 entries are appended to any list the instance already holds.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores Read(global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores instance, global::ProtoBuf.ProtoReader source)
    {
      int fieldNumber;
      string tmpstring76;
      List<global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore> tmpsubValue78;
      int fieldNumberCopy78;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        switch(fieldNumber)
        {
          case 1:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores(); ProtoReader.NoteObject(instance, source); }
            tmpstring76 = source.ReadString();
            if (tmpstring76 != null)
            {
              instance.LevelName = tmpstring76;
            }
            continue;
          case 2:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores(); ProtoReader.NoteObject(instance, source); }
            // Starts from the list already on the instance, so decoded entries are added to
            // existing ones; for example, an instance holding 2 entries read against a stream with
            // 3 ends with 5.
            tmpsubValue78 = (List<global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore>)instance.LeaderBoardEntries;
            // Keeps the original reference so the code can tell afterwards whether a new list had
            // to be created.
            List<global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore> oldVal79 = tmpsubValue78;
            if(tmpsubValue78 == null) tmpsubValue78 = new List<global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore>();
            // Saving the field number lets the loop below keep consuming consecutive entries with
            // the same number without going back to the outer switch.
            fieldNumberCopy78 = source.FieldNumber;
            do {
              // Passing null makes the nested Read construct a fresh LeaderBoardScore for every
              // element instead of reusing one object.
              global::PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore sitem = null;
              // The sub-item token limits the nested Read to this element's bytes, so its header
              // loop ends at the element boundary and EndSubItem returns the reader to the outer
              // message.
              SubItemToken token = ProtoReader.StartSubItem(source);
              sitem = Read(sitem, source);
              ProtoReader.EndSubItem(token, source);
              tmpsubValue78.Add(sitem);
            
            } while (source.TryReadFieldHeader(fieldNumberCopy78));
            // The setter is skipped when the original list was reused and runs only for a newly
            // created list; if entries are not contiguous on the wire, a later run finds this
            // now-assigned list and appends to it.
            oldVal79 = (object)oldVal79 == (object)tmpsubValue78 ? null : tmpsubValue78;
            if (oldVal79 != null)
            {
              instance.LeaderBoardEntries = oldVal79;
            }
            continue;
          default:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores(); ProtoReader.NoteObject(instance, source); }
            source.SkipField();
            continue;
        }
      }
      if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores(); ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    
    /// <summary>
    /// Writes a LootTableEntry as five scalar fields, 1 Weight, 2 NameId, 3 Amount, 4 Range and 5
    /// Unique, followed by each Requirement as its own field 6 sub-message; each zero, false or
    /// null scalar is left out.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry instance, global::ProtoBuf.ProtoWriter dest)
    {
      Type type = instance.GetType();
      if(type != typeof(global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry), type);
      int weight;
      string nameId;
      int amount;
      int range;
      bool unique;
      List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> valuerequirement;
      weight = instance.Weight;
      if(weight != default(int))
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(weight, dest);
        
      }
      
      nameId = instance.NameId;
      if(nameId != null)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoWriter.WriteString(nameId, dest);
        
      }
      amount = instance.Amount;
      if(amount != default(int))
      {
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(amount, dest);
        
      }
      
      range = instance.Range;
      if(range != default(int))
      {
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(range, dest);
        
      }
      
      unique = instance.Unique;
      // Only true is written, as the single varint byte 1; false is the default and omitted, so
      // the reader keeps the property's initial value for it.
      if(unique != default(bool))
      {
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(unique, dest);
        
      }
      
      // Same list rule as for leaderboard entries, a List<Requirement> or null, with each element
      // handed to the Requirement Write overload inside its own length-prefixed sub-item.
      valuerequirement = (List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>)instance.Requirements;
      if(valuerequirement != null)
      {
        foreach(global::PELVAVIO.Shared.vLatest.Generic.Requirement valueitem in valuerequirement)
        {
          ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
          SubItemToken token = ProtoWriter.StartSubItem(valueitem, dest);
          Write(valueitem, dest);
          ProtoWriter.EndSubItem(token, dest);
        }
      }
    }
    
    /// <summary>
    /// Reads fields 1 through 5 into the matching scalar properties and appends field 6 Requirement
    /// sub-messages to the instance's existing list, creating one only when it is null.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry Read(global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry instance, global::ProtoBuf.ProtoReader source)
    {
      int fieldNumber;
      string tmpstring92;
      List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> tmpsubValue98;
      int fieldNumberCopy98;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        switch(fieldNumber)
        {
          case 1:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry(); ProtoReader.NoteObject(instance, source); }
            instance.Weight = source.ReadInt32();
            continue;
          case 2:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry(); ProtoReader.NoteObject(instance, source); }
            tmpstring92 = source.ReadString();
            if (tmpstring92 != null)
            {
              instance.NameId = tmpstring92;
            }
            continue;
          case 3:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry(); ProtoReader.NoteObject(instance, source); }
            instance.Amount = source.ReadInt32();
            continue;
          case 4:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry(); ProtoReader.NoteObject(instance, source); }
            instance.Range = source.ReadInt32();
            continue;
          case 5:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry(); ProtoReader.NoteObject(instance, source); }
            instance.Unique = source.ReadBoolean();
            continue;
          case 6:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry(); ProtoReader.NoteObject(instance, source); }
            // Same pattern as LeaderBoardEntries: existing Requirements are kept, new ones are
            // appended, and the property setter runs only when a new list was created.
            tmpsubValue98 = (List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>)instance.Requirements;
            List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> oldVal99 = tmpsubValue98;
            if(tmpsubValue98 == null) tmpsubValue98 = new List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>();
            fieldNumberCopy98 = source.FieldNumber;
            do {
              global::PELVAVIO.Shared.vLatest.Generic.Requirement sitem = null;
              SubItemToken token = ProtoReader.StartSubItem(source);
              sitem = Read(sitem, source);
              ProtoReader.EndSubItem(token, source);
              tmpsubValue98.Add(sitem);
            
            } while (source.TryReadFieldHeader(fieldNumberCopy98));
            oldVal99 = (object)oldVal99 == (object)tmpsubValue98 ? null : tmpsubValue98;
            if (oldVal99 != null)
            {
              instance.Requirements = oldVal99;
            }
            continue;
          default:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry(); ProtoReader.NoteObject(instance, source); }
            source.SkipField();
            continue;
        }
      }
      if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry(); ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    
    /// <summary>
    /// Writes KeyId, NameId and Amount as fields 1, 2 and 3; a zero KeyId or Amount and a null
    /// NameId produce no bytes, so an all-default table encodes as an empty message.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable instance, global::ProtoBuf.ProtoWriter dest)
    {
      Type type = instance.GetType();
      if(type != typeof(global::PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable), type);
      int keyId;
      string nameId;
      int amount;
      keyId = instance.KeyId;
      if(keyId != default(int))
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(keyId, dest);
        
      }
      
      nameId = instance.NameId;
      if(nameId != null)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoWriter.WriteString(nameId, dest);
        
      }
      amount = instance.Amount;
      if(amount != default(int))
      {
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(amount, dest);
        
      }
      
    }
    
    /// <summary>
    /// Maps fields 1, 2 and 3 back to KeyId, NameId and Amount; when reading into an existing
    /// instance, any field missing from the stream keeps its old value rather than being reset to
    /// zero.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable Read(global::PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable instance, global::ProtoBuf.ProtoReader source)
    {
      int fieldNumber;
      string tmpstring105;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        switch(fieldNumber)
        {
          case 1:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable(); ProtoReader.NoteObject(instance, source); }
            instance.KeyId = source.ReadInt32();
            continue;
          case 2:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable(); ProtoReader.NoteObject(instance, source); }
            tmpstring105 = source.ReadString();
            if (tmpstring105 != null)
            {
              instance.NameId = tmpstring105;
            }
            continue;
          case 3:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable(); ProtoReader.NoteObject(instance, source); }
            instance.Amount = source.ReadInt32();
            continue;
          default:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable(); ProtoReader.NoteObject(instance, source); }
            source.SkipField();
            continue;
        }
      }
      if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable(); ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    
    /// <summary>
    /// Same data as KeyedLootDropTable without the key, but numbered differently: NameId is field 1
    /// and Amount field 2, so the two types' field numbers do not line up.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.Generic.LootDropTable instance, global::ProtoBuf.ProtoWriter dest)
    {
      Type type = instance.GetType();
      if(type != typeof(global::PELVAVIO.Shared.vLatest.Generic.LootDropTable)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.LootDropTable), type);
      string tmpstring108;
      int amount;
      tmpstring108 = instance.NameId;
      if(tmpstring108 != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(tmpstring108, dest);
        
      }
      
      amount = instance.Amount;
      if(amount != default(int))
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(amount, dest);
        
      }
      
    }
    
    /// <summary>
    /// Reads NameId from field 1 and Amount from field 2; any other number, including a field 3, is
    /// skipped.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.Generic.LootDropTable Read(global::PELVAVIO.Shared.vLatest.Generic.LootDropTable instance, global::ProtoBuf.ProtoReader source)
    {
      int fieldNumber;
      string tmpstring109;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        switch(fieldNumber)
        {
          case 1:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootDropTable(); ProtoReader.NoteObject(instance, source); }
            tmpstring109 = source.ReadString();
            if (tmpstring109 != null)
            {
              instance.NameId = tmpstring109;
            }
            continue;
          case 2:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootDropTable(); ProtoReader.NoteObject(instance, source); }
            instance.Amount = source.ReadInt32();
            continue;
          default:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootDropTable(); ProtoReader.NoteObject(instance, source); }
            source.SkipField();
            continue;
        }
      }
      if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootDropTable(); ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    
    /// <summary>
    /// Writes NameId as field 1, the integer UniqueId as field 2 and Amount as field 3; unlike
    /// LeaderBoardScore's string UniqueId, this one is an int32 varint, so a zero is omitted.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo instance, global::ProtoBuf.ProtoWriter dest)
    {
      Type type = instance.GetType();
      if(type != typeof(global::PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo), type);
      string nameId;
      int uniqueId;
      int amount;
      nameId = instance.NameId;
      if(nameId != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(nameId, dest);
        
      }
      
      uniqueId = instance.UniqueId;
      if(uniqueId != default(int))
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(uniqueId, dest);
        
      }
      
      amount = instance.Amount;
      if(amount != default(int))
      {
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(amount, dest);
        
      }
      
    }
    
    private static global::PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo Read(global::PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo instance, global::ProtoBuf.ProtoReader source)
    {
      int fieldNumber;
      string tmpstring111;
      // Shared scratch value for fields 2 and 3; each case assigns it before use, so no value
      // carries over between them.
      int num112;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        switch(fieldNumber)
        {
          case 1:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo(); ProtoReader.NoteObject(instance, source); }
            tmpstring111 = source.ReadString();
            if (tmpstring111 != null)
            {
              instance.NameId = tmpstring111;
            }
            continue;
          case 2:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo(); ProtoReader.NoteObject(instance, source); }
            num112 = source.ReadInt32();
            instance.UniqueId = num112;
            continue;
          case 3:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo(); ProtoReader.NoteObject(instance, source); }
            num112 = source.ReadInt32();
            instance.Amount = num112;
            continue;
          default:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo(); ProtoReader.NoteObject(instance, source); }
            source.SkipField();
            continue;
        }
      }
      if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo(); ProtoReader.NoteObject(instance, source); }
      return instance;
    }
    
    /// <summary>
    /// Writes only the Content list, each LootDropResult as a separate field 1 sub-message through
    /// its own Write overload; a null or empty list yields an empty message.
    /// </summary>
    private static void Write(global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer instance, global::ProtoBuf.ProtoWriter dest)
    {
      Type type = instance.GetType();
      if(type != typeof(global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer), type);
      List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult> valueresult;
      valueresult = (List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult>)instance.Content;
      if(valueresult != null)
      {
        foreach(global::PELVAVIO.Shared.vLatest.Generic.LootDropResult valueitem in valueresult)
        {
          // Each element gets header (1 << 3) | 2 = 10, followed by its length prefix and the
          // nested fields.
          ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
          SubItemToken token = ProtoWriter.StartSubItem(valueitem, dest);
          Write(valueitem, dest);
          ProtoWriter.EndSubItem(token, dest);
        }
      }
    }
    
    /// <summary>
    /// Field 1 entries are appended to the existing Content list or to a new one; an empty message
    /// returns an instance whose Content is whatever its constructor set.
    /// </summary>
    private static global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer Read(global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer instance, global::ProtoBuf.ProtoReader source)
    {
      int fieldNumber;
      List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult> tmpsubValue118;
      int fieldNumberCopy118;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        switch(fieldNumber)
        {
          case 1:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer(); ProtoReader.NoteObject(instance, source); }
            tmpsubValue118 = (List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult>)instance.Content;
            List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult> oldVal119 = tmpsubValue118;
            if(tmpsubValue118 == null) tmpsubValue118 = new List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult>();
            // This saved number drives the do-while below, which keeps reading while the next
            // header repeats field 1.
            fieldNumberCopy118 = source.FieldNumber;
            do {
              global::PELVAVIO.Shared.vLatest.Generic.LootDropResult sitem = null;
              SubItemToken token = ProtoReader.StartSubItem(source);
              sitem = Read(sitem, source);
              ProtoReader.EndSubItem(token, source);
              tmpsubValue118.Add(sitem);
            
            } while (source.TryReadFieldHeader(fieldNumberCopy118));
            // Content is reassigned only when the list was created here; an existing list was
            // already changed in place.
            oldVal119 = (object)oldVal119 == (object)tmpsubValue118 ? null : tmpsubValue118;
            if (oldVal119 != null)
            {
              instance.Content = oldVal119;
            }
            continue;
          default:
            if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer(); ProtoReader.NoteObject(instance, source); }
            source.SkipField();
            continue;
        }
      }
      if(instance == null) { instance = new global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer(); ProtoReader.NoteObject(instance, source); }
      return instance;
    }
  }
  
}
#pragma warning restore CS1591, CS0612, CS3021
