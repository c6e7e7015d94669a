/*
 * Encodes and decodes a request-like record, string map entries and several enums in the protobuf
 * wire format through protobuf-net's ProtoWriter and ProtoReader, as part of a partial TypeModel
 * class. Each Write emits a field header followed by its payload and leaves out null references
 * and zero values, so an absent field on read means the property keeps what the object already
 * held. Each message Read loops on field headers until the reader reports none remain, dispatches
 * on the field number and skips numbers it does not know. The Headers dictionary travels as
 * repeated field 3, each entry a length-delimited sub-message handled by the string pair Write and
 * Read between StartSubItem and EndSubItem calls that must stay paired. Enum members map to fixed
 * wire integers through explicit switches, and any value outside those switches throws in either
 * direction.
 */
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes the non-default fields of ChDtoWithMetadata in ascending order, 1 to 6 and then
        /// 8; no field 7 is written here and Read has no case for it, so a field 7 arriving on the
        /// wire is skipped.
        /// </summary>
        private static void Write(ChDtoWithMetadata obj, ProtoBuf.ProtoWriter dest)
        {
            // Compares the runtime type exactly, so an instance of a derived class throws here
            // instead of being written with only these fields.
            if ((object)obj.GetType() != typeof(ChDtoWithMetadata)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ChDtoWithMetadata), obj.GetType()); }
            string val = obj.BaseUrl;
            // A null BaseUrl writes nothing, while an empty string is still written as a
            // zero-length field 1, which Read then assigns because ReadString returns a non-null
            // empty string for it.
            if (val != null)
            {
                // Field 1 uses the length-delimited wire type; WriteString emits the byte length
                // followed by the UTF-8 bytes.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }

            HttpMethods _HttpMethod = obj.HttpMethod;
            // Skips the field when the enum's underlying value is 0, so on read HttpMethod stays
            // at whatever the object already had; which member that is depends on the enum
            // declaration, not on the wire numbers below.
            if (_HttpMethod != (HttpMethods)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                // The wire integers come from this switch, not from the enum's underlying values,
                // so a member without a case here, or a cast value outside the enum, reaches
                // ThrowEnumException. Read must list the same integer for each member, e.g.
                // Crosscall is 5 in both.
                switch (_HttpMethod)
                {
                    case HttpMethods.UnKnown: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                    case HttpMethods.Get: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                    case HttpMethods.Post: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                    case HttpMethods.Put: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                    case HttpMethods.Delete: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                    case HttpMethods.Crosscall: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                    default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, _HttpMethod); break;
                }
            }

            System.Collections.Generic.Dictionary<string, string> Headers = obj.Headers;
            // A null dictionary and an empty one both write no field 3, so a reader cannot tell
            // them apart and leaves Headers untouched in both cases.
            if (Headers != null)
            {
                // Each entry becomes its own field 3 occurrence in the dictionary's enumeration
                // order; e.g. two headers produce two consecutive field 3 sub-messages.
                foreach (System.Collections.Generic.KeyValuePair<string, string> item in Headers)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    // StartSubItem opens a length-prefixed region for the entry, and the returned
                    // token must be handed to EndSubItem to close it; anything written between the
                    // two calls lands inside the entry.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    // Resolves to the KeyValuePair<string, string> overload, which writes the key
                    // as field 1 and the value as field 2 inside the sub-message.
                    Write(item, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }

            int val0 = obj.Priority;
            // Priority 0 and Persist false are omitted, so a reader merging into an existing
            // object keeps its prior values; e.g. an object with Priority 3 read from a stream
            // written with Priority 0 keeps 3.
            if (val0 != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                // Written as an Int32 varint, so a negative Priority takes ten bytes on the wire.
                ProtoBuf.ProtoWriter.WriteInt32(val0, dest);
            }

            bool val1 = obj.Persist;
            if (val1 != default(bool))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(val1, dest);
            }

            byte[] val2 = obj.DtoSerializedAsBytes;
            // Only null is omitted; an empty array is still written as a zero-length field 6.
            if (val2 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteBytes(val2, dest);
            }

            string val3 = obj.TypeOfDto;
            if (val3 != null)
            {
                // TypeOfDto follows the same null-omitting rule as BaseUrl, under field 8.
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val3, dest);
            }
        }
        /// <summary>
        /// Merges fields into obj when one is passed, or creates a ChDtoWithMetadata on the first
        /// field, or at the end if none arrive, so the result is never null. Each branch creates
        /// the object before touching it, and NoteObject registers each newly created instance with
        /// the reader right after construction.
        /// </summary>
        private static ChDtoWithMetadata Read(ChDtoWithMetadata obj, ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns 0 or less once the current message is exhausted, which ends
            // the loop; fields may arrive in any order, and a repeated scalar field overwrites the
            // earlier value.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (obj == null) { obj = new ChDtoWithMetadata(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        // A null result keeps the previous BaseUrl, so only a present, non-null
                        // string replaces it.
                        string val = source.ReadString();
                        if (val != null) { obj.BaseUrl = val; }
                        break;
                    case 2:
                        if (obj == null) { obj = new ChDtoWithMetadata(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        int @int;
                        // Reads the raw varint and maps it back through the writer's numbering;
                        // e.g. 2 becomes Post, an explicit 0 becomes UnKnown and 6 throws via
                        // ThrowEnumException.
                        @int = source.ReadInt32();
                        // Initialised to default so value counts as assigned on the default
                        // branch, whose call the compiler does not know to throw.
                        HttpMethods value = default(HttpMethods);
                        switch (@int)
                        {
                            case 0: value = HttpMethods.UnKnown; break;
                            case 1: value = HttpMethods.Get; break;
                            case 2: value = HttpMethods.Post; break;
                            case 3: value = HttpMethods.Put; break;
                            case 4: value = HttpMethods.Delete; break;
                            case 5: value = HttpMethods.Crosscall; break;
                            default: source.ThrowEnumException(typeof(HttpMethods), @int); break;
                        }

                        obj.HttpMethod = value;
                        break;
                    case 3:
                        {
                            if (obj == null) { obj = new ChDtoWithMetadata(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            // Reuses an existing Headers dictionary so entries merge into it;
                            // old_Headers remembers that reference to decide afterwards whether
                            // the property needs setting.
                            System.Collections.Generic.Dictionary<string, string> __Headers = obj.Headers;
                            System.Collections.Generic.Dictionary<string, string> old_Headers = __Headers;
                            if (__Headers == null) { __Headers = new System.Collections.Generic.Dictionary<string, string>(); }
                            // Captures the current field number, 3, so TryReadFieldHeader below
                            // consumes only further consecutive field 3 headers; a header with
                            // another number is left for the outer loop.
                            int _field1Number = source.FieldNumber;
                            do
                            {
                                // Each entry is read starting from a default pair, so a missing
                                // key field yields a null key and a missing value field a null
                                // value.
                                System.Collections.Generic.KeyValuePair<string, string> item = default(System.Collections.Generic.KeyValuePair<string, string>);
                                // StartSubItem limits the reader to this entry's length prefix so
                                // the pair Read stops at its end; EndSubItem with the same token
                                // returns to the outer message.
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                                System.Collections.Generic.KeyValuePair<string, string> entry = Read(item, source);
                                // After EndSubItem the entry goes in through
                                // ICollection<KeyValuePair>.Add, which on a Dictionary throws for
                                // a null key or one already present, so a stream repeating a
                                // header name, or a name already in a reused dictionary, fails the
                                // read.
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, string>>)__Headers).Add(entry);
                            } while (source.TryReadFieldHeader(_field1Number));

                            // Assigns only when a new dictionary was created: e.g. Headers null on
                            // entry gets the new dictionary set, while a reused dictionary already
                            // holds the added entries and the setter is not called.
                            System.Collections.Generic.Dictionary<string, string> finalVal_Headers = (object)__Headers == (object)old_Headers ? null : __Headers;
                            if (finalVal_Headers != null) { obj.Headers = finalVal_Headers; }

                            break;
                        }
                    case 4:
                        if (obj == null) { obj = new ChDtoWithMetadata(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        // Priority and Persist take whatever the stream sends, including an
                        // explicit 0 or false, replacing earlier values.
                        int val_4 = source.ReadInt32();
                        obj.Priority = val_4;
                        break;
                    case 5:
                        if (obj == null) { obj = new ChDtoWithMetadata(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        bool val_5 = source.ReadBoolean();
                        obj.Persist = val_5;
                        break;
                    case 6:
                        if (obj == null) { obj = new ChDtoWithMetadata(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        // AppendBytes appends to the current DtoSerializedAsBytes instead of
                        // replacing it, so repeated field 6 occurrences, or a merge into an object
                        // already holding bytes, concatenate; e.g. existing {1, 2} plus wire {3}
                        // gives {1, 2, 3}.
                        byte[] val_6 = ProtoBuf.ProtoReader.AppendBytes(obj.DtoSerializedAsBytes, source);
                        if (val_6 != null) { obj.DtoSerializedAsBytes = val_6; }
                        break;
                    case 8:
                        if (obj == null) { obj = new ChDtoWithMetadata(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        string val_8 = source.ReadString();
                        if (val_8 != null) { obj.TypeOfDto = val_8; }
                        break;
                    default:
                        // Unknown field numbers, including 7 and anything above 8, are skipped by
                        // SkipField using the wire type from the header, after the object is still
                        // created.
                        if (obj == null) { obj = new ChDtoWithMetadata(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        source.SkipField();
                        break;
                }
            }

            // Reached with obj null only when the stream held no fields and no object was passed
            // in, so an empty message still returns a fresh instance.
            if (obj == null) { obj = new ChDtoWithMetadata(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }
        /// <summary>
        /// Writes a string-to-float pair as a two-field message: a null key is omitted, but the
        /// value is always written as a 4-byte Fixed32 float, even when it is 0.
        /// </summary>
        private static void Write(System.Collections.Generic.KeyValuePair<string, float> obj, ProtoBuf.ProtoWriter dest)
        {
            string val = obj.Key;
            if (val != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }

            float val0 = obj.Value;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, dest);
            ProtoBuf.ProtoWriter.WriteSingle(val0, dest);
        }
        /// <summary>
        /// Starts from the incoming pair's key and value so fields absent from the stream keep
        /// them, then builds a new pair because KeyValuePair is immutable; e.g. a default incoming
        /// pair and a stream holding only field 2 with 1.5 gives (null, 1.5).
        /// </summary>
        private static System.Collections.Generic.KeyValuePair<string, float> Read(System.Collections.Generic.KeyValuePair<string, float> obj, ProtoBuf.ProtoReader source)
        {
            string key = obj.Key;
            float value = obj.Value;
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        string val = source.ReadString();
                        if (val != null) { key = val; }
                        break;
                    // ReadSingle reads the 4-byte Fixed32 value the matching Write emits; other
                    // field numbers are skipped.
                    case 2: value = source.ReadSingle(); break;
                    default: source.SkipField(); break;
                }
            }

            obj = new System.Collections.Generic.KeyValuePair<string, float>(key, value);
            return obj;
        }
        /// <summary>
        /// Both key and value are omitted when null, so a pair with a null value comes back with a
        /// null value through the Read below.
        /// </summary>
        private static void Write(System.Collections.Generic.KeyValuePair<string, string> obj, ProtoBuf.ProtoWriter dest)
        {
            string val = obj.Key;
            if (val != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }

            string val0 = obj.Value;
            if (val0 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val0, dest);
            }
        }
        /// <summary>
        /// Same merge-and-rebuild approach as the float pair: absent or null fields keep the
        /// incoming key and value, which are both null when called from the Headers loop with a
        /// default pair.
        /// </summary>
        private static System.Collections.Generic.KeyValuePair<string, string> Read(System.Collections.Generic.KeyValuePair<string, string> obj, ProtoBuf.ProtoReader source)
        {
            string key = obj.Key;
            string value = obj.Value;
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        string val = source.ReadString();
                        if (val != null) { key = val; }
                        break;
                    case 2:
                        string val0 = source.ReadString();
                        if (val0 != null) { value = val0; }
                        break;
                    default: source.SkipField(); break;
                }
            }

            obj = new System.Collections.Generic.KeyValuePair<string, string>(key, value);
            return obj;
        }
        /// <summary>
        /// Encodes the enum as a one-field message with the value in field 1 as a varint, using the
        /// integer from this switch; e.g. Never writes 20, AffectPowerUp 22, and any value without
        /// a case throws.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers obj, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (obj)
            {
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.Always: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactEnemy: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactPig: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactPigCritical: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactFlocker: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactPVP: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactProp: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactPlayer: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactSpectator: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactSpectatorPig: ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactSpectatorFlocker: ProtoBuf.ProtoWriter.WriteInt32(10, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.PigKO: ProtoBuf.ProtoWriter.WriteInt32(11, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.AffectSelf: ProtoBuf.ProtoWriter.WriteInt32(12, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.AffectTarget: ProtoBuf.ProtoWriter.WriteInt32(13, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.FirstEnemyHit: ProtoBuf.ProtoWriter.WriteInt32(14, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.PositionReached: ProtoBuf.ProtoWriter.WriteInt32(15, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.StartUse: ProtoBuf.ProtoWriter.WriteInt32(16, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.FinishUse: ProtoBuf.ProtoWriter.WriteInt32(17, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.Collision: ProtoBuf.ProtoWriter.WriteInt32(18, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.AfterExplosion: ProtoBuf.ProtoWriter.WriteInt32(19, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.Never: ProtoBuf.ProtoWriter.WriteInt32(20, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.CollectPowerUp: ProtoBuf.ProtoWriter.WriteInt32(21, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.AffectPowerUp: ProtoBuf.ProtoWriter.WriteInt32(22, dest); break;
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj); break;
            }
        }
        /// <summary>
        /// Reads the varint at the current position without reading a field header, mapping 0 to 22
        /// back to members in the same order as Write; existingValue is not consulted and numbers
        /// outside that range throw.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers Read(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers existingValue, ProtoBuf.ProtoReader source)
        {
            // The default start value satisfies definite assignment on the throwing branch; every
            // accepted number overwrites it.
            PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers result = default;
            int @int = source.ReadInt32();
            switch (@int)
            {
                case 0: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.Always; break;
                case 1: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactEnemy; break;
                case 2: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactPig; break;
                case 3: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactPigCritical; break;
                case 4: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactFlocker; break;
                case 5: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactPVP; break;
                case 6: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactProp; break;
                case 7: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactPlayer; break;
                case 8: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactSpectator; break;
                case 9: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactSpectatorPig; break;
                case 10: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactSpectatorFlocker; break;
                case 11: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.PigKO; break;
                case 12: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.AffectSelf; break;
                case 13: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.AffectTarget; break;
                case 14: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.FirstEnemyHit; break;
                case 15: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.PositionReached; break;
                case 16: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.StartUse; break;
                case 17: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.FinishUse; break;
                case 18: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.Collision; break;
                case 19: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.AfterExplosion; break;
                case 20: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.Never; break;
                case 21: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.CollectPowerUp; break;
                case 22: result = PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.AffectPowerUp; break;
                default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers), @int); break;
            }

            return result;
        }
        /// <summary>
        /// Two-member mapping: Test is written as 0 and Live as 1 in field 1; any other value
        /// throws.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.BuildType obj, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (obj)
            {
                case PELVAVIO.Shared.vLatest.BalancingData.BuildType.Test: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.BuildType.Live: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj); break;
            }
        }
        /// <summary>
        /// Accepts only 0 and 1; e.g. a wire 2 throws through ThrowEnumException rather than
        /// producing an undefined cast value.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.BuildType Read(PELVAVIO.Shared.vLatest.BalancingData.BuildType existingValue, ProtoBuf.ProtoReader source)
        {
            PELVAVIO.Shared.vLatest.BalancingData.BuildType result = default;
            int @int = source.ReadInt32();
            switch (@int)
            {
                case 0: result = PELVAVIO.Shared.vLatest.BalancingData.BuildType.Test; break;
                case 1: result = PELVAVIO.Shared.vLatest.BalancingData.BuildType.Live; break;
                default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.BuildType), @int); break;
            }

            return result;
        }
        /// <summary>
        /// Writes Generic, Dynamic and Hidden as 0, 1 and 2 in field 1; any other value throws.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.HintType obj, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (obj)
            {
                case PELVAVIO.Shared.vLatest.BalancingData.HintType.Generic: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintType.Dynamic: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintType.Hidden: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj); break;
            }
        }
        /// <summary>
        /// Maps 0 to 2 back to Generic, Dynamic and Hidden; existingValue is ignored and other
        /// numbers throw.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.HintType Read(PELVAVIO.Shared.vLatest.BalancingData.HintType existingValue, ProtoBuf.ProtoReader source)
        {
            PELVAVIO.Shared.vLatest.BalancingData.HintType result = default;
            int @int = source.ReadInt32();
            switch (@int)
            {
                case 0: result = PELVAVIO.Shared.vLatest.BalancingData.HintType.Generic; break;
                case 1: result = PELVAVIO.Shared.vLatest.BalancingData.HintType.Dynamic; break;
                case 2: result = PELVAVIO.Shared.vLatest.BalancingData.HintType.Hidden; break;
                default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.HintType), @int); break;
            }

            return result;
        }
        /// <summary>
        /// Writes the action in field 1 as 0 for None through 6 for GoToClan; a new member needs a
        /// matching case here and in Read, otherwise writing it throws.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.HintActionType obj, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (obj)
            {
                case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.None: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToMap: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToTeam: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToFusion: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToEvolution: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToGacha: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToClan: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj); break;
            }
        }
        /// <summary>
        /// Reverses the writer's numbering 0 to 6; e.g. wire 3 becomes GoToFusion and 7 throws.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.HintActionType Read(PELVAVIO.Shared.vLatest.BalancingData.HintActionType existingValue, ProtoBuf.ProtoReader source)
        {
            PELVAVIO.Shared.vLatest.BalancingData.HintActionType result = default;
            int @int = source.ReadInt32();
            switch (@int)
            {
                case 0: result = PELVAVIO.Shared.vLatest.BalancingData.HintActionType.None; break;
                case 1: result = PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToMap; break;
                case 2: result = PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToTeam; break;
                case 3: result = PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToFusion; break;
                case 4: result = PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToEvolution; break;
                case 5: result = PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToGacha; break;
                case 6: result = PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToClan; break;
                default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.HintActionType), @int); break;
            }

            return result;
        }
        /// <summary>
        /// Writes the condition in field 1 as 0 for None through 10 for NoRegionBirdInTeam; other
        /// values throw.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.HintCondition obj, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (obj)
            {
                case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.None: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdLevelUp: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdEvolve: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdEvolveNoMaterial: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.FreeGachaAvailable: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanBuyGacha: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanJoinClan: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanActivateClanPerk: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.OncePerSession: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.SingleColorTeam: ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
                case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.NoRegionBirdInTeam: ProtoBuf.ProtoWriter.WriteInt32(10, dest); break;
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj); break;
            }
        }
        /// <summary>
        /// Maps 0 to 10 back to conditions in the writer's order; e.g. 10 becomes
        /// NoRegionBirdInTeam, 11 throws, and existingValue plays no part.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.HintCondition Read(PELVAVIO.Shared.vLatest.BalancingData.HintCondition existingValue, ProtoBuf.ProtoReader source)
        {
            PELVAVIO.Shared.vLatest.BalancingData.HintCondition result = default;
            int @int = source.ReadInt32();
            switch (@int)
            {
                case 0: result = PELVAVIO.Shared.vLatest.BalancingData.HintCondition.None; break;
                case 1: result = PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdLevelUp; break;
                case 2: result = PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdEvolve; break;
                case 3: result = PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdEvolveNoMaterial; break;
                case 4: result = PELVAVIO.Shared.vLatest.BalancingData.HintCondition.FreeGachaAvailable; break;
                case 5: result = PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanBuyGacha; break;
                case 6: result = PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanJoinClan; break;
                case 7: result = PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanActivateClanPerk; break;
                case 8: result = PELVAVIO.Shared.vLatest.BalancingData.HintCondition.OncePerSession; break;
                case 9: result = PELVAVIO.Shared.vLatest.BalancingData.HintCondition.SingleColorTeam; break;
                case 10: result = PELVAVIO.Shared.vLatest.BalancingData.HintCondition.NoRegionBirdInTeam; break;
                default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.HintCondition), @int); break;
            }

            return result;
        }
    }
}
