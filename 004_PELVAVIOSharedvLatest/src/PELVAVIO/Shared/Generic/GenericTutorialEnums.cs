/*
 * Declares tutorial step triggers and step kinds. Every trigger except Start has an Except twin,
 * and Start and Empty are the zero defaults.
 */
namespace PELVAVIO.Shared.Generic
{
	public enum TutorialStepTriggerType
	{
		Start,
		StepBack,
		Reset,
		Pause,
		Resume,
		StepBackExcept,
		ResetExcept,
		PauseExcept,
		ResumeExcept,
		Finish,
		FinishExcept,
		Restart,
		RestartExcept,
	}

	public enum TutorialStepType
	{
		Empty,
		RegisterDialog,
		ShowTutorialMarker,
		SpawnDialog,
		ShowCombatHint,
		ShowTutorialDragToTeamMarker,
		SpawnCampaign,
		SpawnRandomMarkers,
	}
}
