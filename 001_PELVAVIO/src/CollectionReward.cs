/*
 * Shows one score milestone of a collection reward: the needed score, the loot item, a bar scaled
 * by the fraction reached, and animator flags for the main, bonus and finished states.
 */
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using PELVAVIO.Client;
using TMPro;
using PELVAVIO.Client.Loot;

public class CollectionReward : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_scoreLabel;
    [SerializeField]
    private BasicUIItemDisplay m_loot;
    [SerializeField]
    private RectTransform m_bar;

    Animator m_animator;

    private float m_initalBarLenght;

    private bool m_initalized;

    /// <summary>
    /// Caches the bar's full width and the animator; SetData calls this itself when used before
    /// Unity has run Awake.
    /// </summary>
    private void Awake()
    {
        m_initalBarLenght = m_bar.GetWidth();
        m_animator = GetComponent<Animator>();
        m_initalized = true;
    }

    public void SetData(int neededScore, float barPercent, IInventoryItemSharedGameData item, bool mainReward, bool bonusReward)
    {
        if(!m_initalized)
        {
            Awake();
        }
        m_animator.SetBool("MainReward", mainReward);
        m_animator.SetBool("IsBonus", bonusReward);
        // A percent of 1 or more marks the milestone finished; for example, 0.5 gives half of the
        // cached width.
        m_animator.SetBool("Finished", barPercent >= 1);
        m_scoreLabel.text = neededScore.ToString();
        m_bar.SetWidth(m_initalBarLenght*barPercent);
        m_loot.SetItem(item);
    }
}
