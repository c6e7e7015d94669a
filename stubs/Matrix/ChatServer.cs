// Stands in for the XMPP server the library talks to: chat rooms held in this process.
using System.Collections.Generic;
using Matrix.Xmpp;
using Matrix.Xmpp.Client;

namespace Matrix
{
    /// <summary>
    /// The rooms and the open clients of this process. A room is keyed by its bare address
    /// (room@conference host) and maps each occupant's nickname to its client.
    /// </summary>
    internal static class ChatServer
    {
        private static readonly object s_lock = new object();
        private static readonly List<XmppClient> s_clients = new List<XmppClient>();
        private static readonly Dictionary<string, Dictionary<string, XmppClient>> s_rooms = new Dictionary<string, Dictionary<string, XmppClient>>();

        public static void Connect(XmppClient client)
        {
            lock (s_lock)
            {
                if (!s_clients.Contains(client))
                {
                    s_clients.Add(client);
                }
            }
        }

        public static void Disconnect(XmppClient client)
        {
            lock (s_lock)
            {
                s_clients.Remove(client);
                foreach (Dictionary<string, XmppClient> occupants in s_rooms.Values)
                {
                    List<string> nicknames = new List<string>();
                    foreach (KeyValuePair<string, XmppClient> occupant in occupants)
                    {
                        if (occupant.Value == client)
                        {
                            nicknames.Add(occupant.Key);
                        }
                    }
                    foreach (string nickname in nicknames)
                    {
                        occupants.Remove(nickname);
                    }
                }
            }
        }

        public static void EnterRoom(XmppClient client, Jid room, string nickname)
        {
            lock (s_lock)
            {
                Dictionary<string, XmppClient> occupants;
                if (!s_rooms.TryGetValue(room.Bare, out occupants))
                {
                    occupants = new Dictionary<string, XmppClient>();
                    s_rooms.Add(room.Bare, occupants);
                }
                occupants[nickname] = client;
            }
        }

        public static void ExitRoom(XmppClient client, Jid room, string nickname)
        {
            lock (s_lock)
            {
                Dictionary<string, XmppClient> occupants;
                XmppClient occupant;
                if (s_rooms.TryGetValue(room.Bare, out occupants) && occupants.TryGetValue(nickname, out occupant) && occupant == client)
                {
                    occupants.Remove(nickname);
                    if (occupants.Count == 0)
                    {
                        s_rooms.Remove(room.Bare);
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a stanza. To a room: every occupant gets a copy from room/nickname of the
        /// sender, the sender too (as group chat does), provided the sender is in the room. To a
        /// user: every open client with that bare address gets it.
        /// </summary>
        public static void Route(XmppClient sender, Stanza stanza)
        {
            if (stanza.To == null)
            {
                return;
            }
            List<KeyValuePair<Jid, XmppClient>> deliveries = new List<KeyValuePair<Jid, XmppClient>>();
            Jid from = stanza.From;
            lock (s_lock)
            {
                Dictionary<string, XmppClient> occupants;
                if (s_rooms.TryGetValue(stanza.To.Bare, out occupants))
                {
                    string senderNickname = null;
                    foreach (KeyValuePair<string, XmppClient> occupant in occupants)
                    {
                        if (occupant.Value == sender)
                        {
                            senderNickname = occupant.Key;
                        }
                    }
                    if (senderNickname == null)
                    {
                        return;
                    }
                    from = new Jid(stanza.To.User, stanza.To.Server, senderNickname);
                    foreach (XmppClient occupant in occupants.Values)
                    {
                        deliveries.Add(new KeyValuePair<Jid, XmppClient>(occupant.Jid, occupant));
                    }
                }
                else
                {
                    foreach (XmppClient client in s_clients)
                    {
                        if (client.Jid != null && client.Jid.Bare == stanza.To.Bare)
                        {
                            deliveries.Add(new KeyValuePair<Jid, XmppClient>(client.Jid, client));
                        }
                    }
                }
            }

            foreach (KeyValuePair<Jid, XmppClient> delivery in deliveries)
            {
                delivery.Value.Receive(Copy(stanza, from, delivery.Key));
            }
        }

        private static Stanza Copy(Stanza stanza, Jid from, Jid to)
        {
            Message message = stanza as Message;
            if (message != null)
            {
                return new Message(to, message.Type, message.Body) { From = from, Subject = message.Subject };
            }
            Presence presence = stanza as Presence;
            return new Presence { From = from, To = to, Show = presence != null ? presence.Show : null };
        }
    }
}
