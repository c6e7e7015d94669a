using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using System;
using PELVAVIO.Shared.vLatest.BalancingData;


public class SkillBlind : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI m_behaviourTypeLabel;
	[SerializeField] private TextMeshProUGUI m_behaviourNameLabel;
	[SerializeField] private TextMeshProUGUI m_behaviourDescLabel;            //Active Behaviour details 
	[SerializeField] private TextMeshProUGUI m_TurnCountLabel;
	[SerializeField] private GameObject m_TurnCountRoot;
	[SerializeField] private Image m_behaviourImage;
	[SerializeField] private GameObject m_leaderSkillImage;

	//final setter for active skill
	public void SetActiveSkill(ICombatantData combatant, CombatSkillBalancingData skillBalancing, BaseCharacterController characterController, bool emptyDamageAmount)
	{
		//assign type label text from current skill type
		if (skillBalancing.Timer != 0)
		{
			// A non-zero timer marks a countdown skill, and the label depends on whether the
			// combatant is a flocker.
			m_behaviourTypeLabel.text = combatant is FlockerCombatantData ? DIContainer.GetLocaService().Tr("flocker_combatskill_label") : DIContainer.GetLocaService().Tr("pig_attackskill_label");
		}
		else
		{
			m_behaviourTypeLabel.text = combatant is FlockerCombatantData ? DIContainer.GetLocaService().Tr("flocker_leaderskill_label") : DIContainer.GetLocaService().Tr("pig_passiveskill_label");
		}

		//override label and description with handling for flocker
		m_behaviourNameLabel.text = GetSkillName(skillBalancing.LocaID);
		m_behaviourDescLabel.text = GetSkillDescription(combatant, skillBalancing, emptyDamageAmount, characterController);

		//assign skill rank if this is the flocker
		if (combatant is FlockerCombatantData && skillBalancing.Timer != 0)
		{
			// The rank is appended after the name is set, so it follows the localized skill name.
			m_behaviourNameLabel.text += " " + DIContainer.GetLocaService().Tr("flockerdetails_skillrank_label", new Dictionary<string, string>() { { "{rank}", combatant.SkillLevel.ToString() } });
		}

		//hiding the turn counter if it isn't a countdown skill
		m_TurnCountRoot.SetActive(skillBalancing.Timer != 0);

		//set turncounter from current controller if it is not null
		if (characterController != null)
		{
			// A live controller's counter takes precedence over the balancing timer, so an ongoing
			// combat shows the remaining turns.
			m_TurnCountLabel.text = characterController.TurnCounter.ToString();
		}
		else
		{
			m_TurnCountLabel.text = skillBalancing.Timer.ToString();
		}
		//show icon from sprite asset provider by unique icon id (needs custom icon)
		if (skillBalancing.Type == default(SkillTypes) || combatant is FlockerCombatantData == false)
		{
			m_behaviourImage.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(skillBalancing.IconAssetID) as Sprite;
		}
	}

	public void SetAttackBehaviour(ICombatantData combatant, CombatSkillBalancingData skill, BaseCharacterController controller = null)
	{
		if (combatant == null)
		{
			Debug.LogError("Combatant is null");
			return;
		}

		if (skill == null)
		{
			Debug.LogError("Skill is null");
			return;
		}

		// The damage numbers are hidden whenever a controller is passed, yet the controller itself
		// is not forwarded for tag collection.
		m_behaviourDescLabel.text = GetSkillDescription(combatant, skill, controller != null, null);
		m_behaviourNameLabel.text = GetSkillName(skill.LocaID);
		//assign type label text from current skill type
		if (skill.Timer != 0)
		{
			m_behaviourTypeLabel.text = combatant is FlockerCombatantData ? DIContainer.GetLocaService().Tr("flocker_combatskill_label") : DIContainer.GetLocaService().Tr("pig_attackskill_label");
		}
		else
		{
			// In this overload, every skill with no timer uses the flocker leader label, whatever
			// kind of combatant it is.
			m_behaviourTypeLabel.text = DIContainer.GetLocaService().Tr("flocker_leaderskill_label");
		}

		//hiding the turn counter if it isn't a countdown skill
		m_TurnCountRoot.SetActive(skill.Timer != 0);

		//showing the leader icon only if it is the leader skill
		m_leaderSkillImage.SetActive(skill.Timer == 0);

		m_TurnCountLabel.text = skill.Timer.ToString();
		//show icon from sprite asset provider by unique icon id (needs custom icon)
		m_behaviourImage.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(skill.IconAssetID) as Sprite;
	}

	//compile skill description with local tags from combatant
	public string GetSkillDescription(ICombatantData combatant, CombatSkillBalancingData skill, bool removeDamageCount, BaseCharacterController controller = null)
	{
		Dictionary<string, string> tags = new Dictionary<string, string>();
		combatant.CollectSkillLocaTags(skill, ref tags, controller, removeDamageCount);
		string descKey = skill.LocaID + "_desc";
		if (removeDamageCount)
		{
			Dictionary<string, string> finalTags = new Dictionary<string, string>();
			string boundaryBalancingEntry = combatant is FlockerCombatantData ? "flocker_rating_value_damage" : "pig_rating_value_damage";
			List<int> boundaries = null;
			// If the boundary list is missing, the description comes back empty rather than
			// showing raw damage numbers.
			if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetIntList(boundaryBalancingEntry, out boundaries))
			{
				DebugLog.Error(GetType(), "Unable to get the damage description values for skills from global balancing entry '" + boundaryBalancingEntry + "'");
				return string.Empty;
			}

			foreach (KeyValuePair<string, string> tag in tags)
			{
				// Tags marked with this suffix have their numeric value replaced by a strength
				// word. The key is stored without the suffix, so the description text must use the
				// plain tag name.
				if (tag.Key.Contains("_OBFUSCATE"))
				{
					int valueAmount = 0;
					// A marked tag whose value is not an integer is skipped entirely and does not
					// reach the localization call.
					if (!int.TryParse(tag.Value, out valueAmount))
					{
						continue;
					}
					int category = CalculateSkillDamageCategory(valueAmount, boundaries);
					string strengthDescr = DIContainer.GetLocaService().Tr("damage_description_strength_" + category);
					// Add throws if a marked tag and an unmarked tag reduce to the same key.
					finalTags.Add(tag.Key.Replace("_OBFUSCATE", string.Empty), strengthDescr);
				}
				else
				{
					finalTags.Add(tag.Key, tag.Value);
				}
			}
				
			return DIContainer.GetLocaService().Tr(descKey, finalTags);
		}
		else
		{
			return DIContainer.GetLocaService().Tr(descKey, tags);
		}
	}

	public int CalculateSkillDamageCategory(int value, List<int> boundaries)
	{
		if (boundaries == null || boundaries.Count <= 0) { return 0; }

		// Scans from the highest boundary down and returns the index of the first boundary the
		// value strictly exceeds. With boundaries [10, 50, 100], a value of 75 gives 1, a value of
		// 100 gives 1, and a value of 5 or 10 gives 0, the same result as an empty or null list.
		int current = boundaries.Count;
		while (current-- > 0)
		{
			if (value > boundaries[current]) 
			{
				return current;
			}
		}
		return 0;
	}
		

	public string GetSkillName(string locaId)
	{
		var skillName = DIContainer.GetLocaService().Tr(locaId + "_name");
		
		return skillName;
	}
}
