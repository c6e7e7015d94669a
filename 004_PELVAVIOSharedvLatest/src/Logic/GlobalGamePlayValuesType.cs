/*
 * Types a global gameplay value can have, from single numbers and strings to lists, loot tables
 * and int dictionaries.
 */
namespace PELVAVIO.Shared.vLatest.Logic
{
    public enum GlobalGamePlayValuesType
    {
        Integer,
        Float,
        FloatList,
        String,
        StringList,
        IntList,
        RequirementList,
        LootTable,
        IntDictionary
    }
}
