/*
 * Group creation result that adds the new group's identifier string.
 */
namespace Facebook.Unity
{
    public interface IGroupCreateResult : IResult
    {
        string GroupId
        {
            get;
        }
    }
}
