/*
 * Declares a parameterless callback type that returns nothing.
 */
namespace Facebook.Unity
{
    public delegate void InitDelegate();
}
