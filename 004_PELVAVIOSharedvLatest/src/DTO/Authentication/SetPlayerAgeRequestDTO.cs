/*
 * Request carrying a player's age, which Validate checks against the bounds 1 and 130.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Authentication
{
    [ProtoContract]
    public class SetPlayerAgeRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public int PlayerAge {get;set;}

        public override bool Validate()
        {
            // An absent age deserializes as 0, which is below the lower bound of 1.
            return m_MissingArgumentCheckFactory.Create()
                                                .CheckValueInRange<int>(PlayerAge, 1, 130)
                                                .Perform();
        }
    }
}
