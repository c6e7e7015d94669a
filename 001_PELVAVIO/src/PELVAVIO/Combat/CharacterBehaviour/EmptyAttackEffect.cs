using System;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// This class acts as a base for all attack effects. It can be used as it is 
	/// when creating attacks that contain no effects.
	/// </summary>
	public class EmptyAttackEffect : IAttackEffect
	{
		/// <summary>
		/// The trigger flags to use when oked effect processing.
		/// </summary>
		protected List<AttackEffectTriggers> m_conditionalTriggers = null;

		/// <summary>
		/// Indicates the current enemy hit registered inside one attack.
		/// </summary>
		protected int m_hitCount = 0;

		/// <summary>
		/// Amplifieble parameters the effect might provide.
		/// </summary>
		protected Dictionary<string, float> m_amplifyableValues = null;

		#region IAttackEffect implementation


		/// <summary>
		/// Gets or sets the character which uses this list of attack effects.
		/// </summary>
		/// <value>
		/// The character which uses this set of effects.
		/// </value>
		public BaseCharacterController Character { 
			get; 
			set; 
		}
		
		/// <summary>
		/// Gets or sets the balancing for this set of effects.
		/// </summary>
		/// <value>
		/// The balancing for this set of effects.
		/// </value>
		public AttackEffectBalancingData Balancing {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the current skill level of the skill this effect is used for.
		/// </summary>
		/// <value>
		/// The level of the skill which uses this effect.
		/// </value>
		public int SkillLevel {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the skill which uses this effect.
		/// </summary>
		/// <value>
		/// The skill combat behaviour which uses this effect.
		/// </value>
		public ICombatBehaviour Skill {
			get;
			set;
		}

		public virtual void GetLocaTags (ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false) {
		}

		/// <summary>
		/// Initializes this list of attack effect by registering all given effects.
		/// </summary>
		/// <param name='characterController'>
		/// The character controller which uses this set of effects
		/// </param>
		/// <param name='balancingData'>
		/// The balancing data for this set of effects.
		/// </param>
		/// <param name='skillLevel'>
		/// The level of the skill which is using this set of effects.
		/// </param>
		/// <param name='skill'>
		/// The skill which is using this set of effects.
		/// </param>
		public virtual void Init(int index, BaseCharacterController characterController,
		                         CombatSkillBalancingData skillBalancing,
		                         AttackEffectBalancingData balancingData, 
		                         int skillLevel, 
		                         ICombatBehaviour skill) {
			Character = characterController;
			Balancing = balancingData;
			SkillLevel = skillLevel;
			Skill = skill;
			RegisterTriggers(balancingData.Triggers);
			m_hitCount = 0;
			m_amplifyableValues = new Dictionary<string, float>();
		}

		/// <summary>
		/// Registers the triggers.
		/// </summary>
		/// <param name="triggers">Triggers.</param>
		public virtual void RegisterTriggers(List<AttackEffectTriggers> triggers) {
			// The list is copied so that the defaults added below never change the balancing
			// data's own trigger list.
			m_conditionalTriggers = new List<AttackEffectTriggers>(triggers);
			// With no triggers, or with only FirstEnemyHit, the effect falls back to firing
			// on this character's own attacks, ImpactPlayer for pigs and StartUse for
			// everyone else.
			if (m_conditionalTriggers.Count == 0 || 
			    (m_conditionalTriggers.Count == 1 && m_conditionalTriggers[0] == AttackEffectTriggers.FirstEnemyHit)) {
				if (Character is PigCharacterController) {
					m_conditionalTriggers.Add(AttackEffectTriggers.ImpactPlayer);
				}
				else {
					m_conditionalTriggers.Add(AttackEffectTriggers.StartUse);
				}
			}
			// in case the the effect shall be enabled on any kind of attack
			if (m_conditionalTriggers.Contains(AttackEffectTriggers.StartUse)) {
				// apply effect on every attack hit
				if (!m_conditionalTriggers.Contains(AttackEffectTriggers.ImpactPig)) {
					m_conditionalTriggers.Add(AttackEffectTriggers.ImpactPig);
				}
				if (!m_conditionalTriggers.Contains(AttackEffectTriggers.PigKO)) {
					m_conditionalTriggers.Add(AttackEffectTriggers.PigKO);
				}
				if (!m_conditionalTriggers.Contains(AttackEffectTriggers.ImpactEnemy)) {
					m_conditionalTriggers.Add(AttackEffectTriggers.ImpactEnemy);
				}
				if (!m_conditionalTriggers.Contains(AttackEffectTriggers.FinishUse)) {
					m_conditionalTriggers.Add(AttackEffectTriggers.FinishUse);
				}
				if (Character is FlockerCharacterController && !m_conditionalTriggers.Contains(AttackEffectTriggers.ImpactPigCritical)) {
					m_conditionalTriggers.Add(AttackEffectTriggers.ImpactPigCritical);
				}
				if (Character is PigCharacterController && !m_conditionalTriggers.Contains(AttackEffectTriggers.ImpactPlayer)) {
					m_conditionalTriggers.Add(AttackEffectTriggers.ImpactPlayer);
				}
			}
			// in case the effect shall be enabled on any kind of defense
			if (m_conditionalTriggers.Contains(AttackEffectTriggers.ImpactEnemy)) {
				if (!m_conditionalTriggers.Contains(AttackEffectTriggers.ImpactPig)) {
					m_conditionalTriggers.Add(AttackEffectTriggers.ImpactPig);
				}
				if (!m_conditionalTriggers.Contains(AttackEffectTriggers.ImpactPigCritical)) {
					m_conditionalTriggers.Add(AttackEffectTriggers.ImpactPigCritical);
				}
			}
		}

		/// <summary>
		/// Triggers this instance.
		/// </summary>
		/// <param name="trigger">
		/// The trigger describing this effect call.
		/// </param>
		/// <param name='parameters'>
		/// Named Parameters which are send depending on the caller context.
		/// </param>
		/// <returns>
		/// true, in case this whole effect might be removed from the list of currently active effects,
		///  false, otherwise.
		/// </returns>
		public virtual bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
		{
			return false;
		}

		/// <summary>
		/// Prepare all this effects to be started.
		/// </summary>
		/// <param name='speed'>
		/// The movement speed of the attacker.
		/// </param>
		/// <param name='lastAttackInTurn'>
		/// Indicates, whether this will be the last attack of a multi-attack skill.
		/// </param>
		public virtual void Prepare(Vector3 speed, bool lastAttackInTurn)
		{
			// Resets the hit count so the FirstEnemyHit limit applies per attack rather than
			// per battle.
			m_hitCount = 0;
		}
		
		/// <summary>
		/// Stop all running effects.
		/// </summary>
		public virtual void Finish()
		{
		}

		/// <summary>
		/// Checks if this effect can be triggered for the given trigger call.
		/// </summary>
		/// <returns><c>true</c>, if can trigger was caned, <c>false</c> otherwise.</returns>
		/// <param name='trigger'>
		/// The trigger.
		/// </param>
		protected bool CanTrigger(AttackEffectTriggers trigger) {
			// A trigger missing from the list still passes when Always is registered,
			// except Never, which must be listed explicitly.
			if (!m_conditionalTriggers.Contains(trigger)) {
				// in case this effect is triggered on all types of attacks
				if (!m_conditionalTriggers.Contains(AttackEffectTriggers.Always)) {
					return false;
				}
				// in case the individual hits are triggered instead of all hits combined
				if (trigger == AttackEffectTriggers.Never) {
					return false;
				}
			}
			// if we are hitting an enemy, count since the last time we attacked
			if (trigger == AttackEffectTriggers.ImpactPig 
			    || trigger == AttackEffectTriggers.PigKO
			    || trigger == AttackEffectTriggers.ImpactEnemy
			    || trigger == AttackEffectTriggers.ImpactFlocker
			    || trigger == AttackEffectTriggers.ImpactPlayer) {
				// Calling CanTrigger has a side effect, so each trigger call should check it
				// exactly once; Prepare and Init reset the counter to zero.
				m_hitCount++;
			}
			// only apply this effect on the first attack hit
			if (m_conditionalTriggers.Contains(AttackEffectTriggers.FirstEnemyHit)) {
				if (m_hitCount > 1) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Gets the estimated damage the given character will cause to another one.
		/// </summary>
		/// <returns>
		/// The damage of this character against another one without critical damage or any other
		///  probabilistic effect.
		/// </returns>
		/// <param name='attacker'>
		/// The current attacker.
		/// </param>
		/// <param name='damage'>
		/// The pure damage for this attack.
		/// </param>
		/// <param name='other'>
		/// The enemy the attacker is facing currently.
		/// </param>
		/// <param name='backAttack'>
		/// Indicates, whether this attack is executed from behind (and to what the enemy's defense modifier could be applied).
		/// </param>
		public virtual float GetEstimatedDamage(BaseCharacterController attacker, float damage, BaseCharacterController other, bool backAttack) {
			return damage;
		}

		/// <summary>
		/// Gets the defensive character damage modifier when this character is attacked. 
		/// </summary>
		/// <returns>
		/// The defensive damage modifier, which is lower then 1 and will reduce the damage,
		/// whereas a value above 1 will increased the damage.
		/// </returns>
		/// <param name='modifier'>
		/// The current defensive character damage modifier.
		/// </param>
		public virtual float GetDefensiveDamageModifier(float modifier, BaseCharacterController other, bool isCritical, AttackDirectionType direction) {
			return modifier;
		}

		#endregion

		/// <summary>
		/// Gets the target object from the given parameter collection.
		/// </summary>
		/// <returns>
		/// The target as a GameObject.
		/// </returns>
		/// <param name='parameters'>
		/// The parameters to extract the target from.
		/// </param>
		protected virtual GameObject GetTargetObject(Dictionary<string, object> parameters) 
		{
			object targetValue = null;
			// A missing "target" key and a value that is not a GameObject both yield null.
			if (!parameters.TryGetValue("target", out targetValue)) {
				return null;
			}
			return targetValue as GameObject;
		}

		/// <summary>
		/// Gets the target character from the given parameters.
		/// </summary>
		/// <returns>
		/// The target character.
		/// </returns>
		/// <param name='parameters'>
		/// The parameters holding the target reference.
		/// </param>
		protected virtual BaseCharacterController GetTargetCharacter(Dictionary<string, object> parameters) 
		{
			GameObject gameTarget = GetTargetObject(parameters);
			if (gameTarget == null) {
				return null;
			}
			return gameTarget.GetComponent<BaseCharacterController>();
		}

		/// <summary>
		/// Gets the target prop from the given parameter collection.
		/// </summary>
		/// <returns>
		/// The target prop.
		/// </returns>
		/// <param name='parameters'>
		/// The parameters holding the target reference.
		/// </param>
		protected ArenaProp GetTargetProp(Dictionary<string, object> parameters) {
			GameObject gameTarget = GetTargetObject(parameters);
			if (gameTarget == null) {
				return null;
			}
			return gameTarget.GetComponent<ArenaProp>();
		}

		/// <summary>
		/// Adds a new amplifieble value which may amplify the effects of other skills which uses the network synchronized
		/// amplification skill effect.
		/// </summary>
		/// <returns><c>true</c> in case this value was added, <c>false</c> otherwise.</returns>
		/// <param name="name">Name of the amplifieble value.</param>
		/// <param name="value">Value of the amplification value.</param>
		protected bool AddAmplifyableValue(string name, float value) {
			// The dictionary is created lazily so these helpers also work when Init has not run.
			if (m_amplifyableValues == null) {
				m_amplifyableValues = new Dictionary<string, float>();
			}
			// An existing name is left untouched and false is returned; use SetAmplifyableValue to
			// overwrite.
			if (m_amplifyableValues.ContainsKey(name)) {
				return false;
			}
			m_amplifyableValues.Add(name, value);
			return true;
		}

		/// <summary>
		/// Sets an amplifyable value.
		/// </summary>
		/// <param name="name">Name of the amplifieble value.</param>
		/// <param name="value">Value of the amplification value.</param>
		protected void SetAmplifyableValue(string name, float value) {
			if (m_amplifyableValues == null) {
				m_amplifyableValues = new Dictionary<string, float>();
			}
			if (m_amplifyableValues.ContainsKey(name)) {
				m_amplifyableValues[name] = value;
			}
			else {
				m_amplifyableValues.Add(name, value);
			}
		}

		/// <summary>
		/// Gets the amplified value depending on the other effects amplification orders and the own amplification values.
		/// </summary>
		/// <returns>The amplified value.</returns>
		/// <param name="name">Name.</param>
		/// <param name="arguments">Arguments.</param>
		protected float GetAmplifiedValue(string name, Dictionary<string, object> arguments) {
			// Unlike the add and set helpers, this reads m_amplifyableValues without a null check,
			// so Init must have run first. An unknown name yields 0.
			if (!m_amplifyableValues.ContainsKey(name)) {
				return 0f;
			}
			float a = m_amplifyableValues[name];
			float b = a;
			AttackEffectAmplificationType amplificationType = AttackEffectAmplificationType.None;
			float amplificationModifier = 0f;
			object argumentValue = null;
			// Without both AmplificationType and AmplificationModifier the stored value is
			// returned unchanged. The base b defaults to the stored value a.
			if(!arguments.TryGetValue("AmplificationType", out argumentValue)) {
				return a;
			}
			// The type arrives boxed as an int and the modifier as a float; a different boxed type
			// makes these unboxing casts throw.
			amplificationType = (AttackEffectAmplificationType)((int)argumentValue);
			if (!arguments.TryGetValue("AmplificationModifier", out argumentValue)) {
				return a;
			}
			amplificationModifier = (float)argumentValue;
			if(arguments.TryGetValue("AmplificationBase", out argumentValue)) {
				b = (float)argumentValue;
			}
			switch (amplificationType) {
			case AttackEffectAmplificationType.Add:
				// Example with a = 10, modifier 0.5 and no base: Add gives 10 + 0.5 * 10 = 15,
				// Multiply gives 10 * 5 = 50.
				return a + (amplificationModifier * b);
			case AttackEffectAmplificationType.Subtract:
				return a - (amplificationModifier * b);
			case AttackEffectAmplificationType.Multiply:
				return a * (amplificationModifier * b);
			case AttackEffectAmplificationType.Divide:
				// Only the modifier is guarded against zero here; a zero base still reaches the
				// division.
				if (amplificationModifier != 0f) {
					return a / (amplificationModifier * b);
				}
				return a;
			case AttackEffectAmplificationType.SplitSum:
				// Example with a = 10, modifier 0.5 and b = 10: (10 + 5) / 0.5 = 30.
				return (a + (amplificationModifier * b)) / amplificationModifier;
			default:
				return a;
			}
		}

		/// <summary>
		/// Gets the amplification value list from the argument collection if it has any.
		/// </summary>
		/// <returns>The amplified value list.</returns>
		/// <param name="arguments">Arguments.</param>
		protected List<string> GetAmplifiedValueList(Dictionary<string, object> arguments) {
			List<string> valueList = new List<string>();
			object argumentValue = null;
			string valuesString = string.Empty;
			if (arguments.TryGetValue("AmplificationValues", out argumentValue)) {
				valuesString = argumentValue as string;
				// Values are colon separated, so "a:b" gives ["a", "b"]; without the key the list
				// is empty.
				string[] valuesArray = valuesString.Split(new char[] {':'});
				if (valuesArray != null && valuesArray.Length > 0) {
					valueList = new List<string>(valuesArray);
				}
			}
			return valueList;
		}

		/// <summary>
		/// Keys have the form "name:EnumValue" and the float is returned as the attached value.
		/// Only the first key starting with the name is used, and it must contain a colon.
		/// </summary>
		protected float GetEnumFromParameters<T>(string name, out T resultValue, T defaultValue, Dictionary<string, float> parameters, Dictionary<string, string> additionalParameters = null) {
			resultValue = defaultValue;
			if (!typeof(T).IsEnum) {
				DIContainer.Logger.Error(GetType(), "Unable to parse enum from parameters since requested type '" + (typeof(T).ToString())
				                         + "' is no enumeration; using provided default value.");
				return 0f;
			}
			float refValue = 0f;
			string stringValue = string.Empty;
			if (parameters != null) {
				foreach(KeyValuePair<string, float> parameter in parameters) {
					if (!parameter.Key.StartsWith(name)) {
						continue;
					}
					string[] splittedParam = parameter.Key.Split(new char[] {':'});
					stringValue = splittedParam[1];
					refValue = parameter.Value;
					break;
				}
			}
			// The string dictionary is only consulted when no matching key was found, and its
			// value replaces the enum text while the returned float stays 0.
			if (additionalParameters != null && string.IsNullOrEmpty(stringValue) && !additionalParameters.TryGetValue(name, out stringValue)) {
				stringValue = string.Empty;
				refValue = 0f;
			}
			if (!string.IsNullOrEmpty(stringValue)) {
				try {
					// Parsing ignores case; text that does not parse is logged and the default is
					// kept.
					resultValue = (T)Enum.Parse(typeof(T), stringValue, true);
				} catch (Exception ex) {
					DIContainer.Logger.Error("Unable to parse enum '" + (typeof(T).ToString())
					                         + "' from parameter '" + stringValue
					                         + "'; using provided default value '" + (defaultValue.ToString()) + "'.", ex);
					resultValue = defaultValue;
				}
			}
			return refValue;
		}

		/// <summary>
		/// The float dictionary wins over the string dictionary, which is parsed with
		/// float.TryParse. When neither has a valid value, value is 1 and false is returned.
		/// </summary>
		protected bool TryGetFloatFromParameters(string name, out float value, Dictionary<string, float> parameters, Dictionary<string, string> additionalParameters = null) {
			string stringValue = string.Empty;
			// try to get the modifier from the name reference
			if (parameters != null && parameters.ContainsKey(name)) {
				value = parameters[name];
				return true;
			}
			// if it is not in the parameter list, try to find it in the general effect dictionary
			if (additionalParameters != null && additionalParameters.TryGetValue(name, out stringValue)) {
				float testValue = 0f;
				if (float.TryParse(stringValue, out testValue)) {
					value = testValue;
					return true;
				}
			}
			value = 1f;
			return false;
		}

		protected bool TryGetIntFromParameters(string name, out int value, Dictionary<string, float> parameters, Dictionary<string, string> additionalParameters = null) {
			float testValue = 1f;
			bool result = TryGetFloatFromParameters(name, out testValue, parameters, additionalParameters);
			// The float is truncated toward zero, so 2.9 becomes 2, and a missing value becomes 1.
			value = (int)testValue;
			return result;
		}

		/// <summary>
		/// Only the presence of the key counts; the stored value, even 0, does not matter.
		/// </summary>
		protected bool GetFlagFromParameters(string name, Dictionary<string, float> parameters, Dictionary<string, string> additionalParameters = null) {
			if (parameters != null && parameters.ContainsKey(name)) {
				return true;
			}
			if(additionalParameters != null && additionalParameters.ContainsKey(name)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unlike the other helpers, parameters must not be null here. Keys "name:text" with
		/// non-empty text win over the string dictionary.
		/// </summary>
		protected bool TryGetStringFromParameters(string name, out string parameter, Dictionary<string, float> parameters, Dictionary<string, string> additionalParameters = null) {
			parameter = string.Empty;
			List<string> keyList = new List<string>(parameters.Keys);
			for(int i = 0; i < keyList.Count; i++) {
				if (!keyList[i].StartsWith(name)) {
					continue;
				}
				string[] splittedParam = keyList[i].Split(new char[] {':'});
				if (splittedParam.Length > 1) {
					parameter = splittedParam[1];
					if (!string.IsNullOrEmpty(parameter)) {
						return true;
					}
				}
			}
			keyList.Clear();
			if(additionalParameters != null && additionalParameters.TryGetValue(name, out parameter)) {
				if (!string.IsNullOrEmpty(parameter)) {
					return true;
				}
			}
			return false;
		}
	}
}
