/*
 * Contract for one tutorial step. SetupStep configures it from a tutorial ident and step balancing
 * and returns a step, EvaluateStep runs as a coroutine for a trigger, and Stop ends it.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Tutorial.Steps;


public interface ITutorialStep
{
    bool IsAutoStarted { get; }
    int StepBackWidth { get; }
    bool IsNonBlocking { get; }
    void Stop();
    ITutorialStep SetupStep(string tutorialIdent, TutorialStepBalancingData tutorialStepBalancing);
    IEnumerator EvaluateStep(string trigger, List<string> parameters, TutorialExecutionInformation executionInformation);
    TutorialExecutionState GetTutorialExecutionState(string trigger);
}
