/*
 * Runs one server round trip for each of a set of player actions: buying a shop offer in a given
 * slot, changing a clan member's role, claiming or collecting rewards, cleaning up event tasks and
 * confirming a quest. Each state is built with its inputs and a typed callback. Start turns those
 * inputs into one request DTO, checks it with the owner's ValidateDto, registers it with the
 * callback and hands it to the owner's web-service client. When the matching response arrives, the
 * state's typed handler passes the timeout flag, status code, response and a property selector to
 * the owner's ForwardResponseAndSetStateToLoggedIn.
 */
using System;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace Assets.Scripts.Logic
{
    internal partial class OnlineLogicLayer : ILogicLayer
    {
        #region State Classes

        private partial class BuyOfferWithSpecificSlotState : BaseState
        {
            /// <summary>
            /// Sends a purchase request naming both the shop and the slot, using the same steps in
            /// the same order as every other Start in this file.
            /// </summary>
            public override void Start()
            {
                var req = new BuyShopOfferWithSpecificSlotRequestDTO()
                {
                    ShopName = m_shopName,
                    SlotId = m_slotId,
                };

                // When validation returns false, Start returns before anything is registered or
                // enqueued, so this state sends nothing to the server.
                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                // Runs before the web-service Enqueue, so whatever it sets on req is already in
                // place when req is handed to the client; the callback is passed in alongside req.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                // The server URL, the headers from AddEssentialHeaders(null) and the web-service
                // client all come from the owner, so every state here reaches the same endpoint
                // with the same header set; the 1 and false arguments are identical in every
                // state.
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            /// <summary>
            /// The handler's req and callback parameters go unused; the state forwards to its own
            /// m_callback, and the lambda picks BuyShopOfferSharedData out of res as the value the
            /// owner passes on.
            /// </summary>
            public override void OnBuyShopOfferWithSpecificSlotResponseDTO(BuyShopOfferWithSpecificSlotRequestDTO req, BuyShopOfferWithSpecificSlotResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.BuyShopOfferSharedData);
            }
        }

        /// <summary>
        /// Asks the server to give one clan member a new ClanTitle, reporting the outcome as an
        /// EditClanSharedDataObject.
        /// </summary>
        private class ChangeClanMemberRoleState : BaseState
        {
            private readonly Action<EditClanSharedDataObject> m_callback;
            private readonly string m_memberId;
            private readonly ClanTitle m_newMemberRole;

            public ChangeClanMemberRoleState(OnlineLogicLayer owner, string memberId, ClanTitle newMemberRole, Action<EditClanSharedDataObject> callback) : base(owner)
            {
                m_memberId = memberId;
                m_newMemberRole = newMemberRole;
                m_callback = callback;
            }

            public override void Start()
            {
                // Both values are copied as given, so a null or empty member id still produces a
                // request, and ValidateDto decides whether it is sent.
                var req = new ChangeClanMemberRoleRequestDTO()
                {
                    MemberId = m_memberId,
                    NewMemberRole = m_newMemberRole
                };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnChangeClanMemberRoleResponseDTO(ChangeClanMemberRoleRequestDTO req, ChangeClanMemberRoleResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // Takes EditClanSharedData from res for the callback; the req and callback
                // arguments supplied to the handler are ignored, as in every state of this file.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.EditClanSharedData);
            }
        }

        /// <summary>
        /// Claims a collection reward identified by a name id, carrying an extra boolean flag
        /// alongside it.
        /// </summary>
        private class ClaimCollectionRewardState : BaseState
        {
            private readonly Action<GenericSharedDataObject> m_callback;
            private readonly bool m_isFlocker;
            private readonly string m_nameId;

            public ClaimCollectionRewardState(OnlineLogicLayer owner, string nameId, bool isFlocker, Action<GenericSharedDataObject> callback) : base(owner)
            {
                m_nameId = nameId;
                m_isFlocker = isFlocker;
                m_callback = callback;
            }

            public override void Start()
            {
                // nameId and isFlocker are sent unchanged; this state does no checking of its own
                // before ValidateDto.
                var req = new ClaimCollectionRewardRequestDTO
                {
                    NameId = m_nameId,
                    IsFlocker = m_isFlocker
                };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnClaimCollectionRewardResponseDTO(ClaimCollectionRewardRequestDTO req, ClaimCollectionRewardResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // The collection-reward, daily-ticket, coin-doubler and goldmine states all hand
                // back the GenericSharedData property, which is why their callbacks share the
                // GenericSharedDataObject type.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.GenericSharedData);
            }
        }

        private class ClaimDailyLoginRewardState : BaseState
        {
            private readonly Action<UpdateDailyLoginCalenderSharedDataObject> m_callback;

            /// <summary>
            /// Needs only the callback, because the request it sends carries no data.
            /// </summary>
            public ClaimDailyLoginRewardState(OnlineLogicLayer owner, Action<UpdateDailyLoginCalenderSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
            }

            public override void Start()
            {
                // The request has no fields to fill; its type alone identifies the action to the
                // server.
                var req = new ClaimDailyLoginRewardRequestDTO();

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnClaimDailyLoginRewardResponseDTO(ClaimDailyLoginRewardRequestDTO req, ClaimDailyLoginRewardResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // Reads UpdateDailyLoginCalenderSharedData from res, so the callback receives the
                // updated login calendar data rather than a generic result.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.UpdateDailyLoginCalenderSharedData);
            }
        }

        private class ClaimDailyTicketsState : BaseState
        {
            private readonly Action<GenericSharedDataObject> m_callback;

            /// <summary>
            /// Like the daily login state, this state holds nothing but its callback.
            /// </summary>
            public ClaimDailyTicketsState(OnlineLogicLayer owner, Action<GenericSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
            }

            public override void Start()
            {
                // An empty request again; validation still runs, so a request that fails
                // ValidateDto is dropped before it reaches the client.
                var req = new ClaimDailyTicketsRequestDTO();

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnClaimDailyTicketsResponseDTO(ClaimDailyTicketsRequestDTO req, ClaimDailyTicketsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // Forwards the timeout flag and status code unchanged, so the owner sees the same
                // values the response delivery produced.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.GenericSharedData);
            }
        }

        private class ClaimTaskRewardState : BaseState
        {
            private readonly Action<ClaimTaskRewardSharedDataObject> m_callback;
            private readonly QuestSharedGameData m_containedQuest;
            private readonly TaskSharedGameData m_task;

            /// <summary>
            /// Keeps the quest and task wrappers themselves; only their Data members are read, and
            /// only once Start runs.
            /// </summary>
            public ClaimTaskRewardState(OnlineLogicLayer owner, QuestSharedGameData containedQuest, TaskSharedGameData task, Action<ClaimTaskRewardSharedDataObject> callback) : base(owner)
            {
                m_containedQuest = containedQuest;
                m_task = task;
                m_callback = callback;
            }

            public override void Start()
            {
                // Dereferences m_containedQuest and m_task here, so a null quest or task throws
                // NullReferenceException in Start before ValidateDto is reached.
                var req = new ClaimTaskRewardRequestDTO
                {
                    Quest = m_containedQuest.Data,
                    Task = m_task.Data
                };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnClaimTaskRewardResponseDTO(ClaimTaskRewardRequestDTO req, ClaimTaskRewardResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // Passes ClaimTaskRewardSharedData from res to the callback typed for it.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.ClaimTaskRewardSharedData);
            }
        }

        private class CleanupEventTasksState : BaseState
        {
            /// <summary>
            /// The field this constructor assigns is declared just below; field order has no effect
            /// on initialization here.
            /// </summary>
            public CleanupEventTasksState(OnlineLogicLayer owner, Action<FetchEventTasksFromRunningEventSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
            }

            private readonly Action<FetchEventTasksFromRunningEventSharedDataObject> m_callback;

            public override void Start()
            {
                // The cleanup request carries no parameters, so there is nothing to copy from the
                // constructor.
                var req = new CleanupEventTasksRequestDTO();
                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnCleanupEventTasksResponseDTO(CleanupEventTasksRequestDTO req, CleanupEventTasksResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // The callback receives res.FetchEventTasksFromRunningEventSharedData, so the
                // cleanup reports event-task data rather than a cleanup-specific result.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.FetchEventTasksFromRunningEventSharedData);
            }
        }

        private class CollectCoinDoublerVideoRewardState : BaseState
        {
            /// <summary>
            /// The coin amount arrives from the caller and is stored unchanged with the callback.
            /// </summary>
            public CollectCoinDoublerVideoRewardState(OnlineLogicLayer owner, int coinAmount, Action<GenericSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
                m_coinAmount = coinAmount;
            }

            private readonly Action<GenericSharedDataObject> m_callback;
            private readonly int m_coinAmount;

            public override void Start()
            {
                // The amount is sent exactly as passed in: a coinAmount of 250 becomes CoinAmount
                // = 250, with no range check in this state before ValidateDto.
                var req = new CollectCoinDoublerVideoRewardRequestDTO
                {
                    CoinAmount = m_coinAmount
                };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnCollectCoinDoublerVideoRewardResponseDTO(CollectCoinDoublerVideoRewardRequestDTO req, CollectCoinDoublerVideoRewardResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // Returns GenericSharedData, the same property the other generic reward states
                // use.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.GenericSharedData);
            }
        }

        private class CollectEventItemState : BaseState
        {
            /// <summary>
            /// Records which kind of event spawn object was collected, as an EventSpawnObjectType.
            /// </summary>
            public CollectEventItemState(OnlineLogicLayer owner, EventSpawnObjectType collectableType, Action<CollectEventItemSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
                m_collectableType = collectableType;
            }

            private readonly Action<CollectEventItemSharedDataObject> m_callback;
            private readonly EventSpawnObjectType m_collectableType;

            public override void Start()
            {
                // The enum value is copied into the request as is; any value of the type,
                // including one with no named member, reaches ValidateDto.
                var req = new CollectEventItemRequestDTO
                {
                    CollectableType = m_collectableType,
                };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnCollectEventItemResponseDTO(CollectEventItemRequestDTO req, CollectEventItemResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // Hands CollectEventItemSharedData from res to the callback.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.CollectEventItemSharedData);
            }
        }

        private class CollectGoldmineState : BaseState
        {
            private readonly Action<GenericSharedDataObject> m_callback;
            private readonly string m_goldmineName;

            /// <summary>
            /// Stores the goldmine name that identifies which goldmine is collected.
            /// </summary>
            public CollectGoldmineState(OnlineLogicLayer owner, string goldmineName, Action<GenericSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
                m_goldmineName = goldmineName;
            }

            public override void Start()
            {
                // A null or empty goldmineName still builds a request; only ValidateDto can stop
                // it from being sent.
                var req = new CollectGoldmineRequestDTO
                {
                    GoldmineName = m_goldmineName,
                };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnCollectGoldmineResponseDTO(CollectGoldmineRequestDTO req, CollectGoldmineResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // Uses the GenericSharedData selector, so callers get the same result type as the
                // other collect and claim states.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.GenericSharedData);
            }
        }

        private class ConfirmAndRewardQuestState : BaseState
        {
            private readonly Action<ConfirmAndRewardQuestSharedDataObject> m_callback;
            private readonly QuestSharedGameData m_quest;

            /// <summary>
            /// Keeps the quest wrapper; its Data is read only in Start.
            /// </summary>
            public ConfirmAndRewardQuestState(OnlineLogicLayer owner, QuestSharedGameData quest, Action<ConfirmAndRewardQuestSharedDataObject> callback) : base(owner)
            {
                m_quest = quest;
                m_callback = callback;
            }

            public override void Start()
            {
                // Only m_quest.Data goes to the server, and a null quest throws here before
                // validation runs.
                var req = new ConfirmAndRewardQuestRequestDTO
                {
                    Quest = m_quest.Data
                };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnConfirmAndRewardQuestResponseDTO(ConfirmAndRewardQuestRequestDTO req, ConfirmAndRewardQuestResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // Reports through ConfirmAndRewardQuestSharedData from res, and the owner is
                // expected to return to the logged-in state as with every other handler here.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.ConfirmAndRewardQuestSharedData);
            }
        }

        #endregion
    }
}
