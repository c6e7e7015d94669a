// Stands in for the social SDK (Facebook.Unity): the SDK's component and the platform implementation it carries.
using UnityEngine;

namespace Facebook.Unity
{
    public interface IFacebook
    {
        bool LoggedIn { get; }
    }

    public interface IFacebookCallbackHandler
    {
    }

    public abstract class FacebookGameObject : MonoBehaviour, IFacebookCallbackHandler
    {
        public IFacebook Facebook { get; set; }
    }

    public class CanvasFacebookGameObject : FacebookGameObject
    {
    }

    /// <summary>The web canvas implementation; nobody logs in through it.</summary>
    public class CanvasFacebook : IFacebook
    {
        public bool LoggedIn
        {
            get { return false; }
        }
    }
}
