/*
 * Internal result that adds a CallbackId string to the shared result members.
 */
namespace Facebook.Unity
{
    internal interface IInternalResult : IResult
    {
        string CallbackId { get; }
    }
}
