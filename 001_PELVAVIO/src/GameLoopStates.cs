/// <summary>
/// Names the combat loop phases, with the player turn steps declared before the pig attack steps.
/// </summary>
public enum GameLoopStates
{
    Init,
    PreparePlayerTurn,
    WaitForPlayerInput,
    PlayerMovement,
    PlayerTurnEvaluation,
    UpdateAttackTimers,
    PigAttacks,
    PigTurnEvaluation
}
