namespace Facebook.Unity
{
    /// <summary>
    /// Possible open graph action types.
    /// </summary>
    public enum OGActionType
    {
        /// <summary>
        /// Open graph action that can be attached to an app request.
        /// </summary>
        SEND,
        ASKFOR,
        TURN
    }
}
