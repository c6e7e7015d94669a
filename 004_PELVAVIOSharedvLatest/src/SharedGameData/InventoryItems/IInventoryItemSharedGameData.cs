/*
 * Describes an inventory item as balancing data plus per-instance data, exposing a settable
 * integer value, display and asset names, and an equipment source. Whether it is public depends on
 * the player passed in, and its tooltip text on the inventory passed in. Change notifications
 * accept either an int value or a float delta.
 */
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;

namespace PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems
{
public interface IInventoryItemSharedGameData
{
    IInventoryItemBalancingData ItemBalancing { get; }
    IInventoryItemSharedDataObject ItemData { get; }
    int ItemValue { get; set; }
    void ResetValue();
    void RaiseItemDataChanged(int changedValue);
    void RaiseItemDataChanged(float delta);

    float ItemMainStat { get; }
    string Name { get; }
    string ItemAssetName { get; }
    string ItemLocalizedName { get; }

    string ItemLocalizedDesc { get; }
    string ItemIconAtlasName { get; }
    EquipmentSource EquipmentSource { get; set; }
    bool IsPublic(PlayerSharedGameData player);
    string ItemLocalizedTooltipDesc(InventorySharedGameData inventory);
}
}
