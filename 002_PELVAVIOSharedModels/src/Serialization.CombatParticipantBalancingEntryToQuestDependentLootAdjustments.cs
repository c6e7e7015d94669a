/*
 * Encodes and decodes three balancing records (CombatParticipantBalancingEntry, ReactionStrategy
 * and QuestDependentLootAdjustments) in the protobuf wire format, using protobuf-net's ProtoWriter
 * and ProtoReader. Each type has a Write that emits only non-null strings and non-default enums
 * under fixed field numbers. Its matching Read walks field headers until the message ends,
 * creating the target object when it first needs it and registering it with the reader. Enums
 * travel as explicit Int32 codes, so the switch tables in Write and Read must stay in step, and a
 * value outside a table throws on either side. Position and Rotation are framed as length-prefixed
 * sub-items and handed to their own Write and Read overloads. Fields a Read does not know are
 * skipped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization: TypeModel
    {
    /// <summary>
    /// Writes NameId, Position, Rotation, ParticipantType and OptionalParameter as fields 1 to 5,
    /// in that order. The caller must pass a non-null entry, because a.GetType() is evaluated
    /// before anything is written.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry a, ProtoWriter b)
    {
        // Only the exact type is accepted. An instance of a derived class throws here instead of
        // being written with its extra members silently dropped.
        if (!ReferenceEquals(a.GetType(), typeof(PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry)))
            TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry), a.GetType());
        var f = a.NameId;
        // A null NameId writes nothing, and the reader then leaves the property untouched. An
        // empty string is still written, as a header followed by a zero length.
        if(f != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, b);
            ProtoWriter.WriteString(f, b);
        }
        var g = a.Position;
        // A nested value is written as a length-delimited sub-item. StartSubItem reserves the
        // frame, the nested Write fills it, and EndSubItem closes it with the final length, so
        // these three calls must stay paired and in this order.
        if(g != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, b);
            SubItemToken h = ProtoWriter.StartSubItem(g, b);
            Write(g, b);
            ProtoWriter.EndSubItem(h, b);
        }
        var i = a.Rotation;
        // Rotation is framed the same way as Position, but under field 3. A null Rotation produces
        // no bytes at all.
        if(i != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, b);
            SubItemToken j = ProtoWriter.StartSubItem(i, b);
            Write(i, b);
            ProtoWriter.EndSubItem(j, b);
        }
        var k = a.ParticipantType;
        // Pig is treated as the default and is not written. A reader that never sees field 4
        // leaves ParticipantType at its default, so a round trip only holds if Pig is the enum's
        // default value.
        if (k != PELVAVIO.Shared.vLatest.Generic.ParticipantType.Pig)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            // Each enum member is mapped to a fixed code: Prop becomes 1 and Rubble becomes 2. A
            // value that is not a named member, such as a cast integer 7, reaches the default
            // branch and throws rather than writing an unknown code.
            switch (k)
            {
                case PELVAVIO.Shared.vLatest.Generic.ParticipantType.Pig:
                    ProtoWriter.WriteInt32((Int32)0, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ParticipantType.Prop:
                    ProtoWriter.WriteInt32((Int32)1, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ParticipantType.Rubble:
                    ProtoWriter.WriteInt32((Int32)2, b);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(b, k);
                    break;
            }
        }
        var l = a.OptionalParameter;
        // A null list writes nothing, and an empty list also writes nothing, so a reader cannot
        // tell these two cases apart.
        if(l != null)
        {
            var m = l;
            // The string list is written as a repeated field: each element gets its own field-5
            // header, so three strings produce three header-and-string pairs.
            foreach (var n in m)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, b);
                ProtoWriter.WriteString(n, b);
            }
        }
    }

    /// <summary>
    /// Reads one entry, either into the instance passed in as a or into a new one when a is null,
    /// and returns that instance. Fields absent from the stream leave the instance's current values
    /// in place.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry Read(PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry a, ProtoReader b)
    {
        // Holds the decoded enum. It is always overwritten by the switch in case 4 before it is
        // used, unless the switch throws first.
        var o = default(PELVAVIO.Shared.vLatest.Generic.ParticipantType);
        int field;
        // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item, which
        // ends the loop. Fields may arrive in any order and may repeat, and a later value replaces
        // an earlier one.
        while ((field = b.ReadFieldHeader()) > 0) switch(field)
        {
            case 1: {
                // The object is created only when the first field arrives. NoteObject registers it
                // with the reader straight away, before any of its members are filled in.
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry()), b);
                var p = b.ReadString();
                // The string is assigned only when ReadString returns a value, so a null result
                // keeps the existing NameId.
                if(p != null)
                    a.NameId = p;
                continue;
            }
            case 2: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry()), b);
                // The current Position is passed into the nested Read, so the incoming sub-item
                // merges into an existing object instead of replacing it. A new object is built
                // only when Position was null.
                var q = a.Position;
                var r = ProtoReader.StartSubItem(b);
                var s = Read(q, b);
                ProtoReader.EndSubItem(r, b);
                var t = s;
                // Position is reassigned only if the nested Read returns a value, which keeps a
                // non-null Position from ever being set back to null.
                if(t != null)
                    a.Position = t;
                continue;
            }
            case 3: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry()), b);
                // Rotation follows the same merge-into-existing pattern as Position, under its own
                // field 3 sub-item frame.
                var u = a.Rotation;
                var v = ProtoReader.StartSubItem(b);
                var w = Read(u, b);
                ProtoReader.EndSubItem(v, b);
                var x = w;
                if(x != null)
                    a.Rotation = x;
                continue;
            }
            case 4: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry()), b);
                // The code is mapped back through the same table Write uses. For example, a wire
                // value of 2 becomes Rubble, and a value of 3 reaches the default branch and
                // throws.
                var y = b.ReadInt32();
                switch (y)
                {
                    case (Int32)0:
                        o = (PELVAVIO.Shared.vLatest.Generic.ParticipantType)ParticipantType.Pig;
                        break;
                    case (Int32)1:
                        o = (PELVAVIO.Shared.vLatest.Generic.ParticipantType)ParticipantType.Prop;
                        break;
                    case (Int32)2:
                        o = (PELVAVIO.Shared.vLatest.Generic.ParticipantType)ParticipantType.Rubble;
                        break;
                    default:
                        b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.ParticipantType), y);
                        break;
                }
                var z = o;
                // ParticipantType is assigned only when field 4 is present. A stream that omits it
                // leaves whatever value the instance already held.
                a.ParticipantType = (PELVAVIO.Shared.vLatest.Generic.ParticipantType)z;
                continue;
            }
            case 5: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry()), b);
                // ab keeps the list the instance held before this field. This lets the code below
                // tell whether a new list had to be created.
                var aa = a.OptionalParameter;
                var ab = aa;
                if(aa == null)
                    aa = new List<String>();
                var y = b.FieldNumber;
                // The do/while consumes every consecutive field-5 entry in one pass.
                // TryReadFieldHeader only advances when the next header carries the same field
                // number.
                do aa.Add(b.ReadString()); while (b.TryReadFieldHeader(y));
                // If the existing list was reused, the strings were appended in place and no
                // assignment is needed. For example, an existing ["x"] followed by wire values "a"
                // and "b" becomes ["x","a","b"] rather than being replaced. Only a newly created
                // list is assigned back to the property.
                ab = ReferenceEquals(ab, aa) ? null : aa;
                var ac = ab;
                if(ac != null)
                    a.OptionalParameter = ac;
                continue;
            }
            // An unknown field still causes the object to be created, and SkipField then steps
            // over its payload according to the wire type. The break leaves the switch, and the
            // while loop reads the next header.
            default: if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry()), b);
                b.SkipField();
                break;
        }
        // An empty message, or one holding only unknown fields, still produces a registered
        // instance, so this Read never returns null.
        if (a == null)
            ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry()), b);
        return a;
    }

    /// <summary>
    /// Writes StartTrigger, StartTriggerValue, StopTrigger, StopTriggerValue, Type and Value as
    /// fields 1 to 6. Each trigger enum is followed by its string value field.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.Generic.ReactionStrategy a, ProtoWriter b)
    {
        if (!ReferenceEquals(a.GetType(), typeof(PELVAVIO.Shared.vLatest.Generic.ReactionStrategy)))
            TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.Generic.ReactionStrategy), a.GetType());
        var f = a.StartTrigger;
        // Never is the implicit default and is skipped. The same rule applies to StopTrigger,
        // which uses the same enum and the same mapping.
        if (f != PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.Never)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            // The trigger codes run from 0 for Never to 4 for HealthAbove. Field 3 below must use
            // exactly the same table, because Read decodes both trigger fields the same way.
            switch (f)
            {
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.Never:
                    ProtoWriter.WriteInt32((Int32)0, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.Enraged:
                    ProtoWriter.WriteInt32((Int32)1, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.NotEnraged:
                    ProtoWriter.WriteInt32((Int32)2, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.HealthBelow:
                    ProtoWriter.WriteInt32((Int32)3, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.HealthAbove:
                    ProtoWriter.WriteInt32((Int32)4, b);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(b, f);
                    break;
            }
        }
        var g = a.StartTriggerValue;
        // StartTriggerValue is a string and is skipped when null. Nothing here links it to
        // StartTrigger, so a value can be written even when the trigger is Never.
        if(g != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, b);
            ProtoWriter.WriteString(g, b);
        }
        var h = a.StopTrigger;
        if (h != PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.Never)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
            switch (h)
            {
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.Never:
                    ProtoWriter.WriteInt32((Int32)0, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.Enraged:
                    ProtoWriter.WriteInt32((Int32)1, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.NotEnraged:
                    ProtoWriter.WriteInt32((Int32)2, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.HealthBelow:
                    ProtoWriter.WriteInt32((Int32)3, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger.HealthAbove:
                    ProtoWriter.WriteInt32((Int32)4, b);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(b, h);
                    break;
            }
        }
        var k = a.StopTriggerValue;
        // StopTriggerValue goes in field 4, and a null value is omitted the same way as the other
        // string fields.
        if(k != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, b);
            ProtoWriter.WriteString(k, b);
        }
        var l = a.Type;
        // None is the unwritten default. If it is not also the enum's zero value, a reader
        // that misses field 5 would disagree with the writer.
        if (l != PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.None)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
            // The Type codes run from 0 for None to 5 for ExecuteBehaviour. Any other value throws
            // here instead of being written.
            switch (l)
            {
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.None:
                    ProtoWriter.WriteInt32((Int32)0, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.IncreaseDamage:
                    ProtoWriter.WriteInt32((Int32)1, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.SetActiveSkill:
                    ProtoWriter.WriteInt32((Int32)2, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.SetPassiveSkill:
                    ProtoWriter.WriteInt32((Int32)3, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.AdjustTurnCounter:
                    ProtoWriter.WriteInt32((Int32)4, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType.ExecuteBehaviour:
                    ProtoWriter.WriteInt32((Int32)5, b);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(b, l);
                    break;
            }
        }
        var m = a.Value;
        // Value is the last field (6). A null Value is omitted, and the reader then keeps its
        // current Value.
        if(m != null)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, b);
            ProtoWriter.WriteString(m, b);
        }
    }

    /// <summary>
    /// Reads a ReactionStrategy into a, or into a new instance when a is null, and returns it. Only
    /// fields present in the stream overwrite properties.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.Generic.ReactionStrategy Read(PELVAVIO.Shared.vLatest.Generic.ReactionStrategy a, ProtoReader b)
    {
        // The single trigger local n serves both field 1 and field 3. Each case overwrites it
        // before assigning, so a StartTrigger value never leaks into StopTrigger.
        var n = default(PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger);
        var o = default(PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType);
        int field;
        while ((field = b.ReadFieldHeader()) > 0) switch(field)
        {
            case 1: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.ReactionStrategy()), b);
                // For example, a wire value of 3 sets StartTrigger to HealthBelow. A value of 9
                // throws through ThrowEnumException.
                var p = b.ReadInt32();
                switch (p)
                {
                    case (Int32)0:
                        n = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)ReactionStrategyTrigger.Never;
                        break;
                    case (Int32)1:
                        n = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)ReactionStrategyTrigger.Enraged;
                        break;
                    case (Int32)2:
                        n = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)ReactionStrategyTrigger.NotEnraged;
                        break;
                    case (Int32)3:
                        n = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)ReactionStrategyTrigger.HealthBelow;
                        break;
                    case (Int32)4:
                        n = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)ReactionStrategyTrigger.HealthAbove;
                        break;
                    default:
                        b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger), p);
                        break;
                }
                var q = n;
                a.StartTrigger = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)q;
                continue;
            }
            case 2: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.ReactionStrategy()), b);
                var r = b.ReadString();
                if(r != null)
                    a.StartTriggerValue = r;
                continue;
            }
            case 3: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.ReactionStrategy()), b);
                // StopTrigger is decoded with the same code table as StartTrigger, so the two
                // fields always agree on what each number means.
                var s = b.ReadInt32();
                switch (s)
                {
                    case (Int32)0:
                        n = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)ReactionStrategyTrigger.Never;
                        break;
                    case (Int32)1:
                        n = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)ReactionStrategyTrigger.Enraged;
                        break;
                    case (Int32)2:
                        n = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)ReactionStrategyTrigger.NotEnraged;
                        break;
                    case (Int32)3:
                        n = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)ReactionStrategyTrigger.HealthBelow;
                        break;
                    case (Int32)4:
                        n = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)ReactionStrategyTrigger.HealthAbove;
                        break;
                    default:
                        b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger), s);
                        break;
                }
                var t = n;
                a.StopTrigger = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)t;
                continue;
            }
            case 4: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.ReactionStrategy()), b);
                var u = b.ReadString();
                if(u != null)
                    a.StopTriggerValue = u;
                continue;
            }
            case 5: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.ReactionStrategy()), b);
                // The Type codes are decoded from 0 (None) to 5 (ExecuteBehaviour). A value of 6
                // or a negative number throws.
                var v = b.ReadInt32();
                switch (v)
                {
                    case (Int32)0:
                        o = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType)ReactionStrategyType.None;
                        break;
                    case (Int32)1:
                        o = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType)ReactionStrategyType.IncreaseDamage;
                        break;
                    case (Int32)2:
                        o = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType)ReactionStrategyType.SetActiveSkill;
                        break;
                    case (Int32)3:
                        o = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType)ReactionStrategyType.SetPassiveSkill;
                        break;
                    case (Int32)4:
                        o = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType)ReactionStrategyType.AdjustTurnCounter;
                        break;
                    case (Int32)5:
                        o = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType)ReactionStrategyType.ExecuteBehaviour;
                        break;
                    default:
                        b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType), v);
                        break;
                }
                var w = o;
                a.Type = (PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType)w;
                continue;
            }
            case 6: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.ReactionStrategy()), b);
                var x = b.ReadString();
                if(x != null)
                    a.Value = x;
                continue;
            }
            // Unknown field numbers, such as a field 7, are skipped after the instance has been
            // created, so a message that carries extra fields still reads without error.
            default: if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.ReactionStrategy()), b);
                b.SkipField();
                break;
        }
        // A ReactionStrategy with no fields on the wire still comes back as a new instance, never
        // null.
        if (a == null)
            ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.ReactionStrategy()), b);
        return a;
    }

    /// <summary>
    /// Numbers 0 to 8 for the spawn object type and 0 to 7 for the filter rule form the wire
    /// contract with the Read below. Reordering the enum members must not change these numbers.
    /// </summary>
    private static void Write(PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments a, ProtoWriter b)
    {
        // The exact-type check runs first and requires a to be non-null, in the same way as the
        // other Write methods.
        if (!ReferenceEquals(a.GetType(), typeof(PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments)))
            TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments), a.GetType());
        var f = a.SpawnObjectType;
        // QuestItemPerBattle (code 0) is not written. When Read merges into an existing instance
        // whose SpawnObjectType is something else, that old value survives, because the skipped
        // field never reassigns it.
        if (f != PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestItemPerBattle)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (f)
            {
                case PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestItemPerBattle:
                    ProtoWriter.WriteInt32((Int32)0, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestKillPig:
                    ProtoWriter.WriteInt32((Int32)1, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestKillPigWithTag:
                    ProtoWriter.WriteInt32((Int32)2, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestCombatTable:
                    ProtoWriter.WriteInt32((Int32)3, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.SpawnHotspot:
                    ProtoWriter.WriteInt32((Int32)4, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.SpawnMapItem:
                    ProtoWriter.WriteInt32((Int32)5, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.ScoutMarkerSpawnWeight:
                    ProtoWriter.WriteInt32((Int32)6, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.QuestRegion:
                    ProtoWriter.WriteInt32((Int32)7, b);
                    break;
                case PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType.HotspotUniqueQuestDrop:
                    ProtoWriter.WriteInt32((Int32)8, b);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(b, f);
                    break;
            }
        }
        var g = a.FilterId;
        // FilterId goes in field 2 as a length-prefixed string. A null FilterId is left out.
        if(g != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, b);
            ProtoWriter.WriteString(g, b);
        }
        var h = a.FileRule;
        // Equal is the skipped default for FileRule. The property name FileRule differs from
        // its type FilterRule, and it is used here as it stands.
        if (h != PELVAVIO.Shared.vLatest.BalancingData.FilterRule.Equal)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
            switch (h)
            {
                case PELVAVIO.Shared.vLatest.BalancingData.FilterRule.Equal:
                    ProtoWriter.WriteInt32((Int32)0, b);
                    break;
                case PELVAVIO.Shared.vLatest.BalancingData.FilterRule.NotEqual:
                    ProtoWriter.WriteInt32((Int32)1, b);
                    break;
                case PELVAVIO.Shared.vLatest.BalancingData.FilterRule.Contain:
                    ProtoWriter.WriteInt32((Int32)2, b);
                    break;
                case PELVAVIO.Shared.vLatest.BalancingData.FilterRule.NotContain:
                    ProtoWriter.WriteInt32((Int32)3, b);
                    break;
                case PELVAVIO.Shared.vLatest.BalancingData.FilterRule.ContainParts:
                    ProtoWriter.WriteInt32((Int32)4, b);
                    break;
                case PELVAVIO.Shared.vLatest.BalancingData.FilterRule.NotContainParts:
                    ProtoWriter.WriteInt32((Int32)5, b);
                    break;
                case PELVAVIO.Shared.vLatest.BalancingData.FilterRule.Always:
                    ProtoWriter.WriteInt32((Int32)6, b);
                    break;
                case PELVAVIO.Shared.vLatest.BalancingData.FilterRule.ContainAny:
                    ProtoWriter.WriteInt32((Int32)7, b);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(b, h);
                    break;
            }
        }
        // LootTableId is field 4, and a null value is omitted.
        var i = a.LootTableId;
        if(i != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, b);
            ProtoWriter.WriteString(i, b);
        }
        // IsUnique is written as a string in field 5, not as a boolean varint. Read must therefore
        // decode it with ReadString.
        var j = a.IsUnique;
        if(j != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, b);
            ProtoWriter.WriteString(j, b);
        }
    }

    /// <summary>
    /// Reads the five QuestDependentLootAdjustments fields into a, or into a new instance, and
    /// returns that instance. Fields absent from the stream keep their current values.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments Read(PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments a, ProtoReader b)
    {
        // k and l each receive their value from the switch in their own case, which either assigns
        // them before use or throws.
        var k = default(PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType);
        var l = default(PELVAVIO.Shared.vLatest.BalancingData.FilterRule);
        int field;
        while ((field = b.ReadFieldHeader()) > 0) switch(field)
        {
            case 1: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments()), b);
                // For example, a wire value of 6 becomes ScoutMarkerSpawnWeight and 8 becomes
                // HotspotUniqueQuestDrop. A value of 9 is rejected by ThrowEnumException.
                var m = b.ReadInt32();
                switch (m)
                {
                    case (Int32)0:
                        k = (PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType)QuestSpawnObjectType.QuestItemPerBattle;
                        break;
                    case (Int32)1:
                        k = (PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType)QuestSpawnObjectType.QuestKillPig;
                        break;
                    case (Int32)2:
                        k = (PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType)QuestSpawnObjectType.QuestKillPigWithTag;
                        break;
                    case (Int32)3:
                        k = (PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType)QuestSpawnObjectType.QuestCombatTable;
                        break;
                    case (Int32)4:
                        k = (PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType)QuestSpawnObjectType.SpawnHotspot;
                        break;
                    case (Int32)5:
                        k = (PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType)QuestSpawnObjectType.SpawnMapItem;
                        break;
                    case (Int32)6:
                        k = (PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType)QuestSpawnObjectType.ScoutMarkerSpawnWeight;
                        break;
                    case (Int32)7:
                        k = (PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType)QuestSpawnObjectType.QuestRegion;
                        break;
                    case (Int32)8:
                        k = (PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType)QuestSpawnObjectType.HotspotUniqueQuestDrop;
                        break;
                    default:
                        b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType), m);
                        break;
                }
                var n = k;
                a.SpawnObjectType = (PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType)n;
                continue;
            }
            case 2: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments()), b);
                var o = b.ReadString();
                if(o != null)
                    a.FilterId = o;
                continue;
            }
            case 3: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments()), b);
                // The filter rule codes 0 to 7 map back to Equal through ContainAny. The result is
                // stored in the FileRule property.
                var p = b.ReadInt32();
                switch (p)
                {
                    case (Int32)0:
                        l = (PELVAVIO.Shared.vLatest.BalancingData.FilterRule)FilterRule.Equal;
                        break;
                    case (Int32)1:
                        l = (PELVAVIO.Shared.vLatest.BalancingData.FilterRule)FilterRule.NotEqual;
                        break;
                    case (Int32)2:
                        l = (PELVAVIO.Shared.vLatest.BalancingData.FilterRule)FilterRule.Contain;
                        break;
                    case (Int32)3:
                        l = (PELVAVIO.Shared.vLatest.BalancingData.FilterRule)FilterRule.NotContain;
                        break;
                    case (Int32)4:
                        l = (PELVAVIO.Shared.vLatest.BalancingData.FilterRule)FilterRule.ContainParts;
                        break;
                    case (Int32)5:
                        l = (PELVAVIO.Shared.vLatest.BalancingData.FilterRule)FilterRule.NotContainParts;
                        break;
                    case (Int32)6:
                        l = (PELVAVIO.Shared.vLatest.BalancingData.FilterRule)FilterRule.Always;
                        break;
                    case (Int32)7:
                        l = (PELVAVIO.Shared.vLatest.BalancingData.FilterRule)FilterRule.ContainAny;
                        break;
                    default:
                        b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.FilterRule), p);
                        break;
                }
                var q = l;
                a.FileRule = (PELVAVIO.Shared.vLatest.BalancingData.FilterRule)q;
                continue;
            }
            case 4: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments()), b);
                var r = b.ReadString();
                if(r != null)
                    a.LootTableId = r;
                continue;
            }
            case 5: {
                if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments()), b);
                // IsUnique is read back as a string, matching how Write emits it. A null result
                // leaves the existing value in place.
                var s = b.ReadString();
                if(s != null)
                    a.IsUnique = s;
                continue;
            }
            // Fields this reader does not recognise are skipped after the instance is ensured, so
            // streams with additional fields still read cleanly.
            default: if (a == null)
                    ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments()), b);
                b.SkipField();
                break;
        }
        // As in the other Read methods, an input with no fields still yields a new registered
        // instance rather than null.
        if (a == null)
            ProtoReader.NoteObject((a = new PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments()), b);
        return a;
    }

    }
}
