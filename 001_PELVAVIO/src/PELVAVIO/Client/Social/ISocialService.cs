using Facebook.Unity;
using UnityEngine;

namespace PELVAVIO.Client.Social
{
    //
    // Summary:
    //     Definition of social delegates.
    public delegate void SocialInitDelegate();
    /// <summary>
    /// False means a social dialog is covering the game. Login, friend and name lookups report
    /// through FacebookDelegate callbacks, so results arrive later. GetFriendPicture returns the
    /// WWW request itself; wait for it to finish and dispose it.
    /// </summary>
    public delegate void SocialHideUnityDelegate(bool isUnityShown);


    //
    // Summary:
    //     Get the Social Component used in the App.
    public interface ISocialService
    {
        //
        // Summary:
        //     Inits the Social service
        //
        // Parameters:
        //   onInit:
        //     Callback that will be called, when SocialService was initialized.
        //
        //   onHideUnity:
        //     Callback that will be called every time when a dialog was opened by the Social service.
        void Init(SocialInitDelegate onInit, SocialHideUnityDelegate onHideUnity);

        //
        // Summary:
        //     Tries to login a user.
        //
        // Parameters:
        //   callback:
        //     The callback method that is called after the login request was processed.
        void Login(FacebookDelegate<ILoginResult> callback);

        //
        // Summary:
        //     Logs the user out.
        void Logout();

        //
        // Summary:
        //     Gets the friends of the user that are not playing the app.
        //
        // Parameters:
        //   callback:
        //     The callback that is called after the request job is done.
        void GetFriendsNotPlayingApp(FacebookDelegate<IGraphResult> callback);
        //
        // Summary:
        //     Gets the friends of the user that are playing the app.
        //
        // Parameters:
        //   callback:
        //     The callback that is called after the request job is done.
        void GetFriendsPlayingApp(FacebookDelegate<IGraphResult> callback);

        //
        // Summary:
        //     Gets a friend's profile picture.
        //
        // Parameters:
        //   social id:
        //     The friend's social id.
        WWW GetFriendPicture(string friendSocialId);


        //
        // Summary:
        //     Checks if the user is logged in.
        bool IsLoggedIn();

        //
        // Summary:
        //     Gets the user id.
        string GetUserId();

        //
        // Summary:
        //     Gets the access token.
        string GetAccessToken();

        /// <summary>
        /// Gets the user name.
        /// </summary>
        void GetSocialPlayerName(FacebookDelegate<IGraphResult> callback);
    }
}
