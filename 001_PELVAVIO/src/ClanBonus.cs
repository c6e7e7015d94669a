/*
 * Shows one clan perk bonus. A non-zero bonus shows the header, the current value and a localized
 * description with {amount} replaced by the bonus. A zero bonus hides the header and shows an
 * empty text, whose key is chosen by the current flag.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClanBonus : MonoBehaviour
{
	[SerializeField]
	private GameObject m_header;

	[SerializeField]
	private Image m_icon;

	[SerializeField]
	private TextMeshProUGUI m_amount;

	[SerializeField]
	private TextMeshProUGUI m_effect;

	public void SetData (int bonus, int currentValue, bool current)
	{
		if (bonus == 0)
		{
			SetEmpty (current);
			return;
		}
		m_header.SetActive (true);

		m_amount.text = currentValue.ToString ();

		Dictionary<string, string> paramDict = new Dictionary<string, string> ();
		paramDict["{amount}"] = bonus.ToString ();

		if (m_effect != null)
		{
			m_effect.text = DIContainer.GetLocaService ().Tr ("social_clan_perk_personal_desc", paramDict);
		}
	}

	public TextMeshProUGUI GetAmountLabel ()
	{
		return m_amount;
	}

	void SetEmpty (bool current)
	{
		m_header.SetActive (false);
		// Unlike SetData, the empty case logs an error when the effect label is missing.
		if(m_effect == null)
		{
			DebugLog.Error(GetType(), "Cannot find the effect label on the Clan Bonus");
			return;
		}
		if(current)
		{
			string text = DIContainer.GetLocaService().Tr("social_clan_perk_personal_current_empty");
			m_effect.text = text;
		}
		else
		{
			m_effect.text = DIContainer.GetLocaService().Tr("social_clan_perk_personal_next_empty");
		}
	}
}
