/*
 * Variant of the passive skill effect that grants a skill rolled from a loot table at the moment
 * it triggers. The configured Skill parameter is kept as the loot table name. AddPassiveSkill
 * generates one drop at the character's level and briefly puts the drop's name into m_skillName so
 * the base grant uses it. It then restores the table name.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AddRandomPassiveSkillAttackEffect : AddPassiveSkillAttackEffect
    {
        private string m_lootTable = string.Empty;

        public AddRandomPassiveSkillAttackEffect()
        {
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            // An empty name leaves the table empty, so AddPassiveSkill grants nothing.
            if (string.IsNullOrEmpty(m_skillName))
            {
                return;
            }
            m_lootTable = m_skillName;
        }

        protected override void AddPassiveSkill(BaseCharacterController character, BaseCharacterController originator, int duration)
        {
            if (string.IsNullOrEmpty(m_lootTable))
            {
                return;
            }
            var table = new LootDropTable();
            table.Amount = 1;
            table.NameId = m_lootTable;
            var requirements = new List<Requirement>();
            var lootDrops = DIContainerLogic.LootService.GenerateLoot(new List<LootDropTable>() { table }, Character.Level, DIContainer.Player, out requirements);
            // If the table yields no drop, no skill is granted.
            if (lootDrops.Count < 1)
            {
                return;
            }
            m_skillName = lootDrops[0].NameId;
            
            base.AddPassiveSkill(character, originator, duration);

            // Restored so that the next trigger rolls from the table again.
            m_skillName = m_lootTable;
        }

        /// <summary>
        /// Uses a loot preview instead of a roll, so it lists the candidate skill names. It needs
        /// Character to be set.
        /// </summary>
        public virtual List<string> GetSkillNames()
        {
            if (string.IsNullOrEmpty(m_lootTable))
            {
                return null;
            }
            var table = new LootDropTable();
            table.Amount = 1;
            table.NameId = m_lootTable;
            var requirements = new List<Requirement>();
            var lootDrops = DIContainerLogic.LootService.GenerateLootPreview(new List<LootDropTable>() { table }, Character.Level, DIContainer.Player, out requirements);

            var names = new List<string>();
            foreach (var drop in lootDrops)
            {
                names.Add(drop.NameId);
            }
            return names;
        }
    }
}
