using Chimera.Library.Components;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using UnityEngine;

/// <summary>
/// One of the event's collectibles shown by a CollectibleSpawner. A tap turns one held collectible
/// of the spawner's type into event points on the server; the object then goes.
/// </summary>
public class EventCollectable : MonoBehaviour
{
	private CollectibleSpawner m_spawner;
	private bool m_isCollecting;

	public void Init(CollectibleSpawner spawner)
	{
		m_spawner = spawner;
	}

	public void OnMouseDown()
	{
		UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (m_isCollecting || root.CurrentState != "Map" || root.IsInputLockedInBaseState)
		{
			return;
		}

		m_isCollecting = true;
		DIContainerWeb.LogicLayer.CollectEventItem(m_spawner.m_spawnObjectType, CollectResponse);
	}

	private void CollectResponse(CollectEventItemSharedDataObject response)
	{
		if (!DIContainerWeb.GetAndHandleServerErrors(response.ServerError))
		{
			DIContainer.Logger.Error(GetType(), "ServerError while collecting an event item: " + response.ServerError);
			m_isCollecting = false;
			return;
		}

		response.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);

		// Without an item to collect (or a running event) the object has nothing behind it and goes
		// all the same.
		if (response.Error != CollectEventItemRequestError.None)
		{
			DebugLog.Error(GetType(), "Collecting the event item failed for reason: " + response.Error);
		}

		m_spawner.Remove(this);
	}
}
