/*
 * Collection reward kind, Flocker or Pig; marked Serializable but not a ProtoContract.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
[Serializable]
public enum CollectionRewardType
{
    Flocker,
    Pig
}
}
