/*
 * On Hit, pushes objects within DamageRadius horizontally away from the prop at speed m_damage:
 * enemy pigs, rubble pieces that have a Rigidbody, and arena props with an ArenaPropMoveable. Each
 * object waits for a delay that grows with its distance, so the push spreads outward over
 * DamageExpansionTime seconds. The coroutines run on the core gameplay behaviour, not on this
 * effect. IsBlocking returns true from the hit until the Block coroutine has waited out the
 * expansion time.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;
  using PELVAVIO.Shared;

  public class PushInRangeArenaPropEffect : EmptyArenaPropEffect {
    float m_duration;
    float m_radius;
    bool m_isBlocking;

    public override bool IsBlocking() {
      return m_isBlocking;
    }

    public override bool ScaleDamage() {
      return false;
    }

    public override void Hit(GameObject character) {
      m_lastTargets.Clear();

      CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
      // Without a core gameplay behaviour nothing happens, and blocking is not set either.
      if (coreGame == null) {
        return;
      }

      m_isBlocking = true;

      // The parameters are read again on every Hit, and a failed parse logs an error and leaves
      // the value at 0.
      if (!float.TryParse(m_prop.GetParameter("DamageRadius"), out m_radius)) {
        Debug.LogError("could not parse value of \"radius\" of prop " + m_prop.GetBalancing().NameId);
      }

      if (!float.TryParse(m_prop.GetParameter("DamageExpansionTime"), out m_duration)) {
        Debug.LogError("could not parse value of \"duration\" of prop " + m_prop.GetBalancing().NameId);
      }

      List<BaseCharacterController> pigs = coreGame.GetAllEnemiesWithinDistance(m_prop.transform.position, m_radius, false);
      foreach (BaseCharacterController pig in pigs) {
        PigCharacterController pigComponent = pig as PigCharacterController;
        // Enemies that are not pigs are skipped.
        if (pigComponent == null) { continue; }

        Vector3 direction = pig.transform.position - m_prop.transform.position;
        direction.y = 0;

        // The delay is min(1, distance / radius) * duration: with radius 10, duration 0.5 and a
        // pig 4 away it is 0.4 * 0.5 = 0.2 s, and anything at or beyond the radius waits the full
        // duration.
        float delay = Mathf.Min(1.0f, (m_prop.transform.position - pig.transform.position).magnitude / m_radius) * m_duration;
        coreGame.StartCoroutine(PushCharacterDelayed(pigComponent, direction.normalized * m_damage, delay));

      }

      List<RubblePiece> rubbles = coreGame.GetAllRubbleWithinDistance(m_prop.transform.position, m_radius);
      foreach (RubblePiece rubble in rubbles) {
        Rigidbody rubbleBody = rubble.GetComponent<Rigidbody>();
        if (rubbleBody == null) { continue; }

        Vector3 direction = rubble.transform.position - m_prop.transform.position;
        direction.y = 0;

        float delay = Mathf.Min(1.0f, (m_prop.transform.position - rubble.transform.position).magnitude / m_radius) * m_duration;
        // The prop's position is captured now, but the push direction is worked out from the
        // body's position when the push happens.
        coreGame.StartCoroutine(PushRubbleDelayed(rubbleBody, m_damage, m_prop.transform.position, delay));

      }

      List<ArenaProp> arenaProps = coreGame.GetAllArenaPropsWithinDistance(m_prop.transform.position, m_radius, m_prop);
      foreach (ArenaProp arenaProp in arenaProps) {
        var propsMoveable = arenaProp.gameObject.GetComponent<ArenaPropMoveable>();
        if (propsMoveable == null) { continue; }

        Vector3 direction = arenaProp.transform.position - m_prop.transform.position;
        direction.y = 0;

        float delay = Mathf.Min(1.0f, (m_prop.transform.position - arenaProp.transform.position).magnitude / m_radius) * m_duration;
        // The push velocity is fixed now, from positions at the time of the hit.
        coreGame.StartCoroutine(PushMoveableArenaProp(propsMoveable, m_damage, direction.normalized * m_damage, delay));
      }

      coreGame.StartCoroutine(Block());

    }

    IEnumerator PushMoveableArenaProp(ArenaPropMoveable component, float m_damage, Vector3 speed, float delay) {
      yield return new WaitForSeconds(delay);
      
      component.SetSpeed(speed);
    }

    IEnumerator PushCharacterDelayed(PigCharacterController pig, Vector3 speed, float delay) {
      yield return new WaitForSeconds(delay);
      pig.PushSpeed = speed;
      // The critical check uses the prop's position at the moment the coroutine resumes.
      pig.KnockBack(speed, pig.IsCriticalAttack(m_prop.transform.position, null), true, false);
    }

    IEnumerator PushRubbleDelayed(Rigidbody body, float force, Vector3 pos, float delay) {
      yield return new WaitForSeconds(delay);
      // After the delay it also waits for the next fixed update, so the velocity is set at a
      // physics step.
      yield return new WaitForFixedUpdate();
      body.WakeUp();
      body.velocity = (body.transform.position - pos).normalized * force;
    }

    IEnumerator Block() {
      // Each Hit starts its own Block, and whichever one finishes first clears the flag.
      m_isBlocking = true;
      yield return new WaitForSeconds(m_duration);
      m_isBlocking = false;
    }

  }

}
