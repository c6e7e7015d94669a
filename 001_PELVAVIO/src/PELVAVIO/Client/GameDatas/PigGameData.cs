/*
 * Combat character data for a pig opponent, built from pig balancing data and a combat participant
 * record. Team power is either forced through the constructor or, when that value is zero or
 * negative, filled lazily on the first GetHealth or GetDamage call. The lazy value comes from the
 * "StoryProgression" pig progression entry for the participant's level and the chosen difficulty.
 * Health and damage then scale the balancing base values by that team power unless the balancing
 * Power is negative. Name, asset, size and UI scale come from balancing data and global UI
 * variables.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

namespace PELVAVIO.Client.GameDatas
{
    public class PigGameData : ICharacter
    {
        public PigGameData(PigBalancingData balancing, CombatParticipantSharedDataObject instance, int forcedTeamPower, int difficulty)
        {
            this.BalancingData = balancing;
            this.Data = instance;
            this.TeamPower = forcedTeamPower;
            // Size starts from the balancing data but has a public setter, and UniformUIScale
            // reads whatever value is current.
            this.CharacterSize = BalancingData.SizeType;
            this.Difficulty = difficulty;
        }

        public PigBalancingData BalancingData { get; private set; }

        public CombatParticipantSharedDataObject Data { get; private set; }

        public bool IsShiny(ShinyType shinyType)
        {
            // Pigs report no shiny variant for any shiny type.
            return false;
        }

        public string CharacterAssetName { get { return this.BalancingData.CharacterAssetId; } }

        public CharacterSizeType CharacterSize {get;set;}

        public float UniformUIScale
        {
            get
            {
                return DIContainer.GlobalUiVariables.GetCharacterUiScaleBySize(CharacterSize);
            }
        }

        public string CharacterLocalizedName { get { return DIContainer.GetLocaService().Tr(this.BalancingData.LocaId + "_name"); } }

        public int TeamPower { get; private set; }
        public int Difficulty {get;private set;}
        public int Level { get { return Data.Level; } }

        public int GetHealth(Chimera.Library.Components.Interfaces.IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider,
            Chimera.Library.Components.Interfaces.ILogger logger = null)
        {
            // The first call without a positive team power stores the looked-up value, so later
            // calls to either GetHealth or GetDamage skip the lookup. A positive forcedTeamPower
            // from the constructor means no lookup ever happens.
            if (TeamPower <= 0)
            {
                PigProgressionBalancingData progBalancing = PELVAVIO.Shared.vLatest.Logic.BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "StoryProgression", Level, logger);
                // Difficulty 1, 2 and 3 select normal, hard and insane team power. Any other
                // value, such as 0, falls back to normal.
                if (Difficulty == 1)
                {
                    TeamPower = progBalancing.PigTeamPowerNormal;
                }
                else if (Difficulty == 2)
                {
                    TeamPower = progBalancing.PigTeamPowerHard;
                }
                else if (Difficulty == 3)
                {
                    TeamPower = progBalancing.PigTeamPowerInsane;
                }
                else
                {
                    TeamPower = progBalancing.PigTeamPowerNormal;
                }
            }

            // A negative balancing Power ignores team power and returns the base health alone.
            // Otherwise base health times team power is cast to int, for example 12 × 4 = 48.
            return this.BalancingData.Power < 0 ? (int)(this.BalancingData.BaseHealth) : (int)(this.BalancingData.BaseHealth * this.TeamPower);
        }

        public virtual int GetDamage(Chimera.Library.Components.Interfaces.IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider,
        Chimera.Library.Components.Interfaces.ILogger logger = null)
        {
            // This is the same lazy team power fill as in GetHealth. Both methods must pick the
            // same value so health and damage agree whichever one runs first.
            if (TeamPower <= 0)
            {
                PigProgressionBalancingData progBalancing = PELVAVIO.Shared.vLatest.Logic.BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "StoryProgression", Level, logger);
                if (Difficulty == 1)
                {
                    TeamPower = progBalancing.PigTeamPowerNormal;
                }
                else if (Difficulty == 2)
                {
                    TeamPower = progBalancing.PigTeamPowerHard;
                }
                else if (Difficulty == 3)
                {
                    TeamPower = progBalancing.PigTeamPowerInsane;
                }
                else
                {
                    TeamPower = progBalancing.PigTeamPowerNormal;
                }
            }

            // get specific effect factors 
            float pigPerTFPowerFactor = 0f;
            if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat(
                "pig_per_teampower_damage_factor", out pigPerTFPowerFactor))
            {
                pigPerTFPowerFactor = 0.0f;
            }

            int pigBaseTFPower = 0;
            if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt(
                "pig_base_teampower", out pigBaseTFPower))
            {
                pigBaseTFPower = 0;
            }

            // Damage follows the same rule as health: BaseDamage alone when Power is negative,
            // otherwise BaseDamage times TeamPower cast to int. A fractional product such as 7.5
            // becomes 7.
            return this.BalancingData.Power < 0 ? (int)(this.BalancingData.BaseDamage) : (int)(this.BalancingData.BaseDamage * this.TeamPower);
        }
    }
}
