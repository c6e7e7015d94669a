// Stands in for the maker's library (Chimera): the device's local notifications.
namespace Chimera.Library.Components.Interfaces
{
    public interface INotificationService
    {
        bool IsInitialized { get; }
        void Init();
    }
}
