// Stands in for the XMPP client library (Matrix): the sign-in mechanism choice before authentication.
using System;

namespace Matrix.Xmpp.Sasl
{
    public enum SaslMechanism
    {
        DigestMd5
    }

    public class SaslEventArgs : EventArgs
    {
        public bool Auto { get; set; }
        public SaslMechanism SaslMechanism { get; set; }
        public Exception Exception { get; set; }
    }
}
