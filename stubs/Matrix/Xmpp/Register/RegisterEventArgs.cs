// Stands in for the XMPP client library (Matrix): account registration information.
namespace Matrix.Xmpp.Register
{
    public class RegisterEventArgs : EventArgs
    {
    }
}
