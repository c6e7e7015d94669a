/*
 * Shows one currency's amount from the player's inventory and animates changes with a change
 * label. Refresh ignores other types and unchanged amounts, applies the value at once when no
 * indicator is wanted, and otherwise queues it. In that case it plays a sound for the soft and
 * hard currencies and starts UpdateUI when idle and active. UpdateUI shows the queue head, then
 * checks each frame whether the animator's "Update" layer has left the "Update" state before
 * dropping that entry and showing the next. If an entry is queued while the object is inactive,
 * m_updateRunning stays set so OnEnable resumes the queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CurrencyQueueElement
{
	public string Id { get; set; }
	public int CurrentAmount { get; set; } 

	public bool WithChangeIndicator { get; set; }

}

[RequireComponent(typeof(Animator))]
public class UICurrency : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_valueText = null;

	[SerializeField]
	private TextMeshProUGUI m_changeText = null;

	[SerializeField]
	private string m_currencyType = string.Empty;

	/// <summary>
	/// Starts at -1, so the first value always counts as a change; showing 100 with the indicator
	/// at that point labels it +101.
	/// </summary>
	private int m_currentCurrency = -1;
	private bool m_updateRunning = false;
    
    private Animator m_animator;

	private List<CurrencyQueueElement> m_updateQueue = new List<CurrencyQueueElement>();

	private bool m_firstChange = true;

    private void Awake()
    {
        if(m_animator == null)
            m_animator = GetComponent<Animator>();
        if (string.IsNullOrEmpty(m_currencyType))
        {
            // Without a set type, the GameObject name becomes the currency type that IsState and
            // Refresh match.
            m_currencyType = gameObject.name;
        }
    }

    public bool IsState(string substate)
    {
        return m_currencyType.Equals(substate);
    }

	public GameObject GetValueGameObject()
	{
		return m_valueText.gameObject;
	}
    
	public void Refresh(string currencyType, bool withChangeIndicator = true)
	{
        
		if (m_valueText == null)
			return;
        
		if (currencyType != m_currencyType)
			return;
		
		if (DIContainer.Player == null)
        {
            // With no player, the last shown amount is written again.
            m_valueText.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(m_currentCurrency);
            return;
        }
		
		var queueElement = new CurrencyQueueElement();
		queueElement.Id = currencyType;
		queueElement.WithChangeIndicator = withChangeIndicator;
	
		queueElement.CurrentAmount =
			DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, currencyType, string.Empty);
		
		if (queueElement.CurrentAmount == m_currentCurrency)
			return;
        
		if (!withChangeIndicator)
		{
			SetData(queueElement.Id, queueElement.CurrentAmount, queueElement.WithChangeIndicator);
			return;
		}

		m_updateQueue.Add(queueElement);

		if (!m_updateRunning && gameObject.activeInHierarchy)
		{
            
			// The sound depends on direction against the shown amount: soft currency going from
			// 100 to 150 plays the coin gain sound, and from 150 to 120 the buy sound.
			if (currencyType == "item_currency_soft")
			{
				if (queueElement.CurrentAmount > m_currentCurrency)
				{
					DIContainer.GetAudioManager().PlayFromAsset("UI_Gain_Coin", 0f);
				}				
				else
				{
					DIContainer.GetAudioManager().PlayFromAsset("UI_Buy", 0f);
				}
			}
			else if (currencyType == "item_currency_hard")
			{
				if (queueElement.CurrentAmount > m_currentCurrency)
				{
					DIContainer.GetAudioManager().PlayFromAsset("UI_Gain_Jewel", 0f);
				}
				else
				{
					DIContainer.GetAudioManager().PlayFromAsset("UI_Sell", 0f);
				}
			}

			StartCoroutine(UpdateUI());
		}
		else
		{
			//update was not started because object was inActive
			m_updateRunning = true;
		}
	}

	private IEnumerator UpdateUI()
	{
		m_updateRunning = true;
		// The head is shown at once but stays queued until its animation ends.
		var element = m_updateQueue[0];
		SetData(element.Id, element.CurrentAmount, element.WithChangeIndicator);

		do
		{
			yield return null;

			// Since the first needs a change notification update queue, there may be 2 elements
			// which are the same at once. So we will just remove the first when the animation was done.
			if (!m_animator.IsInTransition(m_animator.GetLayerIndex("Update")) &&
			    !m_animator.GetCurrentAnimatorStateInfo(m_animator.GetLayerIndex("Update")).IsName("Update"))
			{
				m_updateQueue.RemoveAt(0);

				if(m_updateQueue.Count > 0)
				{
					element = m_updateQueue[0];
					SetData(element.Id, element.CurrentAmount, element.WithChangeIndicator);	
				}
			}

		} while (m_updateQueue.Count > 0);
		
		m_updateRunning = false;
		
		yield return null;
	}

	private void OnEnable()
	{
		if (m_updateRunning)
		{
			StartCoroutine(UpdateUI());
		}
	}

	private void SetData(string category, int value, bool changeIndicator)
	{
		SetCurrency(value, changeIndicator);
	}

	public void SetCurrency(int currency, bool withChangeIndicator = false)
	{
		var change = currency - m_currentCurrency;

		if (withChangeIndicator && change != 0)
		{
			m_animator.SetTrigger("Update");
			// Evaluating the animator immediately makes the trigger take effect before UpdateUI's
			// next-frame check of the "Update" layer.
			m_animator.Update(0);
			// Gains get a "+" prefix; losses get no prefix.
			m_changeText.text = (change > 0 ? "+" : string.Empty) + DIContainer.NumberFormatProvider.GetResourceAmountFormat(change); 
		}

		m_currentCurrency = currency;
		m_valueText.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(m_currentCurrency);
	}

	private void SetScouts(int currency, bool withChangeIndicator)
	{
	}

	private bool FallbackAdd(int currency)
	{
		if (DIContainer.GetPlayerProfile() == null)
		{
			m_currentCurrency += currency;
			return true;
		}
		return false;
	}
}
