namespace Facebook.Unity
{
    /// <summary>
    /// Modes for share dialog.
    /// </summary>
    public enum ShareDialogMode
    {
        /// <summary>
        /// AUTOMATIC lets the SDK choose; the other modes force one dialog type.
        /// </summary>
        AUTOMATIC,
        NATIVE,
        WEB,
        FEED
    }
}
