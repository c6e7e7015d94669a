/*
 * Drives one XMPP session through the Matrix library's XmppClient. Login, allowed once per
 * instance, builds the client from the constructor settings, attaches the event handlers, opens
 * the connection and creates a MucManager. The caller's callback gets true when resource binding
 * completes. Most handlers only write to the log when debug logging is on, while errors are always
 * logged. Incoming messages are passed on through OnMessageReceived as four strings. The join,
 * leave and send methods use the client and MucManager that Login created, so they must be called
 * after it.
 */
using System;
using Chimera.Library.Components.Interfaces;
using Matrix;
using Matrix.License;
using Matrix.Xmpp;
using Matrix.Xmpp.Client;
using Matrix.Xmpp.Muc;
using Matrix.Xmpp.Roster;

namespace PELVAVIO.Shared.vLatest.Misc.Chat
{
    public class MatrixXmppChat
    {
        /// <summary>
        /// Static, so the license is set once per process, shared by all instances. Only Login
        /// reads or sets this flag.
        /// </summary>
        private static bool m_initializedLicense = false;
        public enum State
        {
            Initial,
            Connecting,
            Disconnected,
            Connected
        }

        private XmppClient m_xmppCon;
        private MucManager m_mucManager;

        private readonly ILogger m_logger;
        private readonly bool m_debugLogEnabled;
        private readonly string m_password;
        private readonly string m_username;
        private readonly string m_hostname;
        private readonly string m_domain;
        private readonly int m_port;

        /// <summary>
        /// Login moves this from Initial to Connecting, and nothing else in this class assigns it.
        /// </summary>
        private State m_state;


        /// <summary>
        /// The arguments are the from, to, type and body of an incoming message, each as a string.
        /// </summary>
        public event Action<string, string, string, string> OnMessageReceived;

        public MatrixXmppChat(ILogger logger, bool debugLogEnabled, string user, string password, string hostname, int port, string domainName)
        {
            m_logger = logger;
            m_debugLogEnabled = debugLogEnabled;
            m_username = user;
            m_password = password;
            m_hostname = hostname;
            m_domain = domainName;
            m_port = port;

            m_state = State.Initial;
        }


        private void InitializeLicense()
        {
            LicenseManager.SetLicense("YOUR_MATRIX_LICENSE_KEY");
        }

        public void Login(bool autoRegister, Action<bool> callback)
        {
            // Only a fresh instance may log in. Any later call reports false through the callback
            // and leaves the existing connection as it is.
            if (m_state != State.Initial)
            {
                m_logger.ErrorFormat("{0}.Init called but state == {1}", GetType(), m_state);
                callback(false);
                return;
            }
            m_state = State.Connecting;
            if (!m_initializedLicense)
            {
                m_initializedLicense = true;
                InitializeLicense();
            }
            // The if guards only the log call; the braced block that follows it always runs.
            if (m_debugLogEnabled)
                m_logger.DebugFormat("{0}.Init start", GetType());
            {
                // StartTls is on and compression is off. RegisterNewAccount makes the client
                // attempt account registration when autoRegister is true.
                m_xmppCon = new XmppClient
                {
                    Port = m_port,
                    Password = m_password,
                    Resource = null,
                    Username = m_username,
                    Hostname = m_hostname,
                    XmppDomain = m_domain,
                    AutoPresence = true,
                    AutoRoster = true,
                    RegisterNewAccount = autoRegister,
                    Compression = false,
                    StartTls = true
                };
                
                try
                {
                    // Handlers are attached before Open so that events raised while the connection
                    // starts reach them.
                    m_xmppCon.OnRosterStart += OnRosterStart;
                    m_xmppCon.OnRosterItem += OnRosterItem;
                    m_xmppCon.OnRosterEnd += OnRosterEnd;
                    m_xmppCon.OnPresence += OnPresence;
                    m_xmppCon.OnMessage += OnMessage;
                    m_xmppCon.OnLogin += OnLoggedIn;
                    m_xmppCon.OnRegisterInformation += OnRegisterInformation;
                    m_xmppCon.OnRegisterError += OnRegisterError;
                    m_xmppCon.OnRegister += OnRegistered;
                    m_xmppCon.OnPasswordChanged += OnPasswordChanged;
                    m_xmppCon.OnBind += OnBinded;
                    // This second OnBind subscriber captures this call's callback. Being a lambda,
                    // it cannot be removed later, which fits Login running only once per instance.
                    m_xmppCon.OnBind += (sender, args) => OnSuccessfullyBinded(sender, args, callback);
                    m_xmppCon.OnBindError += OnBindError;
                    m_xmppCon.OnBindStart += OnBindStart;
                    m_xmppCon.OnResumeFailed += OnResumeFailed;
                    m_xmppCon.OnResumed += OnResumed;
                    m_xmppCon.OnXmlError += OnXmlError;
                    m_xmppCon.OnClose += OnClose;
                    m_xmppCon.OnIq += OnIq;
                    
                    
                    m_xmppCon.OnError += OnError;
                    m_xmppCon.OnStreamError += OnStreamError;
                    m_xmppCon.OnAuthError += OnAuthError;


                    m_xmppCon.OnSendXml += OnSendXml;
                    m_xmppCon.OnStanzaSent += OnStanzaSent;
                    m_xmppCon.OnReceiveXml += OnReceiveXml;
                    m_xmppCon.OnBeforeSasl += OnBeforeSasl;
                    m_xmppCon.OnAccountRemoved += OnAccountRemoved;


                    m_xmppCon.OnBeforeSendPresence += OnBeforeSendPresence;


                    m_xmppCon.Open();

                    // The MucManager is built only if Open returned without throwing. Otherwise
                    // the exception is logged, m_mucManager stays null and the callback is not
                    // called.
                    m_mucManager = new MucManager(m_xmppCon);
                    
                    if (m_debugLogEnabled)
                        m_logger.Log("MyJID: " + m_username + "@" + m_xmppCon.XmppDomain);
                }
                catch (Exception ex)
                {
                    m_logger.Error(ex.ToString());
                }
            }
        }

