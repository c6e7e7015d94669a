/*
 * Inventory increase outcomes, declared without Serializable or ProtoContract attributes.
 */
namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{

public enum InventoryIncreaseError
{
    None,
    NotEnoughCurrency,
    MaximumAlreadyReached
}
}
