using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    /// <summary>
    /// One hotspot of a scout target: its instance data and the balancing named by its NameId
    /// (null when the balancing does not know it).
    /// </summary>
    public class ScoutTargetHotspotSharedGameData
    {
        public ScoutTargetHotspotBalancingData BalancingData { get; set; }
        public ScoutTargetHotspotSharedDataObject Data { get; set; }

        public ScoutTargetHotspotSharedGameData(ScoutTargetHotspotSharedDataObject instance, IBalancingDataProvider<ScoutTargetHotspotBalancingData> balancingDataProvider)
        {
            Data = instance;
            BalancingData = balancingDataProvider.GetBalancingData(instance.NameId);
        }

        public ScoutTargetHotspotSharedGameData(ScoutTargetHotspotBalancingData balancing, ScoutTargetHotspotSharedDataObject instance)
        {
            BalancingData = balancing;
            Data = instance;
        }

        /// <summary>
        /// A new hotspot of the named balancing; its unique id and slot are left for the caller.
        /// </summary>
        public ScoutTargetHotspotSharedGameData(string nameId, IBalancingDataProvider<ScoutTargetHotspotBalancingData> balancingDataProvider)
            : this(new ScoutTargetHotspotSharedDataObject { NameId = nameId }, balancingDataProvider)
        {
        }

        /// <summary>
        /// Set once the friend selection strategies have filled the hotspot's target ids. Not
        /// saved with the data.
        /// </summary>
        public bool ResolvedFriendSelection { get; set; }

        /// <summary>
        /// A hotspot that meets other players, named by its target ids: a PvP, coop or
        /// EncounterSocial mission.
        /// </summary>
        public bool IsSocialHotspot
        {
            get
            {
                return BalancingData != null && (BalancingData.MissionType == MissionTemplateType.EncounterSocial
                    || BalancingData.MissionType == MissionTemplateType.CoOp || BalancingData.MissionType == MissionTemplateType.PvP);
            }
        }

        /// <summary>
        /// The friends the client fetched for the hotspot's target ids; empty until they are
        /// fetched. Not saved with the data.
        /// </summary>
        public List<FriendSharedGameData> ConnectedFriends { get; set; } = new List<FriendSharedGameData>();
    }
}
