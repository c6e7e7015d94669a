/*
 * Lists quests of one serialized quest type in a debug combo box and, when one is picked, asks the
 * server to force-spawn it. The spawn runs as a static coroutine gated by the shared
 * DIContainerWeb.IsRequestRunningOnServer flag, and it waits frame by frame for the callback's
 * response. It then applies the response to the player and refreshes the currency, scout and
 * player-icon displays.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.Generic;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;

public class DebugQuestLoader : ComboBoxAction
{
    [SerializeField]
    private TMPro.TextMeshProUGUI m_label;

    /// <summary>
    /// Only quests whose QuestType equals this value are offered; the Awake caption names it
    /// through the enum's ToString.
    /// </summary>
    [SerializeField] 
    private QuestType m_questType;

    public void Awake()
    {
        m_label.text = "Choose " + m_questType + " Quest to Spawn";
    }

    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        List<QuestBalancingData> quests = new List<QuestBalancingData>();

        foreach (var balancingData in DIContainerBalancing.QuestBalancingDataProvider.GetBalancingDataList())
        {
            if(balancingData.QuestType == m_questType)
                quests.Add(balancingData);
        }
        
        Dictionary<string, ComboBoxItemAction> returnValue = new Dictionary<string, ComboBoxItemAction>();

        foreach (var quest in quests)
        {
            var loc = quest;
            // Each item captures its own quest; keys are NameIds, and a duplicate NameId among the
            // filtered quests makes Dictionary.Add throw.
            var itemAction = new ComboBoxItemAction(() => SpawnQuestAction(loc));
            returnValue.Add(loc.NameId, itemAction);
        }

        return returnValue;
    }

    public void SpawnQuestAction(QuestBalancingData questBalancing)
    {
        StartCoroutine(EvaluateSpawnForcedQuestOnServer(questBalancing.NameId));
    }

    /// <summary>
    /// Static, so it uses no instance state and can be started from any MonoBehaviour;
    /// SpawnQuestAction starts it on this one.
    /// </summary>
    public static IEnumerator EvaluateSpawnForcedQuestOnServer(string questId)
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
            yield break;

        DIContainerWeb.IsRequestRunningOnServer = true;

        GenericSharedDataObject spawnQuestSharedDataObject = null;
        DIContainerWeb.LogicLayer.SpawnQuestForced(questId, o =>
        {
            spawnQuestSharedDataObject = o;
        });

        while (spawnQuestSharedDataObject == null)
            yield return null;

        var succes = DIContainerWeb.GetAndHandleServerErrors(spawnQuestSharedDataObject.ServerError);
        // On a server error the flag is released and nothing is applied to the player.
        if (!succes)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        spawnQuestSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider);

        var uIManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        // Only currencies changed by the response are refreshed: a key such as item_currency_soft
        // becomes the UI element id CurrenciesDisplay.item_currency_soft.
        var currencies =
            spawnQuestSharedDataObject.InventoryChanges.GetCurrencyChanges(DIContainerBalancing
                .InventoryItemBalancingDataProvider);
        foreach (var currency in currencies)
        {
            uIManager.RefreshUIElement("CurrenciesDisplay." + currency.Key);
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().UpdateScoutDisplay();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerIcon>().UpdatePlayerIcon();

        DIContainerWeb.IsRequestRunningOnServer = false;

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().RespawnScoutTargets(false);
    }
}
