// Stands in for the maker's library (Chimera): the server's answer to a maintenance check.
using ProtoBuf;

namespace Chimera.Library.Components.DotNet.DTOs
{
    [ProtoContract]
    public class MaintenanceCheckResponseDTO
    {
    }
}
