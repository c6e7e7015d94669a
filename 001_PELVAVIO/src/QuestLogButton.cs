/*
 * Holds optional inspector references for a quest log entry and, in Awake, caches the Animator on
 * the same object, which is null if none is attached.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class QuestLogButton : MonoBehaviour
{
	[Header("Not Mandatory")]
	public Image m_Icon;
	public Image m_AdditionalIcon;
	public TextMeshProUGUI m_UpdateDescription;
	public TextMeshProUGUI m_UpdateTotalProgress;
	public TextMeshProUGUI m_UpdateDelta;

	[HideInInspector]
	public Animator m_Animator;

	public void Awake()
	{
		m_Animator = GetComponent<Animator>();
	}
}
