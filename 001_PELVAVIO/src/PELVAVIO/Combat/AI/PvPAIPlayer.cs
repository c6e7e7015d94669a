using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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

            // The opponent's turn as the PvP game plays it: push a pig, else shoot at the team.
            yield return m_coreGame.StartCoroutine(((CoreGamePlayPvP)m_coreGame).PerformOpponentTurn());
        }
    }
}
