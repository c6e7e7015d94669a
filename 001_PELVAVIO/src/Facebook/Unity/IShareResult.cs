/*
 * Share result that adds a post identifier string to the shared result members.
 */
namespace Facebook.Unity
{
    public interface IShareResult : IResult
    {
        string PostId { get; }
    }
}
