/*
 * Runs an AI team's turn: PrepareTurn picks a random flocker that can still act, and PerformTurn,
 * which relies on that choice through Team.CurrentCharacter, builds and fires its shot. Targets
 * are tried in order: a pig hit directly, then a pig reached by bouncing off a surface
 * (SampleBattlefieldForPig), then a breakable prop, then a random shot. The direct and bounce
 * checks record vulnerable props they run into in m_availablePropTargets and
 * m_propTargetPositions. FindPropTarget reads those two collections, and PerformTurn clears them
 * before shooting. The chosen direction and drag strength go to PerformShot.
 */
using Chimera.Library.Components.DotNet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PELVAVIO.Combat.CharacterBehaviour;

namespace PELVAVIO.Combat.AI
{
    /// <summary>
    /// The default Artificial Intelligence behaviour layer.
    /// </summary>
    public class SurrogateAIPlayer : BaseAIPlayer
    {
        /// <summary>
        /// Cleared at the start of each PerformTurn and set by FindDirectPigTarget,
        /// SampleBattlefieldForPig or FindPropTarget; PerformTurn falls back to a random shot only
        /// while this stays null.
        /// </summary>
        private Transform m_target;
        /// <summary>
        /// Point the shot aims at: the pig's position for a direct hit, or, for a bounce or a prop
        /// found while sampling, the bounce point pushed out from the surface by the capsule
        /// radius.
        /// </summary>
        private Vector3 m_targetPosition;

        /// <summary>
        /// Width in degrees of the fan of directions swept around the character's forward vector;
        /// the random fallback shot also stays inside it.
        /// </summary>
        private float m_collisionSampleRange = 160;
        /// <summary>
        /// Number of angle steps across the fan; the sweep casts precision + 1 rays, so the
        /// defaults give 16 rays about 10.67 degrees apart.
        /// </summary>
        private int m_collisionSamplePrecision = 15;
        /// <summary>
        /// Length of every ray and capsule cast, so nothing farther away can become a target.
        /// </summary>
        private float m_collisionSampleDistance = 50;

        private List<ArenaProp> m_availablePropTargets = new List<ArenaProp>();
        private Dictionary<ArenaProp, Vector3> m_propTargetPositions = new Dictionary<ArenaProp, Vector3>();

        /// <summary>
        /// Initializes a new instance of the SurrogateAIPlayer class.
        /// </summary>
        public SurrogateAIPlayer()
        {
        }

        public override void Initialize(CoreGamePlayBase core, FlockerTeam team)
        {
            base.Initialize(core, team);

            // Keeps the fan below a full circle; the default 160 is unchanged, while 400 would
            // become 40.
            m_collisionSampleRange = m_collisionSampleRange % 360;
        }

        public override IEnumerator PrepareTurn()
        {
            if (Team == null)
                yield break;

            // select random flocker
            List<FlockerCharacterController> activeFlockers = new List<FlockerCharacterController>();
            // Only flockers that can still act this turn are candidates.
            foreach (FlockerCharacterController flocker in Team.GetFlockerList())
                if (flocker.TurnAvailable)
                    activeFlockers.Add(flocker);

            // The integer Random.Range excludes its upper bound, so every index from 0 to Count -
            // 1 is equally likely.
            Team.CurrentCharacter = activeFlockers[UnityEngine.Random.Range(0, activeFlockers.Count)];
        }

        public override IEnumerator PerformTurn()
        {
            if (Team == null)
                yield break;

            // Reset idle position/rotation if tween finished
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 0.55f));

            // The extra frame and second wait let the character finish moving to its idle pose
            // before its transform is read for aiming.
            yield return m_coreGame.StartCoroutine(Team.WaitForMotionTweenFinished());
            yield return m_coreGame.StartCoroutine(Team.MoveFlockersToIdlePosition(false));
            yield return null;
            yield return m_coreGame.StartCoroutine(Team.WaitForMotionTweenFinished());
            
