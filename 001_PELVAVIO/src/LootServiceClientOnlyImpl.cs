/*
 * Subclasses LootServiceImpl with only an empty constructor, so all behavior comes from the base
 * class.
 */
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.LootService;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

public class LootServiceClientOnlyImpl : LootServiceImpl
{
    public LootServiceClientOnlyImpl()
    {
    }
}
