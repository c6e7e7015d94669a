/*
 * Converts three balancing-data types to and from the protobuf wire format, using protobuf-net's
 * ProtoWriter and ProtoReader as part of the Serialization type model. Each type has a Write
 * overload and a Read overload. Write emits one field for each property that is not at its
 * default, under a fixed field number. Read loops over the incoming field headers, assigns each
 * known field to its property and skips the rest. Enum properties travel as fixed integers chosen
 * by explicit switches, so the writer's numbering and the reader's casts must stay in step. For
 * its nested collection entries, the tutorial-step pair calls the Write and Read overloads for
 * TutorialTriggerSetup and KeyValuePair<string, string>, inside sub-item tokens that must be
 * opened and closed in pairs.
 */
using System;
using System.Collections.Generic;
using global::PELVAVIO.Shared.vLatest.BalancingData;
using global::ProtoBuf;
using global::ProtoBuf.Meta;
using global::PELVAVIO.Shared.Generic;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        
        /// <summary>
        /// Emits fields 1 to 5 in ascending order, each only when its value differs from the type's
        /// default. An object with every property at its default therefore writes no bytes at all,
        /// and Read turns those empty bytes into a freshly constructed object.
        /// </summary>
        private static void Write(PigAttackExecutionBalancingData obj, ProtoWriter writer)
        {
            // Only the exact class is accepted; a derived instance is rejected through
            // ThrowUnexpectedSubtype before anything is written.
            if(obj.GetType() != typeof(PigAttackExecutionBalancingData)) ThrowUnexpectedSubtype(typeof(PigAttackExecutionBalancingData), obj.GetType());
            string tmp_nameId = obj.NameId;
            // Only a null NameId is left off the wire; Read then leaves the property at whatever
            // the new object holds.
            if (tmp_nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(tmp_nameId, writer);
            }
            int tmp_priority = obj.Priority;
            // A Priority of 0 is not written. Any other value, negatives included, is written as a
            // varint, and under the protobuf standard a negative int32 takes ten bytes on the
            // wire.
            if (tmp_priority != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp_priority, writer);
            }
            PigAttackGroupType tmp_type = obj.Type;
            // A value equal to default(PigAttackGroupType) is omitted, so the member whose
            // underlying value is 0 never appears in the output.
            if (tmp_type != default(PigAttackGroupType))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                // Each member maps to an explicit wire number rather than its raw value. An
                // integer cast to the enum that matches no listed member, such as
                // (PigAttackGroupType)9, reaches the default branch and throws instead of writing
                // an unknown number.
                switch (tmp_type)
                {
                    case PigAttackGroupType.Individual:
                        ProtoWriter.WriteInt32(0, writer);
                        break;
                    case PigAttackGroupType.TypeCombined:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case PigAttackGroupType.AllCombined:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, tmp_type);
                        break;
                }
            }
            float tmp_delay = obj.Delay;
            // The test uses float equality, so -0.0f counts as default and is dropped. NaN never
            // equals 0, so it is always written as a four-byte Fixed32 value.
            if (tmp_delay != default(float))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(tmp_delay, writer);
            }
            CombatBehaviourState tmp_exittrigger = obj.ExitTrigger;
            // ExitTrigger follows the same rules as Type: it is omitted at its default, its seven
            // listed members map to 0 through 6, and any other value throws.
            if (tmp_exittrigger != default(CombatBehaviourState))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                switch (tmp_exittrigger)
                {
                    case CombatBehaviourState.None:
                        ProtoWriter.WriteInt32(0, writer);
                        break;
                    case CombatBehaviourState.Start:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case CombatBehaviourState.MovementStarted:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    case CombatBehaviourState.MovementFinished:
                        ProtoWriter.WriteInt32(3, writer);
                        break;
                    case CombatBehaviourState.Impact:
                        ProtoWriter.WriteInt32(4, writer);
                        break;
                    case CombatBehaviourState.Finish:
                        ProtoWriter.WriteInt32(5, writer);
                        break;
                    case CombatBehaviourState.CT:
                        ProtoWriter.WriteInt32(6, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, tmp_exittrigger);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds or fills a PigAttackExecutionBalancingData from the fields of the current
        /// message. obj may be an existing instance to merge into; if it is null, an instance is
        /// created when the first field is seen.
        /// </summary>
        private static PigAttackExecutionBalancingData Read(PigAttackExecutionBalancingData obj, ProtoReader reader)
        {
            // ReadFieldHeader returns zero or less once the current message or sub-item ends, and
            // that is what stops the loop.
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            // The same lazy-creation guard repeats in every case because any field
                            // may be the first one seen; NoteObject registers the new instance
                            // with the reader as soon as it exists.
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.PigAttackExecutionBalancingData(), reader);
                            var tmp_nameId = reader.ReadString();
                            // A null result leaves the existing NameId untouched rather than
                            // clearing it.
                            if (tmp_nameId != null)
                            {
                                obj.NameId = tmp_nameId;
                            }
                        }
                        break;
                    case 2:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.PigAttackExecutionBalancingData(), reader);
                            // Priority is read back as a plain int with no range check, so
                            // whatever the writer emitted is restored unchanged.
                            var tmp_priority = reader.ReadInt32();
                            obj.Priority = tmp_priority;
                        }
                        break;
                    case 3:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.PigAttackExecutionBalancingData(), reader);
                            // The wire number is cast straight to the enum, so each member's
                            // underlying value must equal the number the writer emits for it
                            // (Individual 0, TypeCombined 1, AllCombined 2). Any other number, such as 7,
                            // reaches the default branch and throws instead of storing an
                            // undefined enum value.
                            var tmp_type = (PigAttackGroupType)reader.ReadInt32();
                            switch (tmp_type)
                            {
                                case PigAttackGroupType.Individual:
                                    tmp_type = PigAttackGroupType.Individual;
                                    break;
                                case PigAttackGroupType.TypeCombined:
                                    tmp_type = PigAttackGroupType.TypeCombined;
                                    break;
                                case PigAttackGroupType.AllCombined:
                                    tmp_type = PigAttackGroupType.AllCombined;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof (PigAttackGroupType), (int)tmp_type);
                                    break;
                            }
                            obj.Type = tmp_type;
                        }
                        break;
                    case 4:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.PigAttackExecutionBalancingData(), reader);
                            // Delay is stored exactly as read, with no check, so NaN or negative
                            // values come back unchanged.
                            var tmp_delay = reader.ReadSingle();
                            obj.Delay = tmp_delay;
                        }
                        break;
                    case 5:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.PigAttackExecutionBalancingData(), reader);
                            // Same rule as field 3: the enum's underlying values must match the
                            // wire numbers 0 to 6 used by the writer, or reading throws.
                            var tmp_exittrigger = (CombatBehaviourState)reader.ReadInt32();
                            switch (tmp_exittrigger)
                            {
                                case CombatBehaviourState.None:
                                    tmp_exittrigger = CombatBehaviourState.None;
                                    break;
                                case CombatBehaviourState.Start:
                                    tmp_exittrigger = CombatBehaviourState.Start;
                                    break;
                                case CombatBehaviourState.MovementStarted:
                                    tmp_exittrigger = CombatBehaviourState.MovementStarted;
                                    break;
                                case CombatBehaviourState.MovementFinished:
                                    tmp_exittrigger = CombatBehaviourState.MovementFinished;
                                    break;
                                case CombatBehaviourState.Impact:
                                    tmp_exittrigger = CombatBehaviourState.Impact;
                                    break;
                                case CombatBehaviourState.Finish:
                                    tmp_exittrigger = CombatBehaviourState.Finish;
                                    break;
                                case CombatBehaviourState.CT:
                                    tmp_exittrigger = CombatBehaviourState.CT;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof (CombatBehaviourState), (int)tmp_exittrigger);
                                    break;
                            }
                            obj.ExitTrigger = tmp_exittrigger;
                        }
                        break;
                    // Unknown field numbers are skipped rather than rejected, so data holding
                    // fields this code does not know still reads. The object is created first so
                    // that it exists even if every field is unknown.
                    default:
                        if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.PigAttackExecutionBalancingData(), reader);
                        reader.SkipField();
                        break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            // An empty message with no fields still yields a new registered instance rather than
            // null, which matches what Write produces for an all-default object.
            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.PigAttackExecutionBalancingData(), reader);
            return obj;
        }

        /// <summary>
        /// Writes the seven string properties as fields 1 to 7. None is required, and a null
        /// property produces no bytes for its field.
        /// </summary>
        private static void Write(ThirdPartyBalancingData obj, ProtoWriter writer)
        {
            // Uses the same exact-type check as the other Write overloads.
            if(obj.GetType() != typeof(ThirdPartyBalancingData)) ThrowUnexpectedSubtype(typeof(ThirdPartyBalancingData), obj.GetType());
            string tmp_nameId = obj.NameId;
            if (tmp_nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(tmp_nameId, writer);
            }
            // Each identifier is independent, so any subset may be null; only the non-null ones
            // are written, each under its own field number.
            string tmp_paymentProductId = obj.PaymentProductId;
            if (tmp_paymentProductId != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(tmp_paymentProductId, writer);
            }
            string tmp_gamecenterAchievementId = obj.GamecenterAchievementId;
            if (tmp_gamecenterAchievementId != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(tmp_gamecenterAchievementId, writer);
            }
            string tmp_chimeraGooglePlayAchievementId = obj.ChimeraGooglePlayAchievementId;
            if (tmp_chimeraGooglePlayAchievementId != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(tmp_chimeraGooglePlayAchievementId, writer);
            }
            string tmp_cytavikGooglePlayAchievementId = obj.CytavikGooglePlayAchievementId;
            if (tmp_cytavikGooglePlayAchievementId != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(tmp_cytavikGooglePlayAchievementId, writer);
            }
            string tmp_xBoxLiveAchievementId = obj.XBoxLiveAchievementId;
            if (tmp_xBoxLiveAchievementId != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(tmp_xBoxLiveAchievementId, writer);
            }
            string tmp_amazonAppAchievementId = obj.AmazonAppAchievementId;
            if (tmp_amazonAppAchievementId != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                ProtoWriter.WriteString(tmp_amazonAppAchievementId, writer);
            }
        }

        /// <summary>
        /// Restores the seven strings by field number. If a field is repeated in the input, each
        /// occurrence overwrites the earlier one, so the last non-null value wins.
        /// </summary>
        private static ThirdPartyBalancingData Read(ThirdPartyBalancingData obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ThirdPartyBalancingData(), reader);
                            var tmp_nameId = reader.ReadString();
                            if (tmp_nameId != null)
                            {
                                obj.NameId = tmp_nameId;
                            }
                        }
                        break;
                    case 2:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ThirdPartyBalancingData(), reader);
                            var tmp_paymentProductId = reader.ReadString();
                            if (tmp_paymentProductId != null)
                            {
                                obj.PaymentProductId = tmp_paymentProductId;
                            }
                        }
                        break;
                    case 3:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ThirdPartyBalancingData(), reader);
                            var tmp_gamecenterAchievementId = reader.ReadString();
                            if (tmp_gamecenterAchievementId != null)
                            {
                                obj.GamecenterAchievementId = tmp_gamecenterAchievementId;
                            }
                        }
                        break;
                    case 4:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ThirdPartyBalancingData(), reader);
                            var tmp_chimeraGooglePlayAchievementId = reader.ReadString();
                            if (tmp_chimeraGooglePlayAchievementId != null)
                            {
                                obj.ChimeraGooglePlayAchievementId = tmp_chimeraGooglePlayAchievementId;
                            }
                        }
                        break;
                    case 5:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ThirdPartyBalancingData(), reader);
                            var tmp_cytavikGooglePlayAchievementId = reader.ReadString();
                            if (tmp_cytavikGooglePlayAchievementId != null)
                            {
                                obj.CytavikGooglePlayAchievementId = tmp_cytavikGooglePlayAchievementId;
                            }
                        }
                        break;
                    case 6:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ThirdPartyBalancingData(), reader);
                            var tmp_xBoxLiveAchievementId = reader.ReadString();
                            if (tmp_xBoxLiveAchievementId != null)
                            {
                                obj.XBoxLiveAchievementId = tmp_xBoxLiveAchievementId;
                            }
                        }
                        break;
                    case 7:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ThirdPartyBalancingData(), reader);
                            var tmp_amazonAppAchievementId = reader.ReadString();
                            if (tmp_amazonAppAchievementId != null)
                            {
                                obj.AmazonAppAchievementId = tmp_amazonAppAchievementId;
                            }
                        }
                        break;
                    // As in the other readers, unknown fields are skipped once the instance is
                    // ensured.
                    default:
                        if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ThirdPartyBalancingData(), reader);
                        reader.SkipField();
                        break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            // Guarantees a non-null result even for an empty message.
            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ThirdPartyBalancingData(), reader);
            return obj;
        }

        /// <summary>
        /// Writes the scalar fields 1 to 5 first, then each trigger as a repeated field 6 and each
        /// parameter pair as a repeated field 7. Collections go out element by element, so their
        /// count is given only by how many headers appear.
        /// </summary>
        private static void Write(TutorialStepBalancingData obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(TutorialStepBalancingData)) ThrowUnexpectedSubtype(typeof(TutorialStepBalancingData), obj.GetType());
            string tmp_nameId = obj.NameId;
            if (tmp_nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(tmp_nameId, writer);
            }
            // Follows the same omission and mapping rules as the enums above, here with eight
            // members mapped to 0 through 7.
            TutorialStepType tmp_stepTemplate = obj.StepTemplate;
            if (tmp_stepTemplate != default(TutorialStepType))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                switch (tmp_stepTemplate)
                {
                    case TutorialStepType.Empty:
                        ProtoWriter.WriteInt32(0, writer);
                        break;
                    case TutorialStepType.RegisterDialog:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case TutorialStepType.ShowTutorialMarker:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    case TutorialStepType.SpawnDialog:
                        ProtoWriter.WriteInt32(3, writer);
                        break;
                    case TutorialStepType.ShowCombatHint:
                        ProtoWriter.WriteInt32(4, writer);
                        break;
                    case TutorialStepType.ShowTutorialDragToTeamMarker:
                        ProtoWriter.WriteInt32(5, writer);
                        break;
                    case TutorialStepType.SpawnCampaign:
                        ProtoWriter.WriteInt32(6, writer);
                        break;
                    case TutorialStepType.SpawnRandomMarkers:
                        ProtoWriter.WriteInt32(7, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, tmp_stepTemplate);
                        break;
                }
            }
            bool tmp_autoStartStep = obj.AutoStartStep;
            // Only true is written, because false is the default and is omitted; Read then leaves
            // AutoStartStep at whatever the new object holds.
            if (tmp_autoStartStep != default(bool))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(tmp_autoStartStep, writer);
            }
            bool tmp_nonBlocking = obj.NonBlocking;
            if (tmp_nonBlocking != default(bool))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(tmp_nonBlocking, writer);
            }
            int tmp_stepBackWidth = obj.StepBackWidth;
            // StepBackWidth follows the Priority rule: zero is omitted and a negative value takes
            // ten bytes.
            if (tmp_stepBackWidth != default(int))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp_stepBackWidth, writer);
            }
            List<TutorialTriggerSetup> tmp_possibleTriggers = obj.PossibleTriggers;
            // A null list writes nothing, and so does an empty one, so Read cannot tell the two
            // apart.
            if (tmp_possibleTriggers != null)
            {
                var tmpValues = tmp_possibleTriggers;
                // Every element gets its own field 6 header followed by a length-delimited
                // sub-item, rather than one packed block.
                for(int i = 0; i < tmpValues.Count; i++)
                {
        ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
        // StartSubItem receives the element itself. The token it returns must be passed to
        // EndSubItem once the nested Write has finished, so that the writer can close the
        // length-prefixed block.
        var token = ProtoWriter.StartSubItem(tmpValues[i], writer);
                     // The element's bytes have to be written between StartSubItem and EndSubItem
                     // so that they fall inside that block.
                     Write(tmpValues[i], writer);
                     ProtoWriter.EndSubItem(token, writer);
                }
            }
            Dictionary<string, string> tmp_possibleParameters = obj.PossibleParameters;
            // As with the trigger list, a null or empty dictionary produces no field 7 entries.
            if (tmp_possibleParameters != null)
            {
                var tmpValues = tmp_possibleParameters;
                // Pairs are written in the dictionary's own enumeration order; the reader adds
                // them back by key, so that order carries no meaning.
                using(var enumerator = tmpValues.GetEnumerator())
                {
                    while(enumerator.MoveNext())
                    {
            ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            // Each pair is written as its own field 7 sub-item through the KeyValuePair<string,
            // string> overload of Write, with null given to StartSubItem as the instance.
            var token = ProtoWriter.StartSubItem(null, writer);
                        Write(enumerator.Current, writer);
                        ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a tutorial step. Scalar fields replace the property value, while fields 6 and 7
        /// add to any collection the object already holds rather than replacing it.
        /// </summary>
        private static TutorialStepBalancingData Read(TutorialStepBalancingData obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.TutorialStepBalancingData(), reader);
                            var tmp_nameId = reader.ReadString();
                            if (tmp_nameId != null)
                            {
                                obj.NameId = tmp_nameId;
                            }
                        }
                        break;
                    case 2:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.TutorialStepBalancingData(), reader);
                            // Uses the same cast-then-check pattern as the pig attack reader: a
                            // number that matches none of the eight listed members throws through
                            // ThrowEnumException.
                            var tmp_stepTemplate = (TutorialStepType)reader.ReadInt32();
                            switch (tmp_stepTemplate)
                            {
                                case TutorialStepType.Empty:
                                    tmp_stepTemplate = TutorialStepType.Empty;
                                    break;
                                case TutorialStepType.RegisterDialog:
                                    tmp_stepTemplate = TutorialStepType.RegisterDialog;
                                    break;
                                case TutorialStepType.ShowTutorialMarker:
                                    tmp_stepTemplate = TutorialStepType.ShowTutorialMarker;
                                    break;
                                case TutorialStepType.SpawnDialog:
                                    tmp_stepTemplate = TutorialStepType.SpawnDialog;
                                    break;
                                case TutorialStepType.ShowCombatHint:
                                    tmp_stepTemplate = TutorialStepType.ShowCombatHint;
                                    break;
                                case TutorialStepType.ShowTutorialDragToTeamMarker:
                                    tmp_stepTemplate = TutorialStepType.ShowTutorialDragToTeamMarker;
                                    break;
                                case TutorialStepType.SpawnCampaign:
                                    tmp_stepTemplate = TutorialStepType.SpawnCampaign;
                                    break;
                                case TutorialStepType.SpawnRandomMarkers:
                                    tmp_stepTemplate = TutorialStepType.SpawnRandomMarkers;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof (TutorialStepType), (int)tmp_stepTemplate);
                                    break;
                            }
                            obj.StepTemplate = tmp_stepTemplate;
                        }
                        break;
                    case 3:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.TutorialStepBalancingData(), reader);
                            // ReadBoolean turns the varint into true or false; Write only ever
                            // emits true.
                            var tmp_autoStartStep = reader.ReadBoolean();
                            obj.AutoStartStep = tmp_autoStartStep;
                        }
                        break;
                    case 4:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.TutorialStepBalancingData(), reader);
                            var tmp_nonBlocking = reader.ReadBoolean();
                            obj.NonBlocking = tmp_nonBlocking;
                        }
                        break;
                    case 5:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.TutorialStepBalancingData(), reader);
                            // StepBackWidth is taken as read, and a negative value is restored
                            // from its ten-byte form.
                            var tmp_stepBackWidth = reader.ReadInt32();
                            obj.StepBackWidth = tmp_stepBackWidth;
                        }
                        break;
                    case 6:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.TutorialStepBalancingData(), reader);
                            // The original reference is kept so that the code can tell afterwards
                            // whether a new list had to be created.
                            List<TutorialTriggerSetup> possibleTriggers = obj.PossibleTriggers;
                            List<TutorialTriggerSetup> tmpPossibleTriggers = possibleTriggers;
                            // When the object has no list yet, one is created here; it is attached
                            // to the object only after the loop, at the ReferenceEquals check.
                            if (possibleTriggers == null)
                            {
                                possibleTriggers = new List<TutorialTriggerSetup>();
                            }
                            int field = reader.FieldNumber;
                            // A do-while fits because the outer loop has already read the first
                            // element's header. TryReadFieldHeader consumes the next header only
                            // when it carries the same field number; otherwise it leaves the
                            // header for the outer ReadFieldHeader.
                            do
                            {
                                List<TutorialTriggerSetup> tmpValues = possibleTriggers;
                                // Each element is a length-delimited sub-item. StartSubItem and
                                // EndSubItem bound the nested Read so that it stops at the
                                // element's end, and because Read is passed null, each element is
                                // a new TutorialTriggerSetup.
                                global::ProtoBuf.SubItemToken tmpSubItemToken = ProtoReader.StartSubItem(reader);
                                            TutorialTriggerSetup available = Read((TutorialTriggerSetup)null, reader);
                                            ProtoReader.EndSubItem(tmpSubItemToken, reader);
                                // Elements are appended in wire order. An existing list keeps its
                                // earlier items, so reading into a pre-filled object merges rather
                                // than replaces.
                                tmpValues.Add(available);
                            }
                            while (reader.TryReadFieldHeader(field));
                            // Assigns the list only when it was created here, since an existing
                            // list was filled in place. If field 6 appears again after other
                            // fields, the next pass finds this list already on the object and
                            // appends to it.
                            if(!object.ReferenceEquals(tmpPossibleTriggers, possibleTriggers))
                            {
                obj.PossibleTriggers = possibleTriggers;
                            }
                        }
                        break;
                    case 7:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.TutorialStepBalancingData(), reader);
                            Dictionary<string, string> possibleParameters = obj.PossibleParameters;
                            Dictionary<string, string> tmpPossibleParameters = possibleParameters;
                            // Uses the same creation rule as the trigger list: a new dictionary is
                            // attached only after the loop.
                            if (possibleParameters == null)
                            {
                                possibleParameters = new Dictionary<string, string>();
                            }
                            // FieldNumber is 7 here, so the loop keeps taking consecutive field 7
                            // pairs in one pass.
                            int field = reader.FieldNumber;
                            do
                            {
                                Dictionary<string, string> tmpValues = possibleParameters;
                                // Each pair starts from a default KeyValuePair, whose Key and
                                // Value are both null, and is replaced by what the
                                // KeyValuePair<string, string> overload of Read returns.
                                KeyValuePair<string, string> tmpDefaultValue = new KeyValuePair<string, string>();
                                var available = tmpDefaultValue;
                                global::ProtoBuf.SubItemToken tmpToken = ProtoReader.StartSubItem(reader);
                                            available = Read(tmpDefaultValue, reader);
                                            ProtoReader.EndSubItem(tmpToken, reader);
                                // Dictionary.Add throws ArgumentException for a key that is
                                // already present, including one already in a pre-filled
                                // dictionary, and ArgumentNullException if the pair's key is null.
                                tmpValues.Add(available.Key, available.Value);
                            }
                            while (reader.TryReadFieldHeader(field));
                            // As with the triggers, only a dictionary created in this pass is
                            // assigned back to the object.
                            if(!object.ReferenceEquals(tmpPossibleParameters, possibleParameters))
                            {
                obj.PossibleParameters = possibleParameters;
                            }
                        }
                        break;
                    default:
                        // Unknown field numbers are skipped once the instance is ensured.
                        if(obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.TutorialStepBalancingData(), reader);
                        reader.SkipField();
                        break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            // An empty message still returns a new registered TutorialStepBalancingData rather
            // than null.
            if (obj == null) ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.TutorialStepBalancingData(), reader);
            return obj;
        }

    }
    
    
}
