using System;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    ///<summary>
    /// Contains all state information about a adventure mission instance. At least one instance 
    /// object of this type will exist per adventure mission the player has currently running. 
    /// Instance information is saved and transferred. Balancing data is loaded from balancing data
    /// storage for each instance. 
    ///</summary>  
    public class AdventureMissionSharedGameData
    {
        private AdventureMissionBalancingData m_balancingData;

        public AdventureMissionBalancingData BalancingData
        {
            get { return m_balancingData; }
            set { m_balancingData = value; }
        }

        private AdventureMissionSharedDataObject m_data;

        public AdventureMissionSharedDataObject Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        public AdventureMissionSharedGameData SetInstancedData(AdventureMissionSharedDataObject instance)
        {
            Data = instance;
            return this;
        }

        /// <summary>
        /// Both setters return this so calls can be chained, as CreateFromInstance does.
        /// </summary>
        public AdventureMissionSharedGameData SetBalancingData(AdventureMissionBalancingData balancing)
        {
            BalancingData = balancing;
            return this;
        }

        ///new mission
        ///<param name="nameId">adventure mission NameId</param>
        public AdventureMissionSharedGameData CreateNewInstance(string nameId, IBalancingDataProvider<AdventureMissionBalancingData> balancingDataProvider)
        {
            // Sets only the balancing data. Data stays null until SetInstancedData runs.
            return SetBalancingData(balancingDataProvider.GetBalancingData(nameId));
        }

        /// <summary>
        /// The return value is ignored because the object is filled in place.
        /// </summary>
        public AdventureMissionSharedGameData(string nameId, IBalancingDataProvider<AdventureMissionBalancingData> balancingDataProvider)
        {
            CreateNewInstance(nameId, balancingDataProvider);
        }

        public AdventureMissionSharedGameData(AdventureMissionSharedDataObject instance, IBalancingDataProvider<AdventureMissionBalancingData> balancingDataProvider)
        {
            CreateFromInstance(instance, balancingDataProvider);
        }

        ///existing mission
        public AdventureMissionSharedGameData CreateFromInstance(AdventureMissionSharedDataObject instance, IBalancingDataProvider<AdventureMissionBalancingData> balancingDataProvider)
        {
            // Data is set first, and the balancing lookup uses instance.NameId, so instance must
            // not be null.
            return SetInstancedData(instance).
                SetBalancingData(balancingDataProvider.GetBalancingData(instance.NameId));
        }

        /// <summary>
        /// Equality depends only on Data, so the balancing data is ignored. An object whose Data is
        /// null is equal only to itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as AdventureMissionSharedGameData;

            if (other == null) return false;
            if (other.Data == null) return false;

            return other.Data.Equals(Data);
        }

        public override int GetHashCode()
        {
            // Returns 0 when Data is null.
            return Data == null ? 0 : Data.GetHashCode();
        }
    }
}
