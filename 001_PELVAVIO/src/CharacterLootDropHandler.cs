/*
 * Exposes two inspector-set values as read-only properties: a loot anchor transform and a KO flag.
 */
using UnityEngine;

public class CharacterLootDropHandler : MonoBehaviour
{
  [SerializeField]
  private Transform m_lootAnchor;
  [SerializeField]
  private bool m_useForKO;

  public bool UseForKO
  {
    get { return this.m_useForKO; }
  }
  public Transform LootAnchor
  {
    get { return this.m_lootAnchor; }
  }
}
