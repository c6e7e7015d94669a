// Stands in for the maker's library (Chimera): hands each answer to the listeners of its type.
using Chimera.Library.Components.DotNet.Types;

namespace ChimeraWS.Shared.WebService.DTO.IChDtos
{
    public interface IChResponsePublisher
    {
        void Register<T>(IChResponseListener<T> listener);

        /// <summary>Calls Consume on every listener registered for T, in the order they were registered.</summary>
        void Publish<T>(int status, bool timeout, int roundTripTime, T response);
    }
}
