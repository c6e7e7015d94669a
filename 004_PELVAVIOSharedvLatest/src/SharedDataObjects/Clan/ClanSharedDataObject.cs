using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.Clan
{
    /// <summary>
    /// Each ProtoMember number is the field's identity on the wire, so client and server must agree
    /// on it. Changing or reusing a number breaks decoding between them.
    /// </summary>
    [ProtoContract]
    public class ClanSharedDataObject
    {
        /// <summary>
        /// Database id
        /// </summary>
        [ProtoMember(1)]
        public string UniqueId
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the clan
        /// </summary>
        [ProtoMember(2)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Description of the clan (what they stand for or something)
        /// </summary>
        [ProtoMember(3)]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Current level of the clan
        /// </summary>
        [ProtoMember(4)]
        public int Level
        {
            get;
            set;
        }

        /// <summary>
        /// Current relativ progress towards leveling up / total remaining until leveling.
        /// </summary>
        [ProtoMember(5)]
        public int XpCurrentRelativ
        {
            get;
            set;
        }

        /// <summary>
        /// Current total of experience for this clan
        /// </summary>
        [ProtoMember(6)]
        public int XpTotal
        {
            get;
            set;
        }


        /// <summary>
        /// A list of perk items this clan so far acquired
        /// </summary>
        [ProtoMember(7)]
        public List<BasicItemSharedDataObject> PerkItems
        {
            // The field initializer keeps this non-null. protobuf-net writes nothing for an empty
            // list, so an empty list arrives as the initialized empty list rather than null.
            get { return m_perkItems; }
            set { m_perkItems = value; }
        }



        /// <summary>
        /// The level needed for any other player to join this clan
        /// </summary>
        [ProtoMember(8)]
        public int JoinLevel
        {
            get;
            set;
        }


        /// <summary>
        /// Controlls who can join the clan
        /// </summary>
        [ProtoMember(9)]
        public ClanJoinType JoinType
        {
            get;
            set;
        }


        /// <summary>
        /// Banner of this clan
        /// </summary>
        [ProtoMember(10)]
        public ClanBanner Banner
        {
            get;
            set;
        }


        /// <summary>
        /// Utc timestamp for when the clan was created (in the server time)
        /// </summary>
        [ProtoMember(11)]
        public long ClanCreationTimeStamp
        {
            get;
            set;
        }


        /// <summary>
        /// A list of cooldowns  when the clan perk can be used
        /// </summary>
        [ProtoMember(12)]
        public List<TimerSharedDataObject> ClanPerkUsageTimers
        {
            get { return m_clanPerkUsageTimers; }
            set { m_clanPerkUsageTimers = value; }
        }

        /// <summary>
        /// The members within the clan.
        /// </summary>
        [ProtoMember(13)]
        public List<ClanMember> ClanMembers
        {
            get
            {
                return m_clanMembers;
            }
            set
            {
                m_clanMembers = value;
            }
        }


        /// <summary>
        /// Is the clan maxed out?
        /// </summary>
        [ProtoMember(14)]
        public bool IsFull
        {
            // This is stored, not computed from ClanMembers, so whoever changes the members must
            // keep it in step.
            get;
            set;
        }

        /// <summary>
        /// Average level
        /// </summary>
        [ProtoMember(15)]
        public int AverageLevel
        {
            // This is stored, not derived from ClanMemberLevels, so it can fall out of step with
            // them.
            get;
            set;
        }


        /// <summary>
        /// Chat room name
        /// </summary>
        [ProtoMember(16)]
        public string ChatRoomName
        {
            get;
            set;
        }


        /// <summary>
        /// Stores the members levels
        /// </summary>
        [ProtoMember(17)]
        public Dictionary<string, int> ClanMemberLevels
        {
            get
            {
                return m_clanMemberLevels;
            }
            set
            {
                m_clanMemberLevels = value;
            }
        }

        /// <summary>
        /// The amount of event point each clan memebr has contributet
        /// </summary>
        [ProtoMember(18)]
        public Dictionary<string, int> ClanEventPoints
        {
            get
            {
                return m_clanEventPoints;
            }
            set
            {
                m_clanEventPoints = value;
            }
        }

        /// <summary>
        /// The clan tasks which are finished by the local player's clan member
        /// </summary>
        [ProtoMember(19)]
        public Dictionary<string, List<ClanEventTaskState>> FinishedClanTask
        {
            get
            {
                return m_finishedClanTask;
            }
            set
            {
                m_finishedClanTask = value;
            }
        }

        /// <summary>
        /// The initializers run when protobuf-net builds an instance, so received items are added
        /// to these collections and the getters return non-null unless a setter was given null.
        /// </summary>
        private List<ClanMember> m_clanMembers = new List<ClanMember>();

        private List<BasicItemSharedDataObject> m_perkItems = new List<BasicItemSharedDataObject>();

        private List<TimerSharedDataObject> m_clanPerkUsageTimers = new List<TimerSharedDataObject>();

        private Dictionary<string, int> m_clanMemberLevels = new Dictionary<string, int>();

        private Dictionary<string, int> m_clanEventPoints = new Dictionary<string, int>();

        private Dictionary<string, List<ClanEventTaskState>> m_finishedClanTask = new Dictionary<string, List<ClanEventTaskState>>();


        /// <summary>
        /// This is built fresh on every read and is not serialized. ClanMembers must be non-null
        /// here, or Count throws. ClanEventPoints is passed by reference, so edits made through the
        /// summary also change this clan.
        /// </summary>
        public PublicClanSharedDataObject PublicClanData
        {
            get
            {
                return new PublicClanSharedDataObject()
                {
                    Banner = this.Banner,
                    ID = this.UniqueId,
                    JoinType = this.JoinType,
                    Level = this.Level,
                    MemberCount = this.ClanMembers.Count,
                    Name = this.Name,
                    XPTotal = this.XpTotal,
                    ClanEventPoints = this.ClanEventPoints
                };
            }
        }

        public override string ToString()
        {
            // This guards against a null ClanMembers and lists members by SocialId, e.g. "Members:
            // [a, b]". A null entry in the list would throw.
            return String.Format("Clan {0}, JoinType {1}, Members: [{2}], DbId: {3}", Name, JoinType, ClanMembers != null ? String.Join(", ", ClanMembers.ConvertAll<string>(m => m.SocialId).ToArray()) : "null", UniqueId);
        }
    }

    /// <summary>
    /// This is a smaller view of a clan with its own numbering. ID is 1 and Level is 3 here, but 1
    /// and 4 in ClanSharedDataObject, so the two are not interchangeable on the wire.
    /// </summary>
    [ProtoContract]
    public class PublicClanSharedDataObject
    {
        /// <summary>
        /// Database id
        /// </summary>
        [ProtoMember(1)]
        public string ID
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the clan
        /// </summary>
        [ProtoMember(2)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Current level of the clan
        /// </summary>
        [ProtoMember(3)]
        public int Level
        {
            get;
            set;
        }

        /// <summary>
        /// Current total of experience for this clan
        /// </summary>
        [ProtoMember(4)]
        public int XPTotal
        {
            get;
            set;
        }


        /// <summary>
        /// The amount of members within the clan.
        /// </summary>
        [ProtoMember(5)]
        public int MemberCount
        {
            get;
            set;
        }


        /// <summary>
        /// Banner of this clan
        /// </summary>
        [ProtoMember(6)]
        public ClanBanner Banner
        {
            get;
            set;
        }

        /// <summary>
        /// The type of clan we are dealing with (open, close, invite)
        /// </summary>
        [ProtoMember(7)]
        public ClanJoinType JoinType
        {
            get;
            set;
        }

        /// <summary>
        /// The amount of event point each clan memebr has contributet
        /// </summary>
        [ProtoMember(8)]
        public Dictionary<string, int> ClanEventPoints
        {
            get
            {
                return m_clanEventPoints;
            }
            set
            {
                m_clanEventPoints = value;
            }
        }
        /// <summary>
        /// The initializer keeps the dictionary non-null for senders that leave it empty.
        /// </summary>
        private Dictionary<string, int> m_clanEventPoints = new Dictionary<string, int>();
    }
}
