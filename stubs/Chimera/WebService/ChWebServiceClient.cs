// Stands in for the maker's library (Chimera): the web client that sends DTOs to the game server over HTTP and hands out the answers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ChimeraWS.Shared.WebService.DTO.IChDtos;

namespace ChimeraWS.Shared.WebService.DTO
{
    /// <summary>
    /// Enqueue serializes the DTO with the request serializer and queues it together with its
    /// base URL, headers and the method registered for its type. Update sends one request at a
    /// time, in queue order, to the URL builder's join of base URL and the registered path: the
    /// header updater and then the pre-send hook see each request before it goes out. When a
    /// request has finished, the next Update reads its answer with the response serializer as
    /// the registered response type and publishes it (status, timeout flag, round-trip time,
    /// answer or null) to the listeners of that type; only then is the next DTO sent, so the
    /// answers of one type arrive in the order their requests were queued. A request that got no
    /// answer or could not be read reaches the listeners with a null answer (status -1 when there
    /// was no answer at all).
    /// </summary>
    public class ChWebServiceClient : IChWebServiceClient
    {
        private class Service
        {
            public string Path;
            public HttpMethods Method;
            public Action<int, bool, int, byte[]> Publish;
        }

        private class FinishedRequest
        {
            public Service Service;
            public IChWebRequest Request;
        }

        private readonly IChWebRequestFactory m_requestFactory;
        private readonly ISerializer m_requestSerializer;
        private readonly ISerializer m_responseSerializer;
        private readonly IChDtoQueue m_queue;
        private readonly IChResponsePublisher m_responsePublisher;
        private readonly IChHeaderUpdater m_headerUpdater;
        private readonly IChWebServiceUrlBuilder m_urlBuilder;
        private readonly ILogger m_logger;
        private readonly TimeSpan m_connectTimeout;
        private readonly TimeSpan m_timeout;
        private readonly bool m_disableCache;

        private readonly Dictionary<string, Service> m_services = new Dictionary<string, Service>();
        private readonly ConcurrentQueue<FinishedRequest> m_finished = new ConcurrentQueue<FinishedRequest>();
        private Action<IChWebRequest> m_preSendHook;
        private IChWebRequest m_running;

        public ChWebServiceClient(IChWebRequestFactory requestFactory, ISerializer requestSerializer, ISerializer responseSerializer,
                                  IChDtoQueue queue, IChResponsePublisher responsePublisher, IChHeaderUpdater headerUpdater,
                                  IChWebServiceUrlBuilder urlBuilder, ILogger logger, TimeSpan connectTimeout, TimeSpan timeout,
                                  bool disableCache)
        {
            m_requestFactory = requestFactory;
            m_requestSerializer = requestSerializer;
            m_responseSerializer = responseSerializer;
            m_queue = queue;
            m_responsePublisher = responsePublisher;
            m_headerUpdater = headerUpdater;
            m_urlBuilder = urlBuilder;
            m_logger = logger;
            m_connectTimeout = connectTimeout;
            m_timeout = timeout;
            m_disableCache = disableCache;
        }

        public IChResponsePublisher ResponseBroadcaster
        {
            get { return m_responsePublisher; }
        }

        public void SetPreSendHook(Action<IChWebRequest> preSendHook)
        {
            m_preSendHook = preSendHook;
        }

        public void RegisterResponseTypeAndService<TRequest, TResponse>(string servicePath, HttpMethods method)
        {
            m_services[typeof(TRequest).FullName] = new Service
                {
                    Path = servicePath,
                    Method = method,
                    Publish = (status, timeout, roundTripTime, data) =>
                        m_responsePublisher.Publish(status, timeout, roundTripTime, ReadAnswer<TResponse>(data))
                };
        }

        public void Enqueue(string baseUrl, Dictionary<string, string> headers, int priority, bool persist, object dto)
        {
            if (dto == null)
            {
                m_logger.Error(GetType(), "Enqueue: no DTO given");
                return;
            }
            string typeName = dto.GetType().FullName;
            Service service;
            if (!m_services.TryGetValue(typeName, out service))
            {
                m_logger.Error(GetType(), "Enqueue: no service registered for " + typeName);
                return;
            }

            m_queue.Enqueue(new ChDtoWithMetadata
                {
                    BaseUrl = baseUrl,
                    HttpMethod = service.Method,
                    Headers = headers != null ? new Dictionary<string, string>(headers) : new Dictionary<string, string>(),
                    Priority = priority,
                    Persist = persist,
                    DtoSerializedAsBytes = m_requestSerializer.SerializeToBytes(dto),
                    TypeOfDto = typeName
                });
        }

        public void Update(float deltaTime)
        {
            FinishedRequest finished;
            while (m_finished.TryDequeue(out finished))
            {
                if (finished.Request == m_running)
                {
                    m_running = null;
                }
                IChWebResponse answer = finished.Request.Response;
                finished.Service.Publish(answer.StatusCode, answer.IsTimeout, answer.RoundTripTime, answer.Data);
            }

            ChDtoWithMetadata dto;
            if (m_running == null && m_queue.TryDequeue(out dto))
            {
                Send(dto);
            }
        }

        private void Send(ChDtoWithMetadata dto)
        {
            Service service = m_services[dto.TypeOfDto];
            try
            {
                string url = m_urlBuilder.BuildUrl(dto.BaseUrl, service.Path);
                Dictionary<string, string> headers = dto.Headers ?? new Dictionary<string, string>();
                m_headerUpdater.UpdateHeaders(headers);

                FinishedRequest finished = new FinishedRequest { Service = service };
                IChWebRequest request = m_requestFactory.Create(url, dto.HttpMethod, headers, dto.DtoSerializedAsBytes,
                    done => m_finished.Enqueue(finished), m_connectTimeout, m_timeout, m_disableCache, m_logger);
                finished.Request = request;

                if (m_preSendHook != null)
                {
                    m_preSendHook(request);
                }
                m_running = request;
                request.Start();
            }
            catch (Exception e)
            {
                m_running = null;
                m_logger.Error(GetType(), "Sending " + dto.TypeOfDto + " failed: " + e);
                service.Publish(-1, false, 0, null);
            }
        }

        private T ReadAnswer<T>(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return default(T);
            }
            return m_responseSerializer.DeserializeFromBytes<T>(data);
        }
    }
}
