/*
 * Defines one combat participant as a protobuf message that carries its name id, position,
 * rotation, type, level, defeat flag, loot and optional string parameters.
 */
using System.Collections.Generic;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat
{
    /// <summary>
    /// The ProtoMember numbers identify each field on the wire, so renumbering one breaks reading
    /// data written with the old numbers.
    /// </summary>
    [ProtoContract]
    public class CombatParticipantSharedDataObject
    {
        /// <summary>
        /// Loot starts as an empty list rather than null, while OptionalParameter has no
        /// initializer and stays null until assigned.
        /// </summary>
        private List<LootDropResult> m_loot = new List<LootDropResult>();
        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public SerializedVector3 Position { get; set; }
        [ProtoMember(3)]
        public SerializedVector3 Rotation { get; set; }
        [ProtoMember(4)]
        public ParticipantType PartType { get; set; }
        [ProtoMember(5)]
        public List<LootDropResult> Loot { get => m_loot; set => m_loot = value; }
        [ProtoMember(6)]
        public bool Defeated { get; set; }
        [ProtoMember(7)]
        public int Level { get; set; }
        [ProtoMember(8)]
        public List<string> OptionalParameter { get; set; }
    }
}
