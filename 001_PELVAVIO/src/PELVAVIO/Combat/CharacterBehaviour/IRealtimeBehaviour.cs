using System;
using System.Collections.Generic;
using System.Collections;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Realtime behaviour that cannot be executed in a Bolt Action, but in Cooperative as synchrnous code.
    /// 
    /// Example: Navigate Character to Target
    /// </summary>
    public interface IRealtimeBehaviour
    {
        bool IsExecuting { get; }

        /// <summary>
        /// Parameters arrive as strings and must be parsed by the behaviour.
        /// </summary>
        void SetParameters(Dictionary<string, string> parameters);

        void StartExecution();

        bool StopExecution(bool cleanup, bool forced);

        /// <summary>
        /// Coroutine form of StopExecution that yields until stopping completes.
        /// </summary>
        IEnumerator StopExecutionBlocking(bool forced);
    }
}
