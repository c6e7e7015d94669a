/*
 * Spawning a campaign has one failure, NoScouts, besides None at zero.
 */
using System;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "SpawnCampaignError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum SpawnCampaignError
{
    None,
    NoScouts
}
}
