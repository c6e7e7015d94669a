/*
 * While an object stays inside the prop, moves it along the prop's forward vector at m_damage
 * units per second, one fixed-timestep step per call. Characters are checked first, then moveable
 * props, and a step that would collide is skipped.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using UnityEngine;

  public class MoveInDirectionArenaPropEffect : EmptyArenaPropEffect {

    public override void Stay(GameObject obj) {
      m_lastTargets.Clear();
      if (obj == null) return;

      m_lastTargets.Add(new ArenaPropEffectTarget(obj, 0, GetCollisionPoint(obj, m_prop.transform.position)));

      RaycastHit hitResult;
      var controller = obj.GetComponent<BaseCharacterController>();
      if (controller != null) {
        // The step is forward * m_damage * fixedDeltaTime; m_damage 3 at 0.02 s gives 0.06 units,
        // and its length is passed as the check distance.
        if (!controller.CheckCollision(m_prop.GetForwardVector() * m_damage * Time.fixedDeltaTime, out hitResult, (m_prop.GetForwardVector() * m_damage * Time.fixedDeltaTime).magnitude, -1, 0.01f)) {
          // The move is in world space, so the object's own rotation does not matter.
          controller.transform.Translate(m_prop.GetForwardVector() * m_damage * Time.fixedDeltaTime, Space.World);
        }
      } else {
        var moveableProp = obj.GetComponent<ArenaPropMoveable>();
        if (moveableProp != null) {
          if (!moveableProp.CheckCollision(m_prop.GetForwardVector() * m_damage * Time.fixedDeltaTime, out hitResult, (m_prop.GetForwardVector() * m_damage * Time.fixedDeltaTime).magnitude, -1, 0.01f)) {
            moveableProp.transform.Translate(m_prop.GetForwardVector() * m_damage * Time.fixedDeltaTime, Space.World);
          }
        }
      }
    }
  }

}
