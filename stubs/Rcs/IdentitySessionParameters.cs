// Stands in for the sign-in SDK (Rcs): what the client tells the identity service about itself.
namespace Rcs
{
    public class IdentitySessionParameters
    {
        public string DistributionChannel { get; set; }
        public string ServerUrl { get; set; }
        public string ClientVersion { get; set; }
        public string BuildId { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}
