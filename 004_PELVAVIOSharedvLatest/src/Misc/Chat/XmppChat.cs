using System;
using Chimera.Library.Components.Interfaces;

namespace PELVAVIO.Shared.vLatest.Misc.Chat
{
    /// <summary>
    /// The chat connection HighLevelXmppChat drives, over MatrixXmppChat: Init signs in,
    /// OnConnected reports whether it worked, and group chat messages arrive through
    /// OnMessageReceived (from, to, type, body). MatrixXmppChat reports no disconnects, presence
    /// or roster, so those events are not raised here.
    /// </summary>
    public class XmppChat
    {
        private readonly ILogger m_logger;
        private readonly bool m_debugLogEnabled;
        private MatrixXmppChat m_chat;

        public event Action<bool> OnConnected;
        public event Action OnDisconnected;
        public event Action<string, string, string, string> OnMessageReceived;
        public event Action<string, int, string> OnPresenceChange;
        public event Action<string> OnRosterItemReceived;

        public XmppChat(ILogger logger, bool debugLogEnabled)
        {
            m_logger = logger;
            m_debugLogEnabled = debugLogEnabled;
        }

        public void Init(string username, string password, string hostname, int port, string domain, bool autoRegister)
        {
            m_chat = new MatrixXmppChat(m_logger, m_debugLogEnabled, username, password, hostname, port, domain);
            m_chat.OnMessageReceived += (from, to, type, body) =>
            {
                if (OnMessageReceived != null)
                    OnMessageReceived(from, to, type, body);
            };
            m_chat.Login(autoRegister, success =>
            {
                if (OnConnected != null)
                    OnConnected(success);
            });
        }

        /// <summary>
        /// The room is joined without asking for its history, so disableHistory changes nothing.
        /// </summary>
        public void JoinGroupChat(string roomName, string hostName, string nickname, bool disableHistory)
        {
            m_chat.JoinGroupChat(roomName, hostName, nickname);
        }

        public void LeaveGroupChat(string roomName, string hostName, string nickname)
        {
            m_chat.LeaveGroupChat(roomName, hostName, nickname);
        }

        public void SendGroupChatMessage(string roomName, string hostName, string message)
        {
            m_chat.SendGroupChatMessage(roomName, hostName, message);
        }
    }
}
