// Stands in for the maker's library (Chimera): builds the HTTP requests the web client sends.
using System;
using System.Collections.Generic;

namespace Chimera.Library.Components.Interfaces
{
    public interface IChWebRequestFactory
    {
        /// <summary>
        /// A request that is not sent until Start. onFinished runs once when it has an answer,
        /// failed or timed out; connectTimeout bounds the connection, timeout the whole request.
        /// disableCache asks caches on the way not to answer for the server. logger may be null.
        /// </summary>
        IChWebRequest Create(string url, HttpMethods method, Dictionary<string, string> headers, byte[] postData,
                             Action<IChWebRequest> onFinished, TimeSpan connectTimeout, TimeSpan timeout,
                             bool disableCache, ILogger logger);
    }
}
