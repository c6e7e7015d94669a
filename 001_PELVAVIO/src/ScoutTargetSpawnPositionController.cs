/*
 * Holds editor-set data for one scout target spawn spot: zone and area indices, campaign flags,
 * read-only naming ids, and lists of hotspot transforms, loot transforms and tags.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes Unity run this component's callbacks in edit mode too.
/// </summary>
[ExecuteInEditMode]
public class ScoutTargetSpawnPositionController : MonoBehaviour
{
	public int m_ZoneIndex;
	[HideInInspector]
	public int m_AreaIndex;

	public bool m_Campaign;
	public bool m_NewCampaign;

	[ShowOnly]
	public string m_ScoutingParentNameId;
	[ShowOnly]
	public string m_ScoutingPositionNameId;

	private string m_templatedNameString = "zone_{z}_area_{a}_pos_{p}";

	private string m_templatedEventNameString = "zone_{z}_event_pos_{p}";

	private string m_templatedCampaignNameString = "campaign_{c}_step_{s}";

	public List<Transform> m_HotspotPositions = new List<Transform>();
	public List<Transform> m_LootPostions = new List<Transform>();
	public List<string> m_Tags = new List<string>();
}
