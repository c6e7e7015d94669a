using System;
using UnityEngine.SocialPlatforms;

/// <summary>
/// The achievement platform where there is none: nobody is signed in and nothing is reported.
/// </summary>
public class SocialPlatformNullImpl : ISocialPlatform
{
    private class NullLocalUser : ILocalUser
    {
        public bool authenticated
        {
            get { return false; }
        }

        public void Authenticate(Action<bool> callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }
    }

    private readonly ILocalUser m_localUser = new NullLocalUser();

    public ILocalUser localUser
    {
        get { return m_localUser; }
    }

    public void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
        if (callback != null)
        {
            callback(false);
        }
    }

    public void ShowAchievementsUI()
    {
    }
}
