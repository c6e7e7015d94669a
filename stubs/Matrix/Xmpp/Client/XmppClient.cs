// Stands in for the XMPP client library (Matrix): a client of the chat server the game-server stand-in hosts (stubs/GameServer ChatServer), one JSON line per stanza over TCP instead of XMPP's XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Matrix.Xmpp.Register;
using Matrix.Xmpp.Roster;
using Matrix.Xmpp.Sasl;
using Matrix.Xmpp.StreamManagement.Ack;

namespace Matrix.Xmpp.Client
{
    /// <summary>
    /// Open signs in to the chat server at Hostname:Port and, as a network client does, reports
    /// login and bind later on its own thread. Send hands messages and presences to the server,
    /// which relays them to the clients addressed: a group chat message reaches every occupant of
    /// the room, a chat message every open client of that user.
    /// </summary>
    public class XmppClient
    {
        public int Port { get; set; }
        public string Password { get; set; }
        public string Resource { get; set; }
        public string Username { get; set; }
        public string Hostname { get; set; }
        public string XmppDomain { get; set; }
        public bool AutoPresence { get; set; }
        public bool AutoRoster { get; set; }
        public bool RegisterNewAccount { get; set; }
        public bool Compression { get; set; }
        public bool StartTls { get; set; }

        public event EventHandler<System.EventArgs> OnRosterStart;
        public event EventHandler<RosterEventArgs> OnRosterItem;
        public event EventHandler<System.EventArgs> OnRosterEnd;
        public event EventHandler<PresenceEventArgs> OnPresence;
        public event EventHandler<MessageEventArgs> OnMessage;
        public event EventHandler<System.EventArgs> OnLogin;
        public event EventHandler<RegisterEventArgs> OnRegisterInformation;
        public event EventHandler<IqEventArgs> OnRegisterError;
        public event EventHandler<System.EventArgs> OnRegister;
        public event EventHandler<System.EventArgs> OnPasswordChanged;
        public event EventHandler<JidEventArgs> OnBind;
        public event EventHandler<IqEventArgs> OnBindError;
        public event EventHandler<IqEventArgs> OnBindStart;
        public event EventHandler<StanzaEventArgs> OnResumeFailed;
        public event EventHandler<AckEventArgs> OnResumed;
        public event EventHandler<ExceptionEventArgs> OnXmlError;
        public event EventHandler<EventArgs> OnClose;
        public event EventHandler<IqEventArgs> OnIq;
        public event EventHandler<ExceptionEventArgs> OnError;
        public event EventHandler<StreamErrorEventArgs> OnStreamError;
        public event EventHandler<SaslEventArgs> OnAuthError;
        public event EventHandler<TextEventArgs> OnSendXml;
        public event EventHandler<StanzaSentEventArgs> OnStanzaSent;
        public event EventHandler<TextEventArgs> OnReceiveXml;
        public event EventHandler<SaslEventArgs> OnBeforeSasl;
        public event EventHandler<EventArgs> OnAccountRemoved;
        public event EventHandler<PresenceEventArgs> OnBeforeSendPresence;

        /// <summary>This client's own address (user@domain/resource) once bound.</summary>
        public Jid Jid { get; private set; }

        public bool IsConnected { get; private set; }

        private TcpClient m_tcp;
        private StreamWriter m_writer;

        /// <summary>
        /// Connects to Hostname:Port and signs in on the client's own network thread, which then
        /// reports login and bind and every stanza that arrives, as the library's does. A failed
        /// connection is reported through OnError; the server closing it through OnClose.
        /// </summary>
        public void Open()
        {
            Jid = new Jid(Username, XmppDomain, string.IsNullOrEmpty(Resource) ? Guid.NewGuid().ToString("N") : Resource);
            var tcp = new TcpClient();
            m_tcp = tcp;
            Task.Run(() =>
            {
                try
                {
                    tcp.Connect(Hostname, Port);
                    m_writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
                    Write(new Dictionary<string, string> { { "Kind", "login" }, { "User", Jid.User }, { "Domain", Jid.Server }, { "Resource", Jid.Resource }, { "Password", Password } });
                    using (var reader = new StreamReader(tcp.GetStream(), Encoding.UTF8))
                    {
                        string text;
                        while ((text = reader.ReadLine()) != null)
                        {
                            Receive(JsonSerializer.Deserialize<Dictionary<string, string>>(text));
                        }
                    }
                }
                catch (Exception e)
                {
                    if (m_tcp == tcp)
                    {
                        OnError?.Invoke(this, new ExceptionEventArgs { Exception = e });
                    }
                }
                if (m_tcp == tcp)
                {
                    Close();
                }
            });
        }

        public void Close()
        {
            TcpClient tcp = m_tcp;
            m_tcp = null;
            if (tcp != null)
            {
                tcp.Close();
            }
            if (!IsConnected)
            {
                return;
            }
            IsConnected = false;
            OnClose?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Sends a message or presence from this client; nothing is sent while it is not connected.
        /// </summary>
        public void Send(Stanza stanza)
        {
            if (!IsConnected)
            {
                return;
            }
            stanza.From = Jid;
            var line = new Dictionary<string, string> { { "To", stanza.To == null ? null : stanza.To.ToString() } };
            Message message = stanza as Message;
            if (message != null)
            {
                line["Kind"] = "message";
                line["Type"] = message.Type.ToString();
                line["Body"] = message.Body;
                line["Subject"] = message.Subject;
            }
            else
            {
                line["Kind"] = "presence";
                line["Show"] = ((Presence)stanza).Show;
            }
            Write(line);
        }

        /// <summary>Writes one line to the server (as JSON) while connected.</summary>
        internal void Write(Dictionary<string, string> line)
        {
            StreamWriter writer = m_writer;
            if (m_tcp == null || writer == null)
            {
                return;
            }
            try
            {
                lock (writer)
                {
                    writer.WriteLine(JsonSerializer.Serialize(line));
                }
            }
            catch (Exception e)
            {
                OnError?.Invoke(this, new ExceptionEventArgs { Exception = e });
            }
        }

        private void Receive(Dictionary<string, string> line)
        {
            string kind;
            line.TryGetValue("Kind", out kind);
            if (kind == "bind")
            {
                IsConnected = true;
                OnLogin?.Invoke(this, System.EventArgs.Empty);
                OnBind?.Invoke(this, new JidEventArgs { Jid = Jid });
                return;
            }
            string from, to;
            line.TryGetValue("From", out from);
            line.TryGetValue("To", out to);
            if (kind == "message")
            {
                string type, body, subject;
                line.TryGetValue("Type", out type);
                line.TryGetValue("Body", out body);
                line.TryGetValue("Subject", out subject);
                var message = new Message(new Jid(to), (MessageType)Enum.Parse(typeof(MessageType), type), body) { From = new Jid(from), Subject = subject };
                OnMessage?.Invoke(this, new MessageEventArgs { Message = message });
            }
            else if (kind == "presence")
            {
                string show;
                line.TryGetValue("Show", out show);
                OnPresence?.Invoke(this, new PresenceEventArgs { Presence = new Presence { From = new Jid(from), To = new Jid(to), Show = show } });
            }
        }
    }
}
