using Facebook.Unity;
using PELVAVIO.Client.Social;
using UnityEngine;

/// <summary>
/// The social service over the Facebook SDK. Login and the Graph requests go through FB; while
/// nobody logs in (always, with the SDK stand-in) the login's callback gets a cancelled result and
/// the Graph requests' a result whose Error says nobody is logged in.
/// </summary>
public class SocialServiceFacebookImpl : ISocialService
{
    private const string GraphPictureUrl = "https://graph.facebook.com/{0}/picture";

    public void Init(SocialInitDelegate onInit, SocialHideUnityDelegate onHideUnity)
    {
        if (onInit != null)
        {
            onInit();
        }
    }

    public void Login(FacebookDelegate<ILoginResult> callback)
    {
        FB.LogInWithReadPermissions(new[] { "public_profile", "user_friends" }, callback);
    }

    public void Logout()
    {
    }

    public void GetFriendsNotPlayingApp(FacebookDelegate<IGraphResult> callback)
    {
        FB.API("me/invitable_friends", HttpMethod.GET, callback, null);
    }

    public void GetFriendsPlayingApp(FacebookDelegate<IGraphResult> callback)
    {
        FB.API("me/friends", HttpMethod.GET, callback, null);
    }

    public WWW GetFriendPicture(string friendSocialId)
    {
        return new WWW(string.Format(GraphPictureUrl, friendSocialId));
    }

    public bool IsLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    public string GetUserId()
    {
        return AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.UserId : string.Empty;
    }

    public string GetAccessToken()
    {
        return AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.TokenString : string.Empty;
    }

    public void GetSocialPlayerName(FacebookDelegate<IGraphResult> callback)
    {
        FB.API("me?fields=name", HttpMethod.GET, callback, null);
    }
}