            // Defaults only; each is replaced below by the target branch or the random branch.
            Vector3 startShootVec = Team.CurrentCharacter.transform.forward;
            Vector3 targetShootVec = Team.CurrentCharacter.transform.forward;
            float targetMagnitude = m_coreGame.GetShootingHUD().GetMaxDrag();
            // search for nearest most hurt enemy first:
            m_target = null;
            PigCharacterController pig = FindDirectPigTarget();
            if (pig != null)
            {
                m_target = pig.transform;
                m_targetPosition = m_target.position;
            }
            else
            {
                DIContainer.Logger.Log(GetType(), "No direct shot at pigs possible, sampling for reflected hit.");
                // The sweep may set m_target and m_targetPosition itself and also collects props
                // it bounces into.
                yield return m_coreGame.StartCoroutine(SampleBattlefieldForPig());
            }

            if (m_target == null)
            {
                // search for obstacles that interfere with the character controller
                ArenaProp prop = FindPropTarget();
                if (prop != null)
                {
                    m_target = prop.transform;
                    // The stored position comes from whoever registered the prop: the prop itself
                    // for a direct shot, or the bounce point for one found while sampling.
                    m_targetPosition = m_propTargetPositions[prop];
                }
            }
            // The candidates belong to this turn only and are already used, so they are cleared
            // before the next turn collects new ones.
            m_availablePropTargets.Clear();
            m_propTargetPositions.Clear();

            if (m_target != null)
            {
                Debug.DrawLine(Team.CurrentCharacter.transform.position, m_targetPosition);

                // Points from the target back to the character, the reverse of the line of travel;
                // the random branch likewise starts from the negated forward vector.
                targetShootVec = Team.CurrentCharacter.transform.position - m_targetPosition;

                startShootVec = Team.CurrentCharacter.transform.forward;

                if (Team.CurrentCharacter.AttackBehaviour is AoeAttackBehaviour)
                {
                    ShootingHUD hud = m_coreGame.GetShootingHUD();
                    Vector3 toTarget = m_targetPosition - Team.CurrentCharacter.transform.position;
                    // Scales drag with distance, for example a distance of 10, minimum range 2 and
                    // maximum range 20 gives (13 + 2) / 20 = 0.75 of the maximum drag, clamped
                    // between the HUD's minimum and maximum.
                    float factor = (toTarget.magnitude * 1.3f + (Team.CurrentCharacter.AttackBehaviour).ShootingMinRange) / Team.CurrentCharacter.AttackBehaviour.ShootingMaxRange;
                    targetMagnitude = Mathf.Clamp(hud.GetMaxDrag() * factor, hud.m_minDrag, hud.GetMaxDrag());
                }
            }
            else
            {
                // Random angle within half the fan on either side, so the default 160 gives a
                // value between -80 and +80 degrees around the backward vector.
                targetShootVec = Quaternion.AngleAxis( UnityEngine.Random.Range(-m_collisionSampleRange/2.0f, m_collisionSampleRange/2.0f), Vector3.up) * -Team.CurrentCharacter.transform.forward;
                targetMagnitude = m_coreGame.GetShootingHUD().GetMaxDrag();

                // The start vector is at a right angle to the target vector, and a coin flip picks
                // which side.
                startShootVec = Vector3.Cross(UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f ? Vector3.up : -Vector3.up, targetShootVec);
            }

