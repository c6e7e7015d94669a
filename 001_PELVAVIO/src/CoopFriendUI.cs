/*
 * Fills a co-op friend card with the friend's avatar, name, power of their strongest flocker, a
 * rendered icon of that flocker, and a marker shown only for actual friends. SetData runs these
 * steps in order, so SetFlockerIcon updates BestFlockerPower before the value is written to the
 * power label.
 */
using Chimera.UI;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.UI;

public class CoopFriendUI : MonoBehaviour
{
	[SerializeField]
	private UIChild m_uiChild;

	[SerializeField]
	private AvatarDisplay m_friend;

	[SerializeField]
	private RawImage m_flockerLeaderIcon;

	[SerializeField]
	private TextMeshProUGUI m_flockerName;

	[SerializeField]
	private TextMeshProUGUI m_friendPowerDisplay;

	[SerializeField]
	private GameObject m_friendshipDisplay;

	[SerializeField]
	private string m_textureRenderer;

	/// <summary>
	/// Holds the last computed power; if a friend has no strongest flocker, the value from the
	/// previous call (0 at first) remains.
	/// </summary>
	public int BestFlockerPower
	{
		get;
		private set;
	}

	public void SetData(FriendSharedGameData data)
	{
		// Without an avatar display assigned, the card is left entirely unchanged.
		if (m_friend != null)
		{
			m_friend.SetModel(data);
			// This call must stay before the label assignment below, because it sets
			// BestFlockerPower.
			SetFlockerIcon(data);
			m_friendPowerDisplay.text = BestFlockerPower.ToString();
			m_flockerName.text = data.Data.SocialPlayerName;
			SetFriendBonusDisplay(data);
		}
	}

	private void SetFlockerIcon(FriendSharedGameData friend)
	{
		FlockerSharedGameData strongestFlocker = FlockerSharedGameData.GetStrongestFlocker(friend.Inventory, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
		if (strongestFlocker != null)
		{
			// The int cast drops the fractional part; for example, a power of 1234.9 is shown as
			// 1234.
			BestFlockerPower = (int)strongestFlocker.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
			List<ContentNameAndModelPair> list = new List<ContentNameAndModelPair>();
			// The render content name is the flocker's AssetBaseId with "_UI" appended, paired
			// with the flocker itself.
			list.Add(new ContentNameAndModelPair(strongestFlocker.BalancingData.AssetBaseId + "_UI", strongestFlocker));
			m_uiChild.m_RenderTextureManager.RenderContent(m_textureRenderer, list, m_flockerLeaderIcon);
		}
	}

	private void SetFriendBonusDisplay(FriendSharedGameData friend)
	{
		// The friendship marker is active only when the player's social environment reports this
		// friend via IsFriend.
		m_friendshipDisplay.SetActive(DIContainer.Player.SocialEnvironment.IsFriend(friend));
	}
}
