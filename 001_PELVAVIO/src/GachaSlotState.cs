/*
 * Serializable bundle of root, price, holdings, description and timer UI references for one gacha
 * slot state.
 */
using System;
using TMPro;
using UnityEngine;

[Serializable]
public class GachaSlotState
{
    public GameObject m_StateRoot;
    public ResourceDisplay m_PriceLabel;
    public ResourceDisplay m_YouHaveLabel;
    public TextMeshProUGUI m_DescriptionText;
    public TextMeshProUGUI m_TimerText;
}
