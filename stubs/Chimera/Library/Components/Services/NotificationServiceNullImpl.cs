// Stands in for the maker's library (Chimera): the notification service that schedules nothing.
using Chimera.Library.Components.Interfaces;

namespace Chimera.Library.Components.Services
{
    /// <summary>
    /// Init only records that it was called; no notification is ever shown.
    /// </summary>
    public class NotificationServiceNullImpl : INotificationService
    {
        public bool IsInitialized { get; private set; }

        public void Init()
        {
            IsInitialized = true;
        }
    }
}
