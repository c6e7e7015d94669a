namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using global::Shared;
    using global::Shared.Locale;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Meta;
    using global::Shared.Economy;
    using global::Shared.Exceptions;
    using global::Shared.Meta;
    using global::Shared.Player;
    using global::Shared.Quest;
    using global::Shared.Serializer;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::Chimera.Shared.Exceptions;
    using Chimera.Library.Components.DotNet;
    using Chimera.ServerComponents.Comm;
    using Chimera.Shared.Meta;
    using Chimera.Shared.Serializer;
    using Chimera.Shared.Enumerations;
    using Chimera.Server.Logging.File;
    using Chimera.Library.Serialization.Xml;
    using Chimera.Library.Components.AgsXMPP.Util;
    using PELVAVIO.Shared.vLatest.DTO.User;
    using global::Shared.Logging;
    using Chimera.Shared.DTO;
    using PELVAVIO.Shared.vLatest.DTO.Quest;
    using Chimera.Library.Components.DotNet;
    using Chimera.Library.Security;
    using Chimera.Shared.Json;
    using Chimera.Library.Components.Argument;
    using PELVAVIO.Shared.DTO;

    /// <summary>
    /// Claims the coin bonus granted after watching a reward video.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class CollectCoinDoublerVideoRewardRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Coin amount reported by the client; Validate applies no range check, so zero or negative
        /// values pass here and any limits must be enforced elsewhere.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public int CoinAmount { get; set; }
        /// <summary>
        /// Accepts every CoinAmount, including zero and negative values.
        /// </summary>
        override public bool Validate()
        {
            return true;
        }
    }
}
