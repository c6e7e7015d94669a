// Stands in for the maker's library (Chimera): the records of one balancing type, looked up by NameId.
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;

namespace Chimera.Library.Components.DotNet.Services
{
    /// <summary>
    /// Holds a list of records and finds them by their IBalancingData.NameId (case-sensitive). The
    /// list keeps its order; when two records share a NameId, the later one is found.
    /// </summary>
    public class BalancingDataProvider<T> : IBalancingDataProvider<T>
    {
        private readonly List<T> m_list;
        private readonly Dictionary<string, T> m_byNameId = new Dictionary<string, T>();

        public BalancingDataProvider(IEnumerable<T> balancingData)
        {
            m_list = balancingData != null ? new List<T>(balancingData) : new List<T>();
            foreach (T data in m_list)
            {
                IBalancingData balancing = data as IBalancingData;
                if (balancing != null && balancing.NameId != null)
                {
                    m_byNameId[balancing.NameId] = data;
                }
            }
        }

        public T GetBalancingData(string nameId)
        {
            T data;
            TryGetBalancingData(nameId, out data);
            return data;
        }

        public List<T> GetBalancingDataList()
        {
            return m_list;
        }

        public bool TryGetBalancingData(string nameId, out T balancingData)
        {
            if (nameId == null)
            {
                balancingData = default(T);
                return false;
            }
            return m_byNameId.TryGetValue(nameId, out balancingData);
        }
    }
}
