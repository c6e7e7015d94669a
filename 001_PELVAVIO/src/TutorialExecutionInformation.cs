using PELVAVIO.Tutorial.Steps;

/// <summary>
/// Handed to ITutorialStep.EvaluateStep; the step writes into it what the trigger made it do, so
/// the tutorial manager can tell whether the step reacted at all.
/// </summary>
public class TutorialExecutionInformation
{
    /// <summary>
    /// Nothing until a step has evaluated a trigger it reacts to.
    /// </summary>
    public TutorialExecutionState ExecutionState { get; set; }
}
