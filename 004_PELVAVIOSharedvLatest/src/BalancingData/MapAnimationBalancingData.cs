/*
 * Describes a map animation for protobuf: a NameId, a list of scene states, integer Start and
 * Finish lists and an island state id.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    using Chimera.Library.Components.Interfaces;
    using ProtoBuf;
    using System.Collections.Generic;

    [ProtoContract]
    public class MapAnimationBalancingData : IBalancingData
    {
        public MapAnimationBalancingData()
        {
        }

        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public List<string> SceneStates
        {
            get
            {
                return this.m_sceneStates;
            }
            set
            {
                this.m_sceneStates = value;
            }
        }
        /// <summary>
        /// Start and Finish are auto-properties without an initializer, so they stay null until
        /// assigned, unlike SceneStates, whose backing field starts empty.
        /// </summary>
        [ProtoMember(3)]
        public List<int> Start { get; set; }
        [ProtoMember(4)]
        public List<int> Finish { get; set; }
        [ProtoMember(5)]
        public string IslandStateId { get; set; }

        private List<string> m_sceneStates = new List<string>();
    }


}
