/*
 * Carries the server's current time as a single long timestamp in a protobuf message, and always
 * reports success when its error is mapped to a REST result.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract]
    public class FetchServerTimeSharedDataObject : SharedDataBaseObject
    {
        #region ProtoBuf Members
        [ProtoMember(1)]
        public long CurrentTimeStamp { get; set; }

        #endregion

        #region Error Mapping
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // No error field exists here, so there is no failure case to map.
            return RESTResultEnum.Success;
        }
        #endregion
    }
}
