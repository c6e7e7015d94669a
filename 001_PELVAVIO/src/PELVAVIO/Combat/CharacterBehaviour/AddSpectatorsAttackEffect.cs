/*
 * Spawns spectators when the attack effect fires. Init reads the spectator type, two loot table
 * names, an asset provider name and a count from the effect and skill parameters. It rolls each
 * table once into a list of names and looks up the SpectatorManager. Trigger then asks that
 * manager to fill a random slot once per count, reusing the same two lists each time. Init must
 * run before Trigger, because spawning depends only on the fields Init stores.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AddSpectatorsAttackEffect : FlockerSetAttackEffect
    {
        private Spectator.SpectatorType m_spectatorType;

        private string m_setupTable;
        private string m_assetTable;
        private string m_assetProvider;
        private int m_amount;

        private SpectatorManager m_manager;
        private List<string> m_setups;
        private List<string> m_assets;

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            // A missing "SpectatorType" parameter falls back to Pig.
            this.GetEnumFromParameters<Spectator.SpectatorType>("SpectatorType", out m_spectatorType, Spectator.SpectatorType.Pig, balancingData.Parameters, skillBalancing.Parameters);
            if (this.TryGetStringFromParameters("SpectatorSetups", out m_setupTable, balancingData.Parameters, skillBalancing.Parameters))
            {
                // The table is rolled once here, not on each trigger, so every later spawn draws
                // from the same rolled names; a missing parameter leaves the list null, which
                // stops spawning.
                m_setups = this.GetStringListFromLootTable(m_setupTable);
            }

            if (this.TryGetStringFromParameters("SpectatorAssets", out m_assetTable, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_assets = this.GetStringListFromLootTable(m_assetTable);
            }

            if (!this.TryGetStringFromParameters("SpectatorAssetProvider", out m_assetProvider, balancingData.Parameters, skillBalancing.Parameters))
            {
                // Used when no provider name is configured.
                m_assetProvider = "AssetProviderCombat";
            }

            if (!this.TryGetIntFromParameters("Amount", out m_amount, balancingData.Parameters, skillBalancing.Parameters))
            {
                // Without an "Amount" parameter, the count comes from the inherited
                // m_flockersOfSet value.
                m_amount = m_flockersOfSet;
            }

            m_manager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<SpectatorManager>();
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if(!CanTrigger(trigger))
            {
                return false;
            }

            this.SpawnSpectators();
            return true;
        }

        private void SpawnSpectators()
        {
            // A missing manager, an empty or null setup or asset list, or a count of zero or less
            // makes the trigger a silent no-op, though Trigger still reports true.
            if(m_manager == null || m_setups == null || m_setups.Count <= 0 || m_assets == null || m_assets.Count <= 0 || m_amount <= 0)
            {
                return;
            }

            // With a count of 3, FillRandomSlot is called three times with identical arguments,
            // and the manager chooses the slot and picks from the lists.
            for(int i =  0; i < m_amount; ++i)
            {
                m_manager.FillRandomSlot(m_spectatorType, m_setups, m_assets, m_assetProvider);
            }
        }

        /// <summary>
        /// Builds a one-entry loot table with Amount 1 that names the given table, asks the loot
        /// service to roll it for the current player, and returns the NameId of every result in
        /// order.
        /// </summary>
        private List<string> GetStringListFromLootTable(string table)
        {
            LootDropTable lootTable = new LootDropTable();
            lootTable.Amount = 1;
            lootTable.NameId = table;

            List<Requirement> satisfiedRequirements = new List<Requirement>();
            List<LootDropResult> lootResults = DIContainerLogic.LootService.GenerateLoot(new List<LootDropTable>(){lootTable}, 1, DIContainer.Player, out satisfiedRequirements);

            // An empty roll returns null rather than an empty list, and SpawnSpectators treats
            // both the same way.
            if (lootResults == null || lootResults.Count <= 0)
            {
                return null;
            }

            List<string> result = new List<string>();
            foreach(LootDropResult lootResult in lootResults)
            {
                result.Add(lootResult.NameId);
            }

            return result;
        }
    }
}
