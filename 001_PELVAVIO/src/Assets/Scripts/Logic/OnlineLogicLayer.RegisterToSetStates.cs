/*
 * Nested states and a helper of OnlineLogicLayer that each wrap one server call. Each state's
 * Start builds a request DTO from values captured by its constructor. If ValidateDto fails, Start
 * returns without queuing anything. Otherwise it passes the DTO and callback to the owner and then
 * enqueues the DTO on the owner's web service client with the server URL and essential headers.
 * The matching On…ResponseDTO override hands timeout, status code and response to
 * ForwardResponseAndSetStateToLoggedIn, with a selector that picks the shared-data object the
 * callback receives. RoundTripTimeAggregator batches round-trip samples and reports their
 * statistics to the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
/*** Do not remove inserted usings. ***/
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.DTO.Social;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;

namespace Assets.Scripts.Logic {
	internal partial class OnlineLogicLayer : ILogicLayer {
		private partial class RegisterClientQuestTriggerState : BaseState {
			/// <summary>
			/// Response handler for this state, defined in this part of the partial class;
			/// m_callback and the rest of the state come from its other part. The selector extracts
			/// RegisterClientQuestTriggerSharedData for the caller.
			/// </summary>
			public override void OnRegisterClientQuestTriggerResponseDTO(RegisterClientQuestTriggerRequestDTO req, RegisterClientQuestTriggerResponseDTO res, bool timeout, int statusCode, Action<object> callback) {
				m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r =>
					r.RegisterClientQuestTriggerSharedData);
			}
		}

		/// <summary>
		/// State whose Start sends nothing and whose constructor stores only the owner, so entering
		/// it issues no request.
		/// </summary>
		private class RegisterState : BaseState {
			public RegisterState(OnlineLogicLayer owner) : base(owner) { }

			public override void Start() {
			}
		}

		/// <summary>
		/// Asks the server to remove accepted friends by id. The id list is stored by reference and
		/// read when Start runs, so changes the caller makes before then are sent.
		/// </summary>
		private class RemoveAcceptedFriendsState : BaseState {
			private readonly Action<GenericSharedDataObject> m_callback;
			private readonly List<string> m_removedAcceptedFriendIds;

			public RemoveAcceptedFriendsState(OnlineLogicLayer owner, List<string> removedAcceptedFriendIds, Action<GenericSharedDataObject> callback) : base(owner) {
				m_callback = callback;
				m_removedAcceptedFriendIds = removedAcceptedFriendIds;
			}

			/// <summary>
			/// Order matters: validation runs first so an invalid DTO is never registered or
			/// queued. The owner call comes before Enqueue so the callback is associated with the
			/// request before it goes out.
			/// </summary>
			public override void Start() {
				var dto = new RemoveAcceptedFriendsRequestDTO {
					RemovedAcceptedFriendIds = m_removedAcceptedFriendIds
				};

				if (!m_owner.ValidateDto(dto, m_callback)) {
					return;
				}

				m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);

				m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
			}

