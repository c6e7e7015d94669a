/*
 * ScriptableObject asset holding a list of combat templates. SetData stores the passed list
 * reference itself, not a copy.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

[Serializable]
public class CombatTemplateSaveData : ScriptableObject
{
	[SerializeField]
	public List<CombatTemplateBalancing> m_CombatTemplateBalancings;

	public void SetData(List<CombatTemplateBalancing> balancingList)
	{
		m_CombatTemplateBalancings = balancingList;
	}
}
