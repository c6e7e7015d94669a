/*
 * Holds inspector values for spawning projectiles: spawn rotation and offsets, a target offset,
 * and optional gear.
 */
using UnityEngine;

public class CharacterProjectileHandler : MonoBehaviour
{
  public Vector3 m_SpawnRotation;
  public Vector3 m_SpawnOffset;
  public Vector3 m_TargetOffset;
  [Space(15)]
  public bool m_GearUsedAsProjectile;
  [ShowIfEnabled("m_GearUsedAsProjectile")]
  public GameObject m_ProjectileGear;
}
