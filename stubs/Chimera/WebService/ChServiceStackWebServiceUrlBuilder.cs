// Stands in for the maker's library (Chimera): joins the server URL and a service path into the URL a request goes to.
using ChimeraWS.Shared.WebService.DTO.IChDtos;

namespace ChimeraWS.Shared.WebService.DTO
{
    /// <summary>
    /// Joins with exactly one '/', so "http://host/" + "api/v1/login" and "http://host" + "/login"
    /// both give a single slash. ChWebServiceSettings.ServerUrl, when set, takes the place of the
    /// base URL.
    /// </summary>
    public class ChServiceStackWebServiceUrlBuilder : IChWebServiceUrlBuilder
    {
        public string BuildUrl(string baseUrl, string servicePath)
        {
            string root = string.IsNullOrEmpty(ChWebServiceSettings.ServerUrl) ? baseUrl : ChWebServiceSettings.ServerUrl;
            root = (root ?? string.Empty).TrimEnd('/');
            string path = (servicePath ?? string.Empty).TrimStart('/');
            if (path.Length == 0)
            {
                return root;
            }
            return root + "/" + path;
        }
    }
}
