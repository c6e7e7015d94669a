// Stands in for the maker's library (Chimera): the records of one balancing type.
using System.Collections.Generic;

namespace Chimera.Library.Components.Interfaces
{
    public interface IBalancingDataProvider<T>
    {
        /// <summary>The record with this NameId, or null when there is none.</summary>
        T GetBalancingData(string nameId);

        List<T> GetBalancingDataList();

        bool TryGetBalancingData(string nameId, out T balancingData);
    }
}
