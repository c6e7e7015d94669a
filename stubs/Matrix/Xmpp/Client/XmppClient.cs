// Stands in for the XMPP client library (Matrix): a client of the in-process chat server instead of a network connection.
using System;
using System.Threading.Tasks;
using Matrix.Xmpp.Register;
using Matrix.Xmpp.Roster;
using Matrix.Xmpp.Sasl;
using Matrix.Xmpp.StreamManagement.Ack;

namespace Matrix.Xmpp.Client
{
    /// <summary>
    /// Open signs in to the in-process server (ChatServer) and, as a network client would, reports
    /// login and bind later on another thread. Send relays messages and presences to the clients
    /// addressed: a group chat message reaches every occupant of the room, a chat message every
    /// open client of that user.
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

        public void Open()
        {
            Jid = new Jid(Username, XmppDomain, string.IsNullOrEmpty(Resource) ? Guid.NewGuid().ToString("N") : Resource);
            Task.Run(() =>
            {
                ChatServer.Connect(this);
                IsConnected = true;
                OnLogin?.Invoke(this, System.EventArgs.Empty);
                OnBind?.Invoke(this, new JidEventArgs { Jid = Jid });
            });
        }

        public void Close()
        {
            if (!IsConnected)
            {
                return;
            }
            IsConnected = false;
            ChatServer.Disconnect(this);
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
            ChatServer.Route(this, stanza);
        }

        internal void Receive(Stanza stanza)
        {
            Message message = stanza as Message;
            if (message != null)
            {
                OnMessage?.Invoke(this, new MessageEventArgs { Message = message });
                return;
            }
            Presence presence = stanza as Presence;
            if (presence != null)
            {
                OnPresence?.Invoke(this, new PresenceEventArgs { Presence = presence });
            }
        }
    }
}
