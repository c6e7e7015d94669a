/*
 * Plain data holder pairing two integer counts with a list of loot drop tables.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices
{
    public class LevelUpInformation
    {
        public int m_LevelUpAmount;
        public int m_RemainderExperience;

        /// <summary>
        /// Starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public List<LootDropTable> m_LevelUpLoot = new List<LootDropTable>();
    }
}
