using System.Collections;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

/// <summary>
/// A place in town where an NPC can stand; the GameObject's name is the slot name the NPC
/// balancing lists in PossibleSpawnSlots. SetModel spawns the NPC's model (its AssetBaseId) as a
/// child; a friend NPC also keeps the friend it stands for.
/// </summary>
public class TownNpcSlot : MonoBehaviour
{
    [SerializeField] private string m_assetProvider = "AssetProviderFlockers";

    private NpcItemSharedGameData m_model;
    private FriendSharedGameData m_friend;

    public bool IsFree
    {
        get { return m_model == null; }
    }

    public IInventoryItemSharedGameData GetModel()
    {
        return m_model;
    }

    public FriendSharedGameData GetFriend()
    {
        return m_friend;
    }

    /// <summary>
    /// Replaces what stands in the slot with the NPC's model; friend is null for NPCs that are not
    /// friends.
    /// </summary>
    public void SetModel(NpcItemSharedGameData npcItem, FriendSharedGameData friend)
    {
        DestroyChildrenOfTransform(transform);
        if (npcItem == null)
        {
            return;
        }

        GameObject npcAsset = DIContainer.GetAssetProvider(m_assetProvider).GetObject(npcItem.BalancingData.AssetBaseId) as GameObject;
        if (npcAsset == null)
        {
            DIContainer.Logger.Error(GetType(), "No NPC asset " + npcItem.BalancingData.AssetBaseId + " in " + m_assetProvider + " for slot " + name);
            return;
        }

        Instantiate(npcAsset, transform, false);
        m_model = npcItem;
        m_friend = friend;
    }

    /// <summary>
    /// A tap on the slot's NPC (not a friend's visit): talks with it on the server and applies
    /// what the talk gave.
    /// </summary>
    public void Talk()
    {
        if (m_model == null || m_friend != null)
        {
            return;
        }

        StartCoroutine(TalkOnServer(m_model));
    }

    private IEnumerator TalkOnServer(NpcItemSharedGameData npcItem)
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }

        DIContainerWeb.IsRequestRunningOnServer = true;

        GenericSharedDataObject talkResult = null;
        DIContainerWeb.LogicLayer.TalkWithNpcFlocker(npcItem, result => talkResult = result);
        while (talkResult == null)
        {
            yield return null;
        }

        if (DIContainerWeb.GetAndHandleServerErrors(talkResult.ServerError))
        {
            if (talkResult.Error != GenericSharedError.None)
            {
                DIContainer.Logger.Log(GetType(), "Talk with " + npcItem.ItemBalancing.NameId + " refused: " + talkResult.Error + " " + talkResult.ErrorText);
            }
            else
            {
                talkResult.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
                DIContainer.Logger.Log(GetType(), "Talked with " + npcItem.ItemBalancing.NameId + ", player level " + DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));
            }
        }

        DIContainerWeb.IsRequestRunningOnServer = false;
    }

    /// <summary>
    /// Frees the slot when the player no longer owns its NPC, or its friend no longer visits the
    /// town.
    /// </summary>
    public void RefreshNpcSlot()
    {
        if (m_model == null)
        {
            return;
        }

        bool isOwned = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, m_model.ItemBalancing.NameId) > 0;
        bool isVisiting = m_friend == null || DIContainer.Player.SocialEnvironment.TownNpcFriends.Contains(m_friend);
        if (!isOwned || !isVisiting)
        {
            DestroyChildrenOfTransform(transform);
        }
    }

    /// <summary>
    /// Destroys every child of parent; for the slot's own transform the slot is free afterwards.
    /// </summary>
    public void DestroyChildrenOfTransform(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Destroy(parent.GetChild(i).gameObject);
        }

        if (parent == transform)
        {
            m_model = null;
            m_friend = null;
        }
    }
}
