/*
 * Forwards animation cues to the current campaign hotspot, found through CoreMapState, and does
 * nothing when the map state, the hotspot or its Animator is missing.
 */
using UnityEngine;

public class CampaignAnimationTrigger : MonoBehaviour
{
	private ScoutTargetHotspotMarker GetStoryHotspot()
	{
		CoreMapState mapState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();

		if (mapState == null)
		{
			return null;
		}
		return mapState.GetCurrentCampaignHotspot();
	}

	public void ResolveStoryHotspotQuest()
	{
		ScoutTargetHotspotMarker storyHotspot = GetStoryHotspot();

		if (storyHotspot != null)
		{
			Animator anim = storyHotspot.GetComponent<Animator>();
			if (anim != null)
			{
				anim.SetTrigger("ResolveQuest");
			}
		}
	}

	public void FinishStoryHotspotQuestResolution()
	{
		ScoutTargetHotspotMarker storyHotspot = GetStoryHotspot();

		if (storyHotspot != null)
		{
			storyHotspot.UpdateAsset(false);

			Animator anim = storyHotspot.GetComponent<Animator>();
			if (anim != null)
			{
				anim.SetBool("HasQuest", false);
				anim.ResetTrigger("Hide");
				
				// After the quest is cleared, ShowCombat fires only when the hotspot's balancing
				// data names a content asset.
				if(!string.IsNullOrEmpty(storyHotspot.Model.BalancingData.ContentAssetId))
				{
					anim.SetTrigger("ShowCombat");
				}
			}
		}
	}
}
