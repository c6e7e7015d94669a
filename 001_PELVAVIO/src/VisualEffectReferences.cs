/*
 * Holds the serialized VisualEffectReferenceData list behind the ReferencesBase interface.
 * UpdateList rebuilds it from an untyped list, and GetDataList hands it back.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class VisualEffectReferences : ReferencesBase
{
	[SerializeField]
	private List<VisualEffectReferenceData> m_visualEffectReferenceDatas;

	public VisualEffectReferences()
    {
    }

	//*************************************************************************

	public override void UpdateList(IList dataList)
	{
		// Replaces the stored list; null entries and other types fail the is check and are
		// dropped.
		m_visualEffectReferenceDatas = new List<VisualEffectReferenceData>();

		for (int i = 0; i < dataList.Count; i++)
		{
			if (dataList[i] is VisualEffectReferenceData)
			{
				m_visualEffectReferenceDatas.Add(dataList[i] as VisualEffectReferenceData);
			}
		}
	}

	public override IList GetDataList()
	{
		return m_visualEffectReferenceDatas;
	}
}
