/*
 * Builds and sends server requests for clans, server time, finishing adventures, leagues, events
 * and tutorials, and fusing flockers, each handled by its own small state object. Every state is
 * built with the caller's arguments and callback, then Start creates one request DTO, checks it
 * with the owner's ValidateDto, registers it with the callback and enqueues it on the owner's web
 * service client for the owner's server URL. The matching On...ResponseDTO override passes
 * timeout, status code and response to the owner's ForwardResponseAndSetStateToLoggedIn, with a
 * lambda that picks the one shared-data property the caller should get. The states share only the
 * owner's fields: the web service client, the server URL and the header builder.
 */
using System;
using System.Collections.Generic;

using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.DTO.Misc;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.vLatest.Logic;

namespace Assets.Scripts.Logic
{
    internal partial class OnlineLogicLayer : ILogicLayer
    {
    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private partial class FetchPlayerClanDataState : BaseState
    {
        /// <summary>
        /// Ignores its req and callback parameters and forwards to the callback stored on this
        /// state, so the delegate given when the state was built gets the result, not the one the
        /// dispatcher passes in.
        /// </summary>
        public override void OnFetchPlayerClanDataResponseDTO(FetchPlayerClanDataRequestDTO req, FetchPlayerClanDataResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            // The lambda picks FetchClanSharedData from the response, and changing it changes what
            // the caller receives; timeout and status code are passed on as they arrived, for the
            // owner to judge.
            m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.FetchClanSharedData);
        }
    }


    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private class FetchRankedClansState : BaseState
    {
        private readonly Action<FetchRankedPublicClansSharedDataObject> m_callback;
        /// <summary>
        /// The ranking method and the amount are sent exactly as given; nothing here checks the
        /// amount's range, so any limit is left to ValidateDto or the server.
        /// </summary>
        private readonly ClanRankingFetchMethod m_fetchMethod;
        private readonly int m_fetchAmount;

        public FetchRankedClansState(OnlineLogicLayer owner, ClanRankingFetchMethod fetchMethod, int fetchAmount, Action<FetchRankedPublicClansSharedDataObject> callback) : base(owner)
        {
            m_fetchMethod = fetchMethod;
            m_fetchAmount = fetchAmount;
            m_callback = callback;
        }

        /// <summary>
        /// Runs when the state becomes active and returns nothing, so the caller hears of any
        /// outcome only through the callback.
        /// </summary>
        public override void Start()
        {
            // A new DTO is built on each call, so calling Start twice would send two separate
            // requests.
            var dto = new FetchRankedClansRequestDTO
            {
                FetchMethod = m_fetchMethod,
                FetchAmount = m_fetchAmount
            };

            // On failed validation Start returns before anything is registered or sent, so no
            // response handler runs for this state; ValidateDto gets the callback, which is its
            // only way to tell the caller.
            if (!m_owner.ValidateDto(dto, m_callback))
            {
                return;
            }

            // Runs on the same DTO instance that the next line sends, so whatever it sets on the
            // DTO is in place before the request leaves; keep it ahead of Enqueue.
            m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);
            // AddEssentialHeaders is called once per request, so each send gets the header
            // collection returned at that moment.
            m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
        }

