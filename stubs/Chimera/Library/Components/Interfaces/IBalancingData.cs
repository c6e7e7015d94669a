// Stands in for the maker's library (Chimera): one balancing record, found by its NameId.
namespace Chimera.Library.Components.Interfaces
{
    public interface IBalancingData
    {
        string NameId { get; }
    }
}
