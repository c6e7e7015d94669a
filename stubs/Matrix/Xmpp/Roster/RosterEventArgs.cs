// Stands in for the XMPP client library (Matrix): a contact list entry as it arrives.
namespace Matrix.Xmpp.Roster
{
    public class RosterItem
    {
        public Jid Jid { get; set; }

        public override string ToString()
        {
            return Jid != null ? Jid.ToString() : string.Empty;
        }
    }

    public class RosterEventArgs : EventArgs
    {
        public RosterItem RosterItem { get; set; }
    }
}
