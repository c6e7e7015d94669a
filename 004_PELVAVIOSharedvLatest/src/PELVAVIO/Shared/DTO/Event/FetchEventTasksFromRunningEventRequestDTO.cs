namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
    using PELVAVIO.Shared.DTO;

    /// <summary>
    /// For the client to receive a list of available weekswitch tasks for a running event
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class FetchEventTasksFromRunningEventRequestDTO : TNTBaseRequest
    {        
        #region Separated
                /// <summary>
                /// Always valid; the request has no fields.
                /// </summary>
                override public bool Validate()
        {
            return true;
        }
        #endregion Separated
    }
}
