using System.Collections.Generic;

//============================================================================
/// <summary>
/// The visual effects one character or prop plays, each registered under a key (a behaviour's
/// Guid, "main", "lasting" ...). Triggering a key plays the effect setting registered for it
/// through the scene's VisualEffectPlayer.
/// </summary>
public class VisualEffectTriggerGroup
{
  private Dictionary<string, string> m_effects = new Dictionary<string, string>();

  //--------------------------------------------------------------------------
  public VisualEffectPlayer GetPlayer() {
    return DIContainer.GetVisualEffectPlayer();
  }

  //--------------------------------------------------------------------------
  /// <summary>
  /// Registers an effect under a key that has none yet; a key already in use keeps its effect.
  /// </summary>
  public void AddEffect(string key, string effectIdent) {
    if (key == null || m_effects.ContainsKey(key)) {
      return;
    }

    m_effects.Add(key, effectIdent);
  }

  //--------------------------------------------------------------------------
  /// <summary>
  /// Registers an effect under a key, replacing the one it had.
  /// </summary>
  public void SetEffect(string key, string effectIdent) {
    if (key == null) {
      return;
    }

    m_effects[key] = effectIdent;
  }

  //--------------------------------------------------------------------------
  public void RemoveEffect(string key) {
    if (key == null) {
      return;
    }

    m_effects.Remove(key);
  }

  //--------------------------------------------------------------------------
  /// <summary>
  /// The effect registered under a key, or an empty string.
  /// </summary>
  public string GetEffect(string key) {
    string effectIdent;
    if (key == null || !m_effects.TryGetValue(key, out effectIdent)) {
      return string.Empty;
    }

    return effectIdent;
  }

  //--------------------------------------------------------------------------
  public bool Trigger(ICombatBehaviour source, VisualEffectPlayData data, VFXTrigger trigger, string triggerName = "", float delay = 0f, bool unscaled = false) {
    if (source == null) {
      return false;
    }

    return Trigger(source.Guid, data, trigger, triggerName, delay, unscaled);
  }

  //--------------------------------------------------------------------------
  /// <summary>
  /// Plays the entries of the effect registered under the key that match the trigger and trigger
  /// name. Returns false when the key has no effect or no player is in the scene.
  /// </summary>
  public bool Trigger(string key, VisualEffectPlayData data, VFXTrigger trigger, string triggerName = "", float delay = 0f, bool unscaled = false) {
    string effectIdent = GetEffect(key);
    if (string.IsNullOrEmpty(effectIdent)) {
      return false;
    }

    VisualEffectPlayer player = GetPlayer();
    if (player == null) {
      return false;
    }

    return player.TryPlayEffectSetting(data, effectIdent, trigger, triggerName, delay, unscaled);
  }
}
