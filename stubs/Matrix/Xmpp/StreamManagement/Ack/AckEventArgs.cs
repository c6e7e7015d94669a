// Stands in for the XMPP client library (Matrix): a resumed stream's acknowledged stanza count.
namespace Matrix.Xmpp.StreamManagement.Ack
{
    public class AckEventArgs : EventArgs
    {
        public int Counter { get; set; }
    }
}
