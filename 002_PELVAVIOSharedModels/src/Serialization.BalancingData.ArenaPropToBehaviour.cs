/*
 * Converts balancing records to and from the protocol buffer wire format by hand, as part of a
 * TypeModel. The Read overloads rebuild ArenaPropBalancingData and AttackEffectBalancingData from
 * a ProtoReader, and the Write overloads emit AttackEffectBalancingData and BehaviourBalancingData
 * to a ProtoWriter. Each Read walks field headers until the reader reports zero. It creates its
 * target lazily, registers it with NoteObject, and merges into any instance passed in rather than
 * replacing it. Dictionary fields travel as repeated length-delimited entries encoded by the
 * KeyValuePair overloads of Read and Write, each wrapped in a StartSubItem/EndSubItem pair that
 * must stay balanced.
 */
namespace PELVAVIO.Shared.Models
{
  using ProtoBuf;
  using ProtoBuf.Meta;
  public sealed partial class Serialization : TypeModel
  {
    /// <summary>
    /// Decodes one ArenaPropBalancingData message and returns it, filling the instance the caller
    /// passed when there is one. Fields 1 and 2 are strings, fields 3 to 6 and 11 are maps, fields
    /// 7 to 10 are booleans, and any other field number is skipped. The returned object is never
    /// null, even when the message is empty.
    /// </summary>
    static private PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData value, ProtoBuf.ProtoReader reader)
    {
      // Holds the field number of the current header, the tag shifted right by three bits: header
      // byte 0x0A gives 0x0A >> 3 = 1 (NameId) with wire type 0x0A & 7 = 2, a length-delimited
      // value.
      int field;
      // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
      // loop, so fields may arrive in any order and each is handled as it comes.
      while ((field = reader.ReadFieldHeader()) > 0)
        switch (field)
        {
          case 1:
            {
              // Every case first makes sure an instance exists, so a message holding only unknown
              // fields still yields an object; NoteObject registers the new object with the reader
              // as soon as it is created.
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // A length-delimited string is read in full here; whatever NameId held before is
              // replaced only by a non-null result, so merging never wipes an existing value with
              // null.
              string text = reader.ReadString();
              if (text != null)
              {
                value.NameId = text;
                break;
              }
              break;
            }
          case 2:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // AssetId follows the same rule as NameId: a null result from ReadString leaves the
              // property as it was.
              string text = reader.ReadString();
              if (text != null)
              {
                value.AssetId = text;
                break;
              }
              break;
            }
          case 3:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // The map is merged: entries are added to the dictionary the object already holds,
              // and a new dictionary is created only when the property is null.
              System.Collections.Generic.Dictionary<string, float> items = value.RecieveHitEffects;
              System.Collections.Generic.Dictionary<string, float> original = items;
              if (items == null)
                items = new System.Collections.Generic.Dictionary<string, float>();
              // The field number is kept so the do/while can consume consecutive headers of the
              // same field; each map entry is a separate header plus length-delimited body, so
              // three entries of field 3 arrive as three 0x1A-prefixed blocks.
              int fieldNumber = reader.FieldNumber;
              do
              {
                // Adding through ICollection goes to Dictionary.Add, which throws
                // ArgumentException for a key already present, so a key repeated in the stream, or
                // one already in a merged dictionary, fails the read instead of overwriting.
                System.Collections.Generic.Dictionary<string, float> target = items;
                // Each entry starts from a default pair, so the KeyValuePair overload of Read
                // fills key and value from scratch rather than carrying data over from the
                // previous entry.
                System.Collections.Generic.KeyValuePair<string, float> emptyPair = new System.Collections.Generic.KeyValuePair<string, float>();
                System.Collections.Generic.KeyValuePair<string, float> pair = emptyPair;
                // StartSubItem bounds the reader to this entry's length prefix so the pair reader
                // sees only the entry's own bytes; EndSubItem must follow to restore the outer
                // message's bounds before the next header is read.
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                System.Collections.Generic.KeyValuePair<string, float> readPair = PELVAVIO.Shared.Models.Serialization.Read(pair, reader);
                ProtoReader.EndSubItem(token, reader);
                ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, float>>)target).Add(readPair);
              }
              while (reader.TryReadFieldHeader(fieldNumber));
              // original becomes null when the existing dictionary was filled in place, so the
              // property is left alone; only a newly created dictionary needs to be assigned back.
              original = object.ReferenceEquals(original, items) ? null : items;
              if (original != null)
              {
                value.RecieveHitEffects = original;
                break;
              }
              break;
            }
          case 4:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // Same merge-and-append scheme as field 3, for the TurnEffects map; duplicate keys
              // throw in the same way.
              System.Collections.Generic.Dictionary<string, float> items = value.TurnEffects;
              System.Collections.Generic.Dictionary<string, float> original = items;
              if (items == null)
                items = new System.Collections.Generic.Dictionary<string, float>();
              int fieldNumber = reader.FieldNumber;
              do
              {
                System.Collections.Generic.Dictionary<string, float> target = items;
                System.Collections.Generic.KeyValuePair<string, float> emptyPair = new System.Collections.Generic.KeyValuePair<string, float>();
                System.Collections.Generic.KeyValuePair<string, float> pair = emptyPair;
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                System.Collections.Generic.KeyValuePair<string, float> readPair = PELVAVIO.Shared.Models.Serialization.Read(pair, reader);
                ProtoReader.EndSubItem(token, reader);
                ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, float>>)target).Add(readPair);
              }
              while (reader.TryReadFieldHeader(fieldNumber));
              // Assigns only when a fresh dictionary was created because TurnEffects was null.
              original = object.ReferenceEquals(original, items) ? null : items;
              if (original != null)
              {
                value.TurnEffects = original;
                break;
              }
              break;
            }
          case 5:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // DeathEffects is read exactly like the other string-to-float maps, one
              // length-delimited entry per header of field 5.
              System.Collections.Generic.Dictionary<string, float> items = value.DeathEffects;
              System.Collections.Generic.Dictionary<string, float> original = items;
              if (items == null)
                items = new System.Collections.Generic.Dictionary<string, float>();
              int fieldNumber = reader.FieldNumber;
              do
              {
                System.Collections.Generic.Dictionary<string, float> target = items;
                System.Collections.Generic.KeyValuePair<string, float> emptyPair = new System.Collections.Generic.KeyValuePair<string, float>();
                System.Collections.Generic.KeyValuePair<string, float> pair = emptyPair;
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                System.Collections.Generic.KeyValuePair<string, float> readPair = PELVAVIO.Shared.Models.Serialization.Read(pair, reader);
                ProtoReader.EndSubItem(token, reader);
                ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, float>>)target).Add(readPair);
              }
              while (reader.TryReadFieldHeader(fieldNumber));
              original = object.ReferenceEquals(original, items) ? null : items;
              if (original != null)
              {
                value.DeathEffects = original;
                break;
              }
              break;
            }
          case 6:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // DealHitEffects uses field 6 and the same entry-by-entry merge.
              System.Collections.Generic.Dictionary<string, float> items = value.DealHitEffects;
              System.Collections.Generic.Dictionary<string, float> original = items;
              if (items == null)
                items = new System.Collections.Generic.Dictionary<string, float>();
              int fieldNumber = reader.FieldNumber;
              do
              {
                System.Collections.Generic.Dictionary<string, float> target = items;
                System.Collections.Generic.KeyValuePair<string, float> emptyPair = new System.Collections.Generic.KeyValuePair<string, float>();
                System.Collections.Generic.KeyValuePair<string, float> pair = emptyPair;
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                System.Collections.Generic.KeyValuePair<string, float> readPair = PELVAVIO.Shared.Models.Serialization.Read(pair, reader);
                ProtoReader.EndSubItem(token, reader);
                ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, float>>)target).Add(readPair);
              }
              while (reader.TryReadFieldHeader(fieldNumber));
              original = object.ReferenceEquals(original, items) ? null : items;
              if (original != null)
              {
                value.DealHitEffects = original;
                break;
              }
              break;
            }
          case 7:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // ReadBoolean consumes a varint; unlike strings and maps, booleans are assigned
              // every time, so when field 7 appears twice the later value wins.
              bool flag = reader.ReadBoolean();
              value.PigActivation = flag;
              break;
            }
          case 8:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // FlockerActivation, field 8, is overwritten by each occurrence just like field 7.
              bool flag = reader.ReadBoolean();
              value.FlockerActivation = flag;
              break;
            }
          case 9:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // PropActivation, field 9, follows the same last-value-wins rule.
              bool flag = reader.ReadBoolean();
              value.PropActivation = flag;
              break;
            }
          case 10:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // RangeActivation, field 10, follows the same last-value-wins rule.
              bool flag = reader.ReadBoolean();
              value.RangeActivation = flag;
              break;
            }
          case 11:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // Parameters maps strings to strings, so the entries go through the string-to-string
              // overload of the pair reader; the merge and duplicate-key behaviour match the float
              // maps.
              System.Collections.Generic.Dictionary<string, string> items = value.Parameters;
              System.Collections.Generic.Dictionary<string, string> original = items;
              if (items == null)
                items = new System.Collections.Generic.Dictionary<string, string>();
              int fieldNumber = reader.FieldNumber;
              do
              {
                System.Collections.Generic.Dictionary<string, string> target = items;
                System.Collections.Generic.KeyValuePair<string, string> emptyPair = new System.Collections.Generic.KeyValuePair<string, string>();
                System.Collections.Generic.KeyValuePair<string, string> pair = emptyPair;
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                // The pair type of the argument chooses the string-to-string Read overload for
                // this entry.
                System.Collections.Generic.KeyValuePair<string, string> readPair = PELVAVIO.Shared.Models.Serialization.Read(pair, reader);
                ProtoReader.EndSubItem(token, reader);
                ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, string>>)target).Add(readPair);
              }
              while (reader.TryReadFieldHeader(fieldNumber));
              // As with the other maps, only a dictionary created here is written back to
              // Parameters.
              original = object.ReferenceEquals(original, items) ? null : items;
              if (original != null)
              {
                value.Parameters = original;
                break;
              }
              break;
            }
          // Field numbers outside 1 to 11 land here.
          default:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // SkipField consumes the unknown field's payload according to its wire type, so
              // messages carrying extra fields can still be read; the instance is still created
              // first.
              reader.SkipField();
              break;
            }
        }
      // A message with no fields never enters the switch, so the instance is created here;
      // together with the per-case creation this guarantees a non-null return.
      if (value == null)
      {
        PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData();
        ProtoReader.NoteObject(created, reader);
        value = created;
      }
      return value;
    }
    /// <summary>
    /// Encodes an AttackEffectBalancingData as field 1 NameId, field 2 Component, field 3
    /// Parameters map and field 4 Triggers. Null strings and null collections are omitted entirely,
    /// so a reader merging into an existing object keeps whatever that object already had for them.
    /// </summary>
    static private void Write(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData value, ProtoBuf.ProtoWriter writer)
    {
      // Only the exact type is accepted; a derived instance is rejected through
      // ThrowUnexpectedSubtype rather than written in the base layout.
      if (value.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData))
        TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData), value.GetType());
      string nameId = value.NameId;
      if (nameId != null)
      {
        // Field 1 with wire type String encodes as header byte 0x0A followed by a length prefix
        // and the UTF-8 bytes of the string.
        ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
        ProtoWriter.WriteString(nameId, writer);
      }
      string component = value.Component;
      if (component != null)
      {
        // Component goes out as field 2, header byte 0x12, only when it is not null.
        ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        ProtoWriter.WriteString(component, writer);
      }
      System.Collections.Generic.Dictionary<string, float> parameters = value.Parameters;
      if (parameters != null)
      {
        // Entries are written in the dictionary's enumeration order, so the byte output follows
        // that order and not key order; a reader rebuilding a dictionary does not depend on it.
        System.Collections.Generic.Dictionary<string, float>.Enumerator parameterEnumerator = parameters.GetEnumerator();
        try
        {
          while (parameterEnumerator.MoveNext())
          {
            System.Collections.Generic.KeyValuePair<string, float> pair = parameterEnumerator.Current;
            // Each entry gets its own field-3 header, byte 0x1A, and a length-delimited body
            // produced by the KeyValuePair overload of Write; StartSubItem and EndSubItem must
            // pair up around every entry.
            ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            PELVAVIO.Shared.Models.Serialization.Write(pair, writer);
            ProtoWriter.EndSubItem(token, writer);
          }
        }
        finally
        {
          // The struct enumerator is disposed in finally, as foreach would do, even when writing
          // an entry throws.
          parameterEnumerator.Dispose();
        }
      }
      // A null list writes nothing for field 4, while an empty list also writes nothing, so the
      // two cannot be told apart after a round trip.
      System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers> triggers = value.Triggers;
      if (triggers != null)
      {
        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers>.Enumerator triggerEnumerator = triggers.GetEnumerator();
        try
        {
          while (triggerEnumerator.MoveNext())
          {
            PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers trigger = triggerEnumerator.Current;
            // Triggers are written unpacked: each element carries its own field-4 varint header,
            // byte 0x20, so the list [2, 5] becomes 0x20 0x02 0x20 0x05; the reader below also
            // accepts the packed form.
            ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            // Only underlying values 0 to 22 are written; any other number cast into the enum
            // reaches ThrowEnumException, so the write stops after the header and the fields
            // already emitted.
            switch ((int)trigger)
            {
              case 0:
                {
                  ProtoWriter.WriteInt32((int)0, writer);
                  break;
                }
              case 1:
                {
                  ProtoWriter.WriteInt32((int)1, writer);
                  break;
                }
              case 2:
                {
                  ProtoWriter.WriteInt32((int)2, writer);
                  break;
                }
              case 3:
                {
                  ProtoWriter.WriteInt32((int)3, writer);
                  break;
                }
              case 4:
                {
                  ProtoWriter.WriteInt32((int)4, writer);
                  break;
                }
              case 5:
                {
                  ProtoWriter.WriteInt32((int)5, writer);
                  break;
                }
              case 6:
                {
                  ProtoWriter.WriteInt32((int)6, writer);
                  break;
                }
              case 7:
                {
                  ProtoWriter.WriteInt32((int)7, writer);
                  break;
                }
              case 8:
                {
                  ProtoWriter.WriteInt32((int)8, writer);
                  break;
                }
              case 9:
                {
                  ProtoWriter.WriteInt32((int)9, writer);
                  break;
                }
              case 10:
                {
                  ProtoWriter.WriteInt32((int)10, writer);
                  break;
                }
              case 11:
                {
                  ProtoWriter.WriteInt32((int)11, writer);
                  break;
                }
              case 12:
                {
                  ProtoWriter.WriteInt32((int)12, writer);
                  break;
                }
              case 13:
                {
                  ProtoWriter.WriteInt32((int)13, writer);
                  break;
                }
              case 14:
                {
                  ProtoWriter.WriteInt32((int)14, writer);
                  break;
                }
              case 15:
                {
                  ProtoWriter.WriteInt32((int)15, writer);
                  break;
                }
              case 16:
                {
                  ProtoWriter.WriteInt32((int)16, writer);
                  break;
                }
              case 17:
                {
                  ProtoWriter.WriteInt32((int)17, writer);
                  break;
                }
              case 18:
                {
                  ProtoWriter.WriteInt32((int)18, writer);
                  break;
                }
              case 19:
                {
                  ProtoWriter.WriteInt32((int)19, writer);
                  break;
                }
              case 20:
                {
                  ProtoWriter.WriteInt32((int)20, writer);
                  break;
                }
              case 21:
                {
                  ProtoWriter.WriteInt32((int)21, writer);
                  break;
                }
              case 22:
                {
                  ProtoWriter.WriteInt32((int)22, writer);
                  break;
                }
              default:
                {
                  // Throwing here leaves a field-4 header without a value in the output.
                  ProtoWriter.ThrowEnumException(writer, trigger);
                  break;
                }
            }
          }
        }
        finally
        {
          triggerEnumerator.Dispose();
        }
      }
    }
    /// <summary>
    /// Decodes an AttackEffectBalancingData, filling the passed instance when there is one, as the
    /// ArenaProp reader does. Field 3 is a string-to-float map, field 4 a list of
    /// AttackEffectTriggers that may arrive packed or unpacked, and other fields are skipped; the
    /// result is never null.
    /// </summary>
    static private PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData value, ProtoBuf.ProtoReader reader)
    {
      // trigger is shared by both decoding loops below and overwritten for each element just
      // before that element is added.
      PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers trigger = default(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers);
      int field;
      while ((field = reader.ReadFieldHeader()) > 0)
        switch (field)
        {
          case 1:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // As elsewhere, a null string leaves NameId unchanged.
              string text = reader.ReadString();
              if (text != null)
              {
                value.NameId = text;
                break;
              }
              break;
            }
          case 2:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // Component keeps its previous value when the string read here is null.
              string text = reader.ReadString();
              if (text != null)
              {
                value.Component = text;
                break;
              }
              break;
            }
          case 3:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // Parameters is merged the same way as the ArenaProp maps: appended in place, with a
              // duplicate key throwing ArgumentException from Dictionary.Add.
              System.Collections.Generic.Dictionary<string, float> items = value.Parameters;
              System.Collections.Generic.Dictionary<string, float> original = items;
              if (items == null)
                items = new System.Collections.Generic.Dictionary<string, float>();
              int fieldNumber = reader.FieldNumber;
              do
              {
                System.Collections.Generic.Dictionary<string, float> target = items;
                System.Collections.Generic.KeyValuePair<string, float> emptyPair = new System.Collections.Generic.KeyValuePair<string, float>();
                System.Collections.Generic.KeyValuePair<string, float> pair = emptyPair;
                // Each map entry is a bounded sub-item, so the pair reader cannot run past the
                // entry's length prefix.
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                System.Collections.Generic.KeyValuePair<string, float> readPair = PELVAVIO.Shared.Models.Serialization.Read(pair, reader);
                ProtoReader.EndSubItem(token, reader);
                ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, float>>)target).Add(readPair);
              }
              while (reader.TryReadFieldHeader(fieldNumber));
              // Writes Parameters back only when a new dictionary had to be created.
              original = object.ReferenceEquals(original, items) ? null : items;
              if (original != null)
              {
                value.Parameters = original;
                break;
              }
              break;
            }
          case 4:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              // Triggers are appended to an existing list rather than replacing it; List allows
              // repeats, so merging into an object that already has triggers keeps the old ones
              // ahead of the new ones.
              System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers> items = value.Triggers;
              System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers> original = items;
              if (items == null)
                items = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers>();
              // The wire type tells the two layouts apart: a varint (wire type 0) means unpacked
              // elements, each with its own header, while String (wire type 2) means one packed
              // length-delimited block of varints.
              if (reader.WireType != ProtoBuf.WireType.String)
              {
                // The unpacked loop keeps consuming headers while the next one is again field 4,
                // so [2, 5] as 0x20 0x02 0x20 0x05 takes two passes.
                int fieldNumber = reader.FieldNumber;
                do
                {
                  System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers> target = items;
                  // The varint is checked against 0 to 22, the same range the writer accepts; for
                  // example a raw 23 goes to ThrowEnumException and aborts the whole read instead
                  // of adding an unknown trigger.
                  int rawValue = reader.ReadInt32();
                  switch (rawValue)
                  {
                    case 0:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)0;
                        break;
                      }
                    case 1:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)1;
                        break;
                      }
                    case 2:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)2;
                        break;
                      }
                    case 3:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)3;
                        break;
                      }
                    case 4:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)4;
                        break;
                      }
                    case 5:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)5;
                        break;
                      }
                    case 6:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)6;
                        break;
                      }
                    case 7:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)7;
                        break;
                      }
                    case 8:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)8;
                        break;
                      }
                    case 9:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)9;
                        break;
                      }
                    case 10:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)10;
                        break;
                      }
                    case 11:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)11;
                        break;
                      }
                    case 12:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)12;
                        break;
                      }
                    case 13:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)13;
                        break;
                      }
                    case 14:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)14;
                        break;
                      }
                    case 15:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)15;
                        break;
                      }
                    case 16:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)16;
                        break;
                      }
                    case 17:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)17;
                        break;
                      }
                    case 18:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)18;
                        break;
                      }
                    case 19:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)19;
                        break;
                      }
                    case 20:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)20;
                        break;
                      }
                    case 21:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)21;
                        break;
                      }
                    case 22:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)22;
                        break;
                      }
                    default:
                      {
                        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers), rawValue);
                        break;
                      }
                  }
                  // For every valid value, trigger was just set by the switch, so the element
                  // added is the one decoded on this pass.
                  target.Add(trigger);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
              }
              else
              {
                // Packed form, for example 0x22 0x02 0x02 0x05: field 4, wire type 2, length 2,
                // then the varints 2 and 5; StartSubItem bounds the reader to those 2 bytes.
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                // HasSubValue stays true while bytes remain inside the packed block, so the loop
                // reads exactly the varints the length prefix covers and adds nothing for an empty
                // block.
                while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                {
                  System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers> target = items;
                  // Values in the packed block face the same 0 to 22 range check as unpacked ones.
                  int rawValue = reader.ReadInt32();
                  switch (rawValue)
                  {
                    case 0:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)0;
                        break;
                      }
                    case 1:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)1;
                        break;
                      }
                    case 2:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)2;
                        break;
                      }
                    case 3:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)3;
                        break;
                      }
                    case 4:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)4;
                        break;
                      }
                    case 5:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)5;
                        break;
                      }
                    case 6:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)6;
                        break;
                      }
                    case 7:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)7;
                        break;
                      }
                    case 8:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)8;
                        break;
                      }
                    case 9:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)9;
                        break;
                      }
                    case 10:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)10;
                        break;
                      }
                    case 11:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)11;
                        break;
                      }
                    case 12:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)12;
                        break;
                      }
                    case 13:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)13;
                        break;
                      }
                    case 14:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)14;
                        break;
                      }
                    case 15:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)15;
                        break;
                      }
                    case 16:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)16;
                        break;
                      }
                    case 17:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)17;
                        break;
                      }
                    case 18:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)18;
                        break;
                      }
                    case 19:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)19;
                        break;
                      }
                    case 20:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)20;
                        break;
                      }
                    case 21:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)21;
                        break;
                      }
                    case 22:
                      {
                        trigger = (PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)22;
                        break;
                      }
                    default:
                      {
                        reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers), rawValue);
                        break;
                      }
                  }
                  target.Add(trigger);
                }
                // EndSubItem restores the outer message bounds so the field loop resumes right
                // after the packed block.
                ProtoReader.EndSubItem(token, reader);
              }
              // The list is assigned back only when it was created here because Triggers was null.
              original = object.ReferenceEquals(original, items) ? null : items;
              if (original != null)
              {
                value.Triggers = original;
                break;
              }
              break;
            }
          // Unknown field numbers are skipped after the instance is created, as in the ArenaProp
          // reader.
          default:
            {
              if (value == null)
              {
                PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData();
                ProtoReader.NoteObject(created, reader);
                value = created;
              }
              reader.SkipField();
              break;
            }
        }
      // Reached with value still null only for an empty message; the instance is created so the
      // caller never gets null.
      if (value == null)
      {
        PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData();
        ProtoReader.NoteObject(created, reader);
        value = created;
      }
      return value;
    }
    /// <summary>
    /// Encodes a BehaviourBalancingData as two optional string fields, 1 NameId and 2
    /// BehaviourTemplate, omitting either when it is null, so an object with both null writes zero
    /// bytes.
    /// </summary>
    static private void Write(PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData value, ProtoBuf.ProtoWriter writer)
    {
      // Like the other writers, this accepts only the exact type and throws for a subclass
      // instance.
      if (value.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData))
        TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData), value.GetType());
      string nameId = value.NameId;
      if (nameId != null)
      {
        ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
        ProtoWriter.WriteString(nameId, writer);
      }
      string behaviourTemplate = value.BehaviourTemplate;
      if (behaviourTemplate != null)
      {
        // Header byte 0x12 (field 2 shifted left three bits, ORed with wire type 2) precedes the
        // length-prefixed template string.
        ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        ProtoWriter.WriteString(behaviourTemplate, writer);
      }
    }
  }
}
