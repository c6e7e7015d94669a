/*
 * Combatant data for a flocker; its balancing and skill level are read from a
 * FlockerSharedGameData. Init loads the combat skill first, then the optional leader skill
 * together with a combined damage multiplier. It finishes with the shared default skill, which
 * SetData uses for the basic attack.
 */
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic;

public class FlockerCombatantData : BaseCombatantData
{
    public FlockerBalancingData BalancingData
    {
        get
        {
            // DataObject must be a FlockerSharedGameData; with any other type the as-cast yields
            // null and this getter throws.
            return (DataObject as PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData).BalancingData;
        }
    }
    public CombatSkillBalancingData LeaderSkillBalancing { get; protected set; }
    public CombatSkillBalancingData DefaultSkillBalancing { get; protected set; }
    public float LeaderDamageModifier { get; protected set; }

    public override int SkillLevel
    {
        get { return (DataObject as PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData).SkillLevel; }
    }

    public override void Init(ICharacter dataObject)
    {
        base.Init(dataObject);

        LoadDataFromSkillBalancing(DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(BalancingData.CombatSkill));

        if(!string.IsNullOrEmpty(BalancingData.CombatLeaderSkill))
        {
            LeaderSkillBalancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(BalancingData.CombatLeaderSkill);
            if (LeaderSkillBalancing != null)
            {
                // Each effect's DamageInPercent is multiplied in: effects with 150 and 120 give
                // 1.0 × 1.5 × 1.2 = 1.8. Without a leader skill the modifier keeps its default of
                // 0.
                LeaderDamageModifier = 1.0f;
                foreach (var effect in LeaderSkillBalancing.Effects)
                {
                    var effectBalancing = DIContainerBalancing.AttackEffectBalancingDataProvider.GetBalancingData(effect);
                    if (effectBalancing != null && effectBalancing.Parameters.ContainsKey("DamageInPercent"))
                    {
                        LeaderDamageModifier *= effectBalancing.Parameters["DamageInPercent"] / 100.0f;
                    }
                }

                if (LeaderSkillBalancing.Parameters.ContainsKey("DamageInPercent"))
                {
                    string value = string.Empty;
                    float damageModifier = 100.0f;
                    // The skill's own DamageInPercent is a string: "50" turns 1.8 into 0.9, and a
                    // value that cannot be parsed leaves the modifier unchanged.
                    if(LeaderSkillBalancing.Parameters.TryGetValue("DamageInPercent", out value) && float.TryParse(value, out damageModifier))
                    {
                        LeaderDamageModifier *= damageModifier / 100.0f;
                    }
                }
            }
        }

        // Loaded by a fixed id for every flocker; if it is null, SetData falls back to the
        // BaseAttack behaviour with empty parameters.
        DefaultSkillBalancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData("skill_combat_default");
    }
}
