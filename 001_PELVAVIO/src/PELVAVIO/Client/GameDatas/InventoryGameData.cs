using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Client.GameDatas
{
    /// <summary>
    /// Client inventory over a saved inventory (the player's own or a public one). The instance is
    /// kept by reference; Items is built by FillDictionary, after SetInventoryService, whose
    /// service turns each saved item into its client game data.
    /// </summary>
    public class InventoryGameData : InventorySharedGameData
    {
        public InventoryGameData(InventorySharedDataObject instance, IBalancingDataProvider<InventoryBalancingData> balancingDataProvider)
            : base(instance, balancingDataProvider)
        {
        }
    }
}
