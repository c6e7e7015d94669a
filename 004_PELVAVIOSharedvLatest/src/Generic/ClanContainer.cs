/*
 * Keeps clans in a string-keyed dictionary as protobuf field 1. The dictionary starts empty, and
 * the setter replaces it with whatever is assigned, null included.
 */
using System.Collections.Generic;

using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class ClanContainer
    {
        private Dictionary<string, ClanSharedDataObject> m_clans = new Dictionary<string, ClanSharedDataObject>();

        [ProtoMember(1)]
        public Dictionary<string, ClanSharedDataObject> Clans
        {
            get { return m_clans; }
            set { m_clans = value; }
        }
    }
}
