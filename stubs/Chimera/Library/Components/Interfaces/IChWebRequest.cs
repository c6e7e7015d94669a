// Stands in for the maker's library (Chimera): one HTTP request of the web client, and its answer.
using System.Collections.Generic;

namespace Chimera.Library.Components.Interfaces
{
    /// <summary>
    /// Url, Headers and PostData may still be changed (headers added) until Start is called;
    /// Start sends the request as it is then.
    /// </summary>
    public interface IChWebRequest
    {
        string Url { get; }
        Dictionary<string, string> Headers { get; }
        byte[] PostData { get; }
        HttpMethods HttpMethod { get; }

        /// <summary>Null until the request has finished, then always set (also when it failed).</summary>
        IChWebResponse Response { get; }

        void Start();
    }

    public interface IChWebResponse
    {
        /// <summary>The HTTP status code, or -1 when no answer arrived.</summary>
        int StatusCode { get; }

        /// <summary>True when the request was given up because it took too long.</summary>
        bool IsTimeout { get; }

        /// <summary>The body of the answer (empty when there was none).</summary>
        byte[] Data { get; }

        /// <summary>Milliseconds from Start until the request finished.</summary>
        int RoundTripTime { get; }
    }
}
