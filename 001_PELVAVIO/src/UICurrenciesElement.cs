/*
 * Forwards substates, which name currency types, to a list of UICurrency widgets. Showing
 * refreshes the matching widget without the change animation, a later refresh animates the change,
 * and SetSubstate turns matching widgets on or off.
 */
using System.Collections.Generic;
using Chimera.UI;
using UnityEngine;
using Bellanor.UI;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Canvas))]
public class UICurrenciesElement : BaseUIElement
{

	[SerializeField] private List<UICurrency> m_uiCurrencies = new List<UICurrency>();

	public override void OnStartShow(string substate)
	{
		DebugLog.Log(GetType().ToString(), "Addition start show");
		
		RefreshCurrenciesWithoutChangeIndikator(substate);
	}

	protected override void SetSubstate(string substate, bool set)
	{
		foreach (var currency in m_uiCurrencies)
		{
			// Exact string match; every widget with that type is toggled.
			if (currency.IsState(substate))
			{
				currency.gameObject.SetActive(set);
			}
		}
	}

	private void RefreshCurrencies(string substate)
	{
		foreach (var uiCurrency in m_uiCurrencies)
		{
			uiCurrency.Refresh(substate);
		}
	}

	public void RefreshCurrenciesWithoutChangeIndikator(string substate)
	{
		foreach (var uiCurrency in m_uiCurrencies)
		{
			// Null entries are logged and skipped.
			if (uiCurrency == null)
			{
				Debug.LogError("UICurrency element is null");
			}
			else
			{
				uiCurrency.Refresh(substate, false);
			}
		}
	}
	
	
	public override void OnStartRefresh(string substate)
	{
		RefreshCurrencies(substate);
	}

	public GameObject GetValueObjectForSubstate(string substate)
	{
		foreach (var uiCurrency in m_uiCurrencies)
		{
			if (uiCurrency.IsState(substate))
			{
				// The first match wins; returns null when no widget has that type.
				return uiCurrency.GetValueGameObject();
			}
		}
		return null;
	}
}
