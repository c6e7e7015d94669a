using System;
using UnityEngine;

public class TimeSynchronizer : MonoBehaviour
{
	#region Fields

	[SerializeField]
	private float m_retryTimeInSec = 5;
	private bool m_initialized = false;
	private DateTime m_trustedTime;

	#endregion
	#region Init

	public void Init()
	{
		m_initialized = true;
	}

	#endregion
	#region Unity Event Handling

	public void OnApplicationPause(bool pause)
	{
        if (m_initialized && pause == false)
		{
			RequestServerTime();
		}
	}

	public void OnApplicationFocus(bool focus)
	{
        if (m_initialized && focus)
		{
			RequestServerTime();
		}
	}

	#endregion
	#region Server Time Request

	/// <summary>
	///     Issues a new time request, and invokes another on occasion to make sure every request succeeds.
	/// </summary>
	private void RequestServerTime()
	{
		// Cancelling first ensures only one retry loop runs even if pause and focus events both
		// fire on resume.
		CancelInvoke("InvokeRequestServerTime");
		DIContainer.TimingService.RequestTimeFromServer();
		// First retry after m_retryTimeInSec, then every m_retryTimeInSec; at 5 s, checks run at 5
		// s, 10 s, 15 s and so on until trusted time is available.
		InvokeRepeating("InvokeRequestServerTime", m_retryTimeInSec, m_retryTimeInSec);
	}

	/// <summary>
	///     Issues a new time request, which stops itself if it has succeeded.
	/// </summary>
	private void InvokeRequestServerTime()
	{
        if (!m_initialized)
		{
			return;
		}

		// Once a trusted time exists, the retry loop stops; otherwise a new request is sent on
		// every tick.
		if (DIContainer.TimingService.TryGetTrustedTime(out m_trustedTime))
		{
			CancelInvoke("InvokeRequestServerTime");
		}
		else
		{
			DIContainer.TimingService.RequestTimeFromServer();
		}
	}

	#endregion
}
