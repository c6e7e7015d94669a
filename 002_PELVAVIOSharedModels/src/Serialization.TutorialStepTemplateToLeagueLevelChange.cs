/*
 * Reads and writes a set of shared model types in protobuf wire format by hand, one Read/Write
 * pair per type inside the partial Serialization type model. Each Read loops over field headers
 * until the reader reports a non-positive number. It creates its target object on the first field
 * it sees and registers it with NoteObject, and it skips field numbers it does not know. Each
 * Write first rejects subtypes, then emits only fields whose values differ from null or their
 * default. Nested messages pass through the overload for the child type, always bracketed by
 * StartSubItem and EndSubItem, so the child's header loop stops at the child's end. Enums are
 * mapped to and from fixed wire numbers through switch tables that must agree between the Write
 * and Read of a type, and unknown values throw. Lists and dictionaries already on an object are
 * appended to in place.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using System;
namespace PELVAVIO.Shared.Models
{

    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {

        #region Read/Write Methods
        /// <summary>
        /// Builds a TutorialStepTemplate from the current message, or fills the instance passed in.
        /// Fields 1 to 5 map to StepTemplate, AutoStartStep, NonBlocking, StepBackWidth and
        /// PossibleParameters. Any other number goes to SkipField, so extra fields from a newer
        /// writer do not stop the read. Scalar fields that occur twice keep the last value: field 4
        /// read as 3 and then 7 leaves StepBackWidth at 7. The string list instead keeps growing.
        /// </summary>
        private static PELVAVIO.Shared.Generic.TutorialStepTemplate Read(PELVAVIO.Shared.Generic.TutorialStepTemplate _, ProtoBuf.ProtoReader source)
        {
            // Declared outside the loop so an unknown wire value, after ThrowEnumException, never
            // leaves a half-assigned local visible; the assignment happens only after a valid
            // mapping.
            PELVAVIO.Shared.Generic.TutorialStepType StepTemplate = default;
            // Field numbers come from ReadFieldHeader; zero or a negative value ends the message,
            // so an empty message yields a fresh instance from the check after the loop.
            int num;
            // Fields may arrive in any order. Each case handles one field and depends on the
            // others only through the shared instance, so reordering cases does not change the
            // result.
            while ((num = source.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // Every case creates the instance lazily and registers it with NoteObject
                    // before reading, so the reader can resolve references to it while its fields
                    // are still being read.
                    if (_ == null) { _ = new PELVAVIO.Shared.Generic.TutorialStepTemplate(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    // The varint is read as a signed 32-bit number and then mapped by the switch
                    // rather than cast, so the enum's underlying values need not equal the wire
                    // numbers 0 to 7.
                    int StepTemplate_value = source.ReadInt32();
                    // Wire values 0 to 7 map to the enum members listed; any other value throws,
                    // so adding a member requires a matching case here and in any writer.
                    switch (StepTemplate_value)
                    {
                        case 0:
                            StepTemplate = PELVAVIO.Shared.Generic.TutorialStepType.Empty;
                            break;
                        case 1:
                            StepTemplate = PELVAVIO.Shared.Generic.TutorialStepType.RegisterDialog;
                            break;
                        case 2:
                            StepTemplate = PELVAVIO.Shared.Generic.TutorialStepType.ShowTutorialMarker;
                            break;
                        case 3:
                            StepTemplate = PELVAVIO.Shared.Generic.TutorialStepType.SpawnDialog;
                            break;
                        case 4:
                            StepTemplate = PELVAVIO.Shared.Generic.TutorialStepType.ShowCombatHint;
                            break;
                        case 5:
                            StepTemplate = PELVAVIO.Shared.Generic.TutorialStepType.ShowTutorialDragToTeamMarker;
                            break;
                        case 6:
                            StepTemplate = PELVAVIO.Shared.Generic.TutorialStepType.SpawnCampaign;
                            break;
                        case 7:
                            StepTemplate = PELVAVIO.Shared.Generic.TutorialStepType.SpawnRandomMarkers;
                            break;
                        default:
                            // ThrowEnumException raises on the unmapped number, so a wire value of
                            // 8, for example, ends the read here, and neither the break nor the
                            // property assignment below runs for it.
                            source.ThrowEnumException(typeof(PELVAVIO.Shared.Generic.TutorialStepType), StepTemplate_value);
                            break;
                    }
                    // Stores the member mapped just above, so wire value 3 sets StepTemplate to
                    // SpawnDialog and wire value 0 sets it to Empty.
                    _.StepTemplate = StepTemplate;
                    break;
                case 2:
                    if (_ == null) { _ = new PELVAVIO.Shared.Generic.TutorialStepTemplate(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    bool AutoStartStep = default;
                    // AutoStartStep, and NonBlocking in the next case, are read into a local and
                    // then assigned, so the property setter runs once for each occurrence of the
                    // field.
                    AutoStartStep = source.ReadBoolean();
                    _.AutoStartStep = AutoStartStep;
                    break;
                case 3:
                    if (_ == null) { _ = new PELVAVIO.Shared.Generic.TutorialStepTemplate(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    bool NonBlocking = default;
                    NonBlocking = source.ReadBoolean();
                    _.NonBlocking = NonBlocking;
                    break;
                case 4:
                    if (_ == null) { _ = new PELVAVIO.Shared.Generic.TutorialStepTemplate(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    int StepBackWidth = default;
                    // StepBackWidth is read as a plain Int32 varint with no range check, so
                    // negative widths are accepted and arrive as written.
                    StepBackWidth = source.ReadInt32();
                    _.StepBackWidth = StepBackWidth;
                    break;
                case 5:
                    if (_ == null) { _ = new PELVAVIO.Shared.Generic.TutorialStepTemplate(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    // The second local remembers the list reference the object held before this
                    // field. The identity test after the loop compares against it to tell an
                    // existing list from one created here.
                    System.Collections.Generic.List<System.String> PossibleParameters = _.PossibleParameters;
                    System.Collections.Generic.List<System.String> PossibleParameters_newValue = PossibleParameters;
                    if (PossibleParameters == null)
                    {
                        // Only a missing list is replaced. For example, a fresh object that
                        // receives two field 5 strings ends with a new two-item list assigned to
                        // PossibleParameters.
                        PossibleParameters =
                        new System.Collections.Generic.List<System.String>();
                    }
                    // The field number is captured so TryReadFieldHeader consumes only consecutive
                    // headers with the same number, reading a run of repeated strings in one pass.
                    num = (int)source.FieldNumber;
                    // The first string is read unconditionally because ReadFieldHeader already
                    // consumed its header. TryReadFieldHeader then consumes only a matching header
                    // and leaves any other header for the outer while loop.
                    do
                    {
                        // Each entry is read as a string and appended; a null entry cannot appear
                        // because the wire format has no null string.
                        PossibleParameters.Add(source.ReadString());
                    } while (source.TryReadFieldHeader(num));
                    // The read collection is assigned back only when it was created here; when the
                    // object already had a list, items were appended to it in place, so repeated
                    // field 5 entries accumulate rather than replace.
                    PossibleParameters_newValue = ((object)PossibleParameters_newValue == (object)PossibleParameters) ? null : PossibleParameters;
                    if (PossibleParameters_newValue != null)
                        _.PossibleParameters = PossibleParameters_newValue;
                    break;
                default:
                    // An unknown field number still creates and registers the instance before
                    // SkipField, so a message that holds only unrecognized fields also yields a
                    // registered object.
                    if (_ == null) { _ = new PELVAVIO.Shared.Generic.TutorialStepTemplate(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    source.SkipField();
                    break;
            }
            // Reached when the stream held no fields at all, so the caller always receives a
            // non-null object.
            if (_ == null) { _ = new PELVAVIO.Shared.Generic.TutorialStepTemplate(); ProtoBuf.ProtoReader.NoteObject(_, source); }
            // Returns the instance passed in when there was one, otherwise the object created on
            // the first field or by the check after the loop.
            return _;
        }

        #endregion

        #region Read/Write Methods
        /// <summary>
        /// Writes ExternalAssetManagment as repeated field 1, one length-delimited entry per
        /// dictionary pair, in the dictionary's enumeration order. A null dictionary and an empty
        /// one both write nothing. After reading, either leaves ExternalAssetSetups as the
        /// constructor set it.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.ExternalAssetManagment _, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is accepted; a subclass would lose its extra members when
            // written, so it is rejected instead.
            var observedType = _.GetType();
            var expectedType = typeof(PELVAVIO.Shared.vLatest.Generic.ExternalAssetManagment);
            if (observedType != expectedType)
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(expectedType, observedType);
            }
            System.Collections.Generic.Dictionary<System.String, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup> ExternalAssetSetups = _.ExternalAssetSetups;
            if (ExternalAssetSetups != null)
            {
                var dictItem = ExternalAssetSetups;
                // Each pair becomes its own field 1 entry. Three pairs, for example, produce three
                // headers and three sub-messages back to back.
                foreach (System.Collections.Generic.KeyValuePair<System.String, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup> kvp in dictItem)
                {
                    // Wire type String means length-delimited, which is how protobuf frames nested
                    // messages. The header byte here is 10, field 1 shifted left three bits plus
                    // wire type 2.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    // The sub-item is started with a null instance because a KeyValuePair is a
                    // struct; only reference types can be tracked for reference identity by the
                    // writer.
                    ProtoBuf.SubItemToken tok = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    // Each entry is written as its own key/value sub-message under field 1, one
                    // header per entry, which is the protobuf map layout; the Read overload for
                    // KeyValuePair must accept the same layout.
                    Write(kvp, dest);
                    // EndSubItem must receive the token from the matching StartSubItem, so the
                    // writer closes this entry's length-delimited block before the next header is
                    // written.
                    ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
        }

        /// <summary>
        /// Rebuilds ExternalAssetSetups from repeated field 1 entries. The KeyValuePair Read
        /// overload decodes each entry inside its own sub-item bounds, and any other field is
        /// skipped.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.ExternalAssetManagment Read(PELVAVIO.Shared.vLatest.Generic.ExternalAssetManagment _, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.ExternalAssetManagment(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    System.Collections.Generic.Dictionary<System.String, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup> ExternalAssetSetups = _.ExternalAssetSetups;
                    System.Collections.Generic.Dictionary<System.String, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup> ExternalAssetSetups_newValue = ExternalAssetSetups;
                    if (ExternalAssetSetups == null)
                    {
                        ExternalAssetSetups =
                        new System.Collections.Generic.Dictionary<System.String, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup>();
                    }
                    // Captures the number of the header just read, so the loop below continues
                    // only on further field 1 headers and stops at the first different one.
                    num = (int)source.FieldNumber;
                    do
                    {
                        System.Collections.Generic.Dictionary<System.String, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup> dictItemTarget = ExternalAssetSetups;
                        // Each entry starts from a default pair, whose key and value are null. The
                        // nested Read returns the filled pair, because a struct passed by value
                        // cannot be updated through the argument.
                        System.Collections.Generic.KeyValuePair<System.String, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup> dictItem = default(System.Collections.Generic.KeyValuePair<System.String, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup>);
                        System.Collections.Generic.KeyValuePair<System.String, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup> newDictItem = dictItem;
                        // StartSubItem limits the reader to this entry's length, so the nested
                        // Read stops at the entry's end. EndSubItem then restores the outer
                        // message's bounds.
                        ProtoBuf.SubItemToken tok = ProtoBuf.ProtoReader.StartSubItem(source);
                        System.Collections.Generic.KeyValuePair<System.String, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup> readDictItem = Read(newDictItem, source);
                        // After EndSubItem, the pair is added through ICollection.Add, which
                        // behaves like Dictionary.Add. A key repeated on the wire, or one already
                        // in an existing dictionary, throws instead of replacing the old value,
                        // and a null key also throws.
                        ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<System.String, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup>>)dictItemTarget).Add(readDictItem);
                    } while (source.TryReadFieldHeader(num));
                    // Same rule as for lists: a dictionary that already existed on the object is
                    // filled in place and never reassigned, so only a freshly created dictionary
                    // is stored on the object.
                    ExternalAssetSetups_newValue = ((object)ExternalAssetSetups_newValue == (object)ExternalAssetSetups) ? null : ExternalAssetSetups;
                    if (ExternalAssetSetups_newValue != null)
                        _.ExternalAssetSetups = ExternalAssetSetups_newValue;
                    break;
                default:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.ExternalAssetManagment(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    source.SkipField();
                    break;
            }
            if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.ExternalAssetManagment(); ProtoBuf.ProtoReader.NoteObject(_, source); }
            return _;
        }

        #endregion

        #region Read/Write Methods
        /// <summary>
        /// Writes the six ExternalAssetSetup fields in number order 1 to 6, leaving out null
        /// strings and default numbers and enums. The Read below decodes the same field numbers.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup _, ProtoBuf.ProtoWriter dest)
        {
            var observedType = _.GetType();
            var expectedType = typeof(PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup);
            if (observedType != expectedType)
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(expectedType, observedType);
            }
            System.String AssetExternalReferenceId = _.AssetExternalReferenceId;
            // Null strings are omitted rather than written, so a read leaves the property as the
            // constructor set it.
            if (AssetExternalReferenceId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(AssetExternalReferenceId, dest);
            }
            // AssetDownloadPath follows the same null rule under field 2. An empty string is not
            // null, so it is written as a field of zero length and reads back as empty.
            System.String AssetDownloadPath = _.AssetDownloadPath;
            if (AssetDownloadPath != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(AssetDownloadPath, dest);
            }
            System.Int32 IncrementalVersionNumber = _.IncrementalVersionNumber;
            // Zero is omitted from the stream, and a reader that never sees field 3 leaves the
            // property at its default, so zero round-trips as zero without being written.
            if (IncrementalVersionNumber != default(System.Int32))
            {
                // Wire type Variant carries the integer as a varint. A version of 300, for
                // example, takes two bytes after the header, because each byte holds seven bits.
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(IncrementalVersionNumber, dest);
            }
            PELVAVIO.Shared.vLatest.Generic.ExternalAssetType ExternalAssetType = _.ExternalAssetType;
            // Because the default enum value is skipped here, the case for the value written as 0
            // below is only reached if that member is not the default, which depends on the enum's
            // definition.
            if (ExternalAssetType != default(PELVAVIO.Shared.vLatest.Generic.ExternalAssetType))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                // The wire number comes from this switch, not from a cast: Bundle is written as 1
                // and WWW as 2, whatever their underlying enum values are.
                switch (ExternalAssetType)
                {
                    case PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.Normal:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)0, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.Bundle:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)1, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.WWW:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)2, dest);
                        break;
                    default:
                        // Any value that is not one of the three named members, such as an
                        // arbitrary integer cast to the enum, throws here after the field 4
                        // header.
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, ExternalAssetType);
                        break;
                }
            }
            PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage AssetLoadingStage = _.AssetLoadingStage;
            // BuiltIn maps to wire value 0; if it is also the enum default it is never written,
            // and readers get it back only through the property's default.
            if (AssetLoadingStage != default(PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage))
            {
                // Field 5 uses the same scheme: AdditionalFirstPass is written as 1,
                // AdditionalSecondPass as 2 and OnDemand as 3, and the Read switch must use the
                // same numbers.
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                switch (AssetLoadingStage)
                {
                    case PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.BuiltIn:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)0, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.AdditionalFirstPass:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)1, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.AdditionalSecondPass:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)2, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.OnDemand:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)3, dest);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, AssetLoadingStage);
                        break;
                }
            }
            // LastChecksum is field 6 and, like the other strings, is written only when it is not
            // null.
            System.String LastChecksum = _.LastChecksum;
            if (LastChecksum != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(LastChecksum, dest);
            }
        }

        /// <summary>
        /// Fills an ExternalAssetSetup from fields 1 to 6, the reverse of the Write above. A field
        /// absent from the stream leaves its property untouched, so values set by the constructor
        /// or already on a passed-in instance remain.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup Read(PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup _, ProtoBuf.ProtoReader source)
        {
            // Kept outside the loop so each enum case assigns the property only after a known wire
            // value has been mapped.
            PELVAVIO.Shared.vLatest.Generic.ExternalAssetType ExternalAssetType = default;
            PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage AssetLoadingStage = default;
            int num;
            while ((num = source.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    System.String AssetExternalReferenceId = default;
                    AssetExternalReferenceId = source.ReadString();
                    // ReadString does not return null for a present field, so this guard only
                    // keeps the property's initial value when the field was absent.
                    if (AssetExternalReferenceId != null)
                        _.AssetExternalReferenceId = AssetExternalReferenceId;
                    break;
                case 2:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    System.String AssetDownloadPath = default;
                    AssetDownloadPath = source.ReadString();
                    if (AssetDownloadPath != null)
                        _.AssetDownloadPath = AssetDownloadPath;
                    break;
                case 3:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    System.Int32 IncrementalVersionNumber = default;
                    // IncrementalVersionNumber is assigned with no range check, so any Int32 the
                    // writer produced, negatives included, is accepted.
                    IncrementalVersionNumber = source.ReadInt32();
                    _.IncrementalVersionNumber = IncrementalVersionNumber;
                    break;
                case 4:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    // Wire values 0 to 2 are accepted; anything else throws, so old readers reject
                    // a newer enum member rather than guessing.
                    int ExternalAssetType_value = source.ReadInt32();
                    switch (ExternalAssetType_value)
                    {
                        case 0:
                            ExternalAssetType = PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.Normal;
                            break;
                        case 1:
                            ExternalAssetType = PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.Bundle;
                            break;
                        case 2:
                            ExternalAssetType = PELVAVIO.Shared.vLatest.Generic.ExternalAssetType.WWW;
                            break;
                        default:
                            source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.ExternalAssetType), ExternalAssetType_value);
                            break;
                    }
                    // Stores the mapped member, so wire value 2 sets ExternalAssetType to WWW and
                    // wire value 0 sets it to Normal.
                    _.ExternalAssetType = ExternalAssetType;
                    break;
                case 5:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    // Wire values 0 to 3 map to the loading stages; order here must match the
                    // writer's numbering.
                    int AssetLoadingStage_value = source.ReadInt32();
                    switch (AssetLoadingStage_value)
                    {
                        case 0:
                            AssetLoadingStage = PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.BuiltIn;
                            break;
                        case 1:
                            AssetLoadingStage = PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.AdditionalFirstPass;
                            break;
                        case 2:
                            AssetLoadingStage = PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.AdditionalSecondPass;
                            break;
                        case 3:
                            AssetLoadingStage = PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage.OnDemand;
                            break;
                        default:
                            source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage), AssetLoadingStage_value);
                            break;
                    }
                    // Stores the mapped stage, so wire value 1 sets AssetLoadingStage to
                    // AdditionalFirstPass and wire value 3 sets it to OnDemand.
                    _.AssetLoadingStage = AssetLoadingStage;
                    break;
                case 6:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    System.String LastChecksum = default;
                    LastChecksum = source.ReadString();
                    if (LastChecksum != null)
                        _.LastChecksum = LastChecksum;
                    break;
                default:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    // A field number from 7 upward is skipped whole, so a newer writer that adds
                    // fields can still be read here.
                    source.SkipField();
                    break;
            }
            if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
            return _;
        }

        #endregion

        #region Read/Write Methods
        /// <summary>
        /// Writes each InteractionSetups element, in list order, as its own field 1 sub-message. A
        /// null or empty list writes no field 1 at all, and both read back as whatever the
        /// constructor set.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.NpcInteractionList _, ProtoBuf.ProtoWriter dest)
        {
            var observedType = _.GetType();
            var expectedType = typeof(PELVAVIO.Shared.vLatest.Generic.NpcInteractionList);
            if (observedType != expectedType)
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(expectedType, observedType);
            }
            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup> InteractionSetups = _.InteractionSetups;
            if (InteractionSetups != null)
            {
                var lstItem = InteractionSetups;
                // Each element is written under field 1 as a length-prefixed sub-message; a null
                // element would fail in the nested Write when GetType is called.
                foreach (PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup obj in lstItem)
                {
                    // Field 1 is repeated once per element rather than packed, because protobuf
                    // packing applies only to scalar types, not to messages.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    // Passing the element lets the writer track it for reference handling, unlike
                    // the struct case for dictionary entries.
                    ProtoBuf.SubItemToken tok = ProtoBuf.ProtoWriter.StartSubItem(obj, dest);
                    Write(obj, dest);
                    // EndSubItem closes the element's length-delimited block, so the nested Write
                    // must keep all its output between StartSubItem and this call.
                    ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
        }

        /// <summary>
        /// Collects repeated field 1 sub-messages into InteractionSetups, reading each one through
        /// the NpcInteractionSetup Read overload below. Order on the wire becomes order in the
        /// list.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.NpcInteractionList Read(PELVAVIO.Shared.vLatest.Generic.NpcInteractionList _, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) switch ((int)num)
            {
                case 1:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.NpcInteractionList(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup> InteractionSetups = _.InteractionSetups;
                    System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup> InteractionSetups_newValue = InteractionSetups;
                    if (InteractionSetups == null)
                    {
                        InteractionSetups =
                        new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup>();
                    }
                    num = (int)source.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup> objTarget = InteractionSetups;
                        // StartSubItem limits the nested Read to this element's bytes, so its
                        // header loop ends at the element's end instead of running on into the
                        // next field 1.
                        ProtoBuf.SubItemToken tok = ProtoBuf.ProtoReader.StartSubItem(source);
                        // A null seed makes the nested Read create a fresh NpcInteractionSetup for
                        // every element, so elements never share an instance.
                        PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup obj = Read((PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        // objTarget is the same list as InteractionSetups, so an existing list
                        // keeps its earlier items. A list of two, plus three elements on the wire,
                        // ends with five.
                        objTarget.Add(obj);
                    } while (source.TryReadFieldHeader(num));
                    // The list is stored back only when it was created here; an existing list
                    // receives new elements in place.
                    InteractionSetups_newValue = ((object)InteractionSetups_newValue == (object)InteractionSetups) ? null : InteractionSetups;
                    if (InteractionSetups_newValue != null)
                        _.InteractionSetups = InteractionSetups_newValue;
                    break;
                default:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.NpcInteractionList(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    source.SkipField();
                    break;
            }
            if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.NpcInteractionList(); ProtoBuf.ProtoReader.NoteObject(_, source); }
            return _;
        }

        #endregion

        #region Read/Write Methods
        /// <summary>
        /// Writes InteractionType as field 1 and InteractionParameter as field 2. Both are optional
        /// on the wire, and the Read below restores them by the same numbers.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup _, ProtoBuf.ProtoWriter dest)
        {
            var observedType = _.GetType();
            var expectedType = typeof(PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup);
            if (observedType != expectedType)
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(expectedType, observedType);
            }
            PELVAVIO.Shared.vLatest.Generic.NpcInteractionType InteractionType = _.InteractionType;
            // The default value is not written; the reader then keeps its own default, so the
            // result matches.
            if (InteractionType != default(PELVAVIO.Shared.vLatest.Generic.NpcInteractionType))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                // Ten named members map to wire values 0 to 9 in this switch. Adding a member
                // needs a case here and a case in the Read switch with the same number.
                switch (InteractionType)
                {
                    case PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.ToggleAnimationBool:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)0, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.SetAnimationTrigger:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)1, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.ShowBubble:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)2, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.PlaySound:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)3, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.InstantiatePrefab:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)4, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenShop:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)5, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenPlayerDetails:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)6, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.SendLootMessage:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)7, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenSpecialOffer:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)8, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenDialog:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)9, dest);
                        break;
                    default:
                        // Any value outside the ten named members throws here, after the field 1
                        // header has been written.
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, InteractionType);
                        break;
                }
            }
            // InteractionParameter is written only when it is not null. An empty string is still
            // written as a field of zero length.
            System.String InteractionParameter = _.InteractionParameter;
            if (InteractionParameter != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(InteractionParameter, dest);
            }
        }

        /// <summary>
        /// Reads the two NpcInteractionSetup fields. The list reader always passes null, so it gets
        /// a fresh instance, created on the first field seen, or after the loop when the element
        /// has length zero and holds only defaults.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup Read(PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup _, ProtoBuf.ProtoReader source)
        {
            // Declared before the loop so it exists across iterations. It is assigned to the
            // property only after a wire value has been mapped to a named member.
            PELVAVIO.Shared.vLatest.Generic.NpcInteractionType InteractionType = default;
            int num;
            while ((num = source.ReadFieldHeader()) > 0) switch ((int)num)
            {
                case 1:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    int InteractionType_value = source.ReadInt32();
                    // Wire values 0 to 9 map to interaction types in the writer's order; an
                    // unknown value throws instead of defaulting.
                    switch (InteractionType_value)
                    {
                        case 0:
                            InteractionType = PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.ToggleAnimationBool;
                            break;
                        case 1:
                            InteractionType = PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.SetAnimationTrigger;
                            break;
                        case 2:
                            InteractionType = PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.ShowBubble;
                            break;
                        case 3:
                            InteractionType = PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.PlaySound;
                            break;
                        case 4:
                            InteractionType = PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.InstantiatePrefab;
                            break;
                        case 5:
                            InteractionType = PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenShop;
                            break;
                        case 6:
                            InteractionType = PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenPlayerDetails;
                            break;
                        case 7:
                            InteractionType = PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.SendLootMessage;
                            break;
                        case 8:
                            InteractionType = PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenSpecialOffer;
                            break;
                        case 9:
                            InteractionType = PELVAVIO.Shared.vLatest.Generic.NpcInteractionType.OpenDialog;
                            break;
                        default:
                            source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.NpcInteractionType), InteractionType_value);
                            break;
                    }
                    // Stores the mapped type: wire value 5 sets OpenShop and 9 sets OpenDialog. A
                    // repeated field 1 leaves the last value.
                    _.InteractionType = InteractionType;
                    break;
                case 2:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    System.String InteractionParameter = default;
                    InteractionParameter = source.ReadString();
                    if (InteractionParameter != null)
                        _.InteractionParameter = InteractionParameter;
                    break;
                default:
                    if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
                    source.SkipField();
                    break;
            }
            if (_ == null) { _ = new PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup(); ProtoBuf.ProtoReader.NoteObject(_, source); }
            return _;
        }

        #endregion

        #region Read/Write Methods
        /// <summary>
        /// Writes LeagueLevelChange as three fields: NewLevel as 1, LevelChangeType as 2 and Rank
        /// as 3. Each is left out when it equals its default, so a change with all defaults
        /// produces an empty message.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange _, ProtoBuf.ProtoWriter dest)
        {
            var observedType = _.GetType();
            var expectedType = typeof(PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange);
            if (observedType != expectedType)
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(expectedType, observedType);
            }
            System.Int32 NewLevel = _.NewLevel;
            // Level zero is omitted, so absence on the wire means zero after reading.
            if (NewLevel != default(System.Int32))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                // WriteInt32 sign-extends a negative level to 64 bits, so a level of -1 takes ten
                // varint bytes, while a level of 5 takes one.
                ProtoBuf.ProtoWriter.WriteInt32(NewLevel, dest);
            }
            PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType LevelChangeType = _.LevelChangeType;
            // Members map to 0 to 4 on the wire; a value outside the listed members throws while
            // writing rather than emitting an unreadable number.
            if (LevelChangeType != default(PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                // The wire number comes from this switch: Promotion is written as 1,
                // DemotionByMissedLeagues as 2, DemotionByNoParticipation as 3 and
                // DemotionByInsufficientRank as 4.
                switch (LevelChangeType)
                {
                    case PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.None:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)0, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.Promotion:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)1, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByMissedLeagues:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)2, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByNoParticipation:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)3, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType.DemotionByInsufficientRank:
                        ProtoBuf.ProtoWriter.WriteInt32((System.Int32)4, dest);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, LevelChangeType);
                        break;
                }
            }
            System.Int32 Rank = _.Rank;
            // Rank zero is omitted like other defaults, and a reader treats a missing field 3 as
            // zero.
            if (Rank != default(System.Int32))
            {
                // A rank of 5 is written as header byte 24, which is field 3 shifted left three
                // bits with wire type 0, followed by the single byte 5.
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(Rank, dest);
            }
        }
        #endregion

    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