			/// <summary>
			/// The request and the per-call callback parameters are ignored; the callback captured
			/// in the constructor is the one the forwarded GenericSharedData reaches.
			/// </summary>
			public override void OnRemoveAcceptedFriendsResponseDTO(RemoveAcceptedFriendsRequestDTO req, RemoveAcceptedFriendsResponseDTO res, bool timeout, int statusCode, Action<object> callback) {
				m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r =>
					r.GenericSharedData);
			}
		}

		/// <summary>
		/// Removes mailbox messages; the caller passes shared-game-data wrappers and only their
		/// Data payloads are sent.
		/// </summary>
		private class RemoveMessagesState : BaseState {
			private readonly Action<GenericSharedDataObject> m_callback;
			private readonly List<IMailboxMessageSharedGameData> m_messages;

			public RemoveMessagesState(OnlineLogicLayer owner, List<IMailboxMessageSharedGameData> messages, Action<GenericSharedDataObject> callback) : base(owner) {
				m_callback = callback;
				m_messages = messages;
			}

			/// <summary>
			/// Select runs over m_messages here, so a null list would throw at this point rather
			/// than in the constructor.
			/// </summary>
			public override void Start() {
				var dto = new RemoveMessagesRequestDTO {
					Messages = m_messages.Select(messageSharedGameData => messageSharedGameData.Data).ToList()
				};

				if (!m_owner.ValidateDto(dto, m_callback)) {
					return;
				}

				m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);

				m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
			}

			public override void OnRemoveMessagesResponseDTO(RemoveMessagesRequestDTO req, RemoveMessagesResponseDTO res, bool timeout, int statusCode, Action<object> callback) {
				m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.GenericSharedData);
			}
		}

		/// <summary>
		/// Resolves a collectible for a scout target at a chosen hotspot, sending the Data of both
		/// wrappers.
		/// </summary>
		private class ResolveCollectibleState : BaseState {
			private readonly Action<ResolveCollectibleSharedDataObject> m_callback;
			private readonly ScoutTargetSharedGameData m_scoutTarget;
			private readonly ScoutTargetHotspotSharedGameData m_resolvedHotspot;

			public ResolveCollectibleState(OnlineLogicLayer owner, ScoutTargetSharedGameData scoutTarget, ScoutTargetHotspotSharedGameData resolvedHotspot, Action<ResolveCollectibleSharedDataObject> callback)
				: base(owner) {
				m_callback = callback;
				m_scoutTarget = scoutTarget;
				m_resolvedHotspot = resolvedHotspot;
			}

			/// <summary>
			/// Both wrappers are dereferenced while building the DTO, so each must be non-null
			/// before ValidateDto is reached.
			/// </summary>
			public override void Start() {
				var dto = new ResolveCollectibleRequestDTO {
					ResolvedHotspot = m_resolvedHotspot.Data,
					ScoutTarget = m_scoutTarget.Data
				};

				if (!m_owner.ValidateDto(dto, m_callback)) {
					return;
				}

				m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);

				m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
			}

			public override void OnResolveCollectibleResponseDTO(ResolveCollectibleRequestDTO req, ResolveCollectibleResponseDTO res, bool timeout, int statusCode, Action<object> callback) {
				m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.ResolveCollectibleSharedData);
			}
		}

		/// <summary>
		/// Revives flockers with an empty request; nothing beyond the owner and callback is
		/// captured.
		/// </summary>
		private class ReviveFlockersState : BaseState {
			private readonly Action<ReviveFlockersResultSharedDataObject> m_callback;

			public ReviveFlockersState(OnlineLogicLayer owner, Action<ReviveFlockersResultSharedDataObject> callback) : base(owner) {
				m_callback = callback;
			}

			public override void Start() {
				var dto = new ReviveFlockersRequestDTO();

				if (!m_owner.ValidateDto(dto, m_callback)) {
					return;
				}

				m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);

				m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
			}

			public override void OnReviveFlockersResponseDTO(ReviveFlockersRequestDTO req, ReviveFlockersResponseDTO res, bool timeout, int statusCode, Action<object> callback) {
				m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.ReviveFlockersResultSharedData);
			}
		}

		/// <summary>
		/// Collects round-trip times in batches and reports min, average, max and median for each
		/// batch through the owner's TriggerRoundTripTimeUpdate.
		/// </summary>
		private class RoundTripTimeAggregator {
			private readonly OnlineLogicLayer m_owner;
			/// <summary>
			/// Holds the current batch only; it is emptied every time a report is sent.
			/// </summary>
			private readonly List<int> m_times = new List<int>();

			public RoundTripTimeAggregator(OnlineLogicLayer onlineLogicLayer) {
				m_owner = onlineLogicLayer;
			}

			/// <summary>
			/// Because the check follows each single Add and the list is cleared on reporting,
			/// statistics are always computed over exactly 11 samples. For example, 10, 20, …, 110
			/// yields min 10, avg 60, max 110, median 60.
			/// </summary>
			public void AddRtt(int rtt) {
				m_times.Add(rtt);
				if (m_times.Count > 10) {
					var max = m_times.Max();
					var min = m_times.Min();
					// Average returns a double; the cast truncates, so a mean of 60.9 is reported
					// as 60.
					var avg = (int)m_times.Average();
					var median = 0;
					// Sorting happens after Max, Min and Average, which do not depend on order,
					// and is needed only for the median lookup.
					m_times.Sort();
					// With an odd count the middle element is used; for 11 samples that is index
					// 5, the sixth smallest. For an even count the two middle values are averaged
					// with integer division, so 40 and 51 give 45.
					if (m_times.Count%2 == 0) {
						median = (m_times[m_times.Count/2-1] + m_times[m_times.Count/2])/2;
					}
					else {
						median = m_times[m_times.Count/2];
					}

					// Cleared before reporting so the next AddRtt begins a fresh batch.
					m_times.Clear();
					// "local" is reported only for LAN reachability; every other reachability
					// value, including not reachable, is labelled "mobile".
					var networkType = "mobile";
					if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
						networkType = "local";
					}

					m_owner.TriggerRoundTripTimeUpdate(min, avg, max, median, networkType);
				}
			}
		}

		/// <summary>
		/// Sells a flocker. Only the sold flocker's UniqueId goes into the request, alongside the
		/// list of selected flocker ids.
		/// </summary>
		private class SellFlockerState : BaseState {
			private readonly Action<SellFlockerResultSharedDataObject> m_callback;
			private readonly FlockerSharedGameData m_soldFlocker;
			private readonly List<int> m_selectedFlockerIds;

			public SellFlockerState(OnlineLogicLayer owner, FlockerSharedGameData soldFlocker, List<int> selectedFlockerIds, Action<SellFlockerResultSharedDataObject> callback) : base(owner) {
				m_soldFlocker = soldFlocker;
				m_selectedFlockerIds = selectedFlockerIds;
				m_callback = callback;
			}

			public override void Start() {
				var dto = new SellFlockerRequestDTO {
					SoldFlockerId = m_soldFlocker.Data.UniqueId,
					SelectedFlockerIds = m_selectedFlockerIds
				};

				if (!m_owner.ValidateDto(dto, m_callback)) {
					return;
				}

				m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);

				m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
			}

			public override void OnSellFlockerResponseDTO(SellFlockerRequestDTO req, SellFlockerResponseDTO res, bool timeout, int statusCode, Action<object> callback) {
				m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.SellFlockerResultSharedData);
			}
		}

		/// <summary>
		/// Sends a message identified by a balancing id to a list of receivers, with one string and
		/// one integer parameter copied unchanged into the request.
		/// </summary>
		private class SendMessagesState : BaseState {
			private readonly Action<GenericSharedDataObject> m_callback;
			private readonly string m_messageBalancingId;
			private readonly string m_parameter1;
			private readonly int m_parameter2;
			private readonly List<string> m_receivers;

			public SendMessagesState(OnlineLogicLayer owner, string messageBalancingId, string parameter1, int parameter2, List<string> receivers, Action<GenericSharedDataObject> callback) : base(owner) {
				m_callback = callback;
				m_messageBalancingId = messageBalancingId;
				m_parameter1 = parameter1;
				m_parameter2 = parameter2;
				m_receivers = receivers;
			}

			public override void Start() {
				var dto = new SendMessagesRequestDTO {
					MessageBalancingId = m_messageBalancingId,
					Parameter1 = m_parameter1,
					Parameter2 = m_parameter2,
					Receivers = m_receivers
				};

				if (!m_owner.ValidateDto(dto, m_callback)) {
					return;
				}

				m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);

				m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
			}

			public override void OnSendMessagesResponseDTO(SendMessagesRequestDTO req, SendMessagesResponseDTO res, bool timeout, int statusCode, Action<object> callback) {
				m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.GenericSharedData);
			}
		}

		/// <summary>
		/// Stores an external social id on the server; the value is sent in the request's SocialId
		/// field.
		/// </summary>
		private class SetExternalSocialIdState : BaseState {
			private readonly Action<SetExternalSocialIdSharedDataObject> m_callback;
			private readonly string m_externalSocialId;

			public SetExternalSocialIdState(OnlineLogicLayer owner, string externalSocialId, Action<SetExternalSocialIdSharedDataObject> callback) : base(owner) {
				m_callback = callback;
				m_externalSocialId = externalSocialId;
			}

			public override void Start() {
				var dto = new SetExternalSocialIdRequestDTO {
					SocialId = m_externalSocialId
				};

				if (!m_owner.ValidateDto(dto, m_callback)) {
					return;
				}

				m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);

				m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
			}

			public override void OnSetExternalSocialIdResponseDTO(SetExternalSocialIdRequestDTO req, SetExternalSocialIdResponseDTO res, bool timeout, int statusCode, Action<object> callback) {
				m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.SetExternalSocialIdSharedData);
			}
		}

		/// <summary>
		/// Sends the player's age as given; any range rule is left to ValidateDto and the server.
		/// </summary>
		private class SetPlayerAgeState : BaseState {
			private readonly Action<GenericSharedDataObject> m_callback;
			private readonly int m_playerAge;

			public SetPlayerAgeState(OnlineLogicLayer owner, int playerAge, Action<GenericSharedDataObject> callback) : base(owner) {
				m_callback = callback;
				m_playerAge = playerAge;
			}

			public override void Start() {
				var dto = new SetPlayerAgeRequestDTO {
					PlayerAge = m_playerAge
				};

				if (!m_owner.ValidateDto(dto, m_callback)) {
					return;
				}

				m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);

				m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
			}

			public override void OnSetPlayerAgeResponseDTO(SetPlayerAgeRequestDTO req, SetPlayerAgeResponseDTO res, bool timeout, int statusCode, Action<object> callback) {
				m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r =>
					r.GenericSharedData);
			}
		}

		/// <summary>
		/// Changes the player's avatar: source, internal and external sprite names and the selected
		/// frame sprite are all sent in one request.
		/// </summary>
		private class SetPlayerAvatarState : BaseState {
			private readonly Action<SetPlayerAvatarSharedDataObject> m_callback;
			private readonly AvatarSource m_source;
			private readonly string m_internalSprite;
			private readonly string m_externalSprite;
			private readonly string m_frameSprite;

			public SetPlayerAvatarState(OnlineLogicLayer owner, AvatarSource source, string internalSprite, string externalSprite, string frameSprite,
										Action<SetPlayerAvatarSharedDataObject> callback) : base(owner) {
				m_source = source;
				m_internalSprite = internalSprite;
				m_externalSprite = externalSprite;
				m_frameSprite = frameSprite;
				m_callback = callback;
			}

			/// <summary>
			/// The frame sprite is sent as SelectedFrameSprite; the other values keep their names
			/// in the DTO.
			/// </summary>
			public override void Start() {
				var dto = new SetPlayerAvatarRequestDTO {
					Source = m_source,
					ExternalSprite = m_externalSprite,
					InternalSprite = m_internalSprite,
					SelectedFrameSprite = m_frameSprite
				};

				if (!m_owner.ValidateDto(dto, m_callback)) {
					return;
				}

				m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(dto, m_callback);

				m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, dto);
			}

			/// <summary>
			/// On response the owner forwards SetPlayerAvatarSharedData to the stored callback and
			/// returns to the logged-in state.
			/// </summary>
			public override void OnSetPlayerAvatarResponseDTO(SetPlayerAvatarRequestDTO req, SetPlayerAvatarResponseDTO res, bool timeout, int statusCode, Action<object> callback) {
				m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r =>
					r.SetPlayerAvatarSharedData);
			}
		}
	}
}
