/*
 * Drops a power-up at the target's position, with a configured chance, by rolling a named loot
 * table and showing the result as visual loot. Init reads the table name, the probability in
 * percent (kept as a fraction) and an optional delay from the effect and skill parameters. Trigger
 * rolls the chance and either spawns at once or starts a coroutine on the caster that waits first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class SpawnPowerUpAttackEffect : EmptyAttackEffect
    {
        private string m_lootTable = string.Empty;
        private float m_probability = 1f;
        private float m_spawnDelay;

        public SpawnPowerUpAttackEffect() : base() { }

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            // The probability is stored as a fraction, so it is scaled back to percent for
            // display, so 0.25 shows as 25.
            tags.Add("{probability}", DIContainer.NumberFormatProvider.GetBattleStatsFormat((m_probability * 100f)));
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            if (!TryGetStringFromParameters("PowerUp", out m_lootTable, balancingData.Parameters, skillBalancing.Parameters)) m_lootTable = string.Empty;
            // Probability is given in percent and defaults to 100; the division below turns 25
            // into 0.25.
            if (!TryGetFloatFromParameters("Probability", out m_probability, balancingData.Parameters, skillBalancing.Parameters)) m_probability = 100f;
            m_probability /= 100f;
            if (!TryGetFloatFromParameters("PowerUpSpawnDelay", out m_spawnDelay, balancingData.Parameters, skillBalancing.Parameters)) m_spawnDelay = 0f;
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> arguments)
        {
            // A random value in 0 to 1 above the probability cancels the drop. A probability of 1
            // or more always passes, and 0 passes only on an exact roll of 0.
            if (string.IsNullOrEmpty(m_lootTable) || !CanTrigger(trigger) || Random.Range(0f, 1f) > m_probability) return false;
            if (!arguments.TryGetValue("target", out object target)) return false;
            GameObject targetObject = target as GameObject;
            if (targetObject == null) return false;

            // The position is taken now, so a delayed drop lands where the target stood at trigger
            // time, even if it has moved.
            if(m_spawnDelay > 0f) Character.StartCoroutine(SpawnAfterDelay(m_spawnDelay, targetObject.transform.position));
            else SpawnPowerUp(targetObject.transform.position);          
            return true;
        }
        
        private void SpawnPowerUp(Vector3 position)
        {
            CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            // Without a core gameplay object, the drop is skipped silently.
            if (coreGame == null) return;
            LootDropTable ldt = new LootDropTable
            {
                Amount = 1,
                NameId = m_lootTable
            };
            List<Requirement> req = new List<Requirement>();
            // The table is rolled once per drop at the caster's level, and unmet requirements are
            // discarded.
            List<LootDropResult> ldr = DIContainerLogic.LootService.GenerateLoot(new List<LootDropTable>() { ldt }, Character.Level, DIContainer.Player, out req);
            List<IInventoryItemSharedGameData> rewards = DIContainerLogic.LootService.GetItemsFromLoot(ldr, false);
            // The rolled items are shown as loot at the given position.
            coreGame.CreateVisualLoot(position, 0f, rewards);
        }

        private IEnumerator SpawnAfterDelay(float delay, Vector3 position)
        {
            yield return new WaitForSeconds(delay);
            SpawnPowerUp(position);
        }
    }
}
