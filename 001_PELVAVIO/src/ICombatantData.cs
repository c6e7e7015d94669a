/*
 * Combat view of a character that Init builds from an ICharacter, exposing health, damage and
 * skill values. Additive damage and critical damage modifiers are stored as percent values keyed
 * by string, each set with its own summed factor.
 */
using System.Collections.Generic;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using UnityEngine;

public interface ICombatantData
{
	ICharacter DataObject { get; }
    CombatSkillBalancingData SkillBalancing { get; }

	float Health{get;}
	float Damage{get;}
    float DamageModifier { get; }
    float SkillDamage{get;}
    int SkillLevel{get;}

	int TurnCounter { get; set; }
	
	void Init(ICharacter dataObject);

	void CollectSkillLocaTags(CombatSkillBalancingData balancing, ref Dictionary<string, string> tags, BaseCharacterController character = null, bool obfuscate = false);

    Dictionary<string, int> AdditiveDamageModifiersInPercent { get; set; }
    float SummedAdditiveDamageModifierFactor { get; }

    Dictionary<string, int> AdditiveCriticalDamageModifiersInPercent { get; set; }
    float SummedAdditiveCriticalDamageModifierFactor { get; }

    void RegisterSpecialSkill(CombatSkillBalancingData combatSkillBalancingData);
}
