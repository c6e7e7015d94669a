/*
 * Turns a zero-based banner index into a background or pattern color. It looks up a key made of a
 * prefix and the index plus m_idCorrection, padded to two digits, and falls back to black or white
 * when no entry exists.
 */
using UnityEngine;

public class ClanBannerColors : MonoBehaviour
{
	private ColorReferences m_colorReferences;

	[SerializeField]
	private string m_backgroundColorId = "ClanBanner_Background_";

	[SerializeField]
	private string m_patternColorId = "ClanBanner_Pattern_";

	[SerializeField]
	private int m_idCorrection = 1;

	private void Awake ()
	{
		m_colorReferences = ColorReferencesAccessor.m_ColorReferences;
	}

	public Color GetBackgroundColor (int index)
	{
		ColorData colorData = null;
		// With the default correction of 1, index 0 looks up ClanBanner_Background_01 and index 9
		// looks up ClanBanner_Background_10.
		if (!ColorReferencesAccessor.m_ColorReferences.TryGetData (m_backgroundColorId + (index + m_idCorrection).ToString ("00"), out colorData))
			return Color.black;

		return colorData.m_Color;
	}

	public Color GetPatternColor (int index)
	{
		ColorData colorData = null;
		if (!ColorReferencesAccessor.m_ColorReferences.TryGetData (m_patternColorId + (index + m_idCorrection).ToString ("00"), out colorData))
			return Color.white;

		return colorData.m_Color;
	}
}
