using System;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;

namespace PELVAVIO.Client.GameDatas
{
    /// <summary>
    /// Client social environment over the player's saved one (kept by reference). Mailbox messages
    /// are built as the client message classes beside this one, found by the name MessageType +
    /// "GameData" (ChatMessage → ChatMessageGameData), so they carry the client's texts and icons;
    /// a message type without a client class gets the shared message class.
    /// </summary>
    public class SocialEnvironmentGameData : SocialEnvironmentSharedGameData
    {
        public SocialEnvironmentGameData(SocialEnvironmentSharedDataObject instance, IBalancingDataProvider<SocialEnvironmentBalancingData> balancingDataProvider)
            : base(instance, balancingDataProvider)
        {
        }

        public override IMailboxMessageSharedGameData GenerateMessage(SocialEnvironmentSharedGameData environment, MailboxMessageSharedDataObject message)
        {
            // A message with unknown balancing gives null, as in the shared environment.
            var balancing = m_messageBalancingDataProvider.GetBalancingData(message.NameId);
            if (balancing == null)
                return null;

            Type clientType = typeof(SocialEnvironmentGameData).Assembly.GetType(typeof(SocialEnvironmentGameData).Namespace + "." + balancing.MessageType + "GameData", false, true);
            if (clientType == null)
                return base.GenerateMessage(environment, message);

            var result = Activator.CreateInstance(clientType) as IMailboxMessageSharedGameData;
            if (result == null)
                return result;
            result.SetBalancingData(balancing);
            result.SetInstancedData(message);
            return result;
        }
    }
}
