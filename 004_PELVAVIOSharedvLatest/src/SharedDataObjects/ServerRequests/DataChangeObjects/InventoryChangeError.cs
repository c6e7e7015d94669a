/*
 * Outcomes of an inventory change: None at zero, or a failed add or remove.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "InventoryChangeError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum InventoryChangeError
{
    None,
    AddFailed,
    RemoveFailed
}
}
