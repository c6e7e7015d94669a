// Stands in for the maker's library (Chimera): all balancing, one provider per balancing type.
namespace Chimera.Library.Components.Interfaces
{
    public interface IBalancingDataService
    {
        IBalancingDataProvider<T> GetBalancingDataProvider<T>();
    }
}
