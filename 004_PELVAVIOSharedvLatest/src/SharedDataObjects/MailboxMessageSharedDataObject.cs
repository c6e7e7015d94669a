/*
 * Holds the stored state of one mailbox message as a protobuf-net contract: string ids for the
 * message, its name and its sender, three long timestamps, two generic parameters, a loot list, a
 * single loot result and a nested flocker object. Properties only store and return their backing
 * fields. ToShortParameterString is the one method; it renders the two parameters as a compact
 * text.
 */
using System.Collections.Generic;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    /// <summary>
    /// The numbers in the ProtoMember attributes, 1 to 11 here, identify each field on the wire, so
    /// renumbering or reusing one breaks reading data serialized before the change.
    /// </summary>
    [ProtoContract]
    public class MailboxMessageSharedDataObject
    {
        private string m_uniqueId;

        [ProtoMember(1)]
        public string UniqueId
        {
            get { return m_uniqueId; }
            set { m_uniqueId = value; }
        }

        private string m_nameId;

        [ProtoMember(2)]
        public string NameId
        {
            get { return m_nameId; }
            set { m_nameId = value; }
        }

        private string m_senderId;

        [ProtoMember(3)]
        public string SenderId
        {
            get { return m_senderId; }
            set { m_senderId = value; }
        }

        private long m_receivedAt;

        [ProtoMember(4)]
        public long ReceivedAt
        {
            get { return m_receivedAt; }
            set { m_receivedAt = value; }
        }

        private long m_usedAt;

        [ProtoMember(5)]
        public long UsedAt
        {
            get { return m_usedAt; }
            set { m_usedAt = value; }
        }

        private long m_sentAt;

        [ProtoMember(6)]
        public long SentAt
        {
            get { return m_sentAt; }
            set { m_sentAt = value; }
        }

        private string m_parameter1;

        [ProtoMember(7)]
        public string Parameter1
        {
            get { return m_parameter1; }
            set { m_parameter1 = value; }
        }

        private int m_parameter2;

        [ProtoMember(8)]
        public int Parameter2
        {
            get { return m_parameter2; }
            set { m_parameter2 = value; }
        }

        /// <summary>
        /// Unlike the loot list in TaskSharedDataObject, this field has no initializer, so Loot is
        /// null on a new instance until something assigns it.
        /// </summary>
        private List<LootDropResult> m_loot;

        [ProtoMember(9)]
        public List<LootDropResult> Loot
        {
            get { return m_loot; }
            set { m_loot = value; }
        }

        private LootDropResult m_friendshipXPOnReceive;


        [ProtoMember(10)]
        public LootDropResult FriendshipXPOnReceive
        {
            get { return m_friendshipXPOnReceive; }
            set { m_friendshipXPOnReceive = value; }
        }

        private FlockerSharedDataObject m_flocker;

        [ProtoMember(11)]
        public FlockerSharedDataObject Flocker
        {
            get { return m_flocker; }
            set { m_flocker = value; }
        }

        /// <summary>
        /// Joins both parameters into one string, for example Parameter1 "abc" and Parameter2 7
        /// give "Param1:abc;Param2:7"; a null Parameter1 concatenates as empty text, giving
        /// "Param1:;Param2:0" on a fresh instance.
        /// </summary>
        public string ToShortParameterString()
        {
            return "Param1:" + Parameter1 + ";Param2:" + Parameter2;
        }
    }
}
