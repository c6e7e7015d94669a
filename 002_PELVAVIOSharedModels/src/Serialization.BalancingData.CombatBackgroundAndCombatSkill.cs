/*
 * Converts balancing data between objects and the protobuf wire format, using protobuf-net's
 * low-level ProtoReader and ProtoWriter. Read builds a CombatBackgroundBalancingData from a
 * message's tagged fields, and Write emits a CombatSkillBalancingData, including its Pig subtype,
 * as tagged fields. Both sides key every property by a numeric field number, so writer and reader
 * must agree on those numbers. Nested Requirement messages, the Pig subtype and each dictionary
 * entry are passed to other Read or Write overloads. Each of those calls is framed by a start/end
 * sub-item pair that must stay balanced around it.
 */
namespace PELVAVIO.Shared.Models
{
    using global::System;
    using global::System.Collections.Generic;
    using ProtoBuf;
    using ProtoBuf.Meta;
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Reads fields until ReadFieldHeader returns 0, which marks the end of the current message
        /// or sub-item. The object is created on the first field and passed to NoteObject so the
        /// reader can track it. When a non-null obj is passed in, fields are merged onto it
        /// instead. A field number seen twice overwrites a scalar but appends to a list.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData obj, ProtoReader source)
        {
            int num;
            // The switch sits directly under the while, so each header is dispatched by its field
            // number and the loop then resumes with the next header.
            while((num = source.ReadFieldHeader()) > 0) switch(num)
            {
                case 1:
                    if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
                    // A null result leaves the current NameId untouched rather than clearing it;
                    // the other string cases follow the same rule.
                    string val = source.ReadString();if (val != null) obj.NameId = val;
                    break;
                case 2:
                    if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
                    string val0 = source.ReadString();if (val0 != null) obj.Filter = val0;
                    break;
                case 3:
                    {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
                        // Reuses a list the object already holds, so items from a later occurrence
                        // of field 3 append to the same list. oldList records whether a new list
                        // had to be made.
                        var listValue = obj.ShowRequirements; var oldList = listValue;
                        if (listValue == null) listValue = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>();
                        // TryReadFieldHeader consumes the next header only if it has this same
                        // number. A run of consecutive items, such as three field 3 entries, is
                        // therefore read in one pass of the do-loop, and any other number is left
                        // for the outer loop.
                        int fieldNumber = source.FieldNumber;
                        do {
                            // Each Requirement is its own length-prefixed sub-item. StartSubItem
                            // limits the nested Read to that length and EndSubItem closes it, so
                            // the pair must stay around the nested call.
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Passing null means each item starts with no existing object to merge
                            // into.
                            var item = Read((global::PELVAVIO.Shared.vLatest.Generic.Requirement)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            listValue.Add(item);
                        } while (source.TryReadFieldHeader(fieldNumber));
                        // The setter runs only when a new list was created; an existing list was
                        // already filled in place.
                        if(oldList != listValue) obj.ShowRequirements = listValue;
                        break;
                    }
                case 4:
                    if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
                    string val1 = source.ReadString();if (val1 != null) obj.AssetId = val1;
                    break;
                case 5:
                    if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
                    string val2 = source.ReadString();if (val2 != null) obj.AssetProviderId = val2;
                    break;
                case 6:
                    if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
                    string val3 = source.ReadString();if (val3 != null) obj.FallbackBattleground = val3;
                    break;
                case 7:
                    {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
                        // Same pattern as ShowRequirements, applied to field 7.
                        var listValue = obj.DownloadRequirements; var oldList = listValue;
                        if (listValue == null) listValue = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>();
                        int fieldNumber = source.FieldNumber;
                        do {
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var item = Read((global::PELVAVIO.Shared.vLatest.Generic.Requirement)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            listValue.Add(item);
                        } while (source.TryReadFieldHeader(fieldNumber));
                        if(oldList != listValue) obj.DownloadRequirements = listValue;
                        break;
                    }
                case 8:
                    {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
                        var listValue = obj.LoopingSounds; var oldList = listValue;
                        if (listValue == null) listValue = new global::System.Collections.Generic.List<string>();
                        int fieldNumber = source.FieldNumber;
                        do {
                            // Strings in fields 8 and 9 are plain length-delimited values, so they
                            // need no sub-item framing around ReadString.
                            listValue.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(fieldNumber));
                        if(oldList != listValue) obj.LoopingSounds = listValue;
                        break;
                    }
                case 9:
                    {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
                        var listValue = obj.OneShotSounds; var oldList = listValue;
                        if (listValue == null) listValue = new global::System.Collections.Generic.List<string>();
                        int fieldNumber = source.FieldNumber;
                        do {
                            listValue.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(fieldNumber));
                        if(oldList != listValue) obj.OneShotSounds = listValue;
                        break;
                    }
                case 10:
                    if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
                    string val4 = source.ReadString();if (val4 != null) obj.Music = val4;
                    break;
                default:
                    // Any field number not listed is skipped according to its wire type, so the
                    // rest of the message still parses. The object is still created first.
                    if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
                    source.SkipField();
                    break;
            }
            // Reached with obj still null only when the message had no fields at all, so the
            // method never returns null.
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData(), source);
            return obj;
        }

        /// <summary>
        /// Writes one CombatSkillBalancingData as tagged fields. A PigCombatSkillBalancingData is
        /// written first as field 100, a length-delimited sub-item holding the subtype's own
        /// fields. The base fields then follow in the same message, and any other subclass is
        /// rejected. A null obj reaches obj.GetType() and throws NullReferenceException, so callers
        /// must pass an instance. Example: field 100 with the String wire type has tag (100
        /// &lt;&lt; 3) | 2 = 802, encoded as the varint bytes 0xA2 0x06.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData obj, ProtoWriter dest)
        {global::PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData subTypeInstance0 = obj as global::PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData; if (obj is global::PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.String, dest);global::ProtoBuf.SubItemToken token0 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    // The Pig overload writes only inside the sub-item; the shared fields below
                    // are written once by this method, outside it.
                    Write(subTypeInstance0, dest);
                    // The comparison is on the exact type, so an unlisted subclass throws rather
                    // than being written as its base type.
                    global::ProtoBuf.ProtoWriter.EndSubItem(token0, dest);} else {if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData), obj.GetType()); }
                {global::System.String val = obj.NameId; if(val != null)
                {
                    // Null strings are omitted entirely, while an empty string is still written
                    // with length 0, so null and empty produce different bytes. Example: field 1
                    // has tag (1 << 3) | 2 = 0x0A, followed by the length and UTF-8 bytes.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
                }}

                {global::System.String val = obj.VisualEffectAssetId; if(val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
                }}

                {int val = obj.Timer; if(val != default(int)) 
                {
                    // Zero counts as the default and is omitted, so a Timer of 0 produces no
                    // bytes. A Timer of 5 writes tag (3 << 3) | 0 = 0x18, then the varint 0x05.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                } else {}}

                {global::System.String val = obj.LocaID; if(val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
                }}

                {global::System.String val = obj.TargetingBehaviour; if(val != null)
                {
                    // Field numbers 5 and 7 are not written by this method. The numbers in the
                    // headers, not the order of the properties, define the layout.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
                }}

                {global::System.String val = obj.MovementBehaviour; if(val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
                }}
                {global::System.Collections.Generic.List<global::System.String> val = obj.Effects;
                if(val != null)
                {foreach(var item in val) {
                    // Each element gets its own header rather than being packed, so an empty list
                    // and a null list both write nothing and look the same to a reader.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(item, dest);
                }

                }}
                {global::System.Collections.Generic.Dictionary<global::System.String, global::System.String> val = obj.Parameters;
                if(val != null)
                {foreach(var item in val) {
                    // Each key/value pair becomes its own field 10 sub-item, written by the Write
                    // overload for the pair type. Entries come out in the dictionary's enumeration
                    // order, which Dictionary does not promise to match insertion order.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token0 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token0, dest);
                }

                }}

                {global::System.String val = obj.IconAssetID; if(val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
                }}

                {global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers> val = obj.Triggers;
                if(val != null)
                {foreach(var item in val) {
                    // Each trigger is a separate varint with its own header. The switch fixes the
                    // wire number for each name, so reordering the enum's members in C# does not
                    // change the bytes. A member with no case here reaches ThrowEnumException.
                    // Example: KO writes tag (12 << 3) | 0 = 0x60, then 0x08.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
                    switch ((global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers)item)
                    {case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.Attack: global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.AttackFinished: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetHit: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetCriticalHit: global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.DealHit: global::ProtoBuf.ProtoWriter.WriteInt32((int)4, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.DealCriticalHit: global::ProtoBuf.ProtoWriter.WriteInt32((int)5, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetFrontImpact: global::ProtoBuf.ProtoWriter.WriteInt32((int)6, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetBackImpact: global::ProtoBuf.ProtoWriter.WriteInt32((int)7, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.KO: global::ProtoBuf.ProtoWriter.WriteInt32((int)8, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.KOTumble: global::ProtoBuf.ProtoWriter.WriteInt32((int)9, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OtherKO: global::ProtoBuf.ProtoWriter.WriteInt32((int)10, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.CombatStart: global::ProtoBuf.ProtoWriter.WriteInt32((int)11, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.PigTurn: global::ProtoBuf.ProtoWriter.WriteInt32((int)12, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.PropCollision: global::ProtoBuf.ProtoWriter.WriteInt32((int)13, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.PigCollision: global::ProtoBuf.ProtoWriter.WriteInt32((int)14, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.SpectatorCollision: global::ProtoBuf.ProtoWriter.WriteInt32((int)15, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.Fusion: global::ProtoBuf.ProtoWriter.WriteInt32((int)16, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.DealAnyHit: global::ProtoBuf.ProtoWriter.WriteInt32((int)17, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetAnyHit: global::ProtoBuf.ProtoWriter.WriteInt32((int)18, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OnExecute: global::ProtoBuf.ProtoWriter.WriteInt32((int)19, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OnAdd: global::ProtoBuf.ProtoWriter.WriteInt32((int)20, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.EndOfTurn: global::ProtoBuf.ProtoWriter.WriteInt32((int)21, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.WhileTerminating: global::ProtoBuf.ProtoWriter.WriteInt32((int)22, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.BeginningOfTurn: global::ProtoBuf.ProtoWriter.WriteInt32((int)23, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.ApplicationTimerTick: global::ProtoBuf.ProtoWriter.WriteInt32((int)24, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OnDeflected: global::ProtoBuf.ProtoWriter.WriteInt32((int)25, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.EnemyTurnStart: global::ProtoBuf.ProtoWriter.WriteInt32((int)26, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)27, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.FLOCKER_FOCUSED: global::ProtoBuf.ProtoWriter.WriteInt32((int)28, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.MAIN: global::ProtoBuf.ProtoWriter.WriteInt32((int)29, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OPPONENT: global::ProtoBuf.ProtoWriter.WriteInt32((int)30, dest); break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.FLOCKER_TURN: global::ProtoBuf.ProtoWriter.WriteInt32((int)31, dest); break;
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, item); break;
                    }
                }

                }}
                {global::PELVAVIO.Shared.vLatest.BalancingData.SkillTypes val = obj.Type; if(val != default(global::PELVAVIO.Shared.vLatest.BalancingData.SkillTypes)) 
                {
                    // Active maps to 0 and is the default, so it is never written; a reader
                    // sees a missing field 13 as Active.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
                    // Passive, Special and Environment map to 1, 2 and 3 by name, regardless of
                    // their C# values. An undefined value cast to SkillTypes throws through
                    // ThrowEnumException.
                    switch (val)
                    {
                        case global::PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Active: global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest); break;
                        case global::PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Passive: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest); break;
                        case global::PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Special: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest); break;
                        case global::PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Environment: global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest); break;
                        default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); break;
                    }
                } else {}}

                {global::System.String val = obj.AnimStart; if(val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
                    // AnimStart, AnimEnd and AttackMarker follow the same null-skip rule as the
                    // other strings, on fields 14, 15 and 16.
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
                }}

                {global::System.String val = obj.AnimEnd; if(val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
                }}

                {global::System.String val = obj.AttackMarker; if(val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
                }}

                {float val = obj.DamageInPercent; if(val != default(float)) 
                {
                    // Fixed32 stores the float's four IEEE 754 bytes little-endian. Example: 0.25f
                    // gives tag (17 << 3) | 5 = 141, written as 0x8D 0x01, then 00 00 80 3E. The
                    // != test also treats -0.0f as zero and skips it, while NaN compares unequal
                    // to zero and is written.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Fixed32, dest);
                    global::ProtoBuf.ProtoWriter.WriteSingle(val, dest);
                } else {}}
        }
    }
}
