/*
 * Abstract base for shared data responses: each subclass maps its own logic error to a
 * RESTResultEnum, and a subclass may merge itself into a frequent update container. A NetworkError
 * is carried in ServerError apart from that mapping, and GenericErrorToRestResult gives subclasses
 * a common mapping for GenericSharedError.
 */
using System;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;


namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{

    public abstract class SharedDataBaseObject 
    {
        public enum NetworkError
        {
           Success,
           TryAgain,
           NoInternet,
           Critical,
           BadRequest,
           ForceUpdate,
           Maintenance,
           AssetReloadRequired,
           TooManyRequests,
           InvalidToken,
           UserBanned,
        }

        /// <summary>
        /// This starts as Success, the enum's zero member, so a new object reports no network error
        /// until ServerError is set.
        /// </summary>
        private NetworkError m_networkError;

        /// <summary>
        /// Subclasses decide the mapping; GachaResponseSharedDataObject returns Success because its
        /// outcome travels inside the response.
        /// </summary>
        public abstract RESTResultEnum ServerLogicErrorToRestResult();
        
        /// <summary>
        /// Does nothing by default, so only overriding subclasses add data to the container.
        /// </summary>
        public virtual void MergeIntoFrequentUpdateContainer(ManagedFrequentUpdateSharedDataObject frequentUpdateSharedDataObject)
        {
        }
        
        public NetworkError ServerError {
            get => m_networkError;
            set => m_networkError = value;
        }
        
        /// <summary>
        /// None becomes Success, and every error value becomes SemanticError. Any other
        /// value throws, so a new GenericSharedError member needs a case here.
        /// </summary>
        protected RESTResultEnum GenericErrorToRestResult(GenericSharedError error)
        {
            switch(error)
            {
                case GenericSharedError.AddFailed:
                case GenericSharedError.RequestError:
                case GenericSharedError.SegregatedRegion:
                case GenericSharedError.NotAllowed:
                case GenericSharedError.CouldnotFindMyPlayerInformation:
                case GenericSharedError.CommandNotAllow:
                case GenericSharedError.SendTooManyMessagesAtATime:
                    return RESTResultEnum.SemanticError;
                case GenericSharedError.None:
                    return RESTResultEnum.Success;
                default: throw new InvalidOperationException($"{error.GetType()} unknown value: {error}");
            }
        }
        
    }
}
