/*
 * Builds a flocker by instantiating the shared "Flocker" template from the flocker asset provider.
 * A per-id visual asset and a skill-timer HUD element are then instantiated and handed to its
 * FlockerCharacterController through SetAsset.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.Generic;

public static class CombatFlockerFactory
{
    public static FlockerCharacterController CreateFlocker(string id){
        var loadedPigObject = DIContainer.GetAssetProvider("AssetProviderFlockers").GetObject("Flocker") as GameObject;

        // A missing template aborts with null, while a missing visual or timer asset only logs and
        // passes null into SetAsset.
        if (loadedPigObject == null)
        {
            Debug.LogError("could not load resource at path : Flocker");
            return null;
        }
    
        var pig = GameObject.Instantiate(loadedPigObject);
    
        FlockerCharacterController flockerCharacterController = pig.GetComponent<FlockerCharacterController>();
        flockerCharacterController.SetAsset(CreateFlockerAsset(id), CreateAttackTimer());
        return flockerCharacterController;
    }
    
	private static GameObject CreateFlockerAsset(string id)
	{
        // The id is used directly as the asset name within the flocker provider.
        var loadedScene = DIContainer.GetAssetProvider("AssetProviderFlockers").GetObject(id) as GameObject;
        
        if (loadedScene == null)
        {
            Debug.LogError("could not load resource at "+id);
            return null;
        }
        
        return GameObject.Instantiate(loadedScene);
	}
	
	private static GameObject CreateAttackTimer()
    {
        return LoadAndInstatiate("AssetProviderHUDElements", "SkillTimer"); 
    }
	
	private static GameObject LoadAndInstatiate(string assetProviderName, string assetName)
    {
        // Returns a separate instance of the loaded asset, or null after logging.
        GameObject gOb = DIContainer.GetAssetProvider(assetProviderName).GetObject(assetName) as GameObject;
        
        if (gOb == null)
        {
            Debug.LogError("could not load resource at " + assetName);
            return null;
        }

        return GameObject.Instantiate(gOb);
    }
}
