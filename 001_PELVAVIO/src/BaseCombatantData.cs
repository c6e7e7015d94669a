/*
 * Holds a combatant's combat numbers, taken from an ICharacter and an optional skill, and builds
 * localization tag tables that describe skills. Init copies level, health and base damage from the
 * character and resets the skill state. LoadDataFromSkillBalancing then multiplies a damage
 * modifier from the skill's attack effects and its own parameter, and sets the turn counter from
 * the skill timer, so SkillDamage reflects the last skill loaded. Additive damage and critical
 * damage bonuses are kept as keyed percent tables and summed into factors on demand.
 * CollectSkillLocaTags fills a tag dictionary from a controller's live effects when they match,
 * otherwise from effects built from balancing data.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Combat.CharacterBehaviour;
using Object = UnityEngine.Object;

public class BaseCombatantData : ICombatantData
{
    /// <summary>
    /// Percent values per key, e.g. 25 meaning 25 percent; only the values matter to the summed
    /// factor.
    /// </summary>
    private Dictionary<string, int> m_additiveDamageModifiersInPercent = new Dictionary<string, int>();
    public Dictionary<string, int> AdditiveDamageModifiersInPercent
    {
        get
        {
            return m_additiveDamageModifiersInPercent;
        }
        set
        {
            m_additiveDamageModifiersInPercent = value;
        }
    }
    
    /// <summary>
    /// Sums every percent and divides by 100: entries 20 and 15 give 0.35, and an empty table gives
    /// 0. The result is the bonus alone, not 1 plus the bonus.
    /// </summary>
    public float SummedAdditiveDamageModifierFactor
    {
        get
        {
            var modifier = 0f;
            foreach (KeyValuePair<string, int> keyValuePair in AdditiveDamageModifiersInPercent)
            {
                modifier += keyValuePair.Value;
            }
            return modifier / 100;
        }
    }

    private Dictionary<string, int> m_additiveCriticalDamageModifiersInPercent = new Dictionary<string, int>();
    public Dictionary<string, int> AdditiveCriticalDamageModifiersInPercent
    {
        get
        {
            return m_additiveCriticalDamageModifiersInPercent;
        }
        set
        {
            m_additiveCriticalDamageModifiersInPercent = value;
        }
    }

    /// <summary>
    /// Same summing over the critical table: entries 50 and -10 give 0.4.
    /// </summary>
    public float SummedAdditiveCriticalDamageModifierFactor
    {
        get
        {
            var modifier = 0f;
            foreach (KeyValuePair<string, int> keyValuePair in AdditiveCriticalDamageModifiersInPercent)
            {
                modifier += keyValuePair.Value;
            }
            return modifier / 100;
        }
    }

    /// <summary>
    /// RegisterSpecialSkill keeps this list free of duplicates, but the setter replaces the whole
    /// list without that check.
    /// </summary>
    private List<CombatSkillBalancingData> m_specialSkillBalancingDatas = new List<CombatSkillBalancingData>();
    public List<CombatSkillBalancingData> SpecialSkillBalancingDatas
	{
        get
        {
            return m_specialSkillBalancingDatas;
        }
        set
        {
            m_specialSkillBalancingDatas = value;
        }
	}
	
    public ICharacter DataObject { get; protected set; }    
    public int Level { get; protected set; }
    public float Health { get; protected set; }
    public float Damage { get; protected set; }
	/// <summary>
	/// Equals Damage right after Init, because Init resets the modifier to 1.
	/// </summary>
	public float SkillDamage
	{
		get
		{
			return Damage * DamageModifier;
		}
	}
    public float DamageModifier { get; protected set; }
    /// <summary>
    /// Fixed at 1 here; it is the skill level handed to effects that CollectSkillLocaTags builds
    /// from balancing.
    /// </summary>
    public virtual int SkillLevel => 1;
    public virtual int TurnCounter { get; set; }
    public CombatSkillBalancingData SkillBalancing { get; protected set; }

    public BaseCombatantData() { }

    /// <summary>
    /// Must run before the skill members are used. It clears any loaded skill, so
    /// LoadDataFromSkillBalancing has to be called again after re-initialising.
    /// </summary>
    public virtual void Init(ICharacter dataObject)
    {
        DataObject = dataObject;
        Level = DataObject.Level;
        Health = DataObject.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);
        Damage = DataObject.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);
        SkillBalancing = null;
        DamageModifier = 1.0f;
        TurnCounter = 0;
    }

    /// <summary>
    /// The duplicate check uses List.Contains, so it relies on the type's equality, which is
    /// reference equality unless the type defines Equals.
    /// </summary>
    public void RegisterSpecialSkill(CombatSkillBalancingData skillBalancing)
    {
        if (SpecialSkillBalancingDatas.Contains(skillBalancing))
        {
            return;
        }
        SpecialSkillBalancingDatas.Add(skillBalancing);
    }

    /// <summary>
    /// A null skill returns early and leaves every current value in place, including a previously
    /// loaded skill.
    /// </summary>
    protected void LoadDataFromSkillBalancing(CombatSkillBalancingData skillBalancing)
    {
        // skillBalancing could be null
        if (skillBalancing == null)
        {
            return;
        }

        SkillBalancing = skillBalancing;
        // Reset first so that loading a second skill does not stack on the first skill's modifier.
        DamageModifier = 1.0f;
        // Each effect's DamageInPercent multiplies in: effects with 150 and 80 give 1.5 * 0.8 =
        // 1.2. Effects the provider cannot find are skipped.
        foreach (var effectKey in SkillBalancing.Effects)
        {
            // currently only scanning for AttackEffect
            var effect = DIContainerBalancing.AttackEffectBalancingDataProvider.GetBalancingData(effectKey);
            if (effect != null)
            {
                if (effect.Parameters.ContainsKey("DamageInPercent"))
                {
                    DamageModifier *= effect.Parameters["DamageInPercent"] / 100f;
                }
            }
        }
        // The skill's own string parameter multiplies on top; continuing the example, "50" gives
        // 1.2 * 0.5 = 0.6. A value that does not parse leaves the modifier unchanged.
        if (SkillBalancing.Parameters.ContainsKey("DamageInPercent"))
        {
            var parameter = string.Empty;
            var damageInPercent = 100f;
            if (SkillBalancing.Parameters.TryGetValue("DamageInPercent", out parameter) && float.TryParse(parameter, out damageInPercent))
            {
                DamageModifier *= damageInPercent / 100f;
            }
        }
        TurnCounter = SkillBalancing.Timer;
    }

    /// <summary>
    /// Picks one of three sources for effect tags, then adds the skill's raw parameters and lets
    /// subclasses add reaction tags. A null tags dictionary is replaced by a new one, which the
    /// caller receives through ref.
    /// </summary>
    public void CollectSkillLocaTags(CombatSkillBalancingData balancing, ref Dictionary<string, string> tags, BaseCharacterController character = null, bool obfuscate = false)
    {
        // first of all, collect all interpolated variables from associated attack effects
        // the idea: try to instantiate IAttackEffects from the given balancing objects and fetch all of the interpolated values
        if (tags == null)
        {
            tags = new Dictionary<string, string>();
        }

        // The live attack behaviour is used only when it runs this same balancing, the character
        // has a positive max turn counter, its counter is zero or below, and it has not used the
        // skill yet. Those effects carry runtime values that the balancing data lacks.
        if (character != null && character.AttackBehaviour.SkillBalancing == balancing && character.GetMaxTurnCounter() > 0 && character.TurnCounter <= 0 && !character.HasUsedSkill)
        {
            // get effects from the combatbehaviour created from these balancing data, since i cannot insert the important parts from localization data
            foreach (var effect in character.AttackBehaviour.Effects)
            {
                effect.GetLocaTags(this, ref tags, null, 0, obfuscate);
            }
        }
        else if (character != null && character.ContainsPassiveSkillOfType(balancing, null))
        {
            // Only the first passive behaviour whose balancing matches contributes, because of the
            // break below.
            foreach (var passive in character.PassiveCombatBehaviours.Values)
            {
                if (passive.CombatBehaviour.SkillBalancing != balancing)
                {
                    continue;
                }
                // get effects from the combatbehaviour created from these balancing data, since i cannot insert the important parts from localization data
                foreach (var effect in passive.CombatBehaviour.Effects)
                {
                    effect.GetLocaTags(this, ref tags, null, 0, obfuscate);
                }
                break;
            }
        }
        else
        {
            // With no matching controller and no balancing there is nothing to describe, and the
            // parameter and reaction tags are skipped as well.
            if (balancing == null)
            {
                return;
            }

            foreach (var effectKey in balancing.Effects)
            {
                var effect = DIContainerBalancing.AttackEffectBalancingDataProvider.GetBalancingData(effectKey);
                // The type name is built from the Component field, e.g. "Stun" becomes
                // PELVAVIO.Combat.CharacterBehaviour.StunAttackEffect. The lookup ignores case and
                // throws if no such type exists. The effect is initialised without a controller.
                var runtimeObject = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + effect.Component + "AttackEffect", true, true)) as IAttackEffect;
                runtimeObject.Init(0, null, balancing, effect, SkillLevel, null);
                runtimeObject.GetLocaTags(this, ref tags, character, 0, obfuscate);
            }
        }

        // collect balancing tags
        if (balancing != null)
        {
            foreach (var param in balancing.Parameters)
            {
                // Keys take the form {base_param_<key in lower case>}; Dictionary.Add throws if an
                // effect has already added the same key.
                tags.Add("{base_param_" + param.Key.ToLower() + "}", param.Value);
            }
        }

        AddReactionStrategyLocaTags(ref tags, character);
    }

    /// <summary>
    /// Empty hook, called last by CollectSkillLocaTags so that subclasses can add their tags.
    /// </summary>
    protected virtual void AddReactionStrategyLocaTags(ref Dictionary<string, string> tags, BaseCharacterController character)
    {
    }

}
