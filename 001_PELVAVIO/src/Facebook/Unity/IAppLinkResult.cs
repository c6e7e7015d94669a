namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface for an App Link result
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the URL for an app link.
        /// </summary>
        /// <value>The URL.</value>
        string Url { get; }

        /// <summary>
        /// Gets the URL given by an external source such as a notification. (Intended for internal use rather than game implementation)
        /// </summary>
        /// <value>The Target URL.</value>
        string TargetUrl { get; }

        /// <summary>
        /// Gets the additional reference parameter given by an external source such as a notification. (Intended for internal use rather than game implementation)
        /// </summary>
        /// <value>The reference.</value>
        string Ref { get; }

        /// <summary>
        /// Gets the rest of the parameters passed along in the app link. (Will be empty unless parsed into URL)
        /// </summary>
        /// <value>Extra parameters.</value>
        IDictionary<string, object> Extras { get; }
    }
}