            yield return m_coreGame.StartCoroutine(PerformShot(startShootVec, targetShootVec, targetMagnitude, new Vector2(0.3f, 0.4f), Vector2.zero));
        }

        private PigCharacterController FindDirectPigTarget()
        {
            List<PigCharacterController> pigList = new List<PigCharacterController>(m_coreGame.GetPigList());
            if (pigList.Count < 1)
                return null;

            // Lowest TurnCounter first, then lowest health, so the pig most in need of attention
            // leads the list.
            pigList = pigList.OrderBy(p => p.TurnCounter).ThenBy(p => p.CurrentHealth).ToList();
            // Equal turn counter and health sit next to each other after sorting; each such pair
            // is swapped with a 50% chance so ties are not always resolved the same way.
            for(int i = pigList.Count-1; i >= 1; --i)
                for(int j = i-1; j >= 0; --j)
                    if (pigList[i].TurnCounter == pigList[j].TurnCounter 
                        && pigList[i].CurrentHealth == pigList[j].CurrentHealth
                        && UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f) // randomly swab targets with same priority (turn counter and health)
                    {
                        PigCharacterController tmp = pigList[i];
                        pigList[i] = pigList[j];
                        pigList[j] = tmp;
                    }

            // attacks with random trajectories, first pig in selection
            if (Team.CurrentCharacter.AttackBehaviour is AoeAttackBehaviour || Team.CurrentCharacter.AttackBehaviour is BeamAttackBehaviour || 
                Team.CurrentCharacter.AttackBehaviour is WaveAttackBehaviour || Team.CurrentCharacter.AttackBehaviour is ThrowPigAttackBehaviour)
                return pigList[0];

            // For all other attacks the first pig that would take damage and that a straight cast
            // reaches wins; blocked casts record the vulnerable prop in the way as a fallback
            // target.
            foreach (PigCharacterController pig in pigList)
            {
                if (!CheckDamage(pig, Team.CurrentCharacter.transform.position))
                    continue;

                if (!CheckDirectAttack(pig.transform, true))
                    continue;

                return pig;
            }
        
            return null;
        }

        private bool CheckDirectAttack(Transform target, bool registerProps)
        {
            Vector3 direction = target.transform.position - Team.CurrentCharacter.transform.position;

            RaycastHit hit;
            // A miss within m_collisionSampleDistance counts as no direct attack and records
            // nothing.
            if (Team.CurrentCharacter.CheckCollision(direction.normalized, out hit, m_collisionSampleDistance))
            {
                // A hit on a child collider of the target also counts.
                if (hit.transform == target || hit.transform.parent == target)
                    return true;

                if (registerProps)
                {
                    ArenaProp arenaProp = hit.transform.GetComponent<ArenaProp>();
                    // The Contains check keeps AddArenaPropTarget from adding the same key to the
                    // dictionary twice, which would throw.
                    if (arenaProp != null && !m_availablePropTargets.Contains(arenaProp) && !arenaProp.Invulnerable)
                        AddArenaPropTarget(arenaProp, target.transform.position);
                }
            }
            return false;
        }

        private bool CheckDamage(PigCharacterController pig, Vector3 attackerPosition)
        {
            // our fake damage estimate
            AttackDirectionType attackDirection = pig.GetIncomingAttackDirection(attackerPosition);
            bool criticalHit = Team.CurrentCharacter.AttackBehaviour.CheckIfCriticalAttack(attackerPosition, pig);

            // Estimate is base damage × (back modifier if critical, else front modifier) ×
            // DamageReduction, for example 10 × 1.5 × 0.8 = 12.
            float currentDamage = Team.CurrentCharacter.CurrentDamage * (criticalHit ? Team.CurrentCharacter.AttackBehaviour.BackDamageEffectModifier : Team.CurrentCharacter.AttackBehaviour.FrontDamageEffectModifier) * Team.CurrentCharacter.DamageReduction;
            // Pigs estimated to take no damage are skipped as targets.
            if (pig.GetEstimatedReceivedDamage(currentDamage, Team.CurrentCharacter, criticalHit, attackDirection) <= 0)
                return false;

            return true;
        }

        IEnumerator SampleBattlefieldForPig()
        {
            // The sweep goes one way or the other at random: with +1 and the defaults it starts at
            // -80 degrees and steps about +10.67 up to +80, and with -1 it runs from +80 down to
            // -80.
            float rotationDirection = (UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f) ? 1 : -1;
            float angleStep = rotationDirection * (m_collisionSampleRange / m_collisionSamplePrecision);
            float angle = -rotationDirection * (m_collisionSampleRange / 2.0f);
            for(int sampleStep = 0; sampleStep <= m_collisionSamplePrecision; ++sampleStep)
            {
                Vector3 direction = Quaternion.AngleAxis(angle, Vector3.up) * Team.CurrentCharacter.transform.forward;
                RaycastHit aimHit;
                if (Team.CurrentCharacter.CheckCollision(direction.normalized, out aimHit, m_collisionSampleDistance))
                {
                    // The ray is bounced off the surface it hit, and a capsule the size of the
                    // character is cast from the bounce point to find what it would strike next.
                    Vector3 reflect = Vector3.Reflect(direction, aimHit.normal);
                    RaycastHit reflectedHit;
                    if (CheckReflectedCollision(aimHit.point, reflect.normalized, out reflectedHit, m_collisionSampleDistance))
                    {                     
                        PigCharacterController pig = reflectedHit.transform.GetComponentInParent<PigCharacterController>();
                        // Damage is judged from where the character would be at the bounce, not
                        // from its current position.
                        if ((pig != null) && CheckDamage(pig, aimHit.point + aimHit.normal * Team.CurrentCharacter.GetCapsuleCollider().radius))
                        {
                            // The first bounce that reaches a damageable pig ends the sweep; the
                            // target is the parent of the collider hit.
                            m_target = reflectedHit.transform.parent;
                            m_targetPosition = aimHit.point + aimHit.normal * Team.CurrentCharacter.GetCapsuleCollider().radius;
                            yield break;
                        }

                        ArenaProp prop = reflectedHit.transform.GetComponent<ArenaProp>();
                        if ((prop != null) && !m_availablePropTargets.Contains(prop) && !prop.Invulnerable )
                            AddArenaPropTarget(prop, aimHit.point + aimHit.normal * Team.CurrentCharacter.GetCapsuleCollider().radius);           
                    }
                }
                angle += angleStep;

                // Yields on steps 0, 5, 10 and 15, spreading the casts over several frames.
                if (sampleStep % 5 == 0)
                {
                    yield return null;
                }
            }

            yield break;
        }

        private bool CheckReflectedCollision(Vector3 position, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            CapsuleCollider collider = Team.CurrentCharacter.GetCapsuleCollider();
            if (collider == null)
            {
                // Without a capsule collider no cast is possible, so an empty hit and false are
                // returned.
                hitInfo = new RaycastHit();
                return false;
            }

            // End points lie height - radius below and above the collider centre, for example ±1.5
            // for height 2 and radius 0.5.
            Vector3 point1 = position + collider.center - new Vector3(0, collider.height - collider.radius, 0);
            Vector3 point2 = position + collider.center + new Vector3(0, collider.height - collider.radius, 0);
            // Only colliders on the Interactables layer can be hit by the reflected cast.
            int layer = 1 << LayerMask.NameToLayer("Interactables");
            return Physics.CapsuleCast(point1, point2, collider.radius, direction, out hitInfo, m_collisionSampleDistance, layer);
        }

        private void AddArenaPropTarget(ArenaProp prop, Vector3 attackPosition)
        {
            m_availablePropTargets.Add(prop);
            m_propTargetPositions.Add(prop, attackPosition);
        }

        private ArenaProp FindPropTarget()
        {
            if (m_availablePropTargets != null && m_availablePropTargets.Count > 0)
            {
                // Props collected this turn take priority, and the one needing the fewest hits at
                // the current damage is returned without any further line-of-sight check.
                List<ArenaProp> sortedList = m_availablePropTargets.OrderBy(p => p.GetNecessaryHitsToKill(Team.CurrentCharacter.CurrentDamage)).ToList();
                return sortedList[0];
            }

            List<ArenaProp> propList = m_coreGame.GetArenaPropList();
            if (propList == null || propList.Count <= 0)
                return null;

            // Otherwise every arena prop is tried, fewest hits first, and the first that a direct
            // cast reaches is chosen.
            propList = propList.OrderBy(p => p.GetNecessaryHitsToKill(Team.CurrentCharacter.CurrentDamage)).ToList();

            foreach (ArenaProp prop in propList)
            {
                // Passing false stops props that block this cast from being added while the scan
                // runs.
                if (CheckDirectAttack(prop.transform, false))
                {
                    // Registering the prop matters because PerformTurn reads
                    // m_propTargetPositions[prop], which would throw for a key that was never
                    // added.
                    AddArenaPropTarget(prop, prop.transform.position);
                    return prop;                  
                }
            }
            return null;
        }
    }
}
