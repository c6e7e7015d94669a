// Stands in for the maker's library (Chimera): the host's choice of game server, which overrides the URL the client code passes.
using System;

namespace ChimeraWS.Shared.WebService.DTO
{
    /// <summary>
    /// When ServerUrl is set (by the host, or from the environment variable CHIMERA_SERVER_URL),
    /// every request goes to it instead of the base URL the caller passes, and the timing service
    /// takes its server time from it. When it is empty the caller's URL is used unchanged.
    /// </summary>
    public static class ChWebServiceSettings
    {
        public const string ServerUrlVariable = "CHIMERA_SERVER_URL";

        public static string ServerUrl { get; set; } = Environment.GetEnvironmentVariable(ServerUrlVariable);
    }
}
