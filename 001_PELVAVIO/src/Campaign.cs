/*
 * Drives one campaign's step markers on the map. Every public entry point dispatches on the
 * serialized m_IsNewCampaign flag to a _NEW or an _OLD implementation. Callers initialise it with
 * balancing data and the current step, which binds each content name to the player's scout target
 * of that name, and then animate the steps. The current step is read from the inventory value of
 * the campaign's tracking item. The persisted key lastUpdatedCampaignIndex decides which step
 * plays its resolve or step animation, and an init run deletes that key so it reads back as -1.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using System.Collections;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;

public class Campaign : MonoBehaviour
{
	[SerializeField]
	private bool m_IsNewCampaign = false;

	[SerializeField]
	Transform m_revealFocusPoint;

	[Space]
	[SerializeField]
	List<CampaignSteps> m_steps = new List<CampaignSteps>();

	private CampaignBalancingData m_data;
	
	/// <summary>
	/// The coroutine variants call back into the dispatching Init and AnimateCampaign, so
	/// initialisation finishes before animation starts.
	/// </summary>
	public IEnumerator Init(CampaignBalancingData data, int currentCampaignStep, bool init)
	{
		if (m_IsNewCampaign) {
			yield return StartCoroutine(Init_NEW(data, currentCampaignStep, init));
		} else {
			yield return StartCoroutine(Init_OLD(data, currentCampaignStep, init));
		}
	}

	public void Init(CampaignBalancingData data, int currentCampaignStep)
	{
		if (m_IsNewCampaign) {
			Init_NEW(data, currentCampaignStep);
		} else {
			Init_OLD(data, currentCampaignStep);
		}
	}

	public void InitCompletedCampaign(CampaignBalancingData data)
	{
		if (m_IsNewCampaign) {
			InitCompletedCampaign_NEW(data);
		} else {
			InitCompletedCampaign_OLD(data);
		}
	}

	public IEnumerator AnimateCampaign(bool init)
	{
		if (m_IsNewCampaign) {
			yield return StartCoroutine(AnimateCampaign_NEW(init));
		} else {
			yield return StartCoroutine(AnimateCampaign_OLD(init));
		}
	}

	public CampaignSteps GetCampaignStep(int index)
	{
		if (m_IsNewCampaign)
		{
			return GetCampaignStep_NEW(index);
		}
		else
		{
			return GetCampaignStep_OLD(index);
		}
	}

	ScoutTargetSharedGameData GetScoutTargetDataByName(string name)
	{
		if (m_IsNewCampaign)
		{
			return GetScoutTargetDataByName_NEW(name);
		}
		else
		{
			return GetScoutTargetDataByName_OLD(name);
		}
	}

	public void SetVisibilityOfAll(bool visible)
	{
		if (m_IsNewCampaign)
		{
			SetVisibilityOfAll_NEW(visible);
		}
		else
		{
			SetVisibilityOfAll_OLD(visible);
		}
	}

	public CampaignSteps GetCurrentCampaignStep()
	{
		if (m_IsNewCampaign)
		{
			return GetCurrentCampaignStep_NEW();
		}
		else
		{
			return GetCurrentCampaignStep_OLD();
		}
	}

	public bool IsCurrentCampaign()
	{
		if (m_IsNewCampaign)
		{
			return IsCurrentCampaign_NEW();
		}
		else
		{
			return IsCurrentCampaign_OLD();
		}
	}

	public bool IsAtFirstStep()
	{
		if (m_IsNewCampaign)
		{
			return IsAtFirstStep_NEW();
		}
		else
		{
			return IsAtFirstStep_OLD();
		}
	}

	#region NEW Campaign methods

	public IEnumerator Init_NEW(CampaignBalancingData data, int currentCampaignStep, bool init)
	{
		Init(data, currentCampaignStep);

		yield return StartCoroutine(AnimateCampaign(init));
	}

	public void Init_NEW(CampaignBalancingData data, int currentCampaignStep)
	{
		// The loop stops at the first missing step object, or when there are more content entries
		// than steps. The second Init argument is the step's offset from the current step: with
		// current step 2, step 0 gets -2, step 2 gets 0 and step 4 gets 2.
		m_data = data;

		for (int i = 0; i < m_data.Content.Count; i++)
		{
			if (m_steps.Count <= i)
				break;

			if (m_steps[i] == null)
				break;

			ScoutTargetSharedGameData content = GetScoutTargetDataByName(m_data.Content[i]);
			m_steps[i].Init(content, i-currentCampaignStep, i);
		}

		// Steps without a content entry are still initialised, with null content, so their offsets
		// stay consistent.
		if (m_data.Content.Count <= m_steps.Count)
		{
			for (int i = m_data.Content.Count; i < m_steps.Count; i++)
			{
				m_steps[i].Init(null, i - currentCampaignStep, i);
			}
		}

		int lastUpdatedIndex = DIContainer.PersistantKeyValueStorage.GetInt("lastUpdatedCampaignIndex", -1);

		// All steps are made visible once the campaign is past its first step, or when the stored
		// index equals the current step; with the default of -1, a campaign at step 0 keeps its
		// visibility unchanged.
		if (currentCampaignStep > 0 || lastUpdatedIndex == currentCampaignStep)
		{
			SetVisibilityOfAll(true);
		}
	}

	public void InitCompletedCampaign_NEW(CampaignBalancingData data)
	{
		m_data = data;

		for (int i = 0; i < m_data.Content.Count; i++)
		{
			if (m_steps.Count <= i)
				break;
			ScoutTargetSharedGameData content = GetScoutTargetDataByName(m_data.Content[i]);
			m_steps[i].InitCompletedCampaign(content);
		}
	}

	public IEnumerator AnimateCampaign_NEW(bool init)
	{
		// needToInitCampaign is a one-shot flag: it is deleted and saved here, and it forces the
		// initial animation.
		if (DIContainer.PersistantKeyValueStorage.HasKey("needToInitCampaign"))
		{
			DIContainer.PersistantKeyValueStorage.DeleteKey("needToInitCampaign");
			DIContainer.PersistantKeyValueStorage.Save(b => { });

			init = true;
		}

		if (init)
		{
			// Deleting the key makes GetInt below return -1, so no step is treated as just
			// updated.
			DIContainer.PersistantKeyValueStorage.DeleteKey("lastUpdatedCampaignIndex");
			DIContainer.PersistantKeyValueStorage.Save(b => { });
		}

		// With no steps, the coroutine ends here, before PushToCloud.
		if (m_steps == null || m_steps.Count <= 0)
			yield break;

		int lastUpdatedIndex = DIContainer.PersistantKeyValueStorage.GetInt("lastUpdatedCampaignIndex", -1);
		int currentCampaignStep = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, m_data.TrackingItem);

		if (init)
		{
			yield return StartCoroutine(AnimateCampaignInitally());
		}
		else
		{
			int progress = 0;
			for (int i = 0; i < m_data.Content.Count; i++)
			{
				if (m_steps.Count <= i)
					break;

				if (m_steps[i] == null)
					continue;

				// Progress values: below -1 or above 0 means the step is already used and only
				// takes its state; 0 means it is in progress and gets activated; -1 means not
				// used, and only the step whose index matches the stored index is resolved.
				progress = m_steps[i].GetProgress();

				if (progress < -1 || progress > 0) //Already used
				{
					m_steps[i].SetState(currentCampaignStep);
				}
				else if(progress == 0) //In progress
				{
					// Each activation and each resolve is awaited, so the steps animate one after
					// another in order.
					yield return StartCoroutine(m_steps[i].Activate());
				}
				else //Not used
				{
					if(lastUpdatedIndex == m_steps[i].GetIndex())
					{
						yield return StartCoroutine(m_steps[i].Resolve());
					}
					else
					{
						m_steps[i].SetState(currentCampaignStep);
					}
				}
			}
		}

		// Pushes the stored keys, including any deletions made above, to cloud storage.
		DIContainer.PersistantKeyValueStorage.PushToCloud();
	}

	IEnumerator AnimateCampaignInitally()
	{
		CoreMapState map = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
		// Without a CoreMapState, both delays are zero, so the steps follow each other with no
		// timed pause.
		float showDelay = (map != null) ? map.CampaignStepShowDelay : 0.0f;
		float activationDelay = (map != null) ? map.CampaignStepActivationDelay : 0.0f;

		for (int i = 0; i < m_data.Content.Count; i++)
		{
			if (m_steps.Count <= i)
				break;

			if (m_steps[i] == null)
				continue;

			m_steps[i].Show();

			// There is no show delay after the last content entry; the activation delay follows
			// instead, and then step 0 is activated.
			if (i < m_data.Content.Count - 1)
			{
				yield return new WaitForSeconds(showDelay);
			}
		}

		yield return new WaitForSeconds(activationDelay);
		yield return StartCoroutine(m_steps[0].Activate());
	}

	public CampaignSteps GetCampaignStep_NEW(int index)
	{
		return m_steps[index];
	}

	ScoutTargetSharedGameData GetScoutTargetDataByName_NEW(string name)
	{
		foreach (ScoutTargetSharedGameData target in DIContainer.Player.ScoutTargets)
		{
			if (target.BalancingData.NameId == name)
				return target;
		}

		return null;
	}

	public void SetVisibilityOfAll_NEW(bool visible)
	{
		foreach (CampaignSteps steps in m_steps)
		{
			steps.SetVisibility(visible);
		}
	}

	public CampaignSteps GetCurrentCampaignStep_NEW()
	{
		int campaignIndex = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, m_data.TrackingItem);
		// Tracking values outside the step list, including negative ones, give null rather than an
		// index error.
		if (campaignIndex < 0 || campaignIndex >= m_steps.Count)
			return null;

		return m_steps[campaignIndex];
	}

	public bool IsCurrentCampaign_NEW()
	{
		return m_data != null && m_data.NameId == DIContainer.Player.Data.CurrentCampaign;
	}

	public bool IsAtFirstStep_NEW()
	{
		int campaignIndex = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, m_data.TrackingItem);
		return campaignIndex == 0;
	}

	public Transform GetFocus()
	{
		// The focus falls back from the reveal point to the first step, and then to null.
		if(m_revealFocusPoint!=null)
		{
			return m_revealFocusPoint;
		}
		
		if(m_steps != null && m_steps.Count>0)
		{
			return m_steps[0].transform;
		}
		
		return null;
	}

	#endregion

	#region OLD Campaign Methods

		public IEnumerator Init_OLD(CampaignBalancingData data, int currentCampaignStep, bool init)
	{
		Init(data, currentCampaignStep);

		yield return StartCoroutine(AnimateCampaign(init));
	}
	
	public void Init_OLD(CampaignBalancingData data, int currentCampaignStep)
	{
		m_data = data;
		
		// This path expects at least one step object per content entry, because every entry's
		// index is used on m_steps.
		for (int i = 0; i < m_data.Content.Count; i++)
		{
			ScoutTargetSharedGameData content = GetScoutTargetDataByName(m_data.Content[i]);
			m_steps[i].Init(content, i-currentCampaignStep, i);
		}
	}
	
	public void InitCompletedCampaign_OLD(CampaignBalancingData data)
	{
		m_data = data;
		
		for (int i = 0; i < m_data.Content.Count; i++)
		{
			ScoutTargetSharedGameData content = GetScoutTargetDataByName(m_data.Content[i]);
			m_steps[i].InitCompletedCampaign(content);
		}
	}
	
	public IEnumerator AnimateCampaign_OLD(bool init)
	{
		if (init)
		{
			DIContainer.PersistantKeyValueStorage.DeleteKey("lastUpdatedCampaignIndex");
			DIContainer.PersistantKeyValueStorage.Save(b => { });
		}
		
		int lastUpdatedIndex = DIContainer.PersistantKeyValueStorage.GetInt("lastUpdatedCampaignIndex", -1);
		int currentCampaignStep = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, m_data.TrackingItem);
		
		if (!init)
		{
			// When not initialising, every step first takes the stored index, and every step
			// except the current one is switched on.
			for (int i = 0; i < m_data.Content.Count; i++)
			{
				m_steps[i].SetStep(lastUpdatedIndex);

				if (currentCampaignStep != i)
				{
					m_steps[i].SetStepActive(true);
				}
			}
		}
		
		// Only the current step is animated. The last argument is true when the stored index
		// differs from the current step, for example a stored -1 after an init with a current step
		// of 3.
		for (int i = 0; i < m_data.Content.Count; i++)
		{
			if (currentCampaignStep == i)
			{
				m_steps[i].SetStepActive(true);
				yield return StartCoroutine(m_steps[i].AnimateStep(init, lastUpdatedIndex, (lastUpdatedIndex != currentCampaignStep)));
			}
		}
	}

	public CampaignSteps GetCampaignStep_OLD(int index)
	{
		return m_steps[index];
	}

	ScoutTargetSharedGameData GetScoutTargetDataByName_OLD(string name)
	{
		foreach (ScoutTargetSharedGameData target in DIContainer.Player.ScoutTargets)
		{
			if (target.BalancingData.NameId == name)
				return target;
		}
		
		return null;
	}

	public void SetVisibilityOfAll_OLD(bool visible)
	{
		foreach (CampaignSteps steps in m_steps)
		{
			steps.SetVisibility(visible);
		}
	}

	public CampaignSteps GetCurrentCampaignStep_OLD()
	{
		int campaignIndex = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, m_data.TrackingItem);
		if (campaignIndex < 0 || campaignIndex >= m_steps.Count)
			return null;
		
		return m_steps[campaignIndex];
	}

	public bool IsCurrentCampaign_OLD()
	{
		return m_data != null && m_data.NameId == DIContainer.Player.Data.CurrentCampaign;
	}

	public bool IsAtFirstStep_OLD()
	{
		int campaignIndex =  DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, m_data.TrackingItem);
		return campaignIndex == 0;
	}

	#endregion
}
