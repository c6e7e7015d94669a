/*
 * Results of fusing flockers: self-fusion, max level, currency, evolution state, invalid flockers,
 * or a source flocker on an adventure.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "FuseFlockerResult", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum FuseFlockerResult
{
    None,
    NoFusionWithSelf,
    MaxLevel,
    NotEnoughCurrency,
    NotInEvolution,
    InvalidSourceOrTargetFlocker,
    SourceFlockerOnAdventure
}
}
