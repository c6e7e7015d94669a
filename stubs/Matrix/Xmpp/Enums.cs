// Stands in for the XMPP client library (Matrix): message and iq kinds.
namespace Matrix.Xmpp
{
    public enum MessageType
    {
        Chat,
        Groupchat
    }

    public enum IqType
    {
        Error
    }
}
