// Stands in for the maker's library (Chimera): the request that asks the server for its maintenance state.
using ProtoBuf;

namespace Chimera.Library.Components.DotNet.DTOs
{
    [ProtoContract]
    public class MaintenanceCheckRequestDTO
    {
    }
}
