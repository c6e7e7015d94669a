/*
 * Wraps a container inventory item. It holds a balancing entry looked up by NameId, a data object
 * with Level, Value and ShinyType, and a list of contained item wrappers that is mirrored into the
 * data object's Content list. Setup chains the Set methods: either a new zeroed data object is
 * built from the balancing entry, or an existing one is adopted and its balancing fetched by its
 * NameId. Display members are virtual stubs returning empty strings or zero, and IsPublic returns
 * false.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems
{
	public class ContainerItemSharedGameData : IInventoryItemSharedGameData
	{
		public ContainerItemBalancingData BalancingData { get; set; }
		public ContainerItemSharedDataObject Data { get; set; }
		/// <summary>
		/// The setter keeps the two lists in step. It stores the wrapper list, then rebuilds
		/// Data.Content from each wrapper's ItemData, clearing and reusing the existing list or
		/// creating one if it is null. Data must be set before assigning. The getter returns the
		/// wrapper list itself, so adding to it afterwards leaves Data.Content unchanged.
		/// </summary>
		public List<IInventoryItemSharedGameData> Content {
			get { return m_content; }
			set {
				m_content = value;
				if(Data.Content != null)
					Data.Content.Clear();
				else
					Data.Content = new List<IInventoryItemSharedDataObject>();
				foreach(IInventoryItemSharedGameData item in m_content) {
					Data.Content.Add(item.ItemData);
				}
			}
		}

		public ContainerItemSharedGameData SetInstancedData(ContainerItemSharedDataObject instance)
		{
			Data = instance;
			return this;
		}
	
		public ContainerItemSharedGameData SetBalancingData(ContainerItemBalancingData balancing)
		{
			BalancingData = balancing;
			return this;
		}
	
		/// <summary>
		/// Copies NameId from BalancingData and sets Level and Value to zero. ShinyType and Content
		/// are not set here, and BalancingData must already be set.
		/// </summary>
		public ContainerItemSharedGameData CreateNewInstance()
		{
			SetInstancedData(new ContainerItemSharedDataObject(){
					NameId = BalancingData.NameId,
					Level = 0,
					Value = 0
				});
			return this;
		}
		
		public ContainerItemSharedGameData CreateNewInstance(string nameId, IBalancingDataProvider<ContainerItemBalancingData> balancingDataProvider)
		{
			return SetBalancingData(balancingDataProvider.GetBalancingData(nameId)).CreateNewInstance();
		}
		
		public ContainerItemSharedGameData CreateFromInstance(ContainerItemSharedDataObject instance, IBalancingDataProvider<ContainerItemBalancingData> balancingDataProvider)
		{
			return SetInstancedData(instance).SetBalancingData(balancingDataProvider.GetBalancingData(instance.NameId));
		}

		/// <summary>
		/// Starts as an empty list, so Content is non-null from every constructor until the setter
		/// replaces it.
		/// </summary>
		private List<IInventoryItemSharedGameData> m_content = new List<IInventoryItemSharedGameData>();

		public ContainerItemSharedGameData(ContainerItemBalancingData balancing, ContainerItemSharedDataObject data)
		{
			SetInstancedData(data).SetBalancingData(balancing);
		}

		/// <summary>
		/// The returned reference is discarded; the call mutates this instance, giving it a zeroed
		/// record for nameId.
		/// </summary>
		public ContainerItemSharedGameData(string nameId, IBalancingDataProvider<ContainerItemBalancingData> balancingDataProvider)
		{
			CreateNewInstance(nameId, balancingDataProvider);
		}

		/// <summary>
		/// Adopts the stored record as is; only the balancing entry is fetched, using
		/// instance.NameId.
		/// </summary>
		public ContainerItemSharedGameData(ContainerItemSharedDataObject instance, IBalancingDataProvider<ContainerItemBalancingData> balancingDataProvider)
		{
			CreateFromInstance(instance, balancingDataProvider);
		}
		

		public int ItemValue
		{
			get { return Data.Value; }
			set { Data.Value = value; }
		}

		public void ResetValue()
		{
			Data.Value = 0;
		}

		public IInventoryItemBalancingData ItemBalancing{
			get { return BalancingData; }
		}
		public IInventoryItemSharedDataObject ItemData{
			get { return Data; }
		}

		/// <summary>
		/// Read-only view of the stored value; changing it means writing to Data.
		/// </summary>
		public ShinyType ShinyType
		{
			get {
				return Data.ShinyType;
			}
		}

		/// <summary>
		/// Empty hooks that subclasses can override to react to value changes.
		/// </summary>
		public virtual void RaiseItemDataChanged(int changedValue)
		{

		}

		public virtual void RaiseItemDataChanged(float delta)
		{

		}

		public virtual float ItemMainStat
		{
			get
			{
				return 0;
			}
		}

        public virtual string Name
        {
            get
            {
                return "";
            }
        }

        public virtual string ItemAssetName
        {
            get
            {
                return "";
            }
        }
		
		public virtual string ItemLocalizedName{
			get{
				return "";
			}
		}
		public virtual string ItemLocalizedDesc{
			get{
				return "";
			}
		}
		
		public virtual string ItemIconAtlasName
        {
			get
			{
				return "";
			}
		}

		public virtual string ItemLocalizedTooltipDesc (InventorySharedGameData inventory)
		{
			return "";
		}
        /// <summary>
        /// Returns false whatever the player or balancing entry.
        /// </summary>
        public bool IsPublic(PlayerSharedGameData player)
        {
            return false;
        }


		public EquipmentSource EquipmentSource { get; set;}
	}
}
