/*
 * Wraps a lower-level XmppChat object behind a simpler set of events. StartConnecting stores the
 * login settings, creates the object and subscribes to its events, and the handlers turn those
 * events into Connected, Disconnected and OnMessage. Rooms asked for through ConnectToChatRoom are
 * remembered by name, so every successful connection, including each automatic reconnect, joins
 * them again. A disconnect builds a fresh XmppChat through StartConnecting until the failure
 * counter reaches its limit, and any received message resets that counter. SendToChatRoom and
 * LeaveChatRoom call the current XmppChat directly, so StartConnecting must run before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.Interfaces;

namespace PELVAVIO.Shared.vLatest.Misc.Chat
{
    //Provided as an easier to integrate chat solution
    public class HighLevelXmppChat
    {
        /// <summary>
        /// Null until StartConnecting runs, and replaced by a new instance on each automatic
        /// reconnect. While it is non-null, a repeated StartConnecting call returns early.
        /// </summary>
        private XmppChat m_lowLevelChat;

        /// <summary>
        /// These settings are kept so the disconnect handler can call StartConnecting again with
        /// the same values.
        /// </summary>
        private string m_conferenceHost;
        private string m_loginName;
        private string m_password;
        private string m_hostname;
        private string m_chatDomain;
        private string m_resource;
        private int m_port;

        private readonly ILogger m_logger;
        private readonly bool m_enableDebugLogs;

        /// <summary>
        /// Counts disconnects since the last received message. Only an incoming message resets it;
        /// a successful connect does not.
        /// </summary>
        private int m_badThingsCounter = 0;

        /// <summary>
        /// Keyed by room name, so joining the same room twice keeps one entry, holding the latest
        /// disableHistory value.
        /// </summary>
        private readonly Dictionary<string, JoinChatRoomData> m_chatRoomsJoined = new Dictionary<string, JoinChatRoomData>();

        public event Action Connected;
        public event Action<bool> Disconnected; //bool is willAutoReconnect
        public event Action<Message> OnMessage;

        public class Message
        {
            public readonly string From;
            public readonly string To;
            public readonly string Type;
            public readonly string Body;

            public Message(string from, string to, string type, string body)
            {
                From = from;
                To = to;
                Type = type;
                Body = body;
            }
        }

        public HighLevelXmppChat(ILogger logger, bool enableDebugLogs)
        {
            m_logger = logger;
            m_enableDebugLogs = enableDebugLogs;
        }


        public void StartConnecting(string username, string password, string host, string conferenceHost, string resource, string chatDomain, int port)
        {
            if (m_lowLevelChat != null)
            {
                m_logger.Warn(GetType(),"StartConnecting called again!");
                return;
            }

            m_conferenceHost = conferenceHost;
            m_loginName = username;
            m_password = password;
            m_hostname = host;
            m_chatDomain = chatDomain;
            m_resource = resource;
            m_port = port;

            m_lowLevelChat = new XmppChat(m_logger, m_enableDebugLogs);

            // Removing each handler before adding it keeps exactly one subscription per handler.
            // On a just-created object the removal does nothing.
            m_lowLevelChat.OnConnected -= LowLevelChatOnOnConnected;
            m_lowLevelChat.OnConnected += LowLevelChatOnOnConnected;
            m_lowLevelChat.OnDisconnected -= LowLevelChatOnOnDisconnected;
            m_lowLevelChat.OnDisconnected += LowLevelChatOnOnDisconnected;
            m_lowLevelChat.OnMessageReceived -= LowLevelChatOnOnMessageReceived;
            m_lowLevelChat.OnMessageReceived += LowLevelChatOnOnMessageReceived;
            m_lowLevelChat.OnPresenceChange -= LowLevelChatOnOnPresenceChange;
            m_lowLevelChat.OnPresenceChange += LowLevelChatOnOnPresenceChange;
            m_lowLevelChat.OnRosterItemReceived -= LowLevelChatOnOnRosterItemReceived;
            m_lowLevelChat.OnRosterItemReceived += LowLevelChatOnOnRosterItemReceived;
            m_lowLevelChat.Init(m_loginName, m_password, m_hostname, m_port, m_chatDomain, false);
        }

        public void SendToChatRoom(string room, string message)
        {
            m_lowLevelChat.SendGroupChatMessage(room,m_conferenceHost,message);
        }

        private void LowLevelChatOnOnRosterItemReceived(string jid)
        {
        }

        private void LowLevelChatOnOnPresenceChange(string from, int type, string status)
        {

        }

        private void LowLevelChatOnOnMessageReceived(string from, string to, string type, string body)
        {
            // Any incoming message counts as proof that the link works, so the reconnect budget
            // starts over.
            m_badThingsCounter = 0;
            if (OnMessage != null)
                OnMessage(new Message(from,to,type,body));
        }


        private void LowLevelChatOnOnDisconnected()
        {
            var willAutoReconnect = false;
            // The counter is incremented before the compare. The first disconnect makes it 1 and
            // reconnects. The fifth disconnect in a row with no message in between makes it 5, so
            // no reconnect happens and listeners get false.
            if (++m_badThingsCounter < 5)
            {
                // Clearing the field first is what lets StartConnecting get past its early-return
                // guard.
                m_lowLevelChat = null;
                StartConnecting(m_loginName, m_password, m_hostname, m_conferenceHost, m_resource, m_chatDomain, m_port);
                willAutoReconnect = true;
            }
            else
            {
                m_logger.Error(GetType(),$"chat no longer disconnecting, try counter = {m_badThingsCounter}");
            }

            if (Disconnected != null)
                Disconnected(willAutoReconnect);
        }


        private void LowLevelChatOnOnConnected(bool success)
        {
            if (success)
            {
                AutoJoinChatRooms();
                if (Connected != null)
                    Connected();
            }
            else
            {
                // A failed connect reports false to listeners without touching the counter or
                // retrying.
                if (Disconnected != null)
                    Disconnected(false);
            }
        }


        private void AutoJoinChatRooms()
        {
            // The values are copied to a list because ConnectToChatRoom writes back into
            // m_chatRoomsJoined for each room. The loop therefore runs over the copy, not over the
            // dictionary being written.
            List<JoinChatRoomData> roomDataJoined = m_chatRoomsJoined.Values.ToList();

            foreach (var elem in roomDataJoined)
            {
                ConnectToChatRoom(elem.Name, elem.DisableHistory);
            }
        }


        public void ConnectToChatRoom(string chatRoomName, bool disableHistory)
        {
            // Before StartConnecting there is no connection, so the room is only recorded here.
            // AutoJoinChatRooms joins it after the next successful connect.
            if (m_lowLevelChat != null)
                m_lowLevelChat.JoinGroupChat(chatRoomName, m_conferenceHost, m_loginName, disableHistory);
            m_logger?.Debug("Connecting to chat room " + chatRoomName + ", disableHistory: " + disableHistory);
            var joinData = new JoinChatRoomData(chatRoomName, disableHistory);
            m_chatRoomsJoined[joinData.Name] = joinData;
        }

        public void LeaveChatRoom(string chatRoomName)
        {
            m_lowLevelChat.LeaveGroupChat(chatRoomName, m_conferenceHost, m_loginName);
            // Removing the entry stops the room from being joined again on reconnect.
            m_chatRoomsJoined.Remove(chatRoomName);
        }

        private class JoinChatRoomData
        {
            public readonly string Name;
            public readonly bool DisableHistory;
            public JoinChatRoomData(string name, bool disableHistory)
            {
                Name = name;
                DisableHistory = disableHistory;
            }
        }

    }
}
