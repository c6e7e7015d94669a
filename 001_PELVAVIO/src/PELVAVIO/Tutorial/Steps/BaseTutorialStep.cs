/*
 * Turns each incoming trigger into at most one action on the step. GetTutorialExecutionState walks
 * the balancing's trigger setups in order and returns the first state that both matches the
 * trigger and applies to the current started and paused flags. EvaluateStep then runs that action,
 * starting hook coroutines on the tutorial manager's SynchMonoBehaviour and waiting for them. Only
 * the two flags m_isStarted and m_isPaused decide which actions apply. Until SetupStep has
 * supplied the balancing, every trigger yields Nothing. Subclasses change what a step shows by
 * overriding the protected hooks.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Tutorial.Steps
{
    /// <summary>
    /// Step of a tutorial as its TutorialStepBalancingData sets it up. The step reacts to the
    /// triggers listed in PossibleTriggers: a trigger setup matches the trigger with its TriggerId,
    /// an ...Except setup matches every trigger but its TriggerId. Start runs StartStep, Finish runs
    /// FinishStep (which tells the tutorial manager to move on), Pause/Resume/Reset/StepBack/Restart
    /// call the matching methods. Without overrides the step shows nothing and waits for its finish
    /// trigger (the Empty step).
    /// </summary>
    public class BaseTutorialStep : ITutorialStep
    {
        /// <summary>
        /// Identifier handed to the tutorial manager when the step finishes or steps back.
        /// </summary>
        protected string m_TutorialIdent;
        /// <summary>
        /// Copy of the balancing's parameters, so changes here never reach the balancing entry. A
        /// null list there gives an empty dictionary.
        /// </summary>
        protected Dictionary<string, string> m_PossibleParams = new Dictionary<string, string>();
        /// <summary>
        /// Null until SetupStep runs. The properties below then fall back to false or 0.
        /// </summary>
        protected TutorialStepBalancingData m_StepBalancing;

        private bool m_isStarted;
        /// <summary>
        /// Only meaningful while m_isStarted is true. ResetStep and StepBackStep clear both flags
        /// together.
        /// </summary>
        private bool m_isPaused;

        public bool IsAutoStarted
        {
            get { return m_StepBalancing != null && m_StepBalancing.AutoStartStep; }
        }

        public int StepBackWidth
        {
            get { return m_StepBalancing != null ? m_StepBalancing.StepBackWidth : 0; }
        }

        public bool IsNonBlocking
        {
            get { return m_StepBalancing != null && m_StepBalancing.NonBlocking; }
        }

        public bool IsStarted
        {
            get { return m_isStarted; }
        }

        public bool IsPaused
        {
            get { return m_isPaused; }
        }

        /// <summary>
        /// Returns this so the call can be chained. tutorialStepBalancing is dereferenced for
        /// PossibleParameters, so it has to be non-null.
        /// </summary>
        public virtual ITutorialStep SetupStep(string tutorialIdent, TutorialStepBalancingData tutorialStepBalancing)
        {
            m_TutorialIdent = tutorialIdent;
            m_StepBalancing = tutorialStepBalancing;
            m_PossibleParams = tutorialStepBalancing.PossibleParameters != null
                ? new Dictionary<string, string>(tutorialStepBalancing.PossibleParameters)
                : new Dictionary<string, string>();
            return this;
        }

        /// <summary>
        /// Takes back whatever a started step shows; the step can be started again afterwards.
        /// </summary>
        public void Stop()
        {
            // On a step that was never started this does nothing, so ResetStep overrides only ever
            // run for a started step.
            if (m_isStarted)
            {
                ResetStep();
            }
        }

        public TutorialExecutionState GetTutorialExecutionState(string trigger)
        {
            // Without trigger setups no trigger can ever act on the step.
            if (m_StepBalancing == null || m_StepBalancing.PossibleTriggers == null)
            {
                return TutorialExecutionState.Nothing;
            }

            foreach (TutorialTriggerSetup triggerSetup in m_StepBalancing.PossibleTriggers)
            {
                // Order matters. With setups [Pause "x", Finish "x"] on a started, unpaused step,
                // "x" gives Paused and Finish is never reached. Sent again while paused, both give
                // Nothing.
                if (!IsMatchingTrigger(triggerSetup, trigger))
                {
                    continue;
                }

                TutorialExecutionState state = GetExecutionStateForTriggerType(triggerSetup.TriggerType);
                // A matching setup that does not apply in the current state does not end the
                // search; later setups still get their turn.
                if (state != TutorialExecutionState.Nothing)
                {
                    return state;
                }
            }

            return TutorialExecutionState.Nothing;
        }

        public IEnumerator EvaluateStep(string trigger, List<string> parameters, TutorialExecutionInformation executionInformation)
        {
            TutorialExecutionState state = GetTutorialExecutionState(trigger);
            // Optional. When it is given, the caller learns the chosen state even if the hook
            // coroutine below is still running.
            if (executionInformation != null)
            {
                executionInformation.ExecutionState = state;
            }

            switch (state)
            {
                case TutorialExecutionState.Executed:
                    // The flags are set before StartStep runs, so triggers evaluated meanwhile
                    // already see a started step.
                    m_isStarted = true;
                    m_isPaused = false;
                    // Yielding the Coroutine started on SynchMonoBehaviour makes the caller of
                    // EvaluateStep wait until StartStep has ended.
                    yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(StartStep(trigger, parameters));
                    break;
                case TutorialExecutionState.Finished:
                    // Finishing leaves the flags as they are. The base FinishStep only waits for
                    // the manager to finish m_TutorialIdent.
                    yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(FinishStep(trigger, parameters));
                    break;
                case TutorialExecutionState.Paused:
                    PauseStep();
                    break;
                case TutorialExecutionState.Resumed:
                    ResumeStep();
                    break;
                case TutorialExecutionState.Reseted:
                    ResetStep();
                    break;
                case TutorialExecutionState.SteppedBack:
                    StepBackStep();
                    break;
                case TutorialExecutionState.Restarted:
                    // Any ResetStep override runs first, so a restart takes the step down before
                    // StartStep shows it again. m_isPaused is cleared there too.
                    ResetStep();
                    m_isStarted = true;
                    yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(StartStep(trigger, parameters));
                    break;
            }
        }

        /// <summary>
        /// Starts an IsAutoStarted step as soon as it becomes the current one, without a start
        /// trigger; StartStep gets "AutoStart" as its trigger.
        /// </summary>
        public IEnumerator AutoStartStep()
        {
            // Guards against starting twice, for example when a start trigger already started the
            // step.
            if (m_isStarted)
            {
                yield break;
            }

            m_isStarted = true;
            m_isPaused = false;
            // Subclasses see "AutoStart" as the trigger and get an empty parameter list, never
            // null.
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(StartStep("AutoStart", new List<string>()));
        }

        protected virtual IEnumerator StartStep(string trigger, List<string> parameters)
        {
            yield break;
        }

        protected virtual IEnumerator FinishStep(string trigger, List<string> parameters)
        {
            // Waits until the manager's FinishTutorialStep has completed.
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(DIContainer.TutorialMgr.FinishTutorialStep(m_TutorialIdent));
        }

        protected virtual void PauseStep()
        {
            m_isPaused = true;
        }

        protected virtual void ResumeStep()
        {
            m_isPaused = false;
        }

        /// <summary>
        /// An override that skips base keeps the flags set. Stop, Start and Restart then keep
        /// treating the step as started.
        /// </summary>
        protected virtual void ResetStep()
        {
            m_isStarted = false;
            m_isPaused = false;
        }

        /// <summary>
        /// Takes a started step back to waiting for its start trigger, and moves the tutorial back
        /// by StepBackWidth steps. False when the step was not started.
        /// </summary>
        public virtual bool StepBackStep()
        {
            if (!m_isStarted)
            {
                return false;
            }

            m_isStarted = false;
            m_isPaused = false;

            // The move back only reaches the manager when DIContainer.TutorialMgr is a
            // TutorialMgr. Otherwise the flags are still cleared and true is returned.
            TutorialMgr tutorialMgr = DIContainer.TutorialMgr as TutorialMgr;
            if (tutorialMgr != null)
            {
                tutorialMgr.StepBackTutorial(m_TutorialIdent, StepBackWidth);
            }

            return true;
        }

        private static bool IsMatchingTrigger(TutorialTriggerSetup triggerSetup, string trigger)
        {
            // A null id counts as empty. A FinishExcept setup without an id therefore matches
            // every trigger but "", while a plain setup without an id matches only "".
            string triggerId = triggerSetup.TriggerId ?? string.Empty;
            switch (triggerSetup.TriggerType)
            {
                case TutorialStepTriggerType.StepBackExcept:
                case TutorialStepTriggerType.ResetExcept:
                case TutorialStepTriggerType.PauseExcept:
                case TutorialStepTriggerType.ResumeExcept:
                case TutorialStepTriggerType.FinishExcept:
                case TutorialStepTriggerType.RestartExcept:
                    // Start has no Except variant, so starting always needs the exact trigger id.
                    return triggerId != trigger;
                default:
                    return triggerId == trigger;
            }
        }

        /// <summary>
        /// What a matching trigger of this type does in the step's current state; Nothing when it
        /// does not apply (e.g. Resume on a step that is not paused).
        /// </summary>
        private TutorialExecutionState GetExecutionStateForTriggerType(TutorialStepTriggerType triggerType)
        {
            switch (triggerType)
            {
                case TutorialStepTriggerType.Start:
                    return !m_isStarted ? TutorialExecutionState.Executed : TutorialExecutionState.Nothing;
                case TutorialStepTriggerType.Finish:
                case TutorialStepTriggerType.FinishExcept:
                    // A paused step ignores its finish trigger until a Resume trigger has cleared
                    // m_isPaused.
                    return m_isStarted && !m_isPaused ? TutorialExecutionState.Finished : TutorialExecutionState.Nothing;
                case TutorialStepTriggerType.Pause:
                case TutorialStepTriggerType.PauseExcept:
                    return m_isStarted && !m_isPaused ? TutorialExecutionState.Paused : TutorialExecutionState.Nothing;
                case TutorialStepTriggerType.Resume:
                case TutorialStepTriggerType.ResumeExcept:
                    return m_isStarted && m_isPaused ? TutorialExecutionState.Resumed : TutorialExecutionState.Nothing;
                case TutorialStepTriggerType.Reset:
                case TutorialStepTriggerType.ResetExcept:
                    return m_isStarted ? TutorialExecutionState.Reseted : TutorialExecutionState.Nothing;
                case TutorialStepTriggerType.StepBack:
                case TutorialStepTriggerType.StepBackExcept:
                    return m_isStarted ? TutorialExecutionState.SteppedBack : TutorialExecutionState.Nothing;
                case TutorialStepTriggerType.Restart:
                case TutorialStepTriggerType.RestartExcept:
                    return m_isStarted ? TutorialExecutionState.Restarted : TutorialExecutionState.Nothing;
            }

            // Any trigger type not handled above makes the setup apply to nothing.
            return TutorialExecutionState.Nothing;
        }
    }
}
