/*
 * Offers wave and dungeon hotspots in a combo box and, on selection, gives the player one dungeon
 * key before loading that hotspot's combat. The key request goes through
 * DIContainerWeb.LogicLayer.AddLootTable, whose callback stores the result. The coroutine polls
 * each frame until that result arrives, then applies the changes to the local player. Only after
 * that is GoToCombat queued on ContentLoader's LoadingChain, with the hotspot NameId and an empty
 * template string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public class DebugDungeonLoader : ComboBoxAction
{
    [SerializeField]
    private TMPro.TextMeshProUGUI m_label;

    private CoreGamePlayBase m_coreGame;

    public void Awake()
    {
        m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        m_label.text = "Load Dungeon";
    }

    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        Dictionary<string, ComboBoxItemAction> actionDict = new Dictionary<string, ComboBoxItemAction>();

        List<ScoutTargetHotspotBalancingData> list = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingDataList();
        foreach (ScoutTargetHotspotBalancingData balancing in list)
        {
            // A hotspot is kept if its MissionType is Wave or its NameId contains "wave" or
            // "dungeon", so a non-wave hotspot with "dungeon" in its name still appears.
            if (balancing.MissionType != MissionTemplateType.Wave && !balancing.NameId.Contains("wave") && !balancing.NameId.Contains("dungeon"))
            {
                continue;
            }

            ScoutTargetHotspotBalancingData data = balancing;

            ComboBoxItemAction comboBox = new ComboBoxItemAction(
              () => StartDungeonAction(data));
            actionDict.Add(balancing.NameId, comboBox);
        }

        return actionDict;
    }

    public void StartDungeonAction(ScoutTargetHotspotBalancingData hotspotBalancing)
    {
        StartCoroutine(StartDungeonEnumerator(hotspotBalancing.NameId));
    }

    IEnumerator StartDungeonEnumerator(string hotspotBalancing)
    {
        // This runs to completion before combat loading starts, so the key is already applied to
        // the player.
        yield return StartCoroutine(GetDungeonKey());

        LoadingChain loadingChain = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_LoadingChain;
        yield return StartCoroutine(loadingChain.AddChain(() =>
        {
            return MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.GoToCombat(hotspotBalancing, 0, 1, DIContainer.Player.SelectedFlockerList, null, loadingChain, string.Empty);
        }).Execute());
    }

    IEnumerator GetDungeonKey()
    {
        PELVAVIO.Shared.vLatest.Generic.LootDropTable loot = new PELVAVIO.Shared.vLatest.Generic.LootDropTable();
        loot.Amount = 1;
        loot.NameId = "item_key_dungeon";

        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject result = null;
        DIContainerWeb.LogicLayer.AddLootTable(loot, new Dictionary<string, string>(), 1, (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject obj) => { result = obj; });
        // Waits one frame at a time until the callback assigns a non-null result.
        while (result == null)
        {
            yield return null;
        }

        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }
}
