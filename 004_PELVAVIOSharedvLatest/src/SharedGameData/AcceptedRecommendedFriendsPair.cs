namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    /// <summary>
    /// How many accepted and how many recommended friends to fetch for the town's friend NPCs.
    /// </summary>
    public class AcceptedRecommendedFriendsPair
    {
        public int m_AcceptedFriends;
        public int m_RecommendedFriends;
    }
}