        public override void OnFetchRankedClansResponseDTO(FetchRankedClansRequestDTO req, FetchRankedClansResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.FetchRankedPublicClansSharedData);
        }
    }


    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private class FetchServerTimeState : BaseState
    {
        /// <summary>
        /// Receives only the FetchServerTimeSharedData part of the response.
        /// </summary>
        private readonly Action<FetchServerTimeSharedDataObject> m_callback;

        public FetchServerTimeState(OnlineLogicLayer owner, Action<FetchServerTimeSharedDataObject> callback) : base(owner)
        {
            m_callback = callback;
        }

        public override void Start()
        {
            var dto = new FetchServerTimeRequestDTO();

            if (!m_owner.ValidateDto(dto, m_callback))
            {
                return;
            }

            m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);
            // Kept in a local so one entry can be removed; every other state passes the call's
            // result straight into Enqueue.
            var headers = m_owner.AddEssentialHeaders();
            // The server-time request leaves without the accessToken header, which sets it apart
            // from every other request in this file.
            headers.Remove("accessToken");
            m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, headers, 1, false, dto);
        }

        public override void OnFetchServerTimeResponseDTO(FetchServerTimeRequestDTO req, FetchServerTimeResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.FetchServerTimeSharedData);
        }
    }


    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private class FetchSpecificClansState : BaseState
    {
        private readonly Action<FetchSpecificClansSharedDataObject> m_callback;
        /// <summary>
        /// The caller's list is stored by reference, not copied, so changes made to it before Start
        /// runs show up in the ClanIds that are sent.
        /// </summary>
        private readonly List<string> m_clanIds;

        public FetchSpecificClansState(OnlineLogicLayer owner, List<string> clanIds, Action<FetchSpecificClansSharedDataObject> callback) : base(owner)
        {
            m_clanIds = clanIds;
            m_callback = callback;
        }

        /// <summary>
        /// Sends the stored id list as ClanIds; a null or empty list reaches ValidateDto unchanged,
        /// and whether it passes is decided there.
        /// </summary>
        public override void Start()
        {
            var dto = new FetchSpecificClansRequestDTO
            {
                ClanIds = m_clanIds
            };

            if (!m_owner.ValidateDto(dto, m_callback))
            {
                return;
            }

            m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);
            m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
        }

        /// <summary>
        /// The lambda picks FetchSpecificClansSharedData, the part that matches the callback's
        /// type.
        /// </summary>
        public override void OnFetchSpecificClansResponseDTO(FetchSpecificClansRequestDTO req, FetchSpecificClansResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.FetchSpecificClansSharedData);
        }
    }


    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private class FetchSpecificPublicClansFilteredState : BaseState
    {
        private readonly Action<FetchSpecificPublicClansSharedDataObject> m_callback;
        /// <summary>
        /// Chooses how the filter text is matched; it is sent next to the filter and nothing here
        /// combines the two.
        /// </summary>
        private readonly ClanSearchFilterRule m_searchFilterRule;
        /// <summary>
        /// Search text taken as given, with no trimming or null check before it reaches
        /// ValidateDto.
        /// </summary>
        private readonly string m_filter;

        public FetchSpecificPublicClansFilteredState(OnlineLogicLayer owner, 
            ClanSearchFilterRule searchFilterRule, 
            string filter, 
            Action<FetchSpecificPublicClansSharedDataObject> callback) 
            : base(owner)
        {
            m_callback = callback;
            m_searchFilterRule = searchFilterRule;
            m_filter = filter;
        }

        public override void Start()
        {
            var dto = new FetchSpecificPublicClansFilteredRequestDTO
            {
                SearchFilterRule = m_searchFilterRule,
                Filter = m_filter
            };

            if (!m_owner.ValidateDto(dto, m_callback))
            {
                return;
            }

            m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);
            m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
        }

        /// <summary>
        /// The filtered search and the id lookup below take the same callback type, and both
        /// handlers pick FetchSpecificPublicClansSharedData, so a caller can treat both results
        /// alike.
        /// </summary>
        public override void OnFetchSpecificPublicClansFilteredResponseDTO(FetchSpecificPublicClansFilteredRequestDTO req, FetchSpecificPublicClansFilteredResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.FetchSpecificPublicClansSharedData);
        }
    }


    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private class FetchSpecificPublicClansState : BaseState
    {
        private readonly Action<FetchSpecificPublicClansSharedDataObject> m_callback;
        /// <summary>
        /// Stored by reference like the list in FetchSpecificClansState, so the caller should not
        /// change it before Start runs.
        /// </summary>
        private readonly List<string> m_clanIds;

        public FetchSpecificPublicClansState(OnlineLogicLayer owner, List<string> clanIds, Action<FetchSpecificPublicClansSharedDataObject> callback) : base(owner)
        {
            m_clanIds = clanIds;
            m_callback = callback;
        }

        public override void Start()
        {
            var dto = new FetchSpecificPublicClansRequestDTO
            {
                ClanIds = m_clanIds
            };

            if (!m_owner.ValidateDto(dto, m_callback))
            {
                return;
            }

            m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);
            m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
        }

        /// <summary>
        /// Same selector as the filtered search above; only the request that was sent differs.
        /// </summary>
        public override void OnFetchSpecificPublicClansResponseDTO(FetchSpecificPublicClansRequestDTO req, FetchSpecificPublicClansResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.FetchSpecificPublicClansSharedData);
        }
    }


    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private class FinishAdventureState : BaseState
    {
        private readonly Action<FinishAdventureSharedDataObject> m_callback;
        /// <summary>
        /// Identifier sent as UID in the request; its meaning is up to the server.
        /// </summary>
        private readonly int m_uid;
        /// <summary>
        /// Passed through as UseHardCurrency; this state does no currency check of its own.
        /// </summary>
        private readonly bool m_useHardCurrency;

        public FinishAdventureState(OnlineLogicLayer owner, int uid, bool useHardCurrency, Action<FinishAdventureSharedDataObject> callback) : base(owner)
        {
            m_uid = uid;
            m_useHardCurrency = useHardCurrency;
            m_callback = callback;
        }

        public override void Start()
        {
            var dto = new FinishAdventureRequestDTO
            {
                UID = m_uid,
                UseHardCurrency = m_useHardCurrency
            };

            if (!m_owner.ValidateDto(dto, m_callback))
            {
                return;
            }

            m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);
            m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
        }

        /// <summary>
        /// The lambda picks FinishAdventureSharedData for the caller.
        /// </summary>
        public override void OnFinishAdventureResponseDTO(FinishAdventureRequestDTO req, FinishAdventureResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.FinishAdventureSharedData);
        }
    }


    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private class FinishCurrentLeagueState : BaseState
    {
        private readonly Action<FinishLeagueSharedDataObject> m_callback;

        public FinishCurrentLeagueState(OnlineLogicLayer owner, Action<FinishLeagueSharedDataObject> callback) : base(owner)
        {
            m_callback = callback;
        }

        /// <summary>
        /// Takes no input, so the DTO is empty apart from what the registration step may set before
        /// sending.
        /// </summary>
        public override void Start()
        {
            // With no fields set, ValidateDto can only fail on what it checks beyond the caller's
            // input.
            var dto = new FinishCurrentLeagueRequestDTO();

            if (!m_owner.ValidateDto(dto, m_callback))
            {
                return;
            }

            m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);
            m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
        }

        public override void OnFinishCurrentLeagueResponseDTO(FinishCurrentLeagueRequestDTO req, FinishCurrentLeagueResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            // The request type is FinishCurrentLeague but the selector reads
            // FinishLeagueSharedData, matching the callback's FinishLeagueSharedDataObject type.
            m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.FinishLeagueSharedData);
        }
    }


    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private class FinishEventState : BaseState
    {
        private readonly Action<FinishEventSharedDataObject> m_callback;
        /// <summary>
        /// Sent as one string in EventSetupBalancingData; it is not parsed here.
        /// </summary>
        private readonly string m_eventSetupBalancingData;

        public FinishEventState(OnlineLogicLayer owner, string eventSetupBalancingData, Action<FinishEventSharedDataObject> callback) : base(owner)
        {
            m_eventSetupBalancingData = eventSetupBalancingData;
            m_callback = callback;
        }

        public override void Start()
        {
            var dto = new FinishEventRequestDTO
            {
                EventSetupBalancingData = m_eventSetupBalancingData
            };

            if (!m_owner.ValidateDto(dto, m_callback))
            {
                return;
            }

            m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);
            m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
        }

        public override void OnFinishEventResponseDTO(FinishEventRequestDTO req, FinishEventResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.FinishEventSharedData);
        }
    }


    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private class FinishTutorialState : BaseState
    {
        /// <summary>
        /// Sent as TutorialId with no null or empty check before validation.
        /// </summary>
        private readonly string m_tutorialId;
        private readonly Action<GenericSharedDataObject> m_callback;

        public FinishTutorialState(OnlineLogicLayer owner, string tutorialId, Action<GenericSharedDataObject> callback) : base(owner)
        {
            m_tutorialId = tutorialId;
            m_callback = callback;
        }

        public override void Start()
        {
            var dto = new FinishTutorialRequestDTO
            {
                TutorialId = m_tutorialId
            };

            if (!m_owner.ValidateDto(dto, m_callback))
            {
                return;
            }

            m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);
            m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
        }

        public override void OnFinishTutorialResponseDTO(FinishTutorialRequestDTO req, FinishTutorialResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            // Picks the GenericSharedData part of the response, which is why the callback takes
            // GenericSharedDataObject rather than a tutorial-specific type.
            m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.GenericSharedData);
        }
    }


    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private class FuseFlockersState : BaseState
    {
        private readonly Action<FuseFlockerResultSharedDataObject> m_callback;
        /// <summary>
        /// The whole source and target objects are kept, but only their Data.UniqueId values are
        /// sent.
        /// </summary>
        private readonly FlockerSharedGameData m_sourceFlocker;
        private readonly FlockerSharedGameData m_targetFlocker;
        /// <summary>
        /// Stored by reference; the same list instance becomes SelectedFlockerIds.
        /// </summary>
        private readonly List<int> m_selectedFlockerIds;

        public FuseFlockersState(OnlineLogicLayer owner, FlockerSharedGameData sourceFlocker, FlockerSharedGameData targetFlocker, List<int> selectedFlockerIds, Action<FuseFlockerResultSharedDataObject> callback) : base(owner)
        {
            m_sourceFlocker = sourceFlocker;
            m_targetFlocker = targetFlocker;
            m_selectedFlockerIds = selectedFlockerIds;
            m_callback = callback;
        }

        public override void Start()
        {
            // Reads Data.UniqueId from both flockers while building the DTO, so a null flocker or
            // null Data throws here, before ValidateDto can report through the callback.
            var dto = new FuseFlockersRequestDTO
            {
                SourceFlockerId = m_sourceFlocker.Data.UniqueId,
                TargetFlockerId = m_targetFlocker.Data.UniqueId,
                SelectedFlockerIds = m_selectedFlockerIds
            };

            if (!m_owner.ValidateDto(dto, m_callback))
            {
                return;
            }

            m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);
            m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
        }

        /// <summary>
        /// The lambda picks FuseFlockerResultSharedData for the caller.
        /// </summary>
        public override void OnFuseFlockersResponseDTO(FuseFlockersRequestDTO req, FuseFlockersResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.FuseFlockerResultSharedData);
        }
    }


    /// <summary>
    /// InternalSharedDataObject request state.
    /// </summary>
    private partial class GetAcceptedFriendsState : BaseState
    {
        /// <summary>
        /// Callback for the accepted-friends request, typed to FetchFriendsSharedDataObject.
        /// </summary>
        private readonly Action<FetchFriendsSharedDataObject> m_callback;

        /// <summary>
        /// Only stores the callback; the request is built and sent when the state starts, not here.
        /// </summary>
        public GetAcceptedFriendsState(OnlineLogicLayer owner, Action<FetchFriendsSharedDataObject> callback) : base(owner)
        {
            m_callback = callback;
        }
    }
    }
}
