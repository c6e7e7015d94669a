using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.Map
{
    /// <summary>
    /// Lists start empty, as in the other data objects, so a fresh instance or a message without
    /// entries gives an empty list rather than null.
    /// </summary>
    [ProtoContract]
    public class ScoutTargetSharedDataObject
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public float PositionX { get; set; }

        [ProtoMember(3)]
        public float PositionZ { get; set; }

        [ProtoMember(4)]
        public long SpawnTimeStamp { get; set; }

        [ProtoMember(5)]
        public List<ScoutTargetHotspotSharedDataObject> ScoutTargetHotspots { get; set; } = new List<ScoutTargetHotspotSharedDataObject>();

        [ProtoMember(6)]
        public bool IsScouted { get; set; }

        [ProtoMember(7)]
        public int ZoneIndex { get; set; }

        [ProtoMember(8)]
        public float PositionY { get; set; }

        [ProtoMember(9)]
        public int UniqueId { get; set; }

        [ProtoMember(10)]
        public string SpawnLocationId { get; set; }
    }
}
