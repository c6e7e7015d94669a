namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// A message holding a flocker (Data.Flocker) that did not fit into the inventory; claiming
    /// it moves the flocker there.
    /// </summary>
    public class FlockerInventoryBufferMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public FlockerInventoryBufferMessageSharedGameData() : base()
        {
        }
    }
}
