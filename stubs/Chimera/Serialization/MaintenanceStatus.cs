// Stands in for the maker's library (Chimera): the maintenance state enum. No caller names a member.
namespace Chimera.Library.Components.DotNet.Enums.Maintenance
{
    public enum MaintenanceStatus
    {
    }
}
