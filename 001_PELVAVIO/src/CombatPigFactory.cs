/*
 * Builds pig combatants for a battle from a server participant record. It looks up the pig's
 * balancing data by the participant's NameId and instantiates the base pig prefab from an asset
 * provider. It wraps the balancing and participant data into a combatant model and hands the
 * prefab's controller that model plus three new instances: the pig's own art, an attack timer and
 * a health bar. CreatePig does all of this in one call and returns the controller, while
 * CreatePigAsynch loads the pig art over several frames and reports through the
 * AssetInstantiateRequest it is given.
 */
using System.Collections;
using Chimera.AssetManagement;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using Bellanor.AssetManagement;

public static class CombatPigFactory
{
    /// <summary>
    /// Logs and returns null for a non-pig participant or when the base prefab cannot be loaded.
    /// forcedTeamPower and difficulty are only passed through to PigGameData.
    /// </summary>
    public static PigCharacterController CreatePig(CombatParticipantSharedDataObject participant, int forcedTeamPower, int difficulty)
    {
        if (participant.PartType != ParticipantType.Pig)
        {
            DebugLog.Error(typeof(CombatPigFactory) + ":CreatePig: Cannot create pig from " + participant.NameId);
            return null;
        }

        // create model
        PigBalancingData pigBalancing = DIContainerBalancing.PigBalancingDataProvider.GetBalancingData(participant.NameId);
        string pigAssetPath = pigBalancing.CharacterAssetId;
        GameObject pig = DIContainer.GetAssetProvider("AssetProviderPigs").GetObject("Pig") as GameObject;
        if (pig == null)
        {
            Debug.LogError("could not load resource at path : " + pigAssetPath);
            return null;
        }

        pig = (GameObject)Object.Instantiate(pig);
        PigCombatantData combatant = CombatantFactory.CreatePigCombatantData(new PigGameData(pigBalancing, participant, forcedTeamPower, difficulty));

        PigCharacterController controller = pig.GetComponent<PigCharacterController>();
        controller.SetModel(combatant);

        // create additional assets
        controller.SetAssets(CreatePigAsset(pigBalancing), CreateAttackTimer(), CreateHealthbar());

        // Naming needs a running CoreGamePlayBase. The number is the pig list's count at creation
        // time: with two pigs already listed, the object becomes "Pig 2 (" plus NameId plus ")".
        // Outside combat the instance keeps the name Instantiate gave it.
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() != null)
        {
            pig.name = "Pig " + MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetPigList().Count +
                       " (" + pigBalancing.NameId + ")";
        }

        return controller;
    }
    /// <summary>
    /// Coroutine form of CreatePig that sets container.GameObject and container.isDone only at the
    /// very end, after the pig art has loaded. On either early exit the container is not touched.
    /// It takes the base prefab from AssetProviderCharacters and does not rename the instance.
    /// </summary>
    public static IEnumerator CreatePigAsynch(CombatParticipantSharedDataObject participant, AssetInstantiateRequest container, int forcedTeamPower, int difficulty)
    {
        if (participant.PartType != ParticipantType.Pig)
        {
            DebugLog.Error("Not a pig!");
            yield break;
        }

        // create model
        PigBalancingData pigBal = DIContainerBalancing.PigBalancingDataProvider.GetBalancingData(participant.NameId);
        string path = pigBal.CharacterAssetId;
        GameObject go = DIContainer.GetAssetProvider("AssetProviderCharacters").GetObject("Pig") as GameObject;
        if (go == null)
        {
            Debug.LogError("could not load resource at path : " + path);
            yield break;
        }
        go = (GameObject)Object.Instantiate(go);
        PigCombatantData combatant = CombatantFactory.CreatePigCombatantData(new PigGameData(pigBal, participant, forcedTeamPower, difficulty));

        PigCharacterController controller = go.GetComponent<PigCharacterController>();
        controller.SetModel(combatant);

        // create additional assets
        AssetInstantiateRequest air = new AssetInstantiateRequest();
        // Runs on the controller, which must be active for StartCoroutine to work. Waiting here
        // means air has been filled in before SetAssets reads it.
        yield return controller.StartCoroutine(LoadAndInstatiateAsynch("AssetProviderPigs", pigBal.CharacterAssetId, air));
        controller.SetAssets(air.GameObject, CreateAttackTimer(), CreateHealthbar());

        container.GameObject = controller.gameObject;
        container.isDone = true;
    }

    private static GameObject CreatePigAsset(PigBalancingData pigBalancing)
    {
        return LoadAndInstatiate("AssetProviderPigs", pigBalancing.CharacterAssetId);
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
    /// Shared by the synchronous creators. It fetches a template by name from the named provider
    /// and returns a new instance of it, never the template itself.
    /// </summary>
    private static GameObject LoadAndInstatiate(string providerName, string assetName)
    {
        GameObject go = DIContainer.GetAssetProvider(providerName).GetObject(assetName) as GameObject;
        if (go == null)
        {
            Debug.LogError("could not load resource from " + providerName + " with name " + assetName);
            return null;
        }

        return (GameObject)Object.Instantiate(go);
    }

    /// <summary>
    /// Counts consecutive numbered variants name_01, name_02 and so on until one is missing, then
    /// picks one of them at random. For example, with _01 to _03 present, id ends at 3 and
    /// Random.Range(0, 3) + 1 yields 1 to 3, so the result ends in _01, _02 or _03. If _01 is
    /// missing, the base name is returned even when higher numbers exist.
    /// </summary>
    private static string GetRandommizedAssetName(string assetName, string providerName)
    {
        int id = 0;
        while (DIContainer.GetAssetProvider(providerName).HasObject(assetName + "_" + (id + 1).ToString("00")))
        {
            ++id;
        }

        if (id == 0)
        {
            return assetName;
        }

        return assetName + "_" + (Random.Range(0, id) + 1).ToString("00");
    }

    /// <summary>
    /// Waits for the provider's asynchronous fetch, which runs as a coroutine on the provider, then
    /// stores a new instance in request. If the fetch fails, request is left unchanged.
    /// </summary>
    private static IEnumerator LoadAndInstatiateAsynch(string providerName, string assetName, AssetInstantiateRequest request)
    {
        GenericAssetProvider pigAssetProvider = DIContainer.GetAssetProvider(providerName);

        AssetProviderRequest apr = new AssetProviderRequest();
        yield return pigAssetProvider.StartCoroutine(pigAssetProvider.GetObjectAsynch(assetName, apr));

        GameObject go = apr.asset as GameObject;

        if (go == null)
        {
            Debug.LogError("could not load resource from " + providerName + " with name " + assetName);
            yield break;
        }

        request.GameObject = (GameObject)Object.Instantiate(go);
        request.isDone = true;
    }
}
