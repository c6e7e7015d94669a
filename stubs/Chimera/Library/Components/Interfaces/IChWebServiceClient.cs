// Stands in for the maker's library (Chimera): the client that sends DTOs to the game server and hands out its answers.
using System;
using System.Collections.Generic;
using ChimeraWS.Shared.WebService.DTO.IChDtos;

namespace Chimera.Library.Components.Interfaces
{
    public interface IChWebServiceClient
    {
        /// <summary>Where the answers go: register a listener per response type here.</summary>
        IChResponsePublisher ResponseBroadcaster { get; }

        /// <summary>Runs on every request after it is built and before it is sent.</summary>
        void SetPreSendHook(Action<IChWebRequest> preSendHook);

        /// <summary>
        /// Requests of type TRequest go to the service path (relative to the base URL given to
        /// Enqueue) with this method, and their answers are read as TResponse.
        /// </summary>
        void RegisterResponseTypeAndService<TRequest, TResponse>(string servicePath, HttpMethods method);

        /// <summary>Queues the DTO; it is sent from Update, after the DTOs queued before it.</summary>
        void Enqueue(string baseUrl, Dictionary<string, string> headers, int priority, bool persist, object dto);

        /// <summary>Sends what is queued and hands finished answers to their listeners. Call once a frame.</summary>
        void Update(float deltaTime);
    }
}
