// Stands in for the XMPP client library (Matrix): entering and leaving group chat rooms of the chat server (stubs/GameServer ChatServer).
using System.Collections.Generic;
using Matrix.Xmpp.Client;

namespace Matrix.Xmpp.Muc
{
    public class MucManager
    {
        private readonly XmppClient m_client;

        public MucManager(XmppClient client)
        {
            m_client = client;
        }

        /// <summary>
        /// Enters the room (creating it when nobody is in it yet) under the given nickname.
        /// History is never replayed here, so disableHistory changes nothing.
        /// </summary>
        public void EnterRoom(Jid room, string nickname, bool disableHistory)
        {
            m_client.Write(new Dictionary<string, string> { { "Kind", "enter" }, { "To", room.Bare }, { "Nick", nickname } });
        }

        public void ExitRoom(Jid room, string nickname)
        {
            m_client.Write(new Dictionary<string, string> { { "Kind", "exit" }, { "To", room.Bare }, { "Nick", nickname } });
        }

        /// <summary>
        /// Rooms need no configuration here: a room exists while someone is in it.
        /// </summary>
        public void RequestInstantRoom(Jid room)
        {
        }
    }
}
