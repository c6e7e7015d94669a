using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class JumpSettings
{
  /// <summary>
  /// A name id of this jumping configuration.
  /// </summary>
  public string m_Name;

  [Header("Motion")]
  /// <summary>
  /// Motion animation curve provided to the underlying motion tween component.
  /// </summary>
  public AnimationCurve m_MotionCurve;

  /// <summary>
  /// The timing type of the motion tween.
  /// </summary>
  public CHMotionTween.TimingTypes m_TimingType = CHMotionTween.TimingTypes.UnitsPerSecond;

  /// <summary>
  /// The timing value which will be provided to the timing type.
  /// Compared to an in/outsine motion tween this really depends a lot of the custom animation curve profile.
  /// </summary>
  public float m_TimingValue = 1f;

  /// <summary>
  /// Height animation curve provided to the underlying motion tween.
  /// </summary>
  public AnimationCurve m_HeightCurve;

  /// <summary>
  /// Max height during the movement through the air given in units.
  /// </summary>
  public float m_Height = 1f;

  [Header("Animation")]
  /// <summary>
  /// The name of the animation trigger, which should be used during jump (or another start animation id).
  /// </summary>
  public string m_JumpAnimation = "Jump";

  /// <summary>
  /// The name of the animation trigger, which should be used during land (or another end animation id).
  /// </summary>
  public string m_LandAnimation = "Land";

  /// <summary>
  /// Time to target position before starting land animation trigger given in seconds.
  /// </summary>
  public float m_LandAnimationOffset = 0.1f;

  /// <summary>
  /// Default constructor of a JumpSettings class.
  /// </summary>
  public JumpSettings() { }

  /// <summary>
  /// Copy constructor of a JumpSettings class.
  /// </summary>
  public JumpSettings(JumpSettings copy)
  {
    // Curves are rebuilt from their keys so the copy does not share curve objects with the source;
    // the name is not copied.
    this.m_MotionCurve = new AnimationCurve(copy.m_MotionCurve.keys);
    this.m_TimingType = copy.m_TimingType;
    this.m_TimingValue = copy.m_TimingValue;
    this.m_HeightCurve = new AnimationCurve(copy.m_HeightCurve.keys);
    this.m_Height = copy.m_Height;
    this.m_JumpAnimation = copy.m_JumpAnimation;
    this.m_LandAnimation = copy.m_LandAnimation;
    this.m_LandAnimationOffset = copy.m_LandAnimationOffset;
  }
}

/// <summary>
/// Behaviour used in combat to move the characters along curved lines.
/// </summary>
public class CharacterJumpHandler : MonoBehaviour
{
  [SerializeField]
  private List<JumpSettings> m_jumpSettings;

  /// <summary>
  /// Get settings by the name id.
  /// </summary>
  /// <param name="name">The name id which should be searched for.</param>
  public JumpSettings GetSettings(string name)
  {
    foreach (JumpSettings settings in m_jumpSettings)
    {
      // Matching is exact and case sensitive; the first match wins and no match returns null.
      if (settings.m_Name.Equals(name))
        return settings;
    }
    return null;
  }

  /// <summary>
  /// Jump the character to the provided position using the jump settings.
  /// </summary>
  /// <param name="targetPos">The target position</param>
  /// <param name="settings">The name of the jump settings</param>
  /// <param name="tween">The motion tween, used to move the character to the position</param>
  /// <param name="animator">The animator, used to activat a jump animation trigger</param>
  /// <param name="collider">The collider, used to disable collision detect during jump</param>
  /// <param name="adjustToGround">jump is positioned always to ground + height, required for jumps from ground to target, not included in jump graph</param>
  public IEnumerator JumpToPosition(Vector3 targetPos, string settings, CurvedMotionTween tween, Animator animator, Collider collider, bool adjustToGround = false, bool useLocal = true)
  {
    // A missing name gives null settings, which the called overload logs and returns on.
    JumpSettings jumpSettings = this.GetSettings(settings);
    yield return StartCoroutine(this.JumpToPosition(targetPos, jumpSettings, tween, animator, collider, adjustToGround, useLocal));
  }

