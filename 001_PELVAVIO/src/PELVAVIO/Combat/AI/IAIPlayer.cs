using System.Collections;
using PELVAVIO.Combat.CharacterBehaviour;

namespace PELVAVIO.Combat.AI
{
    /// <summary>
    /// Interface for AI Player implementations.
    /// </summary>
    public interface IAIPlayer
    {
        /// <summary>
        /// Team the AI is playing for.
        /// </summary>
        /// <value>Team of the AI.</value>
        FlockerTeam Team { get; }


        /// <summary>
        /// Initialize the specified AI player.
        /// </summary>
        /// <param name="core">Core of the game</param>
        /// <param name="team">Team the AI player is playing for</param>
        void Initialize(CoreGamePlayBase core, FlockerTeam team);

        /// <summary>
        /// Starting a turn. Only used in case a specific AI wants to analyze the situation prior to its turn.
        /// </summary>
        IEnumerator PrepareTurn();

        /// <summary>
        /// Performs the logic for a turn.
        /// </summary>
        IEnumerator PerformTurn();
    }

}
