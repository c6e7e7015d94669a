using UnityEngine;

/// <summary>
/// Handles changes of the team health bar in the game.
/// </summary>
public class FlockerTeamHealthBar : MonoBehaviour
{
  /// <summary>
  /// The animator which manages health bar's updates.
  /// </summary>
  [SerializeField] private Animator m_healthBarAnimator;

  /// <summary>
  /// The percentage value at which the health bar will be blinking to indicate that a teams health has reached a certain threshold.
  /// </summary>
  public float m_healthBarBlinkThreshold = 0.25f;

  /// <summary>
  /// The amount of loss which was summed during concurrent attacks.
  /// </summary>
  private int m_summedLoss;

  /// <summary>
  /// The current drawn percentage of the health bar.
  /// </summary>
  private float m_currentFillPercent = 1f;

  /// <summary>
  /// The last percentage, which was used as a reference to change the team health.
  /// </summary>
  private float m_lastHealthPercent = 1f;

  /// <summary>
  /// Change the team health and animate the change for percent amounts of health.
  /// </summary>
  /// <param name="percent">The amount of the maximum team health as a percentage between 0 and 1.</param>
  public void HealthChanged(float percent)
  {
    // Update the image representation
    m_healthBarAnimator.SetFloat("Health_Current", m_healthBarAnimator.GetFloat("Health_Updated"));
    // The value shown before this call becomes the start of the animated change, so the previous
    // target must be copied into Health_Current before being overwritten.
    m_healthBarAnimator.SetFloat("Health_Updated", percent);
    // Only losses are counted, in whole percent; a heal yields 0. Example: 0.80 to 0.55 adds 25 to
    // the summed loss.
    int lastLoss = Mathf.RoundToInt(Mathf.Max(0, (m_lastHealthPercent - percent) * 100f));
    m_summedLoss += lastLoss;

    // An unchanged percentage fires neither trigger.
    if (percent < m_lastHealthPercent)
    {
      m_healthBarAnimator.SetTrigger("Hit");
    }
    else if (percent > m_lastHealthPercent)
    {
      m_healthBarAnimator.SetTrigger("Heal");
    }

    m_lastHealthPercent = percent;

    // Only the object with this exact scene name drives the audio track change; renaming it
    // silently stops that.
    if (gameObject.name == "PlayerTeamHealth")
    {
      DIContainer.GetAudioManager().HandleDualTrackChange(percent);
    }
  }

  /// <summary>
  /// Updates the animator text percentage to be equal to the health.
  /// </summary>
  public void UpdateHealth()
  {
    // Nothing changed since SetInitalHealth was last called, so the summed loss stays pending for
    // a later update.
    if (m_healthBarAnimator.GetFloat("Health_Updated") == m_healthBarAnimator.GetFloat("Health_Initial"))
    {
      return;
    }

    m_healthBarAnimator.SetInteger("Health_Loss", m_summedLoss);
    m_healthBarAnimator.SetTrigger("HealthUpdate");
    // The loss is reset only after it has been shown, so several hits between updates are
    // displayed as one sum.
    m_summedLoss = 0;
  }

  /// <summary>
  /// Set the percentage which will be used for animating health changes.
  /// </summary>
  public void SetInitalHealth()
  {
    m_healthBarAnimator.SetFloat("Health_Initial", m_healthBarAnimator.GetFloat("Health_Updated"));
  }

  /// <summary>
  /// Sets all three animator values at once so no change animation plays, and leaves the summed
  /// loss untouched.
  /// </summary>
  public void UpdateHealthBarInstantly(float percentage)
  {
    m_healthBarAnimator.SetFloat("Health_Initial", percentage);
    m_healthBarAnimator.SetFloat("Health_Current", percentage);
    m_healthBarAnimator.SetFloat("Health_Updated", percentage);

    // Keeps the next HealthChanged comparison relative to the value set here.
    m_lastHealthPercent = percentage;
  }
}
