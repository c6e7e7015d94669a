using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.GameDatas
{
    /// <summary>
    /// Client wrapper of an NPC item; its saved data is a basic item, its balancing the NPC entry.
    /// </summary>
    public class NpcItemGameData : NpcItemSharedGameData
    {
        public NpcItemGameData(NpcItemBalancingData balancing, BasicItemSharedDataObject data) : base(balancing, data)
        {
        }

        public override string ItemAssetName
        {
            get { return BalancingData.AssetBaseId; }
        }

        public override string ItemLocalizedName
        {
            get { return DIContainer.GetLocaService().Tr(BalancingData.LocaBaseId + "_name"); }
        }
    }
}
