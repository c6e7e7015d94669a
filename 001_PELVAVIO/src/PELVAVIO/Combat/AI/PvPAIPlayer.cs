using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Combat.CharacterBehaviour;

namespace PELVAVIO.Combat.AI
{
    /// <summary>
    /// The opponent of a PvP battle: pushes the pigs on its own half towards the player's team,
    /// or shoots straight at the player's team when no pig is there to push.
    /// </summary>
    public class PvPAIPlayer : BaseAIPlayer
    {
        public PvPAIPlayer()
        {
        }

        public override IEnumerator PrepareTurn()
        {
            if (Team == null)
                yield break;

            // A random flocker that still has its turn.
            List<FlockerCharacterController> activeFlockers = new List<FlockerCharacterController>();
            foreach (FlockerCharacterController flocker in Team.GetFlockerList())
                if (flocker.TurnAvailable)
                    activeFlockers.Add(flocker);

            if (activeFlockers.Count > 0)
                Team.CurrentCharacter = activeFlockers[UnityEngine.Random.Range(0, activeFlockers.Count)];
        }

        public override IEnumerator PerformTurn()
        {
            if (Team == null || Team.CurrentCharacter == null)
                yield break;

            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));
            yield return m_coreGame.StartCoroutine(Team.WaitForMotionTweenFinished());
            yield return m_coreGame.StartCoroutine(Team.MoveFlockersToIdlePosition(false));
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.25f, 0.5f));
            yield return m_coreGame.StartCoroutine(Team.WaitForMotionTweenFinished());

            FlockerTeam playerTeam = m_coreGame.GetPlayerFlockerTeam();
            FlockerCharacterController character = Team.CurrentCharacter;
            PigCharacterController pigToPush = FindPigToPush();
            Vector3 targetShootVec;
            Vector3 currentShootVec;
            float targetMagnitude;
            if (pigToPush != null)
            {
                // The shot is dragged opposite to its direction, so the vectors point from the
                // target back to the character.
                targetShootVec = character.transform.position - pigToPush.transform.position;
                currentShootVec = character.transform.position - playerTeam.transform.position;
                if (character.AttackBehaviour is AoeAttackBehaviour)
                {
                    targetMagnitude = m_coreGame.GetShootingHUD().GetDragNeeded(pigToPush.transform.position + HorizontalRandomVector(2f), character);
                }
                else
                {
                    targetMagnitude = targetShootVec.magnitude + UnityEngine.Random.Range(-0.5f, 0.5f);
                }
                targetShootVec += HorizontalRandomVector(1f);
            }
            else
            {
                targetShootVec = character.transform.position - playerTeam.transform.position;
                targetShootVec += HorizontalRandomVector(1f);
                targetMagnitude = targetShootVec.magnitude + UnityEngine.Random.Range(-0.5f, 0.5f);
                // With no pig to aim at, the aim sweep starts perpendicular to the target
                // direction, on a randomly chosen side.
                currentShootVec = Vector3.Cross((UnityEngine.Random.Range(0f, 1f) < 0.5f) ? Vector3.up : (-Vector3.up), targetShootVec);
            }

            yield return m_coreGame.StartCoroutine(PerformShot(currentShootVec, targetShootVec, targetMagnitude, new Vector2(0.5f, 0.9f), new Vector2(0.5f, 0.8f)));
        }

        /// <summary>
        /// A pig on the opponent's half (positive z), or any pig when none is there.
        /// </summary>
        private PigCharacterController FindPigToPush()
        {
            List<PigCharacterController> pigs = m_coreGame.GetPigList();
            if (pigs == null || pigs.Count < 1)
            {
                return null;
            }

            List<PigCharacterController> pigsOnOpponentsHalf = new List<PigCharacterController>();
            foreach (PigCharacterController pig in pigs)
            {
                if (pig.transform.position.z > 0f)
                {
                    pigsOnOpponentsHalf.Add(pig);
                }
            }

            return ChoosePigForAttack((pigsOnOpponentsHalf.Count > 0) ? pigsOnOpponentsHalf : pigs);
        }

        /// <summary>
        /// Pigs that are ready to attack are preferred, chosen at random; otherwise a random pig
        /// with the lowest health.
        /// </summary>
        private PigCharacterController ChoosePigForAttack(List<PigCharacterController> pigs)
        {
            List<PigCharacterController> readyPigs = new List<PigCharacterController>();
            foreach (PigCharacterController pig in pigs)
            {
                if (pig.IsReadyForAttack())
                {
                    readyPigs.Add(pig);
                }
            }

            if (readyPigs.Count > 0)
            {
                return readyPigs[UnityEngine.Random.Range(0, readyPigs.Count)];
            }

            float lowestHealth = float.MaxValue;
            foreach (PigCharacterController pig in pigs)
            {
                if (pig.CurrentHealth < lowestHealth)
                {
                    lowestHealth = pig.CurrentHealth;
                }
            }

            List<PigCharacterController> weakestPigs = new List<PigCharacterController>();
            foreach (PigCharacterController pig in pigs)
            {
                if (Math.Abs(pig.CurrentHealth - lowestHealth) < 0.001f)
                {
                    weakestPigs.Add(pig);
                }
            }

            return weakestPigs[UnityEngine.Random.Range(0, weakestPigs.Count)];
        }

        private Vector3 HorizontalRandomVector(float v)
        {
            return new Vector3(UnityEngine.Random.Range(-v, v), 0f, UnityEngine.Random.Range(-v, v));
        }
    }
}
