using System;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// State in the shop FSM.
/// </summary>
[Serializable]
public class ShopState
{
	#region INSPECTOR_FIELDS

	/// <summary>
	/// Name of the state that will be identified by the FSM.
	/// </summary>
	public string m_State;

	/// <summary>
	/// Animation trigger used for this state.
	/// </summary>
	public string m_AnimationTrigger;



	/// <summary>
	/// Root Transform for Gameobjects with shophelpers, used for offers, highlights and such.
	/// </summary>
	[Header("Blinds")]
	public Transform m_Root;
	/// <summary>
	/// Prefab for offer blinds spawned under m_Root; m_specialBlinds holds fixed scene objects
	/// instead.
	/// </summary>
	public BaseShopOfferBlind m_BlindPrefab;

	[SerializeField]
	private List<GameObject> m_specialBlinds;


	[Header("Shopkeeper Localization")]
	public string m_InitialLocaId;
	public string m_PurchaseLocaId;
	public string m_SpecialOfferLocaId;
	public string m_EmptyLocaId;

	#endregion

	public int GetSpecialBlindsCount()
	{
		if (m_specialBlinds == null)
		{
			return 0;
		}
		return m_specialBlinds.Count;
	}

	public void EnableSpecialBlinds(bool enabled, ShopUI shop)
	{
		Debug.LogError("EnableSpecialBlinds "+ enabled+ " shop "+ shop);
		// Throws if m_specialBlinds is null, unlike GetSpecialBlindsCount which treats null as
		// zero. Null entries are skipped.
		for (int i = 0; i < m_specialBlinds.Count; i++)
		{
			if (m_specialBlinds[i] == null) { continue; }
			m_specialBlinds[i].SetActive(enabled);
			var so = m_specialBlinds[i].GetComponent<BaseShopOfferBlind>();
			// Each enabled or disabled special blind is re-bound to the shop, with the second
			// SetModel argument passed as null.
			if (so != null) { so.SetModel(shop, null); }
		}
	}

	public void WatchScoutRefilVideo()
	{
		DIContainerHatch.HatchAdsManager.ShowAd("RewardVideo.Energyrefresh");
	}


	#region SHOP_CALLBACKS


	#region SYSTEM

	/// <summary>
	/// Action you can specify to register a callback that is fired when the surrounding shop firing it too.
	/// </summary>
	public UnityEvent m_OnPurchase;

	#endregion

	#region INTERNAL

	/// <summary>
	/// Method to fire a callback.
	/// </summary>
	public void FireCallbacks()
	{
		// A UnityEvent set up in the inspector is normally non-null, but the check keeps states
		// built in code without one from throwing.
		if (m_OnPurchase != null)
		{
			m_OnPurchase.Invoke();
		}
	}


	#endregion


	#endregion
}
