/*
 * Turns a combat participant of prop type into a live ArenaProp. The participant's NameId selects
 * balancing data, and that data's AssetId selects a prefab from the arena-prop asset provider. The
 * prefab is instantiated and its ArenaProp component is initialised. Team power and difficulty
 * come from the registered CoreGamePlayBase's persistent combat container when one exists, and are
 * otherwise zero. The string overload wraps a bare balancing id and level in a prop participant.
 */
using System;
using System.Linq;
using UnityEngine;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.Generic;

public static class CombatArenaPropFactory{
    public static ArenaProp CreateArenaProp(CombatParticipantSharedDataObject participant, GameObject creator = null) {
        // Any other participant type logs and returns null, as does a missing prefab, so callers
        // must handle a null result.
        if (participant.PartType != ParticipantType.Prop) {
            DebugLog.Error("Not a prop!");
            return null;
        }
		var propData = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(participant.NameId);

        var loadedPropObject = DIContainer.GetAssetProvider("AssetProviderArenaProps").GetObject(propData.AssetId) as GameObject;

        if (loadedPropObject == null)
        {
            Debug.LogError("could not load resource ");
            return null;
        }
    
        var prop = GameObject.Instantiate(loadedPropObject);
		
		var arenaProp = prop.GetComponent<ArenaProp>();
		
        var gamePlayBase = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        
        if(gamePlayBase != null)
        {
            // The name uses the prop list count read before Init, e.g. with three props listed and
            // NameId X the object is called "Prop 3 (X)".
            prop.name = "Prop " + (gamePlayBase.GetArenaPropList().Count)+" (" + propData.NameId + ")";
            arenaProp.Init(propData, participant, gamePlayBase.m_persistentCombatContainer.ForcedTeamPower, gamePlayBase.m_persistentCombatContainer.CombatStartSharedDataObject.DifficultyLevel, creator);
        }
        else
        {
            arenaProp.Init(propData, participant, 0, 0, creator);
        }
    
	

        return arenaProp;
    }
    
	public static ArenaProp CreateArenaProp(string balancingId, int level = 1)
	{
        // The temporary participant carries only NameId, type and level, and no creator is passed
        // on.
        var dummy = new CombatParticipantSharedDataObject(){ NameId = balancingId, PartType = ParticipantType.Prop, Level = level};

        return CreateArenaProp(dummy, null);
	}
	
	private static GameObject CreateAttackTimer()
    {
        return LoadAndInstatiate("AssetProviderHUDElements", "AttackTimer");
    }
	
	private static GameObject CreateHealthbar()
    {
        return LoadAndInstatiate("AssetProviderHUDElements", "PigHealthBar");
    }
	
	private static GameObject CreateDefeatMarker()
    {
        return LoadAndInstatiate("AssetProviderHUDElements", "KOMarker");
    }
	
	/// <summary>
	/// Logs and returns null when the provider yields nothing or a non-GameObject, since the
	/// as-cast turns a wrong type into null.
	/// </summary>
	private static GameObject LoadAndInstatiate(string providerName, string assetName)
    {
        GameObject gOb = DIContainer.GetAssetProvider(providerName).GetObject(assetName) as GameObject;
        if (gOb == null)
        {
            Debug.LogError("could not load resource from "+providerName+" with name "+assetName);
            return null;
        }
        return GameObject.Instantiate(gOb);
    }
}
