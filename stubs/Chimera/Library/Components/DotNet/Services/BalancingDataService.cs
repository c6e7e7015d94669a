// Stands in for the maker's library (Chimera): all balancing data, one provider per balancing type, filled from lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Chimera.Library.Components.Interfaces;
using Chimera.Library.Components.Models;

namespace Chimera.Library.Components.DotNet.Services
{
    /// <summary>
    /// Keeps one BalancingDataProvider per balancing type. A type that was never filled answers
    /// with an empty provider, so lookups on it find nothing.
    /// </summary>
    public class BalancingDataService : IBalancingDataService
    {
        private readonly Dictionary<Type, object> m_providers = new Dictionary<Type, object>();

        /// <summary>
        /// Replaces the records of type T with the given list.
        /// </summary>
        public BalancingDataService SetBalancingDataList<T>(IEnumerable<T> balancingData)
        {
            m_providers[typeof(T)] = new BalancingDataProvider<T>(balancingData);
            return this;
        }

        /// <summary>
        /// Replaces the records of a type known only at run time (e.g. read from a serialized
        /// container). Every item must be a balancingType.
        /// </summary>
        public BalancingDataService SetBalancingDataList(Type balancingType, IEnumerable balancingData)
        {
            Type listType = typeof(List<>).MakeGenericType(balancingType);
            IList list = (IList)Activator.CreateInstance(listType);
            if (balancingData != null)
            {
                foreach (object data in balancingData)
                {
                    list.Add(data);
                }
            }
            Type providerType = typeof(BalancingDataProvider<>).MakeGenericType(balancingType);
            m_providers[balancingType] = Activator.CreateInstance(providerType, list);
            return this;
        }

        /// <summary>
        /// Fills the service from a balancing container: each entry's bytes are the list of the
        /// type its key names, read with the given serializer, added after the records of that type
        /// that an earlier container gave. Entries whose type is not loaded are skipped.
        /// </summary>
        public BalancingDataService SetBalancingDataFromContainer(SerializedBalancingDataContainer container, ISerializer serializer)
        {
            MethodInfo deserialize = typeof(ISerializer).GetMethod("DeserializeFromBytes");
            foreach (KeyValuePair<string, byte[]> entry in container.AllBalancingData)
            {
                Type balancingType = FindType(entry.Key);
                if (balancingType == null)
                    continue;

                Type listType = typeof(List<>).MakeGenericType(balancingType);
                IList records = (IList)Activator.CreateInstance(listType);
                object provider;
                if (m_providers.TryGetValue(balancingType, out provider))
                    foreach (object data in (IEnumerable)provider.GetType().GetMethod("GetBalancingDataList").Invoke(provider, null))
                        records.Add(data);
                IEnumerable read = (IEnumerable)deserialize.MakeGenericMethod(listType).Invoke(serializer, new object[] { entry.Value });
                if (read != null)
                    foreach (object data in read)
                        records.Add(data);
                SetBalancingDataList(balancingType, records);
            }
            return this;
        }

        private static Type FindType(string fullName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(fullName);
                if (type != null)
                    return type;
            }
            return null;
        }

        public IBalancingDataProvider<T> GetBalancingDataProvider<T>()
        {
            object provider;
            if (!m_providers.TryGetValue(typeof(T), out provider))
            {
                provider = new BalancingDataProvider<T>(null);
                m_providers[typeof(T)] = provider;
            }
            return (IBalancingDataProvider<T>)provider;
        }
    }
}
