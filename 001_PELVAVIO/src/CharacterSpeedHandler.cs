/*
 * Keeps an ordered list of named speeds and a current selection that can step one entry faster or
 * slower. When Reference is set, reads come from the referenced handler, while writes go to it and
 * to the local fields, so linked handlers share one selection. Awake selects the start setting.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpeedSettings
{
  public string m_Name;
  public float m_Speed;
}

public class CharacterSpeedHandler : MonoBehaviour
{
  [SerializeField]
  private string m_startSetting = "Default";
  [SerializeField]
  private List<SpeedSettings> m_speedSettings = new List<SpeedSettings>();

  private SpeedSettings m_currentSettings;

  /// <summary>
  /// Reference speed handler. Null = no reference.
  /// </summary>
  public CharacterSpeedHandler Reference
  {
    get;
    set;
  }

  public string StartSettingsId
  {
    get { return (this.Reference != null) ? this.Reference.StartSettingsId : m_startSetting; }
    set
    {
      if (this.Reference != null)
      {
        this.Reference.StartSettingsId = value;
      }
      m_startSetting = value;
    }
  }

  public SpeedSettings CurrentSettings
  {
    get { return (this.Reference != null) ? this.Reference.CurrentSettings : m_currentSettings; }
    private set
    {
      if (this.Reference != null)
      {
        // The referenced handler looks the setting up by name in its own list, so its selection
        // changes only if that list holds a setting with this name.
        this.Reference.UseSettings(value.m_Name);
      }
      m_currentSettings = value;
    }
  }

  void Awake()
  {
    this.UseStartSettings();
  }

  /// <summary>
  /// Returns a copy of all speed settings
  /// </summary>
  public List<SpeedSettings> GetAllSettings()
  {
    // The new list shares the same SpeedSettings objects, so editing an entry still changes this
    // handler's settings.
    return (this.Reference != null) ? this.Reference.GetAllSettings() : new List<SpeedSettings>(this.m_speedSettings);
  }

  /// <summary>
  /// Loads a copy of a list of speed settings
  /// </summary>
  public void LoadSettings(List<SpeedSettings> list)
  {
    if (this.Reference != null)
    {
      this.Reference.LoadSettings(list);
    }

    this.m_speedSettings = new List<SpeedSettings>(list);
  }

  public SpeedSettings GetSettings(string name)
  {
    if (this.Reference != null)
    {
      return this.Reference.GetSettings(name);
    }
    else
    {
      foreach (SpeedSettings settings in this.m_speedSettings)
      {
        // Names compare case-sensitively and the first match wins, so duplicate names hide later
        // entries.
        if (settings.m_Name.Equals(name))
        {
          return settings;
        }
      }
      return null;
    }
  }

  private int GetSettingsIndex(string name)
  {
    if (this.Reference != null)
    {
      return this.Reference.GetSettingsIndex(name);
    }
    else
    {
      for (int i = 0; i < m_speedSettings.Count; i++)
      {
        if (!m_speedSettings[i].m_Name.Equals(name))
          continue;

        return i;
      }

      return -1;
    }
  }

  public void UseFasterSettings()
  {
    int currentSpeedIndex = this.GetSettingsIndex(this.CurrentSettings.m_Name);
    // -1 means the current name is not in the list, such as the None placeholder when no entry has
    // that name, so nothing changes.
    if (currentSpeedIndex < 0)
    {
      return;
    }

    // Steps follow list position: with three entries and the current index at 2, the result stays
    // at 2.
    currentSpeedIndex = Mathf.Clamp(currentSpeedIndex + 1, 0, this.m_speedSettings.Count - 1);
    this.CurrentSettings = this.m_speedSettings[currentSpeedIndex];
  }

  public void UseSlowerSettings()
  {
    int currentSpeedIndex = this.GetSettingsIndex(this.CurrentSettings.m_Name);
    if (currentSpeedIndex < 0)
    {
      return;
    }

    // Clamped at 0, so the first entry stays selected when it is already the slowest.
    currentSpeedIndex = Mathf.Clamp(currentSpeedIndex - 1, 0, this.m_speedSettings.Count - 1);
    this.CurrentSettings = this.m_speedSettings[currentSpeedIndex];
  }

  public void UseStartSettings()
  {
    if (this.Reference != null)
    {
      this.Reference.UseStartSettings();
    }

    this.UseSettings(this.StartSettingsId);

    // Reached only when the start name matched nothing; a zero-speed placeholder named None keeps
    // CurrentSettings non-null.
    if (this.CurrentSettings == null)
    {
      DIContainer.Logger.Error(this.GetType(), "Start speed setting '" + m_startSetting + "' not available!");
      this.CurrentSettings = new SpeedSettings();
      this.CurrentSettings.m_Name = "None";
      this.CurrentSettings.m_Speed = 0f;
    }
  }

  public void UseSettings(string nameId)
  {
    SpeedSettings settings = this.GetSettings(nameId);
    // Unknown names are ignored and the previous setting stays current.
    if (settings != null)
    {
      this.CurrentSettings = settings;
    }
  }
}
