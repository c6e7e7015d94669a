/*
 * Execution states for a tutorial step, from Nothing through Restarted.
 */
namespace PELVAVIO.Tutorial.Steps
{
    public enum TutorialExecutionState
    {
        Nothing,
        Paused,
        Resumed,
        Reseted,
        SteppedBack,
        Executed,
        Finished,
        Restarted
    }
}
