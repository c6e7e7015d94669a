using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Base of the realtime behaviours: runs Execute as a coroutine on this component until it ends
    /// or is stopped, and runs CleanUp when a stop asks for it.
    /// </summary>
    public abstract class BaseRealtimeBehaviour : MonoBehaviour, IRealtimeBehaviour
    {
        private Coroutine m_executionRoutine = null;
        private bool m_isExecuting = false;

        /// <inheritdoc />
        public bool IsExecuting
        {
            get { return m_isExecuting; }
        }

        /// <inheritdoc />
        public abstract void SetParameters(Dictionary<string, string> parameters);

        /// <inheritdoc />
        public void StartExecution()
        {
            // A behaviour that is already running is not started a second time.
            if (m_isExecuting)
            {
                return;
            }

            m_isExecuting = true;
            Coroutine routine = StartCoroutine(RunExecution());
            // Execute may end within its first step; then there is no routine left to stop.
            m_executionRoutine = m_isExecuting ? routine : null;
        }

        /// <inheritdoc />
        public bool StopExecution(bool cleanup, bool forced)
        {
            // A behaviour that is not running is only stopped (and cleaned up) when forced.
            if (!m_isExecuting && !forced)
            {
                return false;
            }

            StopRunningExecution();

            if (cleanup)
            {
                StartCoroutine(CleanUp());
            }

            return true;
        }

        /// <inheritdoc />
        public IEnumerator StopExecutionBlocking(bool forced)
        {
            if (!m_isExecuting && !forced)
            {
                yield break;
            }

            StopRunningExecution();

            yield return StartCoroutine(CleanUp());
        }

        /// <summary>
        /// The behaviour's work; runs as a coroutine on this component from StartExecution on.
        /// </summary>
        protected abstract IEnumerator Execute();

        /// <summary>
        /// Returns the object to its state from before Execute; runs when a stop asks for cleanup.
        /// </summary>
        protected abstract IEnumerator CleanUp();

        protected virtual void OnDisable()
        {
            // The engine ends this component's coroutines when it is disabled, so the behaviour is
            // no longer running and may be started again.
            m_isExecuting = false;
            m_executionRoutine = null;
        }

        private IEnumerator RunExecution()
        {
            // Execute is stepped here rather than started as its own coroutine, so stopping this
            // routine stops Execute as well.
            IEnumerator execution = Execute();
            while (execution.MoveNext())
            {
                yield return execution.Current;
            }

            m_isExecuting = false;
            m_executionRoutine = null;
        }

        private void StopRunningExecution()
        {
            if (m_executionRoutine != null)
            {
                StopCoroutine(m_executionRoutine);
                m_executionRoutine = null;
            }

            m_isExecuting = false;
        }
    }
}
