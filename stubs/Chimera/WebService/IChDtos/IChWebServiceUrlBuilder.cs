// Stands in for the maker's library (Chimera): joins the server URL and a service path.
namespace ChimeraWS.Shared.WebService.DTO.IChDtos
{
    public interface IChWebServiceUrlBuilder
    {
        string BuildUrl(string baseUrl, string servicePath);
    }
}
