/*
 * Request payload describing an avatar by an AvatarSource value and three sprite names.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects;
    using global::ProtoBuf;
    using PELVAVIO.Shared.DTO;

    [ProtoContract]
    public class SetPlayerAvatarRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public AvatarSource Source { get; set; }
        
        [ProtoMember(2)]
        public string InternalSprite { get; set; }

        [ProtoMember(3)]
        public string ExternalSprite { get; set; }

        [ProtoMember(4)]
        public string SelectedFrameSprite { get; set; }
        

        /// <summary>
        /// Only InternalSprite and SelectedFrameSprite are checked for null or empty; Source and
        /// ExternalSprite are not in the chain, so a null ExternalSprite does not affect the
        /// result.
        /// </summary>
        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
            .CheckStringForNullOrEmpty(InternalSprite)
            .CheckStringForNullOrEmpty(SelectedFrameSprite)
            .Perform();
        }
    }
}
