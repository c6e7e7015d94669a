/*
 * Combat data for a pig character, read from its PigBalancingData. Init loads the balancing data
 * of the active skill and collects the data for each passive skill id, skipping ids that have no
 * entry. The class also adds localisation tags that carry each reaction strategy's values.
 * BalancingData casts DataObject to PigGameData, so any other data object type makes it throw a
 * null reference exception.
 */
using UnityEngine;
using System.Linq;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;

public class PigCombatantData : BaseCombatantData
{

    // ----------------------------------------------------------------------------
    public PigCombatantData()
    {
    }

    public PigBalancingData BalancingData
    {
        get
        {
            return (DataObject as PigGameData).BalancingData;
        }
    }

    public override void Init(ICharacter dataObject)
    {
        base.Init(dataObject);
        // The active skill's data is loaded through the base class from the id stored in
        // BalancingData.
        LoadDataFromSkillBalancing(DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(BalancingData.ActiveSkill));

        // The list is rebuilt on every Init, so a second Init replaces it instead of adding
        // duplicates.
        SpecialSkillBalancingDatas = new List<CombatSkillBalancingData>();
        foreach(string id in BalancingData.PassiveSkill)
        {
            CombatSkillBalancingData skillBalancingData = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(id);
            if(skillBalancingData != null)
            {
                SpecialSkillBalancingDatas.Add(skillBalancingData);
            }
        }
    }

    protected override void AddReactionStrategyLocaTags(ref Dictionary<string, string> tags, BaseCharacterController character)
    {
        base.AddReactionStrategyLocaTags(ref tags, character);
        List<ReactionStrategy> reactionStrategies = BalancingData.ReactionStrategies;
        if(reactionStrategies == null || reactionStrategies.Count <= 0)
        {
            return;
        }

        // A counter per start trigger, so several strategies sharing one trigger get distinct
        // keys.
        Dictionary<ReactionStrategyTrigger, int> triggerCounter = new Dictionary<ReactionStrategyTrigger, int>();

        foreach(ReactionStrategy reactionStrategie in reactionStrategies)
        {
            
            if(!triggerCounter.ContainsKey(reactionStrategie.StartTrigger))
            {
                triggerCounter.Add(reactionStrategie.StartTrigger, 0);
            }

            // For a trigger that prints as T and a type that prints as Y, the first strategy
            // produces {reaction_t0_y}, {reaction_t0_startvalue} and {reaction_t0_stopvalue}, and
            // the second produces keys with 1.
            string key = "{reaction_" + reactionStrategie.StartTrigger.ToString().ToLower() + triggerCounter[reactionStrategie.StartTrigger] + "_";

            // Dictionary.Add throws if tags already holds a key. The counter keeps the keys from
            // this loop distinct.
            tags.Add(key + reactionStrategie.Type.ToString().ToLower() + "}", GetFormattedFloatString(reactionStrategie.Value));
            tags.Add(key + "startvalue}", reactionStrategie.StartTriggerValue);
            tags.Add(key + "stopvalue}", reactionStrategie.StopTriggerValue);

            triggerCounter[reactionStrategie.StartTrigger]++;
        }
    }

    // ---------------------------------------------------------------------------
    private string GetFormattedFloatString (string value)
    {
        // float.TryParse uses the current culture. A parsed number is shown as its absolute value,
        // so -15 displays like 15. Text that does not parse is returned unchanged.
        float result = 0f;
        if (float.TryParse(value, out result))
        {
            return DIContainer.NumberFormatProvider.GetBattleStatsFormat(Mathf.Abs(result));
        }
        return value;
    }

}