  /// <summary>
  /// Jump the character to the provided position using the jump settings.
  /// </summary>
  /// <param name="targetPos">The target position</param>
  /// <param name="jumpSettings">The jump settings</param>
  /// <param name="tween">The motion tween, used to move the character to the position</param>
  /// <param name="animator">The animator, used to activat a jump animation trigger</param>
  /// <param name="collider">The collider, used to disable collision detect during jump</param>
  /// <param name="adjustToGround">jump is positioned always to ground + height, required for jumps from ground to target, not included in jump graph</param>
  public IEnumerator JumpToPosition(Vector3 targetPos, JumpSettings jumpSettings, CurvedMotionTween tween, Animator animator, Collider collider, bool adjustToGround = false, bool useLocal = true)
  {
    if (jumpSettings == null)
    {
      DIContainer.Logger.Error(this.GetType(), "Unable to jump to " + targetPos + " because invalid jump settings where provided!");
      yield break;
    }

    if (tween == null)
      tween = this.GetComponent<CurvedMotionTween>();

    // A jump is skipped while the tween is busy or when the world position already equals the
    // target.
    if (tween == null ||
        tween.IsPlaying ||
        this.transform.position == targetPos)
      yield break;

    // The tween's own settings are saved and restored at the end, so jumps do not permanently
    // change it.
    MotionTweenSettings previousSettings = tween.GetSettings();

    // apply jump settings
    tween.m_AnimationCurve = jumpSettings.m_MotionCurve;
    tween.m_Timing = jumpSettings.m_TimingType;
    // Both duration and speed get the same value; the timing type decides which one is used.
    tween.m_DurationInSeconds = jumpSettings.m_TimingValue;
    tween.m_SpeedInUnitsSecond = jumpSettings.m_TimingValue;
    tween.m_UseLocalPosition = useLocal;
    tween.m_StartTransform = null;
    tween.m_StartOffset = Vector3.zero;
    tween.m_EndTransform = null;
    // The end offset is relative to the current position, in local or world space to match
    // useLocal.
    tween.m_EndOffset = targetPos - (useLocal ? this.transform.localPosition : this.transform.position);
    tween.m_CurveHeight = jumpSettings.m_Height;
    tween.m_HeightMotionCurve = jumpSettings.m_HeightCurve;

    // jump start animation
    if (!string.IsNullOrEmpty(jumpSettings.m_JumpAnimation) && animator != null)
      animator.SetTrigger(jumpSettings.m_JumpAnimation);

    // disable collider for jump
    bool colliderEnabled = collider != null ? collider.enabled : false;
    bool rbodyEnabled = true;
    Rigidbody rbody = null;
    if (collider != null)
    {
      collider.enabled = false;

      rbody = collider.GetComponent<Rigidbody>();
      if (rbody != null)
      {
        // Stores the previous kinematic flag, despite the variable name, so it can be restored
        // after landing.
        rbodyEnabled = rbody.isKinematic;
        rbody.isKinematic = true;
      }
    }

    tween.Play();

    bool landTriggered = false;
    while (tween.IsPlaying)
    {
      yield return null;

      if (adjustToGround)
      {
        Vector3 pos = tween.transform.position;
        // Keeps the character from dipping below world height 0 during the jump.
        pos.y = Mathf.Max(0, pos.y);
        tween.transform.position = pos;
      }

      if (animator == null)
        continue;

      // check for triggering land animation
      if (tween.ProgressInTime * tween.Duration >= (tween.Duration - jumpSettings.m_LandAnimationOffset) &&
          !landTriggered &&
          !string.IsNullOrEmpty(jumpSettings.m_LandAnimation))
      {
        animator.SetTrigger(jumpSettings.m_LandAnimation);
        landTriggered = true;
      }
    }

    // Snaps to the exact target because the tween may stop slightly off it.
    if (useLocal)
      this.transform.localPosition = targetPos;
    else
      this.transform.position = targetPos;

    // enable collider
    if (collider != null)
    {
      collider.enabled = colliderEnabled;
      if (rbody != null)
        rbody.isKinematic = rbodyEnabled;
    }

    tween.LoadSettings(previousSettings);
  }
}
