// Stands in for the XMPP client library (Matrix): the event arguments its client raises.
using System;
using Matrix.Xmpp.Client;

namespace Matrix
{
    public class EventArgs : System.EventArgs
    {
        public object State { get; set; }
    }

    public class ExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; set; }
    }

    public class JidEventArgs : EventArgs
    {
        public Jid Jid { get; set; }
    }

    public class StanzaEventArgs : EventArgs
    {
        public Stanza Stanza { get; set; }
    }

    public class StanzaSentEventArgs : EventArgs
    {
        public string Id { get; set; }
    }

    public class StreamErrorEventArgs : EventArgs
    {
        public string Error { get; set; }
    }

    public class TextEventArgs : EventArgs
    {
        public string Text { get; set; }
    }
}
