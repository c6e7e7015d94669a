/*
 * Maps integer marker ids to positions in a protobuf-net serializable dictionary, with helpers to
 * insert, overwrite, move, remove and read markers by id.
 */
namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    using ProtoBuf;
    using System.Collections.Generic;

    [ProtoBuf.ProtoContractAttribute()]
    public class MarkerPositionMapping
    {
        Dictionary<int, CustomVector3> m_dict;
        [ProtoBuf.ProtoMemberAttribute(1)]
        public Dictionary<int, CustomVector3> dict
        {
            get
            {
                return this.m_dict;
            }

            set
            {
                this.m_dict = value;
            }
        }

        public MarkerPositionMapping()
        {
            dict = new Dictionary<int, CustomVector3>();
        }

        public void Remove(int uid)
        {
            dict.Remove(uid);
        }

        public bool HasKey(int uid)
        {
            return dict.ContainsKey(uid);
        }

        /// <summary>
        /// Inserts or overwrites: an existing id gets a new vector instead of throwing as
        /// Dictionary.Add would.
        /// </summary>
        public void Add(int uid, float x, float y, float z)
        {
            if (dict.ContainsKey(uid))
                dict[uid] = new CustomVector3(x, y, z);
            else
                dict.Add(uid, new CustomVector3(x, y, z));
        }

        /// <summary>
        /// Unlike Add, an unknown id is ignored, so this never creates a marker.
        /// </summary>
        public void ChangePosition(int uid, float x, float y, float z)
        {
            if (dict.ContainsKey(uid))
                dict[uid] = new CustomVector3(x, y, z);
        }

        /// <summary>
        /// A missing id yields a new origin vector, which looks the same as a marker stored at (0,
        /// 0, 0), so check HasKey first when that matters. A found vector is the stored instance,
        /// so changing it changes the mapping.
        /// </summary>
        public void TryGetMarkerPosition(int uid, out CustomVector3 vec)
        {
            if (dict.ContainsKey(uid))
            {
                vec = dict[uid];
            }
            else
                vec = new CustomVector3(0f, 0f, 0f);
        }
    }
}
