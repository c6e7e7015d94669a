// Stands in for the maker's library (Chimera): the header updater that leaves the headers as the caller set them.
using System.Collections.Generic;
using ChimeraWS.Shared.WebService.DTO.IChDtos;

namespace ChimeraWS.Shared.WebService.DTO
{
    public class ChHeaderUpdaterNullImpl : IChHeaderUpdater
    {
        public void UpdateHeaders(Dictionary<string, string> headers)
        {
        }
    }
}
