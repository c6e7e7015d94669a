/*
 * Draws one clan banner from three IDs. The pattern and icon IDs choose sprites by name from the
 * sprite asset provider. The border ID chooses the border and pattern tint colors through the
 * ClanBannerColors component on the same object. The element also passes its sibling index to
 * ClanBannerCreation when clicked and shows or removes a selection marker.
 */
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClanBannerElement : MonoBehaviour
{
	[SerializeField]
	private Image m_pattern;

	[SerializeField]
	private Image m_border;

	[SerializeField]
	private Image m_icon;

	private Animator m_animator;
	private bool m_initialized;

	private ClanBannerColors m_colors;

	private ClanBannerCreation m_clanBannerCreation;

	[SerializeField]
	private GameObject m_selectedPrefab;
	private Animator m_selectedAnimator;

	public void Awake ()
	{
		m_animator = GetComponent<Animator> ();
		m_colors = GetComponent<ClanBannerColors> ();
	}

	private void Start ()
	{
		m_clanBannerCreation = MonoBehaviourRegistry.Instance.GetComponent<ClanBannerCreation> ();
	}

	public void SetData (ClanBanner banner)
	{
		// A null banner hides the object instead of drawing it.
		gameObject.SetActive (banner != null);

		if (banner == null)
			return;

		SetPattern (banner.PatternID);
		SetIcon (banner.IconID);
		SetBorder (banner.BorderID);
	}

	public void SetPattern (int patternID)
	{
		// IDs are zero-based and asset names start at 01, so pattern 0 loads
		// ClanBanner_Pattern_01.
		m_pattern.sprite = DIContainer.GetAssetProvider ("AssetProviderSprites").GetObject ("ClanBanner_Pattern_" + (patternID + 1).ToString ("00")) as Sprite;
	}

	public void SetBorder (int borderID)
	{
		// Fetched here as well in case SetBorder runs before Awake has cached the component.
		if (m_colors == null)
			m_colors = GetComponent<ClanBannerColors> ();
		// One border ID picks both colors, so a border change also recolors the pattern.
		m_border.color = m_colors.GetBackgroundColor (borderID);
		m_pattern.color = m_colors.GetPatternColor (borderID);
	}

	public void SetIcon (int iconID)
	{
		m_icon.sprite = DIContainer.GetAssetProvider ("AssetProviderSprites").GetObject ("ClanBanner_Icon_" + (iconID + 1).ToString ("00")) as Sprite;
	}

	public void SetScale (float amount)
	{
		if (m_animator != null)
		{
			m_animator.SetFloat ("Scale", amount);
		}
	}

	public void BannerClicked ()
	{
		if (m_clanBannerCreation == null)
		{
			m_clanBannerCreation = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanBannerCreation> ();
		}
		// The sibling index serves as the option number for the open category.
		m_clanBannerCreation.BannerClicked (transform.GetSiblingIndex ());
	}

	public void SetSelected (bool state)
	{
		if (state)
		{
			// One marker per banner; a repeated select call is ignored.
			if (m_selectedAnimator != null)
				return;

			var obj = Instantiate (m_selectedPrefab);
			obj.transform.SetParent (transform);
			obj.transform.localScale = new Vector3 (1, 1, 1);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.position = Vector3.zero;
			obj.transform.localPosition = Vector3.zero;
			obj.GetComponent<RectTransform> ().sizeDelta = Vector2.zero;
			m_selectedAnimator = obj.GetComponent<Animator> ();
		}

		else
		{
			if (m_selectedAnimator == null)
				return;

			// Dropping the reference lets a later select create a new marker while the old one
			// plays its Remove animation.
			m_selectedAnimator.SetTrigger ("Remove");
			m_selectedAnimator = null;
		}
	}
}
