/*
 * Describes a mailbox message that pairs balancing data with a per-instance data object, plus its
 * sender, loot, response message, URL and connected clan. SetInstancedData, SetBalancingData and
 * CreateNewInstance return the interface, so setup calls can be chained on a new instance.
 * Time-based checks take an ITimingService, and the add and read checks report failed requirements
 * through an out list.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;

namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
public interface IMailboxMessageSharedGameData
{
    MailboxMessageBalancingData BalancingData { get; }
    MailboxMessageSharedDataObject Data { get; }
    FriendSharedGameData Sender { get; set; }
    string ContentDescription { get; }
    string MessagePrefab { get; }
    string IconAssetId { get; }
    List<LootDropResult> Loot { get; }
    MessageInfo ResponseMessage { get; }
    bool HasReward { get; }
    bool HasResponseMessage { get; }
    long SendTime { get; }
    string Id { get; }
    string URL { get; }
    bool HasURL { get; }
    bool IsNotSimpleCustomMessage { get; }
    IMailboxMessageSharedGameData SetInstancedData(MailboxMessageSharedDataObject instance);
    IMailboxMessageSharedGameData SetBalancingData(MailboxMessageBalancingData balancing);
    IMailboxMessageSharedGameData CreateNewInstance();
    bool IsEqual(IMailboxMessageSharedGameData message);

    bool IsUsed(ITimingService timingService);
    bool IsShowable(PlayerSharedGameData playerGameData, ITimingService timingService);
    bool IsAddMessageAllowed(PlayerSharedGameData playerGameData, out List<Requirement> failed);
    bool IsReadMessageAllowed(PlayerSharedGameData playerGameData, out List<Requirement> failed);

    bool IsTimeOutFinished(PlayerSharedGameData playerSharedGame, ITimingService timingService);

    bool NeedsSpecificFriendDownload { get; }
    bool NeedsSpecificClanDownload { get; }
    /// <summary>
    /// ConnectedClan is settable while ConnectedClanId is read-only, so the clan object can be
    /// attached separately from the id the message already carries.
    /// </summary>
    PublicClanSharedDataObject ConnectedClan { get; set; }
    string ConnectedClanId { get; }
}
}
