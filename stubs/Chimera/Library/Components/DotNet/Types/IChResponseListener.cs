// Stands in for the maker's library (Chimera): receives the answers of one response type from the web client.
namespace Chimera.Library.Components.DotNet.Types
{
    public interface IChResponseListener<T>
    {
        /// <summary>
        /// status is the HTTP status code (-1 when no answer arrived), timeout tells whether the
        /// request took too long, roundTripTime is in milliseconds, response is null when no
        /// answer could be read.
        /// </summary>
        void Consume(int status, bool timeout, int roundTripTime, T response);
    }
}
