namespace Chimera.UI
{
    /// <summary>
    /// States a menu can be in.
    /// </summary>
    public enum MenuState
    {
        /// <summary>
        /// Active is 0 and therefore the default menu state.
        /// </summary>
        Active,
        Inactive,
        Overlayed
    }
}
