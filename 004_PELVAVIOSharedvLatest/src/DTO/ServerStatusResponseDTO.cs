/*
 * Response describing the server's status: version strings, environment and region, cache and
 * database endpoints, debug mode, thread pool limits, a runtime execution timeout, cache and
 * database check results, and a maintenance mode value.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO
{
    [ProtoContract]
    public class ServerStatusResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public string ServerVersion { get; set; }

        [ProtoMember(2)]
        public string ApiVersion { get; set; }

        [ProtoMember(3)]
        public string Environment { get; set; }

        [ProtoMember(4)]
        public string CacheHost { get; set; }

        [ProtoMember(5)]
        public string MasterDbUrl { get; set; }

        [ProtoMember(6)]
        public string SlaveDbUrl { get; set; }

        [ProtoMember(7)]
        public string Region { get; set; }

        [ProtoMember(8)]
        public string WebHostUrl { get; set; }

        [ProtoMember(9)]
        public bool DebugMode { get; set; }

        [ProtoMember(10)]
        public int MaxThreadPoolThreads { get; set; }

        [ProtoMember(11)]
        public int MaxThreadPoolIoThreads { get; set; }

        [ProtoMember(12)]
        public int MinThreadPoolThreads { get; set; }

        [ProtoMember(13)]
        public int MinThreadPoolIoThreads { get; set; }

        [ProtoMember(14)]
        public int RuntimeExecutionTimeout { get; set; }

        [ProtoMember(15)]
        public bool CacheCheck { get; set; }

        [ProtoMember(16)]
        public bool DatabaseCheck { get; set; }

        [ProtoMember(17)]
        public string RuntimeVersion { get; set; }

        /// <summary>
        /// Typed as a string, unlike the bool DebugMode; changing its type would change how tag 18
        /// is encoded on the wire.
        /// </summary>
        [ProtoMember(18)]
        public string MaintenanceModeActive { get; set; }

        /// <summary>
        /// Always null here, where most responses in this set return their tag 1 member; callers
        /// get no shared data from a status reply.
        /// </summary>
        public override object SharedDataObject
        {
            get { return null; }
        }
    }
}
