using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// The Google Play achievement platform. Play Games sign-in is not available to this client, so
/// authentication fails and progress is not reported.
/// </summary>
public class SocialPlatformGooglePlaystoreImpl : ISocialPlatform
{
    private class GooglePlayLocalUser : ILocalUser
    {
        public bool authenticated
        {
            get { return false; }
        }

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Google Play Games sign-in is not available");
            if (callback != null)
            {
                callback(false);
            }
        }
    }

    private readonly ILocalUser m_localUser = new GooglePlayLocalUser();

    public ILocalUser localUser
    {
        get { return m_localUser; }
    }

    public void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
        if (callback != null)
        {
            callback(m_localUser.authenticated);
        }
    }

    public void ShowAchievementsUI()
    {
    }
}
