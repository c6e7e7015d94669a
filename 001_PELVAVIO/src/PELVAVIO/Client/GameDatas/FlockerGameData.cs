/*
 * Gives a flocker its asset name and localised name from its balancing entry. The flocker can be
 * built from a balancing entry and its saved data, or from a name id and a balancing provider.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.GameDatas
{
    /// <summary>
    /// Client wrapper of a flocker; pairs its balancing entry with the player's saved flocker.
    /// </summary>
    public class FlockerGameData : FlockerSharedGameData
    {
        public FlockerGameData(FlockerBalancingData balancing, FlockerSharedDataObject data) : base(balancing, data)
        {
        }

        /// <summary>
        /// Takes a name id and a provider instead of a ready balancing entry and a saved flocker.
        /// </summary>
        public FlockerGameData(string nameId, Chimera.Library.Components.Interfaces.IBalancingDataProvider<FlockerBalancingData> balancingDataProvider) : base(nameId, balancingDataProvider)
        {
        }

        public override string ItemAssetName
        {
            get { return BalancingData.AssetBaseId; }
        }

        public override string ItemLocalizedName
        {
            // The key is LocaBaseId with "_name" appended, so "hero" reads "hero_name".
            get { return DIContainer.GetLocaService().Tr(BalancingData.LocaBaseId + "_name"); }
        }
    }
}
