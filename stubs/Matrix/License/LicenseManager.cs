// Stands in for the XMPP client library (Matrix): its licence call. Inert: it accepts no key and unlocks nothing.
namespace Matrix.License
{
    public static class LicenseManager
    {
        /// <summary>
        /// Takes the key and does nothing with it: no key is checked or made valid here, and the
        /// in-process chat room below depends on no licence.
        /// </summary>
        public static void SetLicense(string licenseKey)
        {
        }
    }
}
