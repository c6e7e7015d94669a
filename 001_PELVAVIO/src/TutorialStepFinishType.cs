/*
 * Marks whether a tutorial step is still active or completed.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public enum TutorialStepFinishType
{
    Active,
    Completed
}
