/*
 * Serializes response DTOs to and from the protobuf wire format through protobuf-net's ProtoWriter
 * and ProtoReader, as members of the partial Serialization type model. Most DTOs here have a
 * Write/Read pair for a single nested shared-data object stored as field 1. That object is handed
 * to the same-named Write or Read overload for its own type, between StartSubItem and EndSubItem
 * calls. Read creates its result lazily, registers it with the reader through NoteObject, and
 * always returns a non-null instance. ServerStatusResponseDTO gets only a writer here, which emits
 * up to 18 scalar fields and leaves out any field that holds its default value.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.Models {
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Writes field 1 only when GenericSharedData is non-null, so a null property produces an
        /// empty message, and reading that back leaves the property at the new object's default.
        /// </summary>
        private static void Write(SpawnQuestForcedResponseDTO obj, ProtoWriter writer) {
            // Requires the exact type: a subclass instance throws, because this layout carries no
            // subtype information and its extra members would be silently lost.
            if(obj.GetType() != typeof(SpawnQuestForcedResponseDTO)) ThrowUnexpectedSubtype(typeof(SpawnQuestForcedResponseDTO), obj.GetType());
            GenericSharedDataObject genericsharedData = obj.GenericSharedData;
            if (genericsharedData != null) {
                // WireType.String is protobuf wire type 2 (length-delimited), used for nested
                // messages as well as text; the header byte for field 1 is (1 << 3) | 2 = 10
                // (0x0A).
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                // StartSubItem and EndSubItem bracket the nested write so the writer can supply
                // the sub-message's length prefix; the returned token must go back to the matching
                // EndSubItem, and pairs must close in the reverse order they opened.
                SubItemToken token_genericsharedData = ProtoWriter.StartSubItem(genericsharedData, writer);
                Write(genericsharedData, writer);
                ProtoWriter.EndSubItem(token_genericsharedData, writer);
            }
        }
        /// <summary>
        /// obj is either null, meaning build a new instance, or an existing instance to merge into.
        /// The loop runs until ReadFieldHeader returns 0, which happens at the end of the current
        /// message or sub-item.
        /// </summary>
        private static SpawnQuestForcedResponseDTO Read(SpawnQuestForcedResponseDTO obj, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1: {
                    // The instance is created only once a field actually arrives, and NoteObject
                    // registers it with the reader before any nested content is read.
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new SpawnQuestForcedResponseDTO()), reader);
                    // The current value is passed down so the nested Read can merge into an
                    // existing object rather than always building a new one.
                    GenericSharedDataObject newval_genericsharedData = obj.GenericSharedData;
                    // Limits the nested Read to the length-prefixed bytes of this field;
                    // EndSubItem then restores the outer message boundary.
                    SubItemToken token_genericsharedData = ProtoReader.StartSubItem(reader);
                    newval_genericsharedData = Read(newval_genericsharedData, reader);
                    ProtoReader.EndSubItem(token_genericsharedData, reader);
                    GenericSharedDataObject val_genericsharedData = newval_genericsharedData;
                    // A null result from the nested Read never clears a value that the object
                    // already holds.
                    if (val_genericsharedData != null) obj.GenericSharedData = val_genericsharedData;
                } break;
                // Field numbers this reader does not know are skipped, not rejected, so payloads
                // that carry extra fields still parse.
                default:  {
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new SpawnQuestForcedResponseDTO()), reader);
                    reader.SkipField();
                } break;
            }}
            // For an empty payload the loop exits at once with obj still null, so a fresh instance
            // is created here; callers therefore never receive null from this method.
            if(obj == null) ProtoReader.NoteObject((object)(obj = new SpawnQuestForcedResponseDTO()), reader);
            return obj;
        }
        /// <summary>
        /// Same layout as the writer above, but the payload is
        /// SpawnScoutTargetHotspotsSharedDataObject in field 1 and it is omitted when null.
        /// </summary>
        private static void Write(SpawnScoutTargetHotspotsResponseDTO obj, ProtoWriter writer) {
            if(obj.GetType() != typeof(SpawnScoutTargetHotspotsResponseDTO)) ThrowUnexpectedSubtype(typeof(SpawnScoutTargetHotspotsResponseDTO), obj.GetType());
            SpawnScoutTargetHotspotsSharedDataObject spawnScoutTargetHotspotsSharedData = obj.SpawnScoutTargetHotspotsSharedData;
            if (spawnScoutTargetHotspotsSharedData != null) {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                SubItemToken token_spawnScoutTargetHotspotsSharedData = ProtoWriter.StartSubItem(spawnScoutTargetHotspotsSharedData, writer);
                Write(spawnScoutTargetHotspotsSharedData, writer);
                ProtoWriter.EndSubItem(token_spawnScoutTargetHotspotsSharedData, writer);
            }
        }
        /// <summary>
        /// Mirrors the earlier reader: field 1 is merged into SpawnScoutTargetHotspotsSharedData,
        /// other fields are skipped, and an empty input still returns a new DTO.
        /// </summary>
        private static SpawnScoutTargetHotspotsResponseDTO Read(SpawnScoutTargetHotspotsResponseDTO obj, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1: {
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new SpawnScoutTargetHotspotsResponseDTO()), reader);
                    SpawnScoutTargetHotspotsSharedDataObject newval_spawnScoutTargetHotspotsSharedData = obj.SpawnScoutTargetHotspotsSharedData;
                    SubItemToken token_spawnScoutTargetHotspotsSharedData = ProtoReader.StartSubItem(reader);
                    // Delegates to the Read overload for the nested type, which stops at the
                    // sub-item boundary that StartSubItem set.
                    newval_spawnScoutTargetHotspotsSharedData = Read(newval_spawnScoutTargetHotspotsSharedData, reader);
                    ProtoReader.EndSubItem(token_spawnScoutTargetHotspotsSharedData, reader);
                    SpawnScoutTargetHotspotsSharedDataObject val_spawnScoutTargetHotspotsSharedData = newval_spawnScoutTargetHotspotsSharedData;
                    if (val_spawnScoutTargetHotspotsSharedData != null) obj.SpawnScoutTargetHotspotsSharedData = val_spawnScoutTargetHotspotsSharedData;
                } break;
                default:  {
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new SpawnScoutTargetHotspotsResponseDTO()), reader);
                    reader.SkipField();
                } break;
            }}
            if(obj == null) ProtoReader.NoteObject((object)(obj = new SpawnScoutTargetHotspotsResponseDTO()), reader);
            return obj;
        }
        /// <summary>
        /// Same single-field pattern for SpawnScoutTargetsSharedDataObject: the sub-message goes in
        /// field 1 and is written only when present.
        /// </summary>
        private static void Write(SpawnScoutTargetsResponseDTO obj, ProtoWriter writer) {
            if(obj.GetType() != typeof(SpawnScoutTargetsResponseDTO)) ThrowUnexpectedSubtype(typeof(SpawnScoutTargetsResponseDTO), obj.GetType());
            SpawnScoutTargetsSharedDataObject spawnScoutTargetsSharedData = obj.SpawnScoutTargetsSharedData;
            if (spawnScoutTargetsSharedData != null) {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                SubItemToken token_spawnScoutTargetsSharedData = ProtoWriter.StartSubItem(spawnScoutTargetsSharedData, writer);
                Write(spawnScoutTargetsSharedData, writer);
                ProtoWriter.EndSubItem(token_spawnScoutTargetsSharedData, writer);
            }
        }
        /// <summary>
        /// Reads field 1 into SpawnScoutTargetsSharedData; a repeated field 1 is merged into the
        /// object already read, because that object is passed back in.
        /// </summary>
        private static SpawnScoutTargetsResponseDTO Read(SpawnScoutTargetsResponseDTO obj, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1: {
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new SpawnScoutTargetsResponseDTO()), reader);
                    SpawnScoutTargetsSharedDataObject newval_spawnScoutTargetsSharedData = obj.SpawnScoutTargetsSharedData;
                    SubItemToken token_spawnScoutTargetsSharedData = ProtoReader.StartSubItem(reader);
                    newval_spawnScoutTargetsSharedData = Read(newval_spawnScoutTargetsSharedData, reader);
                    ProtoReader.EndSubItem(token_spawnScoutTargetsSharedData, reader);
                    SpawnScoutTargetsSharedDataObject val_spawnScoutTargetsSharedData = newval_spawnScoutTargetsSharedData;
                    // Keeps the previous value when the nested read yields null.
                    if (val_spawnScoutTargetsSharedData != null) obj.SpawnScoutTargetsSharedData = val_spawnScoutTargetsSharedData;
                } break;
                default:  {
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new SpawnScoutTargetsResponseDTO()), reader);
                    reader.SkipField();
                } break;
            }}
            if(obj == null) ProtoReader.NoteObject((object)(obj = new SpawnScoutTargetsResponseDTO()), reader);
            return obj;
        }
        /// <summary>
        /// Writes UpdateScoutsSharedData as the length-delimited field 1; a null value leaves the
        /// output empty.
        /// </summary>
        private static void Write(UpdateScoutsResponseDTO obj, ProtoWriter writer) {
            if(obj.GetType() != typeof(UpdateScoutsResponseDTO)) ThrowUnexpectedSubtype(typeof(UpdateScoutsResponseDTO), obj.GetType());
            UpdateScoutsSharedDataObject updateScoutsSharedData = obj.UpdateScoutsSharedData;
            if (updateScoutsSharedData != null) {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                SubItemToken token_updateScoutsSharedData = ProtoWriter.StartSubItem(updateScoutsSharedData, writer);
                Write(updateScoutsSharedData, writer);
                ProtoWriter.EndSubItem(token_updateScoutsSharedData, writer);
            }
        }
        /// <summary>
        /// Reader for UpdateScoutsResponseDTO. Creation, merging, skipping of unknown fields and
        /// the non-null result all work as in the readers above.
        /// </summary>
        private static UpdateScoutsResponseDTO Read(UpdateScoutsResponseDTO obj, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1: {
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new UpdateScoutsResponseDTO()), reader);
                    UpdateScoutsSharedDataObject newval_updateScoutsSharedData = obj.UpdateScoutsSharedData;
                    SubItemToken token_updateScoutsSharedData = ProtoReader.StartSubItem(reader);
                    newval_updateScoutsSharedData = Read(newval_updateScoutsSharedData, reader);
                    ProtoReader.EndSubItem(token_updateScoutsSharedData, reader);
                    UpdateScoutsSharedDataObject val_updateScoutsSharedData = newval_updateScoutsSharedData;
                    if (val_updateScoutsSharedData != null) obj.UpdateScoutsSharedData = val_updateScoutsSharedData;
                } break;
                default:  {
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new UpdateScoutsResponseDTO()), reader);
                    // Skipping still creates the DTO first, so a message that holds only unknown
                    // fields produces an empty instance, not null.
                    reader.SkipField();
                } break;
            }}
            if(obj == null) ProtoReader.NoteObject((object)(obj = new UpdateScoutsResponseDTO()), reader);
            return obj;
        }
        /// <summary>
        /// Writes UpgradeScoutLevelSharedData into field 1 as a nested message when it is non-null.
        /// </summary>
        private static void Write(UpgradeScoutLevelResponseDTO obj, ProtoWriter writer) {
            if(obj.GetType() != typeof(UpgradeScoutLevelResponseDTO)) ThrowUnexpectedSubtype(typeof(UpgradeScoutLevelResponseDTO), obj.GetType());
            UpgradeScoutLevelSharedDataObject upgradeScoutLevelSharedData = obj.UpgradeScoutLevelSharedData;
            if (upgradeScoutLevelSharedData != null) {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                SubItemToken token_upgradeScoutLevelSharedData = ProtoWriter.StartSubItem(upgradeScoutLevelSharedData, writer);
                Write(upgradeScoutLevelSharedData, writer);
                ProtoWriter.EndSubItem(token_upgradeScoutLevelSharedData, writer);
            }
        }
        /// <summary>
        /// Reads UpgradeScoutLevelResponseDTO, merging field 1 into any existing
        /// UpgradeScoutLevelSharedData.
        /// </summary>
        private static UpgradeScoutLevelResponseDTO Read(UpgradeScoutLevelResponseDTO obj, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1: {
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new UpgradeScoutLevelResponseDTO()), reader);
                    UpgradeScoutLevelSharedDataObject newval_upgradeScoutLevelSharedData = obj.UpgradeScoutLevelSharedData;
                    SubItemToken token_upgradeScoutLevelSharedData = ProtoReader.StartSubItem(reader);
                    newval_upgradeScoutLevelSharedData = Read(newval_upgradeScoutLevelSharedData, reader);
                    ProtoReader.EndSubItem(token_upgradeScoutLevelSharedData, reader);
                    UpgradeScoutLevelSharedDataObject val_upgradeScoutLevelSharedData = newval_upgradeScoutLevelSharedData;
                    if (val_upgradeScoutLevelSharedData != null) obj.UpgradeScoutLevelSharedData = val_upgradeScoutLevelSharedData;
                } break;
                default:  {
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new UpgradeScoutLevelResponseDTO()), reader);
                    reader.SkipField();
                } break;
            }}
            if(obj == null) ProtoReader.NoteObject((object)(obj = new UpgradeScoutLevelResponseDTO()), reader);
            return obj;
        }
        /// <summary>
        /// Uses the same GenericSharedDataObject payload and field 1 layout as
        /// SpawnQuestForcedResponseDTO, so the two DTOs have identical bytes on the wire.
        /// </summary>
        private static void Write(AddLootTableResponseDTO obj, ProtoWriter writer) {
            if(obj.GetType() != typeof(AddLootTableResponseDTO)) ThrowUnexpectedSubtype(typeof(AddLootTableResponseDTO), obj.GetType());
            GenericSharedDataObject genericsharedData = obj.GenericSharedData;
            if (genericsharedData != null) {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                SubItemToken token_genericsharedData = ProtoWriter.StartSubItem(genericsharedData, writer);
                Write(genericsharedData, writer);
                ProtoWriter.EndSubItem(token_genericsharedData, writer);
            }
        }
        /// <summary>
        /// Reader for AddLootTableResponseDTO; nothing in the bytes tells it apart from the
        /// SpawnQuestForced payload, so the caller must pick the correct target type.
        /// </summary>
        private static AddLootTableResponseDTO Read(AddLootTableResponseDTO obj, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) { switch(fieldNumber) {
                case 1: {
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new AddLootTableResponseDTO()), reader);
                    GenericSharedDataObject newval_genericsharedData = obj.GenericSharedData;
                    SubItemToken token_genericsharedData = ProtoReader.StartSubItem(reader);
                    newval_genericsharedData = Read(newval_genericsharedData, reader);
                    ProtoReader.EndSubItem(token_genericsharedData, reader);
                    GenericSharedDataObject val_genericsharedData = newval_genericsharedData;
                    if (val_genericsharedData != null) obj.GenericSharedData = val_genericsharedData;
                } break;
                default:  {
                    if(obj == null) ProtoReader.NoteObject((object)(obj = new AddLootTableResponseDTO()), reader);
                    reader.SkipField();
                } break;
            }}
            if(obj == null) ProtoReader.NoteObject((object)(obj = new AddLootTableResponseDTO()), reader);
            return obj;
        }
        /// <summary>
        /// Writes fields 1 to 18 in ascending order. Strings are skipped only when null, so an
        /// empty string is still written. Booleans are written only when true, and ints only when
        /// nonzero. As a result false, 0 and an absent field look the same on the wire.
        /// </summary>
        private static void Write(ServerStatusResponseDTO obj, ProtoWriter writer) {
            if(obj.GetType() != typeof(ServerStatusResponseDTO)) ThrowUnexpectedSubtype(typeof(ServerStatusResponseDTO), obj.GetType());
            string serverVersion = obj.ServerVersion;
            if (serverVersion != null) {
                // Strings use the same length-delimited wire type as sub-messages, but they are
                // written directly with no sub-item token.
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(serverVersion, writer);
            }
            string apiVersion = obj.ApiVersion;
            if (apiVersion != null) {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(apiVersion, writer);
            }
            string environment = obj.Environment;
            if (environment != null) {
                ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(environment, writer);
            }
            string cacheHost = obj.CacheHost;
            if (cacheHost != null) {
                ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(cacheHost, writer);
            }
            string masterDbUrl = obj.MasterDbUrl;
            if (masterDbUrl != null) {
                ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(masterDbUrl, writer);
            }
            string slaveDbUrl = obj.SlaveDbUrl;
            if (slaveDbUrl != null) {
                ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(slaveDbUrl, writer);
            }
            string region = obj.Region;
            if (region != null) {
                ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(region, writer);
            }
            string webHostUrl = obj.WebHostUrl;
            if (webHostUrl != null) {
                ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(webHostUrl, writer);
            }
            // A false DebugMode writes nothing; true writes header byte (9 << 3) | 0 = 72 followed
            // by the value 1.
            bool val_debugMode = obj.DebugMode;
            if (val_debugMode) {
                // Variant is protobuf wire type 0; WriteBoolean encodes true as a single varint
                // byte 1.
                ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteBoolean(val_debugMode, writer);
            }
            int val_maxThreadPoolThreads = obj.MaxThreadPoolThreads;
            // Example: a value of 0 is omitted; 8 produces header (10 << 3) | 0 = 80 (0x50)
            // followed by the varint byte 0x08. A negative value is still written, as a 10-byte
            // varint, because WriteInt32 with Variant sign-extends to 64 bits.
            if (val_maxThreadPoolThreads != default(int)) {
                ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(val_maxThreadPoolThreads, writer);
            }
            // Field 11 follows the same omit-when-zero rule, so a reader cannot tell an explicit
            // zero from an unset value.
            int val_maxThreadPoolIoThreads = obj.MaxThreadPoolIoThreads;
            if (val_maxThreadPoolIoThreads != default(int)) {
                ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(val_maxThreadPoolIoThreads, writer);
            }
            int val_minThreadPoolThreads = obj.MinThreadPoolThreads;
            if (val_minThreadPoolThreads != default(int)) {
                ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(val_minThreadPoolThreads, writer);
            }
            int val_minThreadPoolIoThreads = obj.MinThreadPoolIoThreads;
            if (val_minThreadPoolIoThreads != default(int)) {
                ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(val_minThreadPoolIoThreads, writer);
            }
            // RuntimeExecutionTimeout is a plain varint int; a timeout of 0 never reaches the
            // wire.
            int val_runtimeExecutionTimeout = obj.RuntimeExecutionTimeout;
            if (val_runtimeExecutionTimeout != default(int)) {
                ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(val_runtimeExecutionTimeout, writer);
            }
            // CacheCheck goes in field 15, whose header (15 << 3) | 0 = 120 still fits in one
            // byte.
            bool val_cacheCheck = obj.CacheCheck;
            if (val_cacheCheck) {
                ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteBoolean(val_cacheCheck, writer);
            }
            // From field 16 onward the header needs two varint bytes: (16 << 3) | 0 = 128, which
            // exceeds the 127 one-byte limit.
            bool val_databaseCheck = obj.DatabaseCheck;
            if (val_databaseCheck) {
                ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteBoolean(val_databaseCheck, writer);
            }
            // Field 17 returns to string encoding after the numeric block; field numbers, not
            // write position, identify each value to the reader.
            string runtimeVersion = obj.RuntimeVersion;
            if (runtimeVersion != null) {
                ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(runtimeVersion, writer);
            }
            // MaintenanceModeActive is a string, not a bool, so it follows the null check used for
            // strings: any non-null value, including an empty string, is written as field 18 with
            // header (18 << 3) | 2 = 146, a two-byte varint.
            string maintenanceModeActive = obj.MaintenanceModeActive;
            if (maintenanceModeActive != null) {
                ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(maintenanceModeActive, writer);
            }
        }
    }
}
