/*
 * Notification kinds whose values are distinct powers of two, so Badge|Sound gives 3, and None is
 * 0.
 */
namespace Interfaces.Notification
{
    public enum RemoteNotificationTypePlatformIndependent
    {
        None = 0,

        Badge = 1,
        Sound = 2,
        Alert = 4
    }
}
