namespace TNTServerLogic.vLatest
{
    /// <summary>
    /// Which bonus an adventure finish paid out besides its rewards (ServerLogicMap.FinishAdventure).
    /// </summary>
    public enum LootType
    {
        None,
        HandCounter,
        DuetTokenA,
        DuetTokenB,
    }
}
