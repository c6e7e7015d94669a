/*
 * Counts combo hits during a turn and turns the count into a damage multiplier with UI feedback.
 * IncreaseComboHits scales incoming hits by the product of the registered hit modifiers and
 * updates the counter text. CalculateDamageModifier, run as a coroutine, consumes the count, looks
 * up a bonus percentage, passes 1 plus that percentage to CoreGamePlayBase.ApplyBoostDamage,
 * stores the count per team and plays the hide and result animations. RestoreLastCombo replays a
 * team's stored count. ActivateComboBonusOnFlocker flies the bonus label to a character and spawns
 * an effect there. The component registers itself in MonoBehaviourRegistry for the lifetime of its
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PELVAVIO.Shared.vLatest.BalancingData;


using TMPro;
using Chimera.UI;
public class ComboMeter : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_hitsCountText;

    [SerializeField]
    private TextMeshProUGUI m_hitsLabelText;

    [SerializeField]
    private TextMeshProUGUI m_comboResultText;

    [SerializeField]
    private TextMeshProUGUI m_damageBonusValueText;

    [SerializeField]
    private TextMeshProUGUI m_damageBonusLabelText;

    /// <summary>
    /// Running hit count of the current combo. CalculateDamageModifier zeroes it once it is
    /// consumed.
    /// </summary>
    private int m_hits = 0;
    //Animation
    [SerializeField]
    private Animator m_comboDisplay = null;

    [SerializeField]
    private Animator m_DamageModifierDisplay = null;

    [SerializeField]
    private Animator m_ComboResult = null;

    [SerializeField]
    private RectTransform m_motionTweenTarget = null;

    [SerializeField]
    private GameObject m_comboResultEffectPrefab = null;

    /// <summary>
    /// The effect instance currently attached to a character. Spawning a new one destroys the
    /// previous one first.
    /// </summary>
    public GameObject ComboEffect { get; set; }
    private Coroutine m_comboResultEffectCoroutine = null;

    [SerializeField]
    private CHMotionTween m_motionTween = null;

    private float m_damagePercent = 0f;
    private ComboDamageBonusBalancingData m_damageBonus;
    /// <summary>
    /// Last resolved combo count per team, written by CalculateDamageModifier and read by
    /// RestoreLastCombo.
    /// </summary>
    private Dictionary<FlockerTeam, int> m_lastComboHits = null;
    /// <summary>
    /// Named multipliers for incoming hits. GetComboHitModifier multiplies them together.
    /// </summary>
    private Dictionary<string, float> m_comboHitModifiers = new Dictionary<string, float>();
    /// <summary>
    /// Extra bonus percentage added to the next resolved combo, then cleared back to 0.
    /// </summary>
    public float OneTimeEffectDamageBonus { get; set; }
    public float ModifiedDamageBonus { get; set; }

    private CoreGamePlayBase m_coreGame = null;

    void Awake ()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<ComboMeter>(this);

        m_hitsCountText.text = string.Empty;
        m_hitsLabelText.text = string.Empty;
        m_comboResultText.text = string.Empty;
        m_damageBonusValueText.text = string.Empty;
        OneTimeEffectDamageBonus = 0f;
        m_lastComboHits = new Dictionary<FlockerTeam, int>();
    }

    void OnDestroy()
    {
        if(MonoBehaviourRegistry.Instance != null)
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<ComboMeter>();
    }


    public IEnumerator CalculateDamageModifier(bool withVisualRepresentation)
    {
        // With no hits, the boost is set back to a neutral 1 and nothing is shown. The team's
        // stored count keeps its old value.
        if(m_hits < 1)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().ApplyBoostDamage(1f);
            yield break;
        }

        // The count is copied and cleared before any yield, so hits added during the animations
        // start a fresh combo.
        int hits = m_hits;
        m_hits = 0;

        // The bonus row is looked up by the hit count as a string, so 7 hits uses id "7". When no
        // row exists, the id from the maximum_combo_hits global value is used instead.
        m_damageBonus = DIContainerBalancing.ComboDamageBonusBalancingDataProvider.GetBalancingData(hits.ToString());
        if(m_damageBonus == null)
        {
            int max = 1;
            if(!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("maximum_combo_hits", out max))
            {
                // A failed global lookup falls back to id 1.
                max = 1;
            }
            m_damageBonus = DIContainerBalancing.ComboDamageBonusBalancingDataProvider.GetBalancingData(max.ToString());
        }

        ModifiedDamageBonus = 0f;
        if (m_damageBonus != null)
        {
            ModifiedDamageBonus = m_damageBonus.DamageBonus;
        }
        ModifiedDamageBonus += OneTimeEffectDamageBonus;
        // Converts the percentage to a multiplier. A table bonus of 20 plus a one-time bonus of 5
        // gives 1 + 25 / 100 = 1.25.
        m_damagePercent = 1f + ModifiedDamageBonus / 100;


        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().ApplyBoostDamage(m_damagePercent);


        // CoreGamePlayBase is fetched from the registry once and cached for the team lookup.
        if(m_coreGame==null)
        {
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        }
        SetLastComboHitsForTeam(m_coreGame.m_CurrentFlockerTeam, hits);
        OneTimeEffectDamageBonus = 0f;

        m_comboDisplay.SetTrigger("Hide");

        // Waits until the counter animator has finished any transition and rests in its Hidden
        // state on layer 0.
        while(m_comboDisplay.IsInTransition(0) || !m_comboDisplay.GetCurrentAnimatorStateInfo(0).IsName("Hidden"))
        {
            yield return null;
        }

        if(withVisualRepresentation)
        {
            m_comboResultText.text = GetComboText(hits);
            m_ComboResult.SetInteger("Hits", hits);
            m_ComboResult.SetTrigger("Show");

            // First waits for the result animator to leave Hidden after Show. Without this loop,
            // the next loop would end at once, because the animator is still in Hidden.
            while(m_ComboResult.IsInTransition(0) || m_ComboResult.GetCurrentAnimatorStateInfo(0).IsName("Hidden"))
            {
                yield return null;
            }

            // Then waits for the result animation to return to Hidden. The coroutine ends early if
            // the animator is destroyed meanwhile.
            while(m_ComboResult != null && (m_ComboResult.IsInTransition(0) || !m_ComboResult.GetCurrentAnimatorStateInfo(0).IsName("Hidden")))
            {
                yield return null;
            }
        }
        

        // The bonus label only appears when visuals are on and the total bonus is positive.
        if(withVisualRepresentation && ModifiedDamageBonus > 0f)
        {
            SetDamageModifierText(ModifiedDamageBonus);
            ShowDamageModifier(true);
        }

    }

    private void SetDamageModifierText(float damage)
    {
        m_damageBonusLabelText.text = DIContainer.GetLocaService().Tr("combat_damagemodifier_label");
        // The value is shown with a leading "+" and a trailing "%", using the battle-stats number
        // format.
        m_damageBonusValueText.text = "+" + DIContainer.NumberFormatProvider.GetBattleStatsFormat(damage) + "%";
    }

    /// <summary>
    /// Does nothing unless a bonus row was resolved and the total bonus is positive. Showing also
    /// moves the tweened label back to its anchor. Hiding only fires when the animator is currently
    /// in Visible.
    /// </summary>
    public void ShowDamageModifier(bool f)
    {
        if (m_damageBonus != null && ModifiedDamageBonus > 0f)
        {
            if (f)
            {
                m_DamageModifierDisplay.SetTrigger("Show");
                RectTransform tempTransform = m_motionTween.GetComponent<RectTransform>();
                if (tempTransform != null)
                    tempTransform.anchoredPosition = Vector2.zero;
            }
            else
            {
                if (m_DamageModifierDisplay.GetCurrentAnimatorStateInfo(0).IsName("Visible"))
                {
                    m_DamageModifierDisplay.SetTrigger("Hide");
                }
            }

        }

    }

    private string GetComboText(int hits)
    {
        // Clamps the count to 0..10 and pads it to two digits, so 3 hits reads the "_03" key and
        // 14 hits reads the "_10" key.
        int clampedHits = Mathf.Clamp(hits, 0, 10);
        return DIContainer.GetLocaService().Tr("combat_comboresult_name_" + clampedHits.ToString("00"));
    }

    public void ActivateComboBonusOnFlocker(bool activate, FlockerCharacterController flocker)
    {
        // Ignored while the modifier label is hidden on its Visibility layer.
        if(m_DamageModifierDisplay.GetCurrentAnimatorStateInfo(m_DamageModifierDisplay.GetLayerIndex("Visibility")).IsName("Hidden"))
        {
            return;
        }
        if(activate)
        {
            UIChild child = GetComponentInParent<UIChild>();
            // Clearing the opposite trigger keeps a pending Deactivate from firing after this
            // Activate.
            m_DamageModifierDisplay.ResetTrigger("Deactivate");
            m_DamageModifierDisplay.SetTrigger("Activate");
            // Projects the character's center anchor from world to screen space, then divides by
            // the canvas scale factor to get canvas units for the tween target. This needs a
            // UIChild among the parents and a main camera.
            Vector3 position = Camera.main.WorldToScreenPoint(flocker.GetAssetController().m_AnchorCenter.position) / child.Canvas.scaleFactor;
            position.z = 0;
            m_motionTweenTarget.anchoredPosition = new Vector2(position.x, position.y);
            m_motionTween.m_EndTransform = m_motionTweenTarget;
            m_motionTween.Play();
            // The effect spawns halfway through the tween, so it appears as the label reaches the
            // character.
            m_comboResultEffectCoroutine = StartCoroutine(SpawnEffectOnFlocker(m_motionTween.m_DurationInSeconds * 0.5f, flocker));
        }
        else
        {
            // Tweens the label back to its parent and cancels an effect spawn that is still
            // waiting. An effect that has already spawned stays.
            m_motionTween.m_EndTransform = m_motionTween.transform.parent;
            m_motionTween.m_EndOffset = Vector3.zero;
            m_motionTween.Play();
            m_DamageModifierDisplay.ResetTrigger("Activate");
            m_DamageModifierDisplay.SetTrigger("Deactivate");
            if(m_comboResultEffectCoroutine!=null)
            {
                StopCoroutine(m_comboResultEffectCoroutine);
            }
        }
    }

    /// <summary>
    /// Counts down frame by frame using Time.deltaTime. It then replaces any existing ComboEffect
    /// with a new instance parented to the character's center anchor, with its local transform
    /// values kept because worldPositionStays is false.
    /// </summary>
    private IEnumerator SpawnEffectOnFlocker(float duration, FlockerCharacterController flocker)
    {
        while(duration > 0f)
        {
            yield return null;
            duration -= Time.deltaTime;
        }
        if(ComboEffect)
        {
            Destroy(ComboEffect);
            ComboEffect = null;
        }
        ComboEffect = Instantiate<GameObject>(m_comboResultEffectPrefab);
        ComboEffect.transform.SetParent(flocker.GetAssetController().m_AnchorCenter, false);
    }

    /// <summary>
    /// Clears both pending label triggers, plays Reset, puts the tween back at its anchor and
    /// cancels any waiting effect spawn.
    /// </summary>
    public void ResetComboTextPosition()
    {
        m_DamageModifierDisplay.ResetTrigger("Activate");
        m_DamageModifierDisplay.ResetTrigger("Deactivate");
        m_DamageModifierDisplay.SetTrigger("Reset");
        RectTransform tempTransform = m_motionTween.GetComponent<RectTransform>();
        if (tempTransform != null)
            tempTransform.anchoredPosition = Vector2.zero;
        if(m_comboResultEffectCoroutine!=null)
        {
            StopCoroutine(m_comboResultEffectCoroutine);
        }
    }

    //
    //Logic
    //------------------------------------------------------------------------
    //

    public enum ComboHitType
    {
        Default = 0,
        Critical = 1,
        Kill = 2,
        SpectatorPig = 3,
        SpectatorFlocker = 4
    }

    /// <summary>
    /// Increases the combo hits.
    /// We can set it to 0 it it is the first attack n the turn
    /// </summary> 
    public void IncreaseComboHits(int amount, bool withVisualRepresentation)
    {
        // The counter animation is reset only on the first visible hit of a combo, when the count
        // is still 0.
        if (withVisualRepresentation && m_comboDisplay != null && m_hits == 0)
        {
            m_comboDisplay.SetTrigger("Reset");
        }

        // Hits are scaled by the modifier product and rounded. Mathf.RoundToInt rounds halves to
        // even, so a single hit with a 0.5 modifier rounds to 0 and adds nothing.
        m_hits += Mathf.RoundToInt(amount * GetComboHitModifier());
        if (withVisualRepresentation)
        {
            m_hitsCountText.text = m_hits.ToString();
            // The singular label is used only when the count is exactly 1.
            if(m_hits == 1)
            {
                m_hitsLabelText.text = DIContainer.GetLocaService().Tr("combat_combodisplay_label");
            }
            else
            {
                m_hitsLabelText.text = DIContainer.GetLocaService().Tr("combat_combodisplay_label_plural");
            }
            if (m_comboDisplay != null)
            {
                m_comboDisplay.SetTrigger("Hit");
            }
            else
            {
                m_damageBonusValueText.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// The first value registered for a key wins. Later adds with the same key are ignored until
    /// that key is removed.
    /// </summary>
    public void AddComboHitModifier (string key, float modifier)
    {
        if (m_comboHitModifiers.ContainsKey(key))
        {
            return;
        }
        m_comboHitModifiers.Add(key, modifier);
    }

    public void RemoveComboHitModifier(string key)
    {
        if (!m_comboHitModifiers.ContainsKey(key))
        {
            return;
        }
        m_comboHitModifiers.Remove(key);
    }

    /// <summary>
    /// Returns the product of all modifier values, never below 0. Modifiers of 2 and 0.5 give 1,
    /// and an empty set gives 1.
    /// </summary>
    public float GetComboHitModifier ()
    {
        if (m_comboHitModifiers == null || m_comboHitModifiers.Count <= 0)
        {
            return 1f;
        }
        float outPut = 1f;
        foreach(KeyValuePair<string, float> kvp in m_comboHitModifiers)
        {
            outPut *= kvp.Value;
        }
        return Mathf.Max(0f, outPut);
    }

    /// <summary>
    /// Clears the current combo and sets the boost back to a neutral 1. It then replays the team's
    /// stored count through IncreaseComboHits, so any registered hit modifiers scale that count
    /// again. A team with nothing stored starts from 0.
    /// </summary>
    public void RestoreLastCombo(FlockerTeam team)
    {
        if(m_DamageModifierDisplay != null)
        {
            m_DamageModifierDisplay.SetTrigger("Hide");
        }
        m_hits = 0;
        m_damagePercent = 1f;
        m_damageBonus = null;
        ModifiedDamageBonus = 0f;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().ApplyBoostDamage(1f);


        IncreaseComboHits(GetLastComboHitsForTeam(team), true);
    }

    public int GetComboHits()
    {
        return m_hits;
    }

    /// <summary>
    /// Overwrites the count. IncreaseComboHits with 0 then only refreshes the display, and when the
    /// count is 0 it also replays the counter's Reset trigger.
    /// </summary>
    public void SetComboHits (int amount)
    {
        m_hits = amount;

        IncreaseComboHits(0, true);
    }

    public int GetLastComboHitsForTeam (FlockerTeam team)
    {
        if(!m_lastComboHits.ContainsKey(team))
        {
            return 0;
        }
        return m_lastComboHits[team];
    }

    /// <summary>
    /// One entry per team. Each resolved combo overwrites the previous count.
    /// </summary>
    private void SetLastComboHitsForTeam(FlockerTeam team, int hits)
    {
        if(!m_lastComboHits.ContainsKey(team))
        {
            m_lastComboHits.Add(team, 0);
        }
        m_lastComboHits[team] = hits;
    }

}
