// Stands in for the maker's library (Chimera): the queue the web client keeps its unsent DTOs in.
namespace ChimeraWS.Shared.WebService.DTO.IChDtos
{
    public interface IChDtoQueue
    {
        int Count { get; }
        void Enqueue(ChDtoWithMetadata dto);

        /// <summary>False when the queue is empty.</summary>
        bool TryDequeue(out ChDtoWithMetadata dto);
    }
}