        private void OnXmlError(object sender, ExceptionEventArgs e)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnXmlError: " + e.Exception);
        }

        private void OnResumed(object sender, Matrix.Xmpp.StreamManagement.Ack.AckEventArgs e)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnResumed: " + e.Counter);
        }

        private void OnResumeFailed(object sender, StanzaEventArgs e)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnResumeFailed: " + e.Stanza);
        }

        private void OnBindStart(object sender, IqEventArgs e)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnBindStart: " + e.Iq);
        }

        private void OnBindError(object sender, IqEventArgs e)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnBindError: " + e.Iq.Error);
        }

        private void OnBeforeSendPresence(object sender, PresenceEventArgs e)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnBeforeSendPresence: " + e.Presence);
        }

        private void OnAccountRemoved(object sender, Matrix.EventArgs e)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnAccountRemoved: " + e.State);
        }

        /// <summary>
        /// Bind is the step where the session gets its resource, so reaching it tells the caller
        /// the session is usable.
        /// </summary>
        private void OnSuccessfullyBinded(object sender, JidEventArgs args, Action<bool> callback)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnSuccessfullyBinded: " + args.State);
            callback(true);
        }

        private void OnBeforeSasl(object sender, Matrix.Xmpp.Sasl.SaslEventArgs e)
        {
            // Turning off automatic selection makes the client use the mechanism set on the next
            // line, DIGEST-MD5, instead of choosing one from what the server offers.
            e.Auto = false;
            e.SaslMechanism = Matrix.Xmpp.Sasl.SaslMechanism.DigestMd5;
        }

        public void Disconnect()
        {
            if (m_xmppCon != null)
            {
                // Nulling the field after Close makes repeated Disconnect calls do nothing.
                m_xmppCon.Close();
                m_xmppCon = null;
            }
        }

        private void OnReceiveXml(object sender, TextEventArgs textEventArgs)
        {
            // The managed thread id shows which thread raised the event.
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnReceiveXml: " + textEventArgs.Text + " (thread id " +
                          System.Threading.Thread.CurrentThread.ManagedThreadId + ")");
        }

        private void OnAuthError(object sender, Matrix.Xmpp.Sasl.SaslEventArgs saslEventArgs)
        {
            m_logger.Error("Xmpp OnAuthError: " + saslEventArgs.Exception);
        }

        public void JoinGroupChat(string roomName, string hostName, string nickname)
        {
            // For example, roomName "lobby" and hostName "conf" give the bare room Jid lobby@conf,
            // with no resource.
            Jid roomId = new Jid(roomName, hostName, null);
            m_mucManager.EnterRoom(roomId, nickname, true);
            // Requests an instant room, meaning one with the default configuration as defined in
            // XEP-0045.
            m_mucManager.RequestInstantRoom(roomId);

            // Besides EnterRoom, an explicit presence is sent to the room with the nickname as
            // resource, for example lobby@conf/nick.
            Presence p = new Presence
            {
                To = new Jid(roomId.ToString())
                {
                    Resource = nickname
                }
            };

            m_xmppCon.Send(p);
        }

        public void LeaveGroupChat(string roomName, string hostName, string nickname)
        {
            // Builds the same bare room Jid form as JoinGroupChat, so the same roomName and
            // hostName leave the room that was joined.
            Jid roomId = new Jid(roomName, hostName, null);
            m_mucManager.ExitRoom(roomId, nickname);
        }

        public void SendGroupChatMessage(string roomName, string hostName, string message)
        {
            // A Groupchat message sent to a bare room Jid is addressed to the room as a whole
            // rather than to one occupant.
            SendMessage(roomName, hostName, message, MessageType.Groupchat);
        }

        public void SendFriendRequest(string toUser)
        {
        }

        public void SendMessage(string toUser, string toServer, string message, MessageType messageType = MessageType.Chat)
        {
            // The recipient is the bare Jid toUser@toServer with no resource, so the message goes
            // to the account rather than to one named session.
            Message msg = new Message(new Jid(toUser, toServer, null), messageType, message);
            m_xmppCon.Send(msg);
        }

        private void OnStanzaSent(object sender, StanzaSentEventArgs stanzaSentEventArgs)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnStanzaSent: " + stanzaSentEventArgs.Id);
        }

        private void OnSendXml(object sender, TextEventArgs textEventArgs)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnSendXml: " + textEventArgs.Text);
        }

        private void OnStreamError(object sender, StreamErrorEventArgs streamErrorEventArgs)
        {
            m_logger.Error("Xmpp OnStreamError: " + streamErrorEventArgs.Error.ToString());
        }

        private void OnIq(object sender, IqEventArgs iqEventArgs)
        {
            // Error results are logged whether or not debug logging is on; other IQs are logged
            // only in debug mode.
            if (iqEventArgs.Iq.Type == IqType.Error)
                m_logger.Error("Xmpp OnIq: " + iqEventArgs.Iq.Type + " - " + iqEventArgs.Iq.ToString());
            else if (m_debugLogEnabled)
                m_logger.Debug("Xmpp OnIq: " + iqEventArgs.Iq.Type + " - " + iqEventArgs.Iq.ToString());
        }

        private void OnError(object sender, ExceptionEventArgs exceptionEventArgs)
        {
            m_logger.Error("Xmpp OnError: " + exceptionEventArgs.Exception);
        }

        private void OnClose(object sender, Matrix.EventArgs eventArgs)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnClose");
        }

        private void OnBinded(object sender, JidEventArgs args)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnBinded");
        }

        private void OnPasswordChanged(object sender, System.EventArgs args)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnPasswordChanged");
        }

        private void OnRegistered(object sender, System.EventArgs args)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnRegistered");
        }

        private void OnRegisterError(object sender, IqEventArgs args)
        {
            m_logger.Error("Xmpp OnRegisterError: already handled: " + args.Handled + ", state: " + args.State +
                           ", lastnode error: " + args.Iq.Error.LastNode);
            // Closing ends the session. Because m_state stays Connecting, Login on this instance
            // will refuse, and a new instance is needed to try again.
            if (args.Iq != null)
            {
                m_logger.Warn("Trying to re-initialize xmpp without registering");
                m_xmppCon.Close();
            }
        }

        private void OnRegisterInformation(object sender, Matrix.Xmpp.Register.RegisterEventArgs args)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnRegisterInformation");
        }

        private void OnLoggedIn(object sender, System.EventArgs args)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnLogin");
        }

        private void OnMessage(object sender, MessageEventArgs msg)
        {
            // This summary is built even when debug logging is off. For example, a groupchat
            // message with no subject and body "hi" gives "GROUPCHAT: (no subject) - hi " followed
            // by the error text, which adds nothing when Error is null.
            string message =
                msg.Message.Type.ToString().ToUpper() + ": " +
                (string.IsNullOrEmpty(msg.Message.Subject) ? "(no subject)" : msg.Message.Subject) + " - " +
                msg.Message.Body + " " + msg.Message.Error;
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnMessage: " + message);

            // Only From, To, Type and Body are passed on; the subject and error are dropped.
            if (OnMessageReceived != null)
                OnMessageReceived(msg.Message.From.ToString(), msg.Message.To.ToString(), msg.Message.Type.ToString(), msg.Message.Body);
        }

        private void OnPresence(object sender, PresenceEventArgs pres)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnPresence: Buddy status of " + pres.Presence.From + " is " + pres.Presence.Show);
        }

        private void OnRosterEnd(object sender, System.EventArgs args)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnRosterEnd");
        }

        private void OnRosterItem(object sender, RosterEventArgs args)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnRosterItem: " + args.RosterItem.ToString() + " domain: " + args.RosterItem.Jid.Resource);
        }

        private void OnRosterStart(object sender, System.EventArgs args)
        {
            if (m_debugLogEnabled)
                m_logger.Log("Xmpp OnRosterStart");
        }
    }
}
