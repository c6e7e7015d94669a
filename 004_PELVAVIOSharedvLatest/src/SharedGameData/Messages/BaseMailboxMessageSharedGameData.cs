/*
 * Wraps one mailbox message: its balancing data, its instance data, and an optional loaded sender
 * and clan. It is built with the parameterless constructor, then SetBalancingData, then either
 * SetInstancedData for an existing message or CreateNewInstance for a new one; each setter returns
 * the object so the calls chain. Most getters read Data or BalancingData directly, so both must be
 * set before they are used. Virtual members give defaults that the derived message kinds can
 * override.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;

namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// A plain mailbox message (MessageType.BaseMailboxMessage) and the base of the other message
    /// kinds, which SocialEnvironmentSharedGameData.GenerateMessage finds by the name
    /// MessageType + "SharedGameData". Times are unix timestamps in seconds; a message is used
    /// once UsedAt is set and times out LifeTimeInSec after it was received (0 = never).
    /// </summary>
    public class BaseMailboxMessageSharedGameData : IMailboxMessageSharedGameData
    {
        public MailboxMessageBalancingData BalancingData { get; private set; }
        public MailboxMessageSharedDataObject Data { get; private set; }
        public FriendSharedGameData Sender { get; set; }
        public PublicClanSharedDataObject ConnectedClan { get; set; }

        /// <summary>
        /// Checks the add and read requirements. Without one, only messages whose requirement
        /// lists are empty are allowed.
        /// </summary>
        public IRequirementService RequirementService { get; set; }

        public BaseMailboxMessageSharedGameData()
        {
        }

        public IMailboxMessageSharedGameData SetInstancedData(MailboxMessageSharedDataObject instance)
        {
            Data = instance;
            return this;
        }

        public IMailboxMessageSharedGameData SetBalancingData(MailboxMessageBalancingData balancing)
        {
            BalancingData = balancing;
            return this;
        }

        /// <summary>
        /// Requires SetBalancingData first, since it reads BalancingData.NameId, and it replaces
        /// any Data set earlier. Only the name and an empty loot list are filled in; ids and times
        /// keep their defaults.
        /// </summary>
        public IMailboxMessageSharedGameData CreateNewInstance()
        {
            Data = new MailboxMessageSharedDataObject
            {
                NameId = BalancingData.NameId,
                Loot = new List<LootDropResult>()
            };
            return this;
        }

        public virtual string ContentDescription { get { return string.Empty; } }
        public virtual string MessagePrefab { get { return BalancingData.AssetId; } }
        public virtual string IconAssetId { get { return BalancingData.AssetId; } }
        public virtual string URL { get { return string.Empty; } }
        /// <summary>
        /// A derived kind that overrides URL gets a matching HasURL. A null or empty URL counts as
        /// none.
        /// </summary>
        public virtual bool HasURL { get { return !string.IsNullOrEmpty(URL); } }
        public virtual bool IsNotSimpleCustomMessage { get { return false; } }
        public virtual MessageInfo ResponseMessage { get { return null; } }
        public bool HasResponseMessage { get { return ResponseMessage != null; } }

        public List<LootDropResult> Loot { get { return Data.Loot; } }
        /// <summary>
        /// A null loot list and an empty one both count as no reward.
        /// </summary>
        public bool HasReward { get { return Loot != null && Loot.Count > 0; } }
        public long SendTime { get { return Data.SentAt; } }
        public string Id { get { return Data.UniqueId; } }

        /// <summary>
        /// The sender has to be downloaded while the message names one and it is not loaded.
        /// </summary>
        public virtual bool NeedsSpecificFriendDownload
        {
            get { return Sender == null && !string.IsNullOrEmpty(Data.SenderId); }
        }

        public virtual bool NeedsSpecificClanDownload { get { return false; } }
        public virtual string ConnectedClanId { get { return string.Empty; } }

        /// <summary>
        /// Messages are compared by UniqueId only. A null argument, or one without Data, gives
        /// false, but this object's own Data must be set. Two messages whose UniqueIds are both
        /// null compare as equal.
        /// </summary>
        public bool IsEqual(IMailboxMessageSharedGameData message)
        {
            return message != null && message.Data != null && message.Data.UniqueId == Data.UniqueId;
        }

        public bool IsUsed(ITimingService timingService)
        {
            // Any UsedAt of zero or below means unused; the timing service is not consulted.
            return Data.UsedAt > 0;
        }

        public bool IsShowable(PlayerSharedGameData playerGameData, ITimingService timingService)
        {
            return !IsUsed(timingService) && !IsTimeOutFinished(playerGameData, timingService);
        }

        public bool IsTimeOutFinished(PlayerSharedGameData playerSharedGame, ITimingService timingService)
        {
            // The later of received and sent time starts the clock. Example: LifeTimeInSec 3600,
            // ReceivedAt 1000 and SentAt 1200 give 1200 + 3600 = 4800, so the message is timed out
            // from timestamp 4800 on. A lifetime of 0 or below never times out.
            return BalancingData.LifeTimeInSec > 0
                && timingService.GetCurrentTimestamp() >= System.Math.Max(Data.ReceivedAt, Data.SentAt) + BalancingData.LifeTimeInSec;
        }

        public bool IsAddMessageAllowed(PlayerSharedGameData playerGameData, out List<Requirement> failed)
        {
            return AreRequirementsMet(playerGameData, BalancingData.AddMessageRequirements, out failed);
        }

        public bool IsReadMessageAllowed(PlayerSharedGameData playerGameData, out List<Requirement> failed)
        {
            return AreRequirementsMet(playerGameData, BalancingData.ReadMessageRequirements, out failed);
        }

        /// <summary>
        /// Without a service, every listed requirement is reported as failed. Example: two add
        /// requirements give a failed list of 2 and false, while a null or empty list passes. The
        /// copy keeps the caller's list separate from the balancing data's list.
        /// </summary>
        private bool AreRequirementsMet(PlayerSharedGameData playerGameData, List<Requirement> requirements, out List<Requirement> failed)
        {
            if (RequirementService != null)
            {
                return RequirementService.CheckGenericRequirements(playerGameData, requirements, out failed);
            }
            failed = requirements != null ? new List<Requirement>(requirements) : new List<Requirement>();
            return failed.Count == 0;
        }
    }
}
