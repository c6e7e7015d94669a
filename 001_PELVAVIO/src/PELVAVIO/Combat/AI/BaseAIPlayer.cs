using System.Collections;
using UnityEngine;
using PELVAVIO.Combat.CharacterBehaviour;

namespace PELVAVIO.Combat.AI
{
    /// <summary>
    /// Base of the AI players: holds the game core and the team, and shoots the team's current
    /// character the way a player's drag on the shooting HUD would.
    /// </summary>
    public abstract class BaseAIPlayer : IAIPlayer
    {
        /// <summary>
        /// Core of the game the AI plays in.
        /// </summary>
        protected CoreGamePlayBase m_coreGame;

        /// <summary>
        /// Team the AI is playing for.
        /// </summary>
        public FlockerTeam Team { get; private set; }

        public virtual void Initialize(CoreGamePlayBase core, FlockerTeam team)
        {
            m_coreGame = core;
            Team = team;
        }

        public abstract IEnumerator PrepareTurn();

        public abstract IEnumerator PerformTurn();

        /// <summary>
        /// Aims the current character from startShootVec to targetShootVec while the drag grows to
        /// targetMagnitude, then launches it. The aiming takes a random time within aimDuration
        /// (x to y seconds), the pause before the launch a random time within launchDelay.
        /// </summary>
        protected IEnumerator PerformShot(Vector3 startShootVec, Vector3 targetShootVec, float targetMagnitude, Vector2 aimDuration, Vector2 launchDelay)
        {
            if (Team == null || Team.CurrentCharacter == null)
            {
                yield break;
            }

            ShootingHUD shootingHUD = m_coreGame.GetShootingHUD();
            shootingHUD.DragStart(Team.CurrentCharacter.transform.position, Team.CurrentCharacter);

            // The same curve drives both direction and drag strength, so aim and pull arrive at
            // their targets together.
            AnimationCurve aimCurve = m_coreGame.GetCurve("ai_aim");
            float animationDuration = Random.Range(aimDuration.x, aimDuration.y);
            float animationTime = 0f;
            while (animationTime < 1f)
            {
                animationTime = animationDuration > 0f ? animationTime + Time.deltaTime / animationDuration : 1f;
                if (animationTime > 1f)
                {
                    animationTime = 1f;
                }

                float progress = aimCurve != null ? aimCurve.Evaluate(animationTime) : animationTime;
                Vector3 currentShootVec = Vector3.Lerp(startShootVec, targetShootVec, progress);
                float currentDragMagnitude = Mathf.Lerp(0f, targetMagnitude, progress);
                shootingHUD.gameObject.SetActive(true);
                // The drag never drops below the HUD minimum, even at the start of the curve.
                shootingHUD.Drag(currentShootVec, Team.CurrentCharacter, Mathf.Max(currentDragMagnitude, shootingHUD.m_minDrag));
                yield return null;
            }

            float delay = Random.Range(launchDelay.x, launchDelay.y);
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }

            m_coreGame.OnFlockerLaunched(shootingHUD.m_currentDragMagnitude);
            Team.CurrentCharacter.TurnAvailable = false;
        }
    }
}
