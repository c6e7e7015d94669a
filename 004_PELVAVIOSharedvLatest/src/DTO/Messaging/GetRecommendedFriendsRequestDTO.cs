/*
 * Request payload carrying social-network friend IDs and two counts; Validate range-checks only
 * the counts and leaves the ID list unchecked.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using global::System.Collections.Generic;   
    using global::ProtoBuf;

    [ProtoContract]
    public class GetRecommendedFriendsRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        /// <summary>
        /// Backed by a field initialized to an empty list, so a new instance starts without null,
        /// though the setter accepts null.
        /// </summary>
        [ProtoMember(1)]
        public List<string> SocialNetworkFriendsIds
        {
            get { return m_socialNetworkFriendsIds; }
            set { m_socialNetworkFriendsIds = value; }
        }

        [ProtoMember(2)]
        public int MatchmakedFriendsAmount { get;  set; }

        [ProtoMember(3)]
        public int MaxSummedAmount { get; set; }

        private List<string> m_socialNetworkFriendsIds = new List<string>();


        /// <summary>
        /// Both counts go through CheckValueInRange with bounds 0 and 200; for example, 50 sits
        /// between them and 250 lies beyond them.
        /// </summary>
        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckValueInRange(MatchmakedFriendsAmount, 0, 200)
                .CheckValueInRange(MaxSummedAmount, 0, 200)
                .Perform();
        }
    }
}
