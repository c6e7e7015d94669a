// Stands in for the XMPP client library (Matrix): an address user@server/resource.
namespace Matrix
{
    public class Jid
    {
        public string User { get; set; }
        public string Server { get; set; }
        public string Resource { get; set; }

        /// <summary>
        /// Reads "user@server/resource"; user and resource may be left out.
        /// </summary>
        public Jid(string jid)
        {
            string rest = jid ?? string.Empty;
            int slash = rest.IndexOf('/');
            if (slash >= 0)
            {
                Resource = rest.Substring(slash + 1);
                rest = rest.Substring(0, slash);
            }
            int at = rest.IndexOf('@');
            if (at >= 0)
            {
                User = rest.Substring(0, at);
                rest = rest.Substring(at + 1);
            }
            Server = rest;
        }

        public Jid(string user, string server, string resource)
        {
            User = user;
            Server = server;
            Resource = resource;
        }

        /// <summary>user@server, without the resource.</summary>
        public string Bare
        {
            get { return string.IsNullOrEmpty(User) ? Server : User + "@" + Server; }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Resource) ? Bare : Bare + "/" + Resource;
        }
    }
}
