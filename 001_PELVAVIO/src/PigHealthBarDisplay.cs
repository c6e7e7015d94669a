/*
 * Shows a health bar that follows a world object, previews incoming damage, then drains a trailing
 * change bar down to the new value. ShowPreviewBar drops the current bar to the post-damage fill
 * while the change and background bars keep the old fill. UpdateHealthBar plays the hit animation
 * and lowers the change bar frame by frame, with m_isChanging set during that drain. SetInactive
 * waits for the drain to end, then either keeps the bar up for large hits or hides it, destroying
 * the object once health is empty. Init sets the maximum health that every fraction divides by.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PigHealthBarDisplay : MonoBehaviour
{
    [SerializeField]
    private float m_emptySpeedPerFrame = 0.5f;

    [SerializeField]
    private Image m_healthCurrentBar;
    [SerializeField]
    private Image m_healthChangeBar;
    [SerializeField]
    private Image m_healthChangeBackgroundBar;

    [SerializeField]
    private Animator m_ActiveIndicator;

    private float m_targetValue;
    private float m_currentValue;
    private float m_delta;
    private float m_maxHealth;
    [SerializeField]
    private float m_minFill;

    private Transform m_toFollow;
    private Chimera.UI.UIChild m_uiChild;
    private Camera m_sceneryCamera;

    public bool m_isChanging;

    private RectTransform m_rectTransform;

    private float m_alwaysShowLimit;
    private float m_lastDamage;

    public bool m_FollowAllowed = true;

    private void Awake()
    {
        m_rectTransform = GetComponent<RectTransform>();
    }

    public void Init(float maxHealth)
    {
        if (m_healthCurrentBar != null)
            m_healthCurrentBar.fillAmount = 1;
        m_maxHealth = maxHealth;
    }

    public void SetAlwaysShowLimit(float alwaysShowLimit)
    {
        m_alwaysShowLimit = alwaysShowLimit;
    }

    public void ShowPreviewBar(float currentHealth, float damage)
    {
        SetActive();
        m_lastDamage = damage;
        // With current 30, damage 20 and max 100, the target is 0.1. If m_minFill is 0.15, the bar
        // shows 0.15.
        var targetFillValue = (currentHealth - damage) / m_maxHealth;

        if (m_healthCurrentBar != null)
        {
            // A lethal preview, with a target of zero or below, ignores m_minFill and shows an
            // empty bar.
            var fillTarget = targetFillValue <= 0f ? 0f : m_minFill;
            m_healthCurrentBar.fillAmount = Mathf.Max(fillTarget, targetFillValue);
        }

        if (m_healthChangeBar != null)
        {
            m_healthChangeBar.fillAmount = Mathf.Max(m_minFill, currentHealth / m_maxHealth);
            m_healthChangeBackgroundBar.fillAmount = m_healthChangeBar.fillAmount;
        }

        if (m_ActiveIndicator != null)
            m_ActiveIndicator.SetBool("PreviewDamage", true);
    }

    public void HidePreviewBar()
    {
        SetInactive();
    }

    public void UpdateHealthBar()
    {
        // The coroutine is started and stopped by name, so a repeated hit restarts the drain
        // instead of running two coroutines on the same bars.
        StopCoroutine("UpdateHealthBarAsync");

        m_isChanging = true;
        StartCoroutine("UpdateHealthBarAsync");
    }

    private IEnumerator UpdateHealthBarAsync()
    {
        m_ActiveIndicator.SetBool("PreviewDamage", false);
        m_ActiveIndicator.SetTrigger("Hit");
        // Evaluating the Animator for zero seconds applies the Hit trigger now, so the wait below
        // does not pass at once on the old Default state.
        m_ActiveIndicator.Update(0f);

        // Waits until layer 1 has left its transition and is back in Default, which means the hit
        // animation has ended.
        while (m_ActiveIndicator.IsInTransition(1) || !m_ActiveIndicator.GetCurrentAnimatorStateInfo(1).IsName("Default"))
            yield return new WaitForEndOfFrame();

        do
        {
            m_healthChangeBar.fillAmount -= Time.deltaTime * m_emptySpeedPerFrame;
            // The change bar is clamped so it never drops below the current bar. The loop ends
            // once the two are within 0.001.
            if (m_healthChangeBar.fillAmount <= m_healthCurrentBar.fillAmount)
                m_healthChangeBar.fillAmount = m_healthCurrentBar.fillAmount;
            
            m_healthChangeBackgroundBar.fillAmount = m_healthChangeBar.fillAmount;

            yield return null;
        } while (System.Math.Abs(m_healthChangeBar.fillAmount - m_healthCurrentBar.fillAmount) > 0.001f);

        m_isChanging = false;
    }

    public void SetActive()
    {
        if (m_ActiveIndicator != null)
            m_ActiveIndicator.SetBool("Show", true);
    }

    public void SetInactive()
    {
        StopCoroutine("HideWhenNotCurrentlyChanging");
        if(gameObject.activeInHierarchy)
            StartCoroutine("HideWhenNotCurrentlyChanging");
    }

    public IEnumerator HideWhenNotCurrentlyChanging()
    {
        while (m_isChanging)
            yield return new WaitForEndOfFrame();

        // When a positive always-show limit is reached by the last damage and both bars still have
        // fill, the bar stays visible. All three bars snap to the change bar's fill, raised to at
        // least m_minFill.
        if (m_alwaysShowLimit > 0f && m_alwaysShowLimit <= m_lastDamage && m_healthChangeBar.fillAmount > 0f && m_healthCurrentBar.fillAmount > 0f)
        {
            m_healthCurrentBar.fillAmount = Mathf.Max(m_minFill, m_healthChangeBar.fillAmount);
            m_healthChangeBar.fillAmount = m_healthCurrentBar.fillAmount;
            m_healthChangeBackgroundBar.fillAmount = m_healthCurrentBar.fillAmount;
            yield break;
        }

        if (m_ActiveIndicator != null)
            m_ActiveIndicator.SetBool("Show", false);

        // Only a fully empty bar goes on to destruction. Otherwise, setting Show to false just
        // hides it.
        if (m_healthChangeBar.fillAmount != m_healthCurrentBar.fillAmount || m_healthCurrentBar.fillAmount != 0f)
            yield break;
        
        // Waits for layer 0 to reach Hidden, so the fade-out finishes before the object is
        // removed.
        while (m_ActiveIndicator != null && !m_ActiveIndicator.GetCurrentAnimatorStateInfo(0).IsName("Hidden"))
            yield return new WaitForEndOfFrame();

        Destroy(gameObject);
    }

    public void SetFollowTransform(Transform toFollow, Chimera.UI.UIChild uichild, Camera sceneryCam, Camera interfaceCamera)
    {
        m_toFollow = toFollow;
        m_uiChild = uichild;
        m_sceneryCamera = sceneryCam;
    }

    private void Update()
    {
        if (!m_FollowAllowed || !m_toFollow)
            return;

        Vector2 position = m_sceneryCamera.WorldToScreenPoint(m_toFollow.position) / m_uiChild.CanvasScale;
        m_rectTransform.anchoredPosition = position;
    }
}
