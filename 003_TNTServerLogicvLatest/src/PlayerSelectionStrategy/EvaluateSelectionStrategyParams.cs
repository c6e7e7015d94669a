/*
 * Carries every input a player selection strategy needs in one settable object: services,
 * balancing lookups, the server context holding the player, a random source, how many results are
 * wanted, ids to skip, and the callback that receives the finished list.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace TNTServerLogic.vLatest.PlayerSelectionStrategy
{
    public class EvaluateSelectionStrategyParams
    {
        public ITimingService TimingService { get; set; }
        public Random Random { get; set; }
        public IServerContext Context { get; set; }
        public int Amount { get; set; }
        /// <summary>
        /// The coop strategy appends to this list in place, so a caller sees the extra id after
        /// evaluation.
        /// </summary>
        public List<string> IdsToIgnore { get; set; }
        public List<string> AdditionalIds { get; set; }
        public GlobalGamePlayValues GlobalBalancing { get; set; }
        public IBalancingDataProvider<InventoryBalancingData> InventoryBalancingDataProvider { get; set; }
        public Action<List<SelectionStrategyResult>> ResultCallback { get; set; }
        public IInventoryService InventoryService { get; set; }
        public IBalancingDataProvider<CombatValueProgressionBalancingData> CombatValueProgressionDataProvider { get; set; }
    }
}
