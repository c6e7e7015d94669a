/// <summary>
/// Keys of the global gameplay balancing values the client reads through
/// DIContainerBalancing.GlobalGamePlayValuesProvider.
/// </summary>
public static class GlobalGamePlayBalancingData
{
    public static class GlobalClanGamePlayData
    {
        public static class IntDict_MaxMembersForLevelIds
        {
            /// <summary>
            /// Clan level to member limit; ClanSharedGameData.GetMaxClanMembers reads the same key.
            /// </summary>
            public const string ClanMaxMembersForLevel = "clan_max_members_for_level";
        }
    }
}
