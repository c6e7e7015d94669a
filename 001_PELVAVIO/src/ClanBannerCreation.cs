/*
 * Runs a banner editor with three categories: icon, pattern and border. One pool of child banners
 * under m_bannerRoot is reused for whichever category is open. Each child shows the current
 * choices, with only the open category varied by the child's position. InitializeBanner copies the
 * three IDs from an existing banner and opens the icon category. The SetEdit methods resize and
 * repaint the pool through PrepareBannerAmount. BannerClicked, called by a child with its sibling
 * index, stores that index for the open category and refreshes the selection marks and the
 * preview. GetBanner packs the three IDs into a new ClanBanner.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using PELVAVIO.Shared.vLatest.Generic;

public class ClanBannerCreation : MonoBehaviour, IDragHandler, IEndDragHandler
{
	[SerializeField]
	private GameObject m_bannerPrefab;

	[SerializeField]
	private Transform m_bannerRoot;

	[SerializeField]
	private GameObject m_selection;

	[SerializeField]
	private AnimationCurve m_scalingCurve;

	[SerializeField]
	private float m_effectDistance;

	[SerializeField]
	private AnimatedToggle m_iconTabReset;

	[SerializeField]
	private SnapBanner m_snapBanner;

	[SerializeField]
	private ClanBannerElement m_previewBanner;

	//Icon, Pattern, Border
	private int m_iconCount = 20;

	/// <summary>
	/// Number of options per category; PrepareBannerAmount makes exactly this many children active
	/// when that category is opened.
	/// </summary>
	private int m_patternCount = 9;

	private int m_borderCount = 11;

	public enum BannerCategory
	{
		Icon,
		Pattern,
		Border
	}

	/// <summary>
	/// Decides which of the three IDs BannerClicked overwrites; each SetEdit method sets it.
	/// </summary>
	private BannerCategory m_currentCategory;

	private int m_iconID;

	private int m_patternID;

	private int m_borderID;

	private Camera m_UICam;

	private float m_midPoint;

	public void Start ()
	{
		MonoBehaviourRegistry.Instance.AddMonoBehaviour<ClanBannerCreation> (this);
	}

	public void Update ()
	{
		UpdateBanners ();
	}

	public void InitializeBanner (ClanBanner banner)
	{
		m_iconID = banner.IconID;
		m_patternID = banner.PatternID;
		m_borderID = banner.BorderID;

		// The icon category is opened first, so the icon tab toggle is switched on to match.
		SetEditIcon (true);
		m_iconTabReset.isOn = true;
		m_previewBanner.SetData (banner);
	}

	private float GetBannerScreenPositionX (int index)
	{
		return RectTransformUtility.WorldToScreenPoint (m_UICam, m_bannerRoot.GetChild (index).position).x;
	}

	/// <summary>
	/// Picks the active child whose screen x is closest to m_midPoint, skipping inactive children;
	/// if none is active it logs an error and returns 0.
	/// </summary>
	private int FindNearestBanner ()
	{
		int index = -1;

		float nearestDistance = float.MaxValue;

		for (int i = 0; i < m_bannerRoot.childCount; ++i)
		{
			//Filter inactive
			if (!m_bannerRoot.GetChild (i).gameObject.activeSelf)
				continue;

			float distance = Mathf.Abs (GetBannerScreenPositionX (i) - m_midPoint);

			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				index = i;
			}
		}

		if (index == -1)
		{
			DebugLog.Error ("ClanBannerCreation: Unable to find the closest banner. Children: " + m_bannerRoot.childCount);
			index = 0;
		}

		return index;
	}

	public void SetEditIcon (bool initial = false)
	{
		m_currentCategory = BannerCategory.Icon;
		PrepareBannerAmount (m_iconCount);

		// Active children are numbered in sibling order, so the n-th active child shows icon n
		// with the current pattern and border.
		int targetIndex = 0;
		foreach (Transform i in m_bannerRoot)
		{
			if (!i.gameObject.activeSelf)
				continue;

			i.GetComponent<ClanBannerElement> ().SetPattern (m_patternID);
			i.GetComponent<ClanBannerElement> ().SetBorder (m_borderID);
			i.GetComponent<ClanBannerElement> ().SetIcon (targetIndex);
			targetIndex++;
		}
		// The mark goes on the child whose sibling index equals the stored icon ID. This matches
		// targetIndex because PrepareBannerAmount keeps the active children at the front.
		for (int i = 0; i < m_bannerRoot.childCount; ++i)
			m_bannerRoot.GetChild (i).GetComponent<ClanBannerElement> ().SetSelected (i == m_iconID);
	}

	/// <summary>
	/// Same steps as SetEditIcon, but the pattern varies across children while the icon and border
	/// stay fixed.
	/// </summary>
	public void SetEditPattern ()
	{
		m_currentCategory = BannerCategory.Pattern;
		PrepareBannerAmount (m_patternCount);

		int targetIndex = 0;
		foreach (Transform i in m_bannerRoot)
		{
			if (!i.gameObject.activeSelf)
				continue;

			i.GetComponent<ClanBannerElement> ().SetPattern (targetIndex);
			i.GetComponent<ClanBannerElement> ().SetBorder (m_borderID);
			i.GetComponent<ClanBannerElement> ().SetIcon (m_iconID);
			targetIndex++;
		}
		for (int i = 0; i < m_bannerRoot.childCount; ++i)
			m_bannerRoot.GetChild (i).GetComponent<ClanBannerElement> ().SetSelected (i == m_patternID);
	}

	/// <summary>
	/// Same steps as SetEditIcon, but the border varies across children, which also changes their
	/// colors.
	/// </summary>
	public void SetEditBorder ()
	{
		m_currentCategory = BannerCategory.Border;
		PrepareBannerAmount (m_borderCount);

		int targetIndex = 0;
		foreach (Transform i in m_bannerRoot)
		{
			if (!i.gameObject.activeSelf)
				continue;

			i.GetComponent<ClanBannerElement> ().SetPattern (m_patternID);
			i.GetComponent<ClanBannerElement> ().SetBorder (targetIndex);
			i.GetComponent<ClanBannerElement> ().SetIcon (m_iconID);
			targetIndex++;
		}
		for (int i = 0; i < m_bannerRoot.childCount; ++i)
			m_bannerRoot.GetChild (i).GetComponent<ClanBannerElement> ().SetSelected (i == m_borderID);
	}

	private void SaveChangedState ()
	{
	}

	/// <summary>
	/// Leaves exactly count children active, the first count in sibling order, and never destroys
	/// any. Example: with 20 children and count 9, children 0 to 8 stay active and 9 to 19 are
	/// hidden. Going back to count 20 reactivates all of them and creates none.
	/// </summary>
	private void PrepareBannerAmount (int count)
	{
		int addInactive = count - m_bannerRoot.childCount;
		if (addInactive == 0)
		{
			foreach (Transform banner in m_bannerRoot)
				banner.gameObject.SetActive (true);

			return;
		}

		if (addInactive > 0)
		{
			foreach (Transform banner in m_bannerRoot)
				banner.gameObject.SetActive (true);

			for (int i = 0; i < addInactive; i++)
				CreateNewBanner ();
		}
		else if (addInactive < 0)
		{
			int c = 0;
			foreach (Transform banner in m_bannerRoot)
			{
				// c < count keeps the front children active, so a child's sibling index equals its
				// option number.
				banner.gameObject.SetActive ((c < count));
				c++;
			}
		}
	}

	/// <summary>
	/// Reparenting can change local scale and rotation, so both are reset. The z of the anchored
	/// position is zeroed to keep the new banner in the UI plane.
	/// </summary>
	public void CreateNewBanner ()
	{
		GameObject obj;
		obj = (GameObject)Instantiate (m_bannerPrefab);

		obj.transform.SetParent (m_bannerRoot);
		obj.transform.localScale = new Vector3 (1, 1, 1);
		obj.transform.localRotation = Quaternion.identity;
		Vector3 localPos = obj.transform.localPosition;
		localPos.z = 0f;
		obj.GetComponent<RectTransform> ().anchoredPosition3D = localPos;
	}

	public void UpdateBanners ()
	{
	}

	/// <summary>
	/// Builds a fresh ClanBanner from the IDs held now, whichever category is open.
	/// </summary>
	public ClanBanner GetBanner ()
	{
		SaveChangedState ();

		return new ClanBanner ()
		{
			IconID = m_iconID,
			BorderID = m_borderID,
			PatternID = m_patternID
		};
	}

	public void OnDrag (PointerEventData eventData)
	{
	}

	public void OnEndDrag (PointerEventData eventData)
	{
	}

	/// <summary>
	/// index is the clicked child's sibling index, which equals the option number. Example: in the
	/// pattern category, clicking the fourth child sets m_patternID to 3.
	/// </summary>
	public void BannerClicked (int index)
	{
		switch (m_currentCategory)
		{
			case BannerCategory.Border:
				m_borderID = index;
				break;

			case BannerCategory.Icon:
				m_iconID = index;
				break;

			case BannerCategory.Pattern:
				m_patternID = index;
				break;

			default:
				break;
		}

		// Only the clicked child keeps a mark; SetSelected(true) on an already marked child does
		// nothing.
		for (int i = 0; i < m_bannerRoot.childCount; ++i)
			m_bannerRoot.GetChild (i).GetComponent<ClanBannerElement> ().SetSelected (index == i);

		// The preview is rebuilt from all three IDs so it shows the combined result.
		ClanBanner banner = new ClanBanner ();
		banner.BorderID = m_borderID;
		banner.IconID = m_iconID;
		banner.PatternID = m_patternID;
		m_previewBanner.SetData (banner);
	}
}
