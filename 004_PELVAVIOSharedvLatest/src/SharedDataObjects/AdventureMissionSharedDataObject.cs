/*
 * Protobuf contract for an adventure mission: identifiers, a team power value, and lists of ints
 * and loot results under fixed member tags 1 to 6. Equality and hashing use only UniqueId, so hash
 * sets and dictionaries treat two objects that share it as the same mission, whatever their other
 * fields hold.
 */
using System.Collections.Generic;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class AdventureMissionSharedDataObject
    {
        [ProtoMember(1)]
        public string NameId { get; set;}
        [ProtoMember(2)]
        public int UniqueId { get; set;}
        [ProtoMember(3)]
        public float TeamPower { get; set;}
        [ProtoMember(4)]
        public List<int> PowerRequirement {
            get { return m_powerRequirement; }
            set { m_powerRequirement = value; }   
        }
        [ProtoMember(5)]
        public List<int> Flockers {
            get { return m_flockers; }
            set { m_flockers = value; }   
        }
        [ProtoMember(6)]
        public List<LootDropResult> Rewards {
            get { return m_rewards; }
            set { m_rewards = value; }   
        }

        /// <summary>
        /// Because the lists are initialized, a new object, or one deserialized without entries,
        /// exposes empty lists rather than null.
        /// </summary>
        private List<int> m_powerRequirement = new List<int>();
        private List<LootDropResult> m_rewards = new List<LootDropResult>();
        private List<int> m_flockers = new List<int>();

        public override bool Equals (object obj)
        {
            var a = obj as AdventureMissionSharedDataObject;
            if (a == null) {
                return false;
            }

            return a.UniqueId == UniqueId;
        }


        /// <summary>
        /// Returning UniqueId keeps hash codes consistent with Equals.
        /// </summary>
        public override int GetHashCode ()
        {
            return UniqueId;
        }
    }
}
