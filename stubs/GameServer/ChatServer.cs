// Stands in for the XMPP server the client library (stubs/Matrix) talks to: chat rooms on 127.0.0.1, one JSON line per stanza over TCP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>
    /// The rooms and the open connections. Each line a connection sends is one JSON object of
    /// strings whose "Kind" says what it is: "login" (User, Domain, Resource; answered "bind"),
    /// "enter" and "exit" (To: the room, Nick), "message" (To, Type, Body, Subject) and "presence"
    /// (To, Show); the server sends "message" and "presence" lines with From added. A room is keyed
    /// by its bare address (room@conference host) and maps each occupant's nickname to its
    /// connection. Port 0 takes a free port when started.
    /// </summary>
    public sealed class ChatServer : IDisposable
    {
        private readonly object m_lock = new object();
        private readonly List<Session> m_clients = new List<Session>();
        private readonly Dictionary<string, Dictionary<string, Session>> m_rooms = new Dictionary<string, Dictionary<string, Session>>();
        private TcpListener m_listener;

        public int Port { get; set; }

        private sealed class Session
        {
            public TcpClient Tcp;
            public StreamWriter Writer;
            /// <summary>The client's own address (user@domain/resource) once logged in.</summary>
            public string Jid;

            public void Write(Dictionary<string, string> line)
            {
                lock (this)
                {
                    Writer.WriteLine(JsonSerializer.Serialize(line));
                }
            }
        }

        public void Start()
        {
            m_listener = new TcpListener(IPAddress.Loopback, Port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            Task.Run(Listen);
        }

        public void Dispose()
        {
            if (m_listener != null)
            {
                m_listener.Stop();
            }
            lock (m_lock)
            {
                foreach (Session session in m_clients)
                {
                    session.Tcp.Close();
                }
            }
        }

        /// <summary>Whether the room (its bare address) holds an occupant of this nickname.</summary>
        public bool InRoom(string room, string nickname)
        {
            lock (m_lock)
            {
                Dictionary<string, Session> occupants;
                return m_rooms.TryGetValue(room, out occupants) && occupants.ContainsKey(nickname);
            }
        }

        private async Task Listen()
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = await m_listener.AcceptTcpClientAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(tcp));
            }
        }

        private void Serve(TcpClient tcp)
        {
            var session = new Session { Tcp = tcp, Writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true } };
            lock (m_lock)
            {
                m_clients.Add(session);
            }
            try
            {
                using (var reader = new StreamReader(tcp.GetStream(), Encoding.UTF8))
                {
                    string text;
                    while ((text = reader.ReadLine()) != null)
                    {
                        Handle(session, JsonSerializer.Deserialize<Dictionary<string, string>>(text));
                    }
                }
            }
            catch (Exception)
            {
                // The connection broke: the client is gone as if it had closed it.
            }
            Disconnect(session);
            tcp.Close();
        }

        private void Handle(Session session, Dictionary<string, string> line)
        {
            string kind = Field(line, "Kind");
            if (kind == "login")
            {
                session.Jid = Field(line, "User") + "@" + Field(line, "Domain") + "/" + Field(line, "Resource");
                session.Write(new Dictionary<string, string> { { "Kind", "bind" }, { "Jid", session.Jid } });
            }
            else if (kind == "enter")
            {
                EnterRoom(session, Bare(Field(line, "To")), Field(line, "Nick"));
            }
            else if (kind == "exit")
            {
                ExitRoom(session, Bare(Field(line, "To")), Field(line, "Nick"));
            }
            else if (kind == "message" || kind == "presence")
            {
                Route(session, line);
            }
        }

        private static string Field(Dictionary<string, string> line, string name)
        {
            string value;
            return line != null && line.TryGetValue(name, out value) ? value : null;
        }

        private static string Bare(string jid)
        {
            int slash = jid.IndexOf('/');
            return slash >= 0 ? jid.Substring(0, slash) : jid;
        }

        private void Disconnect(Session client)
        {
            lock (m_lock)
            {
                m_clients.Remove(client);
                foreach (Dictionary<string, Session> occupants in m_rooms.Values)
                {
                    List<string> nicknames = new List<string>();
                    foreach (KeyValuePair<string, Session> occupant in occupants)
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

        private void EnterRoom(Session client, string room, string nickname)
        {
            lock (m_lock)
            {
                Dictionary<string, Session> occupants;
                if (!m_rooms.TryGetValue(room, out occupants))
                {
                    occupants = new Dictionary<string, Session>();
                    m_rooms.Add(room, occupants);
                }
                occupants[nickname] = client;
            }
        }

        private void ExitRoom(Session client, string room, string nickname)
        {
            lock (m_lock)
            {
                Dictionary<string, Session> occupants;
                Session occupant;
                if (m_rooms.TryGetValue(room, out occupants) && occupants.TryGetValue(nickname, out occupant) && occupant == client)
                {
                    occupants.Remove(nickname);
                    if (occupants.Count == 0)
                    {
                        m_rooms.Remove(room);
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a stanza. To a room: every occupant gets a copy from room/nickname of the
        /// sender, the sender too (as group chat does), provided the sender is in the room. To a
        /// user: every open client with that bare address gets it.
        /// </summary>
        private void Route(Session sender, Dictionary<string, string> stanza)
        {
            string to = Field(stanza, "To");
            if (to == null)
            {
                return;
            }
            List<Session> deliveries = new List<Session>();
            string from = sender.Jid;
            lock (m_lock)
            {
                Dictionary<string, Session> occupants;
                if (m_rooms.TryGetValue(Bare(to), out occupants))
                {
                    string senderNickname = null;
                    foreach (KeyValuePair<string, Session> occupant in occupants)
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
                    from = Bare(to) + "/" + senderNickname;
                    deliveries.AddRange(occupants.Values);
                }
                else
                {
                    foreach (Session client in m_clients)
                    {
                        if (client.Jid != null && Bare(client.Jid) == Bare(to))
                        {
                            deliveries.Add(client);
                        }
                    }
                }
            }

            Deliver(deliveries, stanza, from);
        }

        /// <summary>
        /// Posts a group chat message of the server's own in the room (its bare address): every
        /// occupant gets it from the room's bare address; nobody does while the room is empty.
        /// </summary>
        public void Post(string room, string body)
        {
            List<Session> deliveries = new List<Session>();
            lock (m_lock)
            {
                Dictionary<string, Session> occupants;
                if (m_rooms.TryGetValue(room, out occupants))
                {
                    deliveries.AddRange(occupants.Values);
                }
            }
            Deliver(deliveries, new Dictionary<string, string> { { "Kind", "message" }, { "To", room }, { "Type", "Groupchat" }, { "Body", body } }, room);
        }

        private static void Deliver(List<Session> deliveries, Dictionary<string, string> stanza, string from)
        {
            foreach (Session delivery in deliveries)
            {
                var copy = new Dictionary<string, string>(stanza);
                copy["From"] = from;
                copy["To"] = delivery.Jid;
                try
                {
                    delivery.Write(copy);
                }
                catch (Exception)
                {
                    // That client's connection broke; its own reader drops it.
                }
            }
        }
    }
}
