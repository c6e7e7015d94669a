/*
 * Protobuf-net snapshot of a player's shared state: inventory, quest log, social environment,
 * scout targets, campaign and episode progress, evolution progress, adventures, session slots,
 * payment history and some settings. Data serialized earlier decodes correctly only while each tag
 * keeps its meaning, so a new member needs an unused number above 24.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    /// <summary>
    /// Lists start empty, as in the other data objects, so a fresh instance or a message without
    /// entries gives an empty list rather than null.
    /// </summary>
    [ProtoContract]
    public class PlayerSharedDataObject
    {
        /// <summary>
        /// The object-valued members Inventory, QuestLog, SocialEnvironment and PaymentHistory have
        /// no initializer and are null on a fresh instance, unlike the lists.
        /// </summary>
        [ProtoMember(1)]
        public InventorySharedDataObject Inventory { get; set; }

        [ProtoMember(2)]
        public QuestLogSharedDataObject QuestLog { get; set; }

        [ProtoMember(3)]
        public SocialEnvironmentSharedDataObject SocialEnvironment { get; set; }

        /// <summary>
        /// This list and StoryScoutTargetDataObjectList have the same type and are told apart only
        /// by their tags, 4 and 6.
        /// </summary>
        [ProtoMember(4)]
        public List<ScoutTargetSharedDataObject> ScoutTargetDataObjectList { get; set; } = new List<ScoutTargetSharedDataObject>();

        [ProtoMember(5)]
        public string CurrentCampaign { get; set; }

        [ProtoMember(6)]
        public List<ScoutTargetSharedDataObject> StoryScoutTargetDataObjectList { get; set; } = new List<ScoutTargetSharedDataObject>();

        [ProtoMember(7)]
        public List<int> NextRandomMarkerZoneIndicies { get; set; } = new List<int>();

        [ProtoMember(8)]
        public string SharedAccountId { get; set; }

        [ProtoMember(9)]
        public int NextFreeUniqueId { get; set; }

        [ProtoMember(10)]
        public int CurrentEvolutionProgressFlockerId { get; set; }

        [ProtoMember(11)]
        public string CurrentEvolutionProgressQuestId { get; set; }

        [ProtoMember(12)]
        public int CurrentEvolutionBranch { get; set; }

        [ProtoMember(13)]
        public string CountryFlagAssetId { get; set; }

        [ProtoMember(14)]
        public long LastProfilesaveTime { get; set; }

        [ProtoMember(15)]
        public List<int> SelectedFlockers { get; set; } = new List<int>();

        [ProtoMember(16)]
        public int HatchAnalyticsSessionId { get; set; }

        [ProtoMember(17)]
        public List<AdventureMissionSharedDataObject> Adventures { get; set; } = new List<AdventureMissionSharedDataObject>();

        [ProtoMember(18)]
        public List<string> CompletedCampaigns { get; set; } = new List<string>();

        /// <summary>
        /// Only the outer dictionary starts empty; no inner list is created here, so each key holds
        /// whatever list was stored under it.
        /// </summary>
        [ProtoMember(19)]
        public Dictionary<SessionSlotTypes, List<SessionSlotsSharedDataObject>> CurrentAvailableScoutTargetSessionSlots { get; set; } = new Dictionary<SessionSlotTypes, List<SessionSlotsSharedDataObject>>();

        [ProtoMember(20)]
        public string AppliedSessionSlotSetup { get; set; }

        [ProtoMember(21)]
        public PaymentHistoryDataObject PaymentHistory { get; set; }

        [ProtoMember(22)]
        public int NotificationUsageState { get; set; }

        [ProtoMember(23)]
        public int PlayerInputAge { get; set; }

        [ProtoMember(24)]
        public string CurrentEpisode { get; set; }
    }
}
