/*
 * Adds a state label and a timer group to the quest log entry; each setter does nothing when its
 * reference is unset.
 */
using UnityEngine;
using TMPro;

public class QuestLogEventButton : QuestLogButton
{
	public TextMeshProUGUI m_StateLabel;

	public CanvasGroup m_TimerGroup;

	public void SetState(string state)
	{
		if (m_StateLabel != null)
			m_StateLabel.text = state;
	}

	public void ShowTimer(bool show)
	{
		if (m_TimerGroup != null)
			m_TimerGroup.alpha = show ? 1 : 0;
	}
}
