/*
 * Component that plays every effect step stored under an identifier for one trigger, and hosts the
 * coroutines that delay them. TryPlayEffectSetting looks up the settings through
 * VisualEffectSettingAccessor, keeps the steps whose trigger and trigger name match, plays each
 * now or after a frame-counted delay, then raises OnPlayEffect.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

//============================================================================
public class VisualEffectPlayer : MonoBehaviour
{
  public event System.Action<VFXTrigger, VisualEffectPlayData> OnPlayEffect;

//--------------------------------------------------------------------------
  public bool TryPlayEffectSetting(VisualEffectPlayData data, string effectIdent, VFXTrigger trigger, string triggerName = "", float delay = 0f, bool unscaled = false) {
    if (string.IsNullOrEmpty(effectIdent)) {
      return false;
    }

    VisualEffectReferenceData visualEffectSettings;
    if (!VisualEffectSettingAccessor.TryGetData(effectIdent, out visualEffectSettings)) {
      return false;
    }

    // Fills the caller's own data object, so every step's Play sees a list even when empty.
    if (data.Targets == null) {
      data.Targets = new List<GameObject>();
    }

    List<VisualEffectDataBase> vfxList = visualEffectSettings.GetFullList();
    for (int i = 0; i < vfxList.Count; ++i) {
      // The name must match exactly; the default "" selects steps whose trigger name is empty.
      if (vfxList[i].m_VfxTrigger != trigger || !vfxList[i].m_VfxTriggerName.Equals(triggerName)) {
        continue;
      }

      // This delay comes before each step's own m_SpawnDelay: 1 here plus a step delay of 0.5
      // spawns about 1.5 seconds after the call.
      if (delay > 0) {
        VisualEffectDataBase effect = vfxList[i];
        StartCoroutine(ExecuteAfterTime(delay, unscaled, () => {
          effect.Play(data);
        }));
      } else {
        vfxList[i].Play(data);
      }
    }

    // Raised at once even if plays are delayed or no step matched; true only means the settings
    // were found.
    if (OnPlayEffect != null) {
      OnPlayEffect(trigger, data);
    }

    return true;
  }

  //--------------------------------------------------------------------------
  private IEnumerator ExecuteAfterTime(float delay, bool unscaled, System.Action play) {
    float timer = 0;
    // The first check comes after one frame, so at 60 frames per second a delay of 0.1 takes about
    // six frames; unscaled time keeps counting while the game is paused.
    while (timer < delay) {
      yield return null;
      timer += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
    }

    play();
  }
}
