/*
 * A friend-list row for a recommended player. It remembers the owning list, and its invite action
 * opens the "PlayerInfo" UI state and passes this row's friend data to the player info screen.
 */
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using Chimera.UI;


public class RecommondedListElement : FriendListElement
{
    RecommondedListUI m_parent;
    public RecommondedListElement()
    {
    }

    public void SetData(FriendSharedGameData data, RecommondedListUI parent)
    {
        m_parent = parent;
        SetData(data);
    }

    public void InviteRecommondedFriend()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("PlayerInfo", string.Empty, MenuAnimationTransition.None);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerInfoMainUI>().SetData(m_data,false);
    }
}
