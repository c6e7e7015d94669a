/*
 * Keeps a pool of friend row elements under one root in step with a friend dictionary: rows are
 * created or destroyed until the counts match, then each row gets one friend's data. Rows persist
 * across calls, so only the difference in count is instantiated or destroyed.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;

public class FriendListUI : MonoBehaviour
{
	public Transform m_friendElementRoot; 
	public FriendsUI m_FriendsUI;
	/// <summary>
	/// Index i is paired with the i-th friend in the dictionary's enumeration order.
	/// </summary>
	private List<FriendListElement> m_friendScriptList = new List<FriendListElement>();

	public void SetData(Dictionary<string, FriendSharedGameData> friends, FriendsUI friendsUI)
	{
		m_FriendsUI = friendsUI;
		friends = RemoveNoFriends(friends);
		if(friends == null)
			return;
		
		// Adjusts one row per pass: 3 rows and 5 friends creates two rows, 5 rows and 2 friends
		// destroys the last three.
		do
		{
			if(m_friendScriptList.Count < friends.Count)
			{
				GameObject friendElement = DIContainer.GetAssetProvider("AssetProviderSocial").GetObject("FriendListItem") as GameObject;
				friendElement = Instantiate(friendElement);
				friendElement.transform.parent = m_friendElementRoot;
				// Resets the local transform after reparenting so the row sits at the root's
				// origin, unrotated, at unit scale.
				friendElement.transform.localPosition = Vector3.zero;
				friendElement.transform.localEulerAngles = Vector3.zero;
				friendElement.transform.localScale = Vector3.one;
                FriendListElement script = friendElement.GetComponent<FriendListElement>();
				m_friendScriptList.Add(script);			
			}
			else if(m_friendScriptList.Count > friends.Count)
			{
				Destroy(m_friendScriptList[m_friendScriptList.Count - 1].gameObject);
				m_friendScriptList.RemoveAt(m_friendScriptList.Count - 1);
			}
		}
		while(m_friendScriptList.Count != friends.Count);

		int count = 0;
		
		foreach(FriendSharedGameData friend in friends.Values)
		{
			m_friendScriptList[count].SetData(friend);
			count ++;
		}
	}

	public void UpdateGiftSendButtons()
	{
		foreach(FriendListElement friendEntry in m_friendScriptList)
		{
			friendEntry.SetGiftData();
		}
	}

    /// <summary>
    /// Returns null for null input so SetData stops early; otherwise the same dictionary instance
    /// is returned.
    /// </summary>
    private Dictionary<string, FriendSharedGameData> RemoveNoFriends(Dictionary<string, FriendSharedGameData> friends)
    {
	    List<string> deletedFriends = new List<string>();
        if (friends == null)
        {
            return null;
        }

        foreach (KeyValuePair<string, FriendSharedGameData> element in friends)
        {
            if (!DIContainer.Player.SocialEnvironment.Friends.ContainsKey(element.Key))
            {
                deletedFriends.Add(element.Key);
            }
        }
        foreach (string deletedFriend in deletedFriends)
        {
            DIContainer.Player.SocialEnvironment.Friends.Remove(deletedFriend);
        }

        return friends;
    }
}
