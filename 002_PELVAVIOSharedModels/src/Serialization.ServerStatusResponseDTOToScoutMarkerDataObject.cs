/*
 * Reads and writes several DTOs in the protocol buffer wire format through protobuf-net, as static
 * Read and Write overloads on a partial TypeModel subclass, with the parameter type choosing the
 * overload. Each Write checks the exact runtime type first. It then writes fields in ascending
 * field-number order, mostly leaving out nulls and zero values, and nests child objects as
 * length-delimited sub-items by calling the matching Write overload. Each Read loops over field
 * headers until the reader returns 0, creates its target on the first field, merges into any
 * instance it is given and skips field numbers it does not know. The registration response maps
 * its result enum to fixed wire numbers in both directions.
 */
using global::ProtoBuf.Meta;
using System;
using System.Collections.Generic;
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        #region PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO

        /// <summary>
        /// Merges a ServerStatusResponseDTO from the reader. Passing an existing instance updates
        /// only the fields present on the wire and keeps the rest, while passing null builds a new
        /// one. Fields 1 to 8, 17 and 18 are strings, 9, 15 and 16 are booleans, and 10 to 14 are
        /// 32-bit integers.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int num;
            // ReadFieldHeader returns the next field number, or 0 at the end of the message or the
            // current sub-item, and 0 ends the loop. A field number that appears twice simply
            // overwrites the earlier value, so the last occurrence wins.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    // The case numbers are the wire contract. Renaming a property does not affect
                    // the data, but changing a number makes existing messages land in the wrong
                    // property or fall into the default case.
                    case 1:
                        // The instance is created on whichever field arrives first and is
                        // registered with the reader through NoteObject before its members are
                        // filled. Every case repeats this guard because no field is required to
                        // come first.
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string serverVersion = (string)reader.ReadString();
                        // A null from ReadString leaves any value already on a passed-in instance
                        // in place instead of clearing it.
                        if (serverVersion != null) { value.ServerVersion = serverVersion; }
                        break;
                    case 2:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string apiVersion = (string)reader.ReadString();
                        if (apiVersion != null) { value.ApiVersion = apiVersion; }
                        break;
                    case 3:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string environment = (string)reader.ReadString();
                        if (environment != null) { value.Environment = environment; }
                        break;
                    case 4:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string cacheHost = (string)reader.ReadString();
                        if (cacheHost != null) { value.CacheHost = cacheHost; }
                        break;
                    case 5:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string masterDbUrl = (string)reader.ReadString();
                        if (masterDbUrl != null) { value.MasterDbUrl = masterDbUrl; }
                        break;
                    case 6:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string slaveDbUrl = (string)reader.ReadString();
                        if (slaveDbUrl != null) { value.SlaveDbUrl = slaveDbUrl; }
                        break;
                    case 7:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string region = (string)reader.ReadString();
                        if (region != null) { value.Region = region; }
                        break;
                    case 8:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string webHostUrl = (string)reader.ReadString();
                        if (webHostUrl != null) { value.WebHostUrl = webHostUrl; }
                        break;
                    case 9:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        bool debugMode = (bool)reader.ReadBoolean();
                        // Booleans and integers have no null state, so they are assigned as read,
                        // and a zero sent on the wire overwrites an existing value on a merged
                        // instance.
                        value.DebugMode = debugMode;
                        break;
                    case 10:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        int maxThreadPoolThreads = (int)reader.ReadInt32();
                        value.MaxThreadPoolThreads = maxThreadPoolThreads;
                        break;
                    case 11:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        int maxThreadPoolIoThreads = (int)reader.ReadInt32();
                        value.MaxThreadPoolIoThreads = maxThreadPoolIoThreads;
                        break;
                    case 12:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        int minThreadPoolThreads = (int)reader.ReadInt32();
                        value.MinThreadPoolThreads = minThreadPoolThreads;
                        break;
                    case 13:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        int minThreadPoolIoThreads = (int)reader.ReadInt32();
                        value.MinThreadPoolIoThreads = minThreadPoolIoThreads;
                        break;
                    case 14:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        int runtimeExecutionTimeout = (int)reader.ReadInt32();
                        value.RuntimeExecutionTimeout = runtimeExecutionTimeout;
                        break;
                    case 15:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        bool cacheCheck = (bool)reader.ReadBoolean();
                        value.CacheCheck = cacheCheck;
                        break;
                    case 16:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        bool databaseCheck = (bool)reader.ReadBoolean();
                        value.DatabaseCheck = databaseCheck;
                        break;
                    case 17:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string runtimeVersion = (string)reader.ReadString();
                        if (runtimeVersion != null) { value.RuntimeVersion = runtimeVersion; }
                        break;
                    case 18:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        // MaintenanceModeActive is carried as a string, not a boolean, so whatever
                        // text arrives is stored unchanged.
                        string maintenanceModeActive = (string)reader.ReadString();
                        if (maintenanceModeActive != null) { value.MaintenanceModeActive = maintenanceModeActive; }
                        break;
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            // Unknown field numbers are skipped according to their wire type, so
                            // the rest of the message still parses. Their data is dropped and not
                            // kept anywhere on the object.
                            reader.SkipField();
                            break;
                        } // default:
                } // switch (num)
            // A message with no fields, such as zero bytes, never enters the loop. This guard
            // makes the result a default instance rather than null.
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        #endregion
        #region PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO

        /// <summary>
        /// Writes a VersionQueryResponseDTO as one optional string at field 1. A null ServerVersion
        /// yields an empty message, which the matching Read turns back into a default instance.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted. This writer knows only the declared members, so a
            // subclass is rejected through ThrowUnexpectedSubtype instead of being written with
            // part of its state.
            if (((object)value).GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO), ((object)value).GetType());
            string serverVersion = (string)value.ServerVersion;
            if (serverVersion != null)
            {
                // Field 1 with the length-delimited String wire type gives the key byte (1 << 3) |
                // 2 = 10, followed by the byte length and the UTF-8 bytes of the string.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(serverVersion, writer);
            }
        }
        /// <summary>
        /// Uses the same merge pattern with only field 1 known. A ServerStatusResponseDTO message
        /// read through this method would give ServerVersion from its field 1, because both use
        /// field 1 for a string, while fields 2 to 18 fall to the default case and are skipped.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string serverVersion = (string)reader.ReadString();
                        if (serverVersion != null) { value.ServerVersion = serverVersion; }
                        break;
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        } // default:
                } // switch (num)
            // Same empty-message guard, so reading zero bytes returns a VersionQueryResponseDTO
            // with ServerVersion untouched.
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        #endregion
        #region PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO

        /// <summary>
        /// Writes the single nested result object at field 1 as a length-delimited sub-message. A
        /// null result writes nothing, and the reader then leaves EvolveFlockerResultSharedData as
        /// it was.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            if (((object)value).GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO), ((object)value).GetType());
            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject evolveFlockerResultSharedData = (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject)value.EvolveFlockerResultSharedData;
            if (evolveFlockerResultSharedData != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                // StartSubItem and EndSubItem bracket the nested Write so the writer can produce
                // the length prefix that the String wire type needs. Each token must be ended
                // once, in the order it was started, for the nesting to stay consistent.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(evolveFlockerResultSharedData, writer);
                // The cast fixes the static type, so overload resolution picks the Write for the
                // result object rather than calling this method again.
                Write((global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject)evolveFlockerResultSharedData, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        /// <summary>
        /// Reads field 1 as a nested message. Unlike the scalar cases, it reads into the object's
        /// current child, so a child that is already populated is merged rather than replaced.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            // Passing the existing child into the nested Read lets that call merge
                            // into it, or build one when the property is null.
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject tmp = value.EvolveFlockerResultSharedData;
                            // StartSubItem limits the reader to the sub-message's length, so the
                            // nested loop's ReadFieldHeader returns 0 at its end. EndSubItem then
                            // resumes reading the outer message.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            tmp = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject)tmp, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject val = tmp;
                            // Assigning back stores the child returned by the nested Read, which
                            // matters when the property was null beforehand. The null check keeps
                            // the existing child if nothing comes back.
                            if (val != null) { value.EvolveFlockerResultSharedData = val; }
                            break;
                        }
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        } // default:
                } // switch (num)
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        #endregion
        #region PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest

        /// <summary>
        /// Writes four optional strings at fields 2, 4, 5 and 6. Numbers 1 and 3 are not used by
        /// this type, and the reader skips them if they ever arrive.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest value, ProtoBuf.ProtoWriter writer)
        {
            if (((object)value).GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest), ((object)value).GetType());
            // A string is written whenever it is non-null, so an empty string is still sent as a
            // header plus length 0, while null sends nothing. After a round trip, an unset
            // property is therefore left at whatever the reading instance held.
            string cytavikId = (string)value.CytavikId;
            if (cytavikId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(cytavikId, writer);
            }
            string email = (string)value.Email;
            if (email != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(email, writer);
            }
            string deviceId = (string)value.DeviceId;
            if (deviceId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(deviceId, writer);
            }
            string culture = (string)value.Culture;
            if (culture != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(culture, writer);
            }
        }
        /// <summary>
        /// Reads the same four field numbers. Fields 1 and 3, or any other number, fall to the
        /// default case and are skipped.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest Read(global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest value, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 2:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string cytavikId = (string)reader.ReadString();
                        if (cytavikId != null) { value.CytavikId = cytavikId; }
                        break;
                    case 4:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string email = (string)reader.ReadString();
                        if (email != null) { value.Email = email; }
                        break;
                    case 5:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string deviceId = (string)reader.ReadString();
                        if (deviceId != null) { value.DeviceId = deviceId; }
                        break;
                    case 6:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string culture = (string)reader.ReadString();
                        if (culture != null) { value.Culture = culture; }
                        break;
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        } // default:
                } // switch (num)
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        #endregion
        #region PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse

        /// <summary>
        /// Writes Error and UserToken as strings, ValidDuration as a varint at field 3 and
        /// OperationResult at field 100. Each of them is left out when it is null or zero.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse value, ProtoBuf.ProtoWriter writer)
        {
            if (((object)value).GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse), ((object)value).GetType());
            string error = (string)value.Error;
            if (error != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(error, writer);
            }
            string userToken = (string)value.UserToken;
            if (userToken != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(userToken, writer);
            }
            int validDuration = (int)value.ValidDuration;
            // Zero is not written, so a duration of 0 and a missing one read back the same. A
            // negative value such as -1 goes out as a 10-byte varint, because plain int32 varints
            // are not zigzag-encoded.
            if (validDuration != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(validDuration, writer);
            }
            global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum operationResult = (global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum)value.OperationResult;
            // The enum member whose numeric value is zero is left out like other defaults. When
            // field 100 is absent, the reader leaves OperationResult at whatever the instance
            // already holds.
            if (operationResult != default(global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum))
            {
                // Field 100 with the Variant wire type gives the key (100 << 3) | 0 = 800, which
                // encodes as the two varint bytes A0 06.
                ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.Variant, writer);
                // Each member maps to a fixed wire number, 0 to 12, rather than casting the enum.
                // Reordering or renumbering the enum in code therefore leaves the wire format
                // intact. A new member needs a case here and in the reader.
                switch (operationResult)
                {
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Unknown:
                        ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Success:
                        ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TokenExpired:
                        ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ForcedUpdate:
                        ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DataNotFound:
                        ProtoBuf.ProtoWriter.WriteInt32((int)4, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DatabaseError:
                        ProtoBuf.ProtoWriter.WriteInt32((int)5, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.HatchStorageError:
                        ProtoBuf.ProtoWriter.WriteInt32((int)6, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TooManyRequests:
                        ProtoBuf.ProtoWriter.WriteInt32((int)7, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Maintenance:
                        ProtoBuf.ProtoWriter.WriteInt32((int)8, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.AssetReloadRequired:
                        ProtoBuf.ProtoWriter.WriteInt32((int)9, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.MissingArgument:
                        ProtoBuf.ProtoWriter.WriteInt32((int)10, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.SemanticError:
                        ProtoBuf.ProtoWriter.WriteInt32((int)11, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ConnectionError:
                        ProtoBuf.ProtoWriter.WriteInt32((int)12, writer);
                        break;
                    default:
                        // A value outside the thirteen listed members, such as an arbitrary int
                        // cast to the enum, throws here instead of writing a number the reader has
                        // no mapping for.
                        ProtoBuf.ProtoWriter.ThrowEnumException(writer, operationResult);
                        break;
                }
            }
        }
        /// <summary>
        /// Reads a RegistrationResponse. OperationResult is decoded through the explicit 0 to 12
        /// table. Any other number throws through ThrowEnumException, so an unknown code fails the
        /// whole read.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse Read(global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse value, ProtoBuf.ProtoReader reader)
        {
            // __value is declared outside the loop and is read only after a mapping case has set
            // it. The default mapping case throws, so the assignment at the end of case 100 never
            // receives an unmapped value.
            global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum __value = default(global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum);
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string error = (string)reader.ReadString();
                        if (error != null) { value.Error = error; }
                        break;
                    case 2:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        string userToken = (string)reader.ReadString();
                        if (userToken != null) { value.UserToken = userToken; }
                        break;
                    case 3:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        int validDuration = (int)reader.ReadInt32();
                        value.ValidDuration = validDuration;
                        break;
                    case 100:
                        if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                        // For example, the bytes A0 06 09 decode as the key for field 100 followed
                        // by the value 9, which maps to AssetReloadRequired.
                        int operationResultValue = reader.ReadInt32();
                        switch (operationResultValue)
                        {
                            case 0:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Unknown;
                                break;
                            case 1:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Success;
                                break;
                            case 2:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TokenExpired;
                                break;
                            case 3:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ForcedUpdate;
                                break;
                            case 4:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DataNotFound;
                                break;
                            case 5:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DatabaseError;
                                break;
                            case 6:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.HatchStorageError;
                                break;
                            case 7:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TooManyRequests;
                                break;
                            case 8:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Maintenance;
                                break;
                            case 9:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.AssetReloadRequired;
                                break;
                            case 10:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.MissingArgument;
                                break;
                            case 11:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.SemanticError;
                                break;
                            case 12:
                                __value = global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ConnectionError;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.DTO.RESTResultEnum), operationResultValue);
                                break;
                        }
                        value.OperationResult = __value;
                        break;
                    default:
                        {
                            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
                            reader.SkipField();
                            break;
                        } // default:
                } // switch (num)
            // Same empty-message guard, so zero bytes yield a RegistrationResponse whose members
            // are untouched.
            if (value == null) { value = new global::PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
            return value;
        }
        #endregion
        #region PELVAVIO.Shared.vLatest.DTO.ScoutMarkerDataObject

        /// <summary>
        /// Writes a ScoutMarkerDataObject in field order 1 to 8: the balancing id, X and Z as
        /// 32-bit floats, the destroy time, the mission list, the scouted flag, the zone index and,
        /// last, Y at field 8. Y therefore sits after the other fields on the wire instead of next
        /// to X and Z.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.DTO.ScoutMarkerDataObject value, ProtoBuf.ProtoWriter writer)
        {
            if (((object)value).GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.ScoutMarkerDataObject)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.ScoutMarkerDataObject), ((object)value).GetType());
            // The local name differs from the property name. Field 1 carries
            // ScoutMarkerBalancingId.
            string markerBalancingId = (string)value.ScoutMarkerBalancingId;
            if (markerBalancingId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(markerBalancingId, writer);
            }
            float positionX = (float)value.PositionX;
            // Floats are written as fixed 4-byte values and skipped when equal to 0. Because -0.0f
            // == 0.0f, a negative zero is skipped too, while NaN compares unequal to 0 and is
            // written.
            if (positionX != default(float))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(positionX, writer);
            }
            float positionZ = (float)value.PositionZ;
            if (positionZ != default(float))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(positionZ, writer);
            }
            System.DateTime timeToDestroy = (System.DateTime)value.TimeToDestroy;
            // TimeToDestroy has no default check, so field 4 is written for every marker, even
            // when the time holds DateTime's default. BclHelpers encodes it under the
            // length-delimited header given here.
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.BclHelpers.WriteDateTime(timeToDestroy, writer);
            System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject> scoutMissions = (System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject>)value.ScoutMissions;
            // A null list and an empty list both write nothing, so a reader sees no difference
            // between them. Each element becomes its own field 5 entry, which makes this a
            // repeated field written element by element.
            if (scoutMissions != null)
            {
                foreach (var item in (global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject>)scoutMissions)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                    // Each mission gets its own StartSubItem and EndSubItem pair, so every element
                    // carries its own length prefix. Three missions yield three field 5 entries in
                    // list order.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                    Write((global::PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject)item, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            bool isScouted = (bool)value.IsScouted;
            // Only true is written, as the key byte (6 << 3) | 0 = 48 followed by the value 01.
            // False is the omitted default.
            if (isScouted)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteBoolean(isScouted, writer);
            }
            int zoneIndex = (int)value.ZoneIndex;
            // A zone index of 0 is left out, so zone 0 and an unset zone look the same on the
            // wire.
            if (zoneIndex != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(zoneIndex, writer);
            }
            float positionY = (float)value.PositionY;
            // Y follows the same zero-skip rule as X and Z, and its field 8 entry is the last one
            // written.
            if (positionY != default(float))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(positionY, writer);
            }
        }
        #endregion

    }
}
