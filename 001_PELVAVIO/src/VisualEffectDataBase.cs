/*
 * Serializable base for one effect step: its type name, display name, spawn delay and the trigger
 * it answers. The base Play spawns nothing and reports a null object to the callback. Subclasses
 * wrap their work in ExecuteEffect, which runs it at once or after m_SpawnDelay seconds on a
 * coroutine hosted by the VisualEffectPlayer from DIContainer.
 */
using System;
using System.Collections;
using UnityEngine;

//==============================================================================
[Serializable]
public class VisualEffectDataBase
{
  /// <summary>
  /// The factory prefixes this with "VisualEffectData" to find the class, and
  /// VisualEffectReferenceData files the step under it, so "Spawn" maps to VisualEffectDataSpawn.
  /// </summary>
  public string m_EffectType = "Base";
  public string m_EffectName = "New_Effect";
  public float m_SpawnDelay;
  public VFXTrigger m_VfxTrigger;
  public string m_VfxTriggerName = string.Empty;

  //--------------------------------------------------------------------------
  public VisualEffectDataBase() {}

  //--------------------------------------------------------------------------
  public VisualEffectDataBase(VisualEffectDataBase visualEffectData) {
    // Virtual dispatch runs a subclass's CopyData override from here.
    CopyData(visualEffectData);
  }

  //--------------------------------------------------------------------------
  virtual protected void CopyData(VisualEffectDataBase visualData) {
    m_EffectType = visualData.m_EffectType;
    m_EffectName = visualData.m_EffectName;
    m_SpawnDelay = visualData.m_SpawnDelay;
    AddonCopy(visualData);
  }

  //--------------------------------------------------------------------------
  virtual public void Play(VisualEffectPlayData data) {
    if (data.Callback != null) {
      // A null argument tells the caller that no object was created.
      data.Callback(null);
    }
  }

  //============================================================================
  /* Private Methods */
  //--------------------------------------------------------------------------
  private void AddonCopy(VisualEffectDataBase visualData) {
    m_VfxTrigger = visualData.m_VfxTrigger;
    m_VfxTriggerName = visualData.m_VfxTriggerName;
  }

  //--------------------------------------------------------------------------
  protected void ExecuteEffect(Action logic) {
    VisualEffectPlayer visualEffectPlayer = DIContainer.GetVisualEffectPlayer();

    // The Unity object test is false for a missing or destroyed player; the delay is then ignored
    // and the logic runs at once. With a player and a delay of 0.5, the logic runs about 0.5
    // scaled seconds later.
    if (m_SpawnDelay > 0.0f && visualEffectPlayer) {
      visualEffectPlayer.StartCoroutine(ExecuteEffectDelayed(logic));

    } else {
      logic();
    }
  }

  //--------------------------------------------------------------------------
  private IEnumerator ExecuteEffectDelayed(Action logic) {
    // WaitForSeconds follows scaled time, so a time scale of zero holds the effect back.
    yield return new WaitForSeconds(m_SpawnDelay);
    logic();
  }
}
