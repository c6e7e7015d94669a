// Stands in for the XMPP client library (Matrix): the stanzas a client sends and receives.
namespace Matrix.Xmpp.Client
{
    public abstract class Stanza
    {
        public Jid From { get; set; }
        public Jid To { get; set; }
    }

    public class StanzaError
    {
        public string LastNode { get; set; }

        public override string ToString()
        {
            return LastNode ?? string.Empty;
        }
    }

    public class Message : Stanza
    {
        public MessageType Type { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public StanzaError Error { get; set; }

        public Message(Jid to, MessageType type, string body)
        {
            To = to;
            Type = type;
            Body = body;
        }

        /// <summary>
        /// In this stub ToString gives a one-line summary of type, addresses and body, unlike
        /// Matrix, whose stanzas are XML elements and print as XML.
        /// </summary>
        public override string ToString()
        {
            return Type + " " + From + " -> " + To + ": " + Body;
        }
    }

    public class Presence : Stanza
    {
        public string Show { get; set; }

        public override string ToString()
        {
            return "presence " + From + " -> " + To;
        }
    }

    public class Iq : Stanza
    {
        public IqType Type { get; set; }
        public StanzaError Error { get; set; }
    }

    public class MessageEventArgs : EventArgs
    {
        public Message Message { get; set; }
    }

    public class PresenceEventArgs : EventArgs
    {
        public Presence Presence { get; set; }
    }

    public class IqEventArgs : EventArgs
    {
        public Iq Iq { get; set; }
        public bool Handled { get; set; }
    }
}
