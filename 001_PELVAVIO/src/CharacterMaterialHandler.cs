/*
 * Holds named material setting groups, starting with a single group called Default, and applies
 * the group found by a case-insensitive name lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using PELVAVIO.Combat.CharacterBehaviour;

public class CharacterMaterialHandler : MonoBehaviour
{
  public List<MaterialSettingGroup> m_SettingGroups = new List<MaterialSettingGroup>()
  {
    new MaterialSettingGroup("Default")
  };

  public void ApplyGroup(string name)
  {
    MaterialSettingGroup group = this.GetGroupByName(name);
    if (group != null)
      group.Apply();
  }

  public MaterialSettingGroup GetGroupByName(string name)
  {
    // Both sides are lowercased, so "default" matches the Default group; a null name throws here,
    // and when nothing matches ApplyGroup does nothing.
    name = name.ToLower();
    foreach (MaterialSettingGroup group in this.m_SettingGroups)
    {
      if (!group.m_Name.ToLower().Equals(name))
        continue;

      return group;
    }
    return null;
  }
}
