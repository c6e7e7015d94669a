// Stands in for the maker's library (Chimera): adjusts the headers of each request before it is built.
using System.Collections.Generic;

namespace ChimeraWS.Shared.WebService.DTO.IChDtos
{
    public interface IChHeaderUpdater
    {
        void UpdateHeaders(Dictionary<string, string> headers);
    }
}
