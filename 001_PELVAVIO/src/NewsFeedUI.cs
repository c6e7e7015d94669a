using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using Chimera.PiggyMonetizationPlus;
using UnityEngine;

/// <summary>
/// A backend script responsible for flipping between showing any given news feed.
/// This script also computes the normalized screen rectangle the feeds are registered at.
/// </summary>
public class NewsFeedUI : MonoBehaviour
{
	[SerializeField]
	private Animator m_loadingSpinner;

	[SpaceAttribute(5)]
	[SerializeField]
	private Transform m_topLeftCorner;
	[SerializeField]
	private Transform m_bottomRightCorner;

	[SerializeField]
	private List<string> m_feedIds = new List<string>();

	private Chimera.UI.UIRoot m_uiRoot;
	/// <summary>
	/// A value of -1 means no feed is selected, so the next ShowFeed call for any valid index goes
	/// ahead.
	/// </summary>
	private int m_currentFeed = -1;
	private List<int> m_loading = new List<int>();
	private List<int> m_registered = new List<int>();
	private bool m_toonsOpenedOnce = false;
	private float m_manualTabSwitchDelay = 0.25f;
	private int m_invokingIndex = 3;

	#region Public API

	public void Init(Chimera.UI.UIRoot uiRoot)
	{
		m_uiRoot = uiRoot;
	}

	public void ShowFeed(int index)
	{
		if (m_currentFeed == index)
		{
			DIContainer.Logger.Log(GetType(), "Feed is already being shown, ignoring consecutive call.");
			return;
		}

		// The old feed is hidden before the index is checked, so an invalid index still hides
		// whatever was showing.
		HideFeed(m_currentFeed);

		if (index < 0 || index >= m_feedIds.Count)
		{
			DIContainer.Logger.Log(GetType(), "Provided feed id is invalid, ignoring call.");
			return;
		}

		// The previous index is passed on so the coroutine can wait for that ad to settle before
		// showing the new one.
		int previousIndex = m_currentFeed;
		m_currentFeed = index;
		StartCoroutine(LoadAndShowFeed(index, previousIndex));
		if (m_feedIds[index] == "NewsFeed.toons") {
			m_invokingIndex = index;
			m_toonsOpenedOnce = false;
			// This polls every 0.5 s after a 1 s delay to catch the Toons view being opened and
			// then closed again.
			InvokeRepeating("CheckIfToonsClosed", 1.0f, 0.5f);
		}
		else{
			CancelInvoke("CheckIfToonsClosed");
		}
	}

	public void CheckIfToonsClosed()
	{
		// The poll has to see the view open once before a closed state counts, so it does not fire
		// before the view appears.
		if(!m_toonsOpenedOnce && DIContainerHatch.HatchAdsManager.IsToonsOpened())
		{
			m_toonsOpenedOnce = true;
		}

		if(m_toonsOpenedOnce && !DIContainerHatch.HatchAdsManager.IsToonsOpened())
		{
			m_toonsOpenedOnce = false;
			// The index is reset first because ShowFeed ignores a call for the feed already marked
			// current.
			ResetIndex();
			ShowFeed(m_invokingIndex);
		}
	}

