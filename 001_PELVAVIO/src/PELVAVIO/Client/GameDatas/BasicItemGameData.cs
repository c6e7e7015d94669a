/*
 * Gives a stacking item its display strings from its balancing entry. The saved item is handed to
 * the base constructor.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.GameDatas
{
    /// <summary>
    /// Client wrapper of a basic (stacking) item; pairs its balancing entry with the player's saved item.
    /// </summary>
    public class BasicItemGameData : BasicItemSharedGameData
    {
        public BasicItemGameData(BasicItemBalancingData balancing, BasicItemSharedDataObject data) : base(balancing, data)
        {
        }

        public override string Name
        {
            // Name is the raw balancing NameId, not localised text. Labels should use
            // ItemLocalizedName.
            get { return BalancingData.NameId; }
        }

        public override string ItemAssetName
        {
            get { return BalancingData.AssetBaseId; }
        }

        public override string ItemLocalizedName
        {
            // The key is LocaBaseId with "_name" appended, so a LocaBaseId of "potion" reads
            // "potion_name".
            get { return DIContainer.GetLocaService().Tr(BalancingData.LocaBaseId + "_name"); }
        }
    }
}
