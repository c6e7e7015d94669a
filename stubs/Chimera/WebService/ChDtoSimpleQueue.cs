// Stands in for the maker's library (Chimera): the web client's queue of unsent DTOs, first in, first out.
using System.Collections.Generic;
using ChimeraWS.Shared.WebService.DTO.IChDtos;

namespace ChimeraWS.Shared.WebService.DTO
{
    /// <summary>
    /// Keeps DTOs in the order they were queued; priority does not reorder them and nothing is
    /// kept beyond the running program, whatever Persist says.
    /// </summary>
    public class ChDtoSimpleQueue : IChDtoQueue
    {
        private readonly Queue<ChDtoWithMetadata> m_queue = new Queue<ChDtoWithMetadata>();

        public int Count
        {
            get { return m_queue.Count; }
        }

        public void Enqueue(ChDtoWithMetadata dto)
        {
            m_queue.Enqueue(dto);
        }

        public bool TryDequeue(out ChDtoWithMetadata dto)
        {
            if (m_queue.Count == 0)
            {
                dto = null;
                return false;
            }
            dto = m_queue.Dequeue();
            return true;
        }
    }
}
