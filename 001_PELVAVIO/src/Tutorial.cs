using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

/// <summary>
/// A tutorial the tutorial manager has started: its steps in balancing order, the index of the
/// current step and whether it has run to its end.
/// </summary>
public class Tutorial
{
    /// <summary>
    /// One step of the tutorial: its balancing and the step object that runs it.
    /// </summary>
    public class TutorialStep
    {
        public TutorialStepBalancingData Balancing { get; private set; }
        public ITutorialStep Step { get; private set; }

        public TutorialStep(TutorialStepBalancingData balancing, ITutorialStep step)
        {
            Balancing = balancing;
            Step = step;
        }
    }

    public TutorialBalancingData Balancing { get; private set; }
    public List<TutorialStep> TutorialSteps { get; private set; }

    /// <summary>
    /// Index into TutorialSteps of the step that waits for its triggers.
    /// </summary>
    public int TutorialProgress { get; set; }

    public bool IsFinished { get; set; }

    public string NameId
    {
        get { return Balancing.NameId; }
    }

    public ITutorialStep CurrentStep
    {
        get
        {
            if (IsFinished || TutorialProgress < 0 || TutorialProgress >= TutorialSteps.Count)
            {
                return null;
            }

            return TutorialSteps[TutorialProgress].Step;
        }
    }

    public Tutorial(TutorialBalancingData balancing)
    {
        Balancing = balancing;
        TutorialSteps = new List<TutorialStep>();
    }
}
