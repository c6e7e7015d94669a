/*
 * Builds client-side inventory item game data by looking up balancing data for an item name and
 * picking a game-data wrapper from the balancing's item type. GenerateNewInventoryItemGameData
 * pairs that balancing with a freshly generated data object from inherited generator helpers.
 * ReinitNewInventoryItemGameData pairs it with a saved data object supplied by the caller. Both
 * methods read the inherited m_itemBalancingDataProvider. Both log and return null when balancing
 * is missing, and throw ArgumentOutOfRangeException for item types they do not map.
 */
using System;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.InventoryService;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.Logic.InventoryService
{
    public class InventoryServiceClientOnlyImpl : InventoryServiceSharedImpl
    {
        public InventoryServiceClientOnlyImpl()
        {
        }

        /// <summary>
        /// Creates a new item's game data from level, nameId and value, then stamps the source on
        /// it. For example, a nameId whose balancing ItemType is Flocker yields a FlockerGameData
        /// built from GenerateFlocker(level, nameId, value). With the default source argument,
        /// EquipmentSource.NoValue is stored.
        /// </summary>
        public override IInventoryItemSharedGameData GenerateNewInventoryItemGameData(int level, string nameId, int value, EquipmentSource source = EquipmentSource.NoValue)
        {
            var balancing = m_itemBalancingDataProvider.GetBalancingData(nameId);

            // A missing balancing entry is not an exception here: the error is logged and null is
            // returned, so callers must check the result.
            if (balancing == null)
            {
                LogError("Item Balancing is missing: " + nameId);
                return null;
            }

            IInventoryItemSharedGameData equipment = null;
            switch (balancing.ItemType)
            {
                // These five item types share the basic data-object shape, so all of them map to
                // BasicItemGameData.
                case InventoryItemType.None:
                case InventoryItemType.Currency:
                case InventoryItemType.Unlock:
                case InventoryItemType.Levelable:
                case InventoryItemType.PowerUp:

                    // The "as" cast yields null when the balancing object is not a
                    // BasicItemBalancingData, even though its ItemType matched.
                    equipment = new BasicItemGameData(balancing as BasicItemBalancingData, GenerateBasicItem(level, nameId, value));
                    
                    break;

                // NPC unlocks reuse the basic item generator but get their own game-data wrapper
                // and balancing type.
                case InventoryItemType.UnlockNpc:

                    equipment = new NpcItemGameData(balancing as NpcItemBalancingData, GenerateBasicItem(level, nameId, value));

                    break;
                    
                case InventoryItemType.Flocker:

                    equipment = new FlockerGameData(balancing as FlockerBalancingData, GenerateFlocker(level, nameId, value));

                    break;

                case InventoryItemType.Quest:

                    equipment = new QuestItemGameData(balancing as QuestItemBalancingData, GenerateQuestItem(level, nameId, value));

                    break;

                case InventoryItemType.Container:

                    equipment = new ContainerItemGameData(balancing as ContainerItemBalancingData, GenerateContainerItem(level, nameId, value));

                    break;
                case InventoryItemType.FlockerParts:

                    equipment = new FlockerPartItemGameData(balancing as FlockerPartItemBalancingData, GenerateFlockerPartItem(level, nameId, value));

                    break;
                // Both non-stacking types share one balancing class and one data-object shape.
                case InventoryItemType.LevelableNonStacking:
                case InventoryItemType.PointsNonStacking:

                    equipment = new NonStackableItemGameData(balancing as NonStackableItemBalancingData, GenerateNonStackingItem(level, nameId, value));

                    break;
                // An item type without a case throws rather than returning null, unlike the
                // missing-balancing path above.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // equipment is non-null here, because every matched case assigns a newly constructed
            // object and every other path has already returned or thrown.
            equipment.EquipmentSource = source;
            return equipment;
        }
        
        /// <summary>
        /// Rebuilds game data from a saved item; the item must be the data-object subtype matching
        /// its balancing type, otherwise the "as" cast passes null. Returns null when the item has
        /// no balancing.
        /// </summary>
        public override IInventoryItemSharedGameData ReinitNewInventoryItemGameData(IInventoryItemSharedDataObject item)
        {
            // item must be non-null, since its NameId is read before any other check.
            var balancing = m_itemBalancingDataProvider.GetBalancingData(item.NameId);
            if (balancing == null)
            {
                LogError($"[InventoryOperationServiceRealImpl] ReinitNewInventoryItemGameData balancing==null Name: {item.NameId}");
                return null;
            }
            // Uses the same type-to-wrapper mapping as generation, but the data object comes from
            // the caller instead of a generator.
            switch (balancing.ItemType)
            {
                case InventoryItemType.None:
                case InventoryItemType.Currency:
                case InventoryItemType.Unlock:
                case InventoryItemType.Levelable:
                case InventoryItemType.PowerUp:

                    return new BasicItemGameData(balancing as BasicItemBalancingData, item as BasicItemSharedDataObject);
                    
                // NPC unlock items are stored as basic data objects, so they use the same
                // data-object cast as basic items.
                case InventoryItemType.UnlockNpc:

                    return new NpcItemGameData(balancing as NpcItemBalancingData, item as BasicItemSharedDataObject);

                case InventoryItemType.Flocker:

                    return new FlockerGameData(balancing as FlockerBalancingData, item as FlockerSharedDataObject);

                case InventoryItemType.Quest:

                    return new QuestItemGameData(balancing as QuestItemBalancingData, item as QuestItemSharedDataObject);

                case InventoryItemType.Container:

                    return new ContainerItemGameData(balancing as ContainerItemBalancingData, item as ContainerItemSharedDataObject);

                case InventoryItemType.FlockerParts:

                    return new FlockerPartItemGameData(balancing as FlockerPartItemBalancingData, item as FlockerPartItemSharedDataObject);

                case InventoryItemType.LevelableNonStacking:
                case InventoryItemType.PointsNonStacking:

                    return new NonStackableItemGameData(balancing as NonStackableItemBalancingData, item as NonStackableItemSharedDataObject);

                // Unmapped item types throw here too, matching the generation path.
                default:
                    throw new ArgumentOutOfRangeException();
            }


        }

    }

}
