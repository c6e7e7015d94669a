namespace Chimera.UI
{
    /// <summary>
    /// Different types a UI Menu can have.
    /// </summary>
    public enum UISceneType
    {
        /// <summary>
        /// Explicit values 0 to 2 keep each type's number fixed.
        /// </summary>
        UIScene = 0,
        UIElement = 1,
        Overlay = 2
    }
}
