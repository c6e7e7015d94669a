// Stands in for the maker's library (Chimera): builds web requests that are sent with System.Net.Http.
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;

namespace ChimeraWS.Shared.WebService.DTO
{
    public class ChHttpClientWebRequestFactory : IChWebRequestFactory
    {
        public IChWebRequest Create(string url, HttpMethods method, Dictionary<string, string> headers, byte[] postData,
                                    Action<IChWebRequest> onFinished, TimeSpan connectTimeout, TimeSpan timeout,
                                    bool disableCache, ILogger logger)
        {
            return new ChHttpClientWebRequest(url, method, headers, postData, onFinished, connectTimeout, timeout, disableCache, logger);
        }
    }
}
