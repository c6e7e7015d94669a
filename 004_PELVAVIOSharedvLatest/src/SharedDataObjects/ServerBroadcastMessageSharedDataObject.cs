/*
 * Serializes a server broadcast message as a protobuf-net contract that pairs an integer message
 * id with a string balancing id.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class ServerBroadcastMessageSharedDataObject
    {
        /// <summary>
        /// The message id is numeric while the associated balancing id is a string.
        /// </summary>
        private int m_messageUniqueId;

        [ProtoMember(1)]
        public int MessageUniqueId
        {
            get { return m_messageUniqueId; }
            set { m_messageUniqueId = value; }
        }

        private string m_associatedMessageBalancingId;

        [ProtoMember(2)]
        public string AssociatedMessageBalancingId
        {
            get { return m_associatedMessageBalancingId; }
            set { m_associatedMessageBalancingId = value; }
        }
    }
}
