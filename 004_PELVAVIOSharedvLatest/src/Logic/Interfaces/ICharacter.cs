/*
 * Contract for a character's display data (asset name, size, UI scale and localized name), its
 * level and a shiny check. Health and damage come from methods that take a combat value
 * progression balancing provider from the caller, plus an optional logger that defaults to null.
 */
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Misc;


namespace PELVAVIO.Shared.vLatest.Logic.Interfaces
{
    public interface ICharacter
    {
        string CharacterAssetName { get; }

        CharacterSizeType CharacterSize { get; }

        float UniformUIScale { get; }

        string CharacterLocalizedName { get; }
        
        bool IsShiny(ShinyType shinyType);

        int Level { get; }

        int GetHealth(IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider, ILogger logger = null);

        int GetDamage(IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider, ILogger logger = null);
    }
}
