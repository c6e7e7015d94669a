using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Shared.vLatest.SharedGameData.Friends
{
    /// <summary>
    /// Another player as this player sees them: their public data, and their inventory once it
    /// has been set up from that data.
    /// </summary>
    public class FriendSharedGameData
    {
        public PublicPlayerSharedDataObject Data { get; set; }

        public InventorySharedGameData Inventory { get; private set; }

        public FriendSharedGameData(PublicPlayerSharedDataObject data)
        {
            Data = data;
        }

        public FriendSharedGameData SetInventory(InventorySharedGameData inventory)
        {
            Inventory = inventory;
            return this;
        }

        /// <summary>
        /// The player rank from the friend's inventory when one is set, else the level their
        /// public data carries.
        /// </summary>
        public int GetLevel(IInventoryService inventoryService)
        {
            IInventoryItemSharedGameData rank;
            if (Inventory != null && inventoryService.TryGetItemGameData(Inventory, "item_levelable_player_rank", out rank))
            {
                return rank.ItemData.Level;
            }
            return Data.Level;
        }

        /// <summary>
        /// The trophies of the other player: their score in the current PvP league.
        /// </summary>
        public int GetTrophyScore()
        {
            return Data.CurrentLeagueScore;
        }

        /// <summary>
        /// Sums the power of the friend's selected flockers. They are looked up in the inventory
        /// when one is set, otherwise in the public inventory data, which needs the flocker
        /// balancing; flockers found in neither count nothing.
        /// </summary>
        public int GetTeamPower(IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider, GlobalGamePlayValues globalGamePlayValues, IBalancingDataProvider<FlockerBalancingData> flockerBalancingDataProvider = null)
        {
            float teamPower = 0;
            if (Data == null || Data.SelectedFlockers == null)
            {
                return 0;
            }

            foreach (int uniqueId in Data.SelectedFlockers)
            {
                FlockerSharedGameData flocker = GetFlocker(uniqueId, flockerBalancingDataProvider);
                if (flocker != null)
                {
                    teamPower += flocker.GetFlockerPowerValue(combatValueProgressionBalancingDataProvider, globalGamePlayValues);
                }
            }
            return (int)teamPower;
        }

        private FlockerSharedGameData GetFlocker(int uniqueId, IBalancingDataProvider<FlockerBalancingData> flockerBalancingDataProvider)
        {
            if (Inventory != null)
            {
                return FlockerSharedGameData.GetFlockerByUniqueId(Inventory, uniqueId);
            }

            if (flockerBalancingDataProvider == null || Data.PublicInventory == null || Data.PublicInventory.Flockers == null)
            {
                return null;
            }

            foreach (FlockerSharedDataObject flocker in Data.PublicInventory.Flockers)
            {
                FlockerBalancingData balancing;
                if (flocker.UniqueId == uniqueId && flockerBalancingDataProvider.TryGetBalancingData(flocker.NameId, out balancing))
                {
                    return new FlockerSharedGameData(balancing, flocker);
                }
            }
            return null;
        }
    }
}
