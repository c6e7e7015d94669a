using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// Result of an app request; adds the request ID and the recipients to the base result.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Request's ID
        /// </summary>
        string RequestID { get; }
        /// <summary>
        /// Request's recipients
        /// </summary>
        IEnumerable<string> To { get; }
    }
}