	private IEnumerator LoadAndShowFeed(int index, int previousIndex)
	{
		// A second request for a feed that is still loading only re-shows the spinner and returns.
		if (m_loading.Contains(index))
		{
			// This feed is actively loading, so don't do anything.
			// The UI should already be showing a loading spinner.
			// However, if the spinner staggers, we need to show it again.
			if (m_loadingSpinner != null)
			{
				m_loadingSpinner.SetTrigger("Show");
			}

			yield break;
		}

		// Let the previous ad to show finish everything before switching.
		AdEntity adState = null;
		if (IsValidIndex(previousIndex))
		{
			DIContainerHatch.HatchAdsManager.TryGetAdState(m_feedIds[previousIndex], out adState);
			if (adState != null)
			{
				// The wait ends on Ready as well, so a previous feed that never reached Shown does
				// not block the switch.
				yield return new WaitUntil(() => adState.status.EqualsIgnoreCase("Hidden")
													|| adState.status.EqualsIgnoreCase("Failed")
													|| adState.status.EqualsIgnoreCase("Ready"));
			}
		}

		//manual delay to ensure correct switching between feeds
		if (m_manualTabSwitchDelay > 0)
		{
			yield return new WaitForSeconds(m_manualTabSwitchDelay);
		}

		DIContainerHatch.HatchAdsManager.TryGetAdState(m_feedIds[index], out adState);
		// A registered feed that is now Failed is dropped, so the block below registers it again.
		if (m_registered.Contains(index) && adState != null && adState.status.EqualsIgnoreCase("Failed"))
		{
			// Previously loaded feed is no longer valid.
			m_registered.Remove(index);
		}

		if (!m_registered.Contains(index))
		{
			if (m_loadingSpinner != null)
			{
				m_loadingSpinner.SetTrigger("Show");
			}
			// Add the index to the list of loading feeds.
			m_loading.Add(index);

			// If this feed has not been registered yet, then continue loading it.
			RegisterNormalizedFeed(m_feedIds[index]);

			while(adState == null)
			{
				DIContainerHatch.HatchAdsManager.TryGetAdState(m_feedIds[index], out adState);
				if (adState == null)
					yield return null; // Wait until we can retreive ad state.
			}

			// This has no timeout, so a feed that never reaches Ready keeps its index in m_loading
			// until ClearLoading runs.
			yield return new WaitWhile(() => !adState.status.EqualsIgnoreCase("Ready"));

			// Load the feed, then show it.
			m_loading.Remove(index);
			m_registered.Add(index);
		}

		// Only show the feed if the selected index is still the same.
		// Otherwise this frame's index has already been deemed invalid.
		if (m_currentFeed == index)
		{
			// Show the feed.
			DIContainerHatch.HatchAdsManager.ShowAd(m_feedIds[index]);

			while(adState == null)
			{
				DIContainerHatch.HatchAdsManager.TryGetAdState(m_feedIds[index], out adState);
				if (adState == null)
					yield return null; // Wait until we can retreive ad state.
			}

			yield return new WaitWhile(() => !adState.status.EqualsIgnoreCase("Shown") && !adState.status.EqualsIgnoreCase("Failed"));
		}
		else
		{
			DIContainer.Logger.Log(GetType(), "Not showing news feed since current index is different. (current=" + m_currentFeed + ", this=" + index + ")");
		}

		// The spinner stays up if the feed now current is still loading in another coroutine.
		if (!m_loading.Contains(m_currentFeed) && m_loadingSpinner != null)
		{
			m_loadingSpinner.SetTrigger("Hide");
		}
	}

	public void HideCurrentFeed()
	{
		HideFeed(m_currentFeed);
	}

	public void HideFeed(int index)
	{
		if (index < 0 || index >= m_feedIds.Count)
		{
			// Invalid feed index.
			return;
		}

		// A feed that is still loading may not be registered on the ads side yet, so it is not
		// hidden.
		if (m_loading.Contains(index))
		{
			// We do not have the feed ID registered, so hide
			// won't work on it.
			return;
		}

		// Hide the specified feed.
		DIContainerHatch.HatchAdsManager.HideAd(m_feedIds[index]);
	}

	public void ResetIndex()
	{
		m_currentFeed = -1;
	}

	public bool IsValidIndex(int index)
	{
		return index >= 0 && index < m_feedIds.Count;
	}

	// UV0 gets converted to a z reversed display.
	//
	// A rectangle in UV0 (0, 0) is bottom left, and (1, 1) is top right.
	// A rectangle in screen coordinates (0, 0) is top left, and (1, 1) is bottom right.
	private Rect GetNormalizedRect()
	{
		Vector3 topLeft = m_uiRoot.m_InterfaceCamera.WorldToViewportPoint(m_topLeftCorner.position);
		Vector3 bottomRight = m_uiRoot.m_InterfaceCamera.WorldToViewportPoint(m_bottomRightCorner.position);

		topLeft.y = 1.0f - topLeft.y;
		bottomRight.y = 1.0f - bottomRight.y;

		Rect returnRect = new Rect();

		returnRect.xMin = topLeft.x;
		returnRect.xMax = bottomRight.x;

		// Force 16:9 for newsfeed if we're not in 16:9
		returnRect.height = returnRect.width * Screen.width * 0.5625f / Screen.height;

		// The rect is centred on the midpoint between the two corners, so the forced height grows
		// or shrinks evenly above and below.
		returnRect.y = topLeft.y + (bottomRight.y - topLeft.y) / 2f;
		returnRect.y -= (returnRect.height / 2f);

		return returnRect;
	}

	#endregion Public API

	public string GetFeedIdentifier(int index)
	{
		if (index < 0 || index >= m_feedIds.Count)
		{
			return string.Empty;
		}

		return m_feedIds[index];
	}

	public void ClearLoading()
	{
		m_loading.Clear();
	}

	public void RegisterNormalizedFeed(string identifier)
	{
		Rect correctedNormalizedRect = GetNormalizedRect();
		DIContainerHatch.HatchAdsManager.RegisterPlacementNormalized(identifier,
									  correctedNormalizedRect.x,
									  correctedNormalizedRect.y,
									  correctedNormalizedRect.width,
									  correctedNormalizedRect.height);
	}
}
