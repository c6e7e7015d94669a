// Stands in for the maker's library (Chimera): one web request, sent with System.Net.Http.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Chimera.Library.Components.Interfaces;

namespace ChimeraWS.Shared.WebService.DTO
{
    /// <summary>
    /// Start sends the request on a worker thread. When it is done (answered, failed or timed
    /// out) Response is set and the finished callback runs: on the synchronization context that
    /// was current at Start when there was one, else on the worker thread. A request that got no
    /// answer has status -1; IsTimeout tells whether it ran out of time.
    /// The body is sent with every method (GET too), as "application/x-protobuf" unless the
    /// headers name another Content-Type. Answers compressed with gzip or deflate are unpacked.
    /// </summary>
    public class ChHttpClientWebRequest : IChWebRequest
    {
        private const string DefaultContentType = "application/x-protobuf";

        private static readonly ConcurrentDictionary<TimeSpan, HttpClient> s_clients = new ConcurrentDictionary<TimeSpan, HttpClient>();

        private readonly Action<IChWebRequest> m_onFinished;
        private readonly TimeSpan m_connectTimeout;
        private readonly TimeSpan m_timeout;
        private readonly bool m_disableCache;
        private readonly ILogger m_logger;
        private int m_started;

        public ChHttpClientWebRequest(string url, HttpMethods method, Dictionary<string, string> headers, byte[] postData,
                                      Action<IChWebRequest> onFinished, TimeSpan connectTimeout, TimeSpan timeout,
                                      bool disableCache, ILogger logger)
        {
            Url = url;
            HttpMethod = method;
            Headers = headers ?? new Dictionary<string, string>();
            PostData = postData;
            m_onFinished = onFinished;
            m_connectTimeout = connectTimeout;
            m_timeout = timeout;
            m_disableCache = disableCache;
            m_logger = logger;
        }

        public string Url { get; private set; }
        public Dictionary<string, string> Headers { get; private set; }
        public byte[] PostData { get; private set; }
        public HttpMethods HttpMethod { get; private set; }
        public IChWebResponse Response { get; private set; }

        public void Start()
        {
            if (Interlocked.Exchange(ref m_started, 1) == 1)
            {
                throw new InvalidOperationException("The request to " + Url + " was already started");
            }

            SynchronizationContext context = SynchronizationContext.Current;
            Stopwatch watch = Stopwatch.StartNew();
            HttpRequestMessage message;
            try
            {
                message = BuildMessage();
            }
            catch (Exception e)
            {
                Log("Request to " + Url + " could not be built: " + e.Message);
                Finish(new ChWebResponse(-1, false, new byte[0], 0), context);
                return;
            }
            Task.Run(() => SendAsync(message, watch, context));
        }

        private HttpRequestMessage BuildMessage()
        {
            HttpRequestMessage message = new HttpRequestMessage(ToHttpMethod(HttpMethod), Url);
            if (PostData != null)
            {
                message.Content = new ByteArrayContent(PostData);
                message.Content.Headers.ContentType = new MediaTypeHeaderValue(DefaultContentType);
            }
            foreach (KeyValuePair<string, string> header in Headers)
            {
                if (message.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    continue;
                }
                // Content-Type, Content-Encoding and the like belong to the body.
                if (message.Content != null)
                {
                    message.Content.Headers.Remove(header.Key);
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            if (m_disableCache)
            {
                message.Headers.CacheControl = new CacheControlHeaderValue { NoCache = true };
            }
            return message;
        }

        private async Task SendAsync(HttpRequestMessage message, Stopwatch watch, SynchronizationContext context)
        {
            int status = -1;
            bool timedOut = false;
            byte[] data = new byte[0];
            using (message)
            using (CancellationTokenSource cancel = new CancellationTokenSource(m_timeout))
            {
                try
                {
                    using (HttpResponseMessage answer = await GetClient(m_connectTimeout).SendAsync(message, cancel.Token).ConfigureAwait(false))
                    {
                        status = (int)answer.StatusCode;
                        data = await answer.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
                    }
                }
                catch (Exception e) when (e is OperationCanceledException || e.InnerException is TimeoutException)
                {
                    status = -1;
                    timedOut = true;
                    Log("Request to " + Url + " timed out");
                }
                catch (Exception e)
                {
                    status = -1;
                    Log("Request to " + Url + " failed: " + e.Message);
                }
            }
            Finish(new ChWebResponse(status, timedOut, data, (int)watch.ElapsedMilliseconds), context);
        }

        private void Finish(IChWebResponse response, SynchronizationContext context)
        {
            Response = response;
            if (m_onFinished == null)
            {
                return;
            }
            if (context != null)
            {
                context.Post(_ => m_onFinished(this), null);
            }
            else
            {
                m_onFinished(this);
            }
        }

        private void Log(string message)
        {
            if (m_logger != null)
            {
                m_logger.Warn(GetType(), message);
            }
        }

        private static HttpMethod ToHttpMethod(HttpMethods method)
        {
            switch (method)
            {
                case HttpMethods.Post:
                    return System.Net.Http.HttpMethod.Post;
                case HttpMethods.Put:
                    return System.Net.Http.HttpMethod.Put;
                case HttpMethods.Delete:
                    return System.Net.Http.HttpMethod.Delete;
                default:
                    return System.Net.Http.HttpMethod.Get;
            }
        }

        private static HttpClient GetClient(TimeSpan connectTimeout)
        {
            return s_clients.GetOrAdd(connectTimeout, timeout => new HttpClient(new SocketsHttpHandler
                {
                    ConnectTimeout = timeout,
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                    UseCookies = false
                })
                {
                    Timeout = Timeout.InfiniteTimeSpan
                });
        }

        private class ChWebResponse : IChWebResponse
        {
            public ChWebResponse(int statusCode, bool isTimeout, byte[] data, int roundTripTime)
            {
                StatusCode = statusCode;
                IsTimeout = isTimeout;
                Data = data;
                RoundTripTime = roundTripTime;
            }

            public int StatusCode { get; private set; }
            public bool IsTimeout { get; private set; }
            public byte[] Data { get; private set; }
            public int RoundTripTime { get; private set; }
        }
    }
}
