using System;
using Facebook.Unity;
using Rcs;
using UnityEngine;

/// <summary>
/// Signs the player in with the sign-in service (DIContainerHatch.ServiceSession) and keeps the
/// ids the game server login needs: the service's player id (CytavikId), the service environment
/// (CytavikAppEnv) and the Facebook id of a logged-in Facebook user (empty otherwise).
/// </summary>
public class HatchConnectionManager : MonoBehaviour
{
    private HatchConnectionState m_connectionState = HatchConnectionState.Disconnected;

    public string CytavikId { get; private set; }

    public string CytavikAppEnv { get; private set; }

    public string FacebookId { get; private set; }

    public bool IsConnected()
    {
        return m_connectionState == HatchConnectionState.Connected;
    }

    /// <summary>
    /// Starts a sign-in; callback receives the resulting state (Connected or Failed), the player
    /// id, a fresh access token and the Facebook id. Every login method signs in the session's
    /// current player.
    /// </summary>
    public void Connect(HatchLoginMethod loginMethod, Action<HatchConnectionState, string, string, string> callback)
    {
        m_connectionState = HatchConnectionState.LoginInProgress;
        DebugLog.Log(GetType(), "[HatchConnectionMgr] Connect (" + loginMethod + ")");

        Session session = DIContainerHatch.ServiceSession;
        Rcs.Player player = session != null ? session.GetCurrentPlayer() : null;
        if (player == null)
        {
            DebugLog.Error(GetType(), "[HatchConnectionMgr] no service session or player");
            Fail(callback);
            return;
        }

        session.UpdateAccessToken(
            delegate (Rcs.AccessToken accessToken)
            {
                CytavikId = player.GetPlayerId();
                CytavikAppEnv = session.GetParams().ServerUrl;
                FacebookId = FB.IsLoggedIn && Facebook.Unity.AccessToken.CurrentAccessToken != null
                    ? Facebook.Unity.AccessToken.CurrentAccessToken.UserId
                    : string.Empty;
                m_connectionState = HatchConnectionState.Connected;
                DebugLog.Log(GetType(), "[HatchConnectionMgr] connected as " + CytavikId);
                if (callback != null)
                {
                    callback(m_connectionState, CytavikId, accessToken.GetToken(), FacebookId);
                }
            },
            delegate (Session.ErrorCode error)
            {
                DebugLog.Error(GetType(), "[HatchConnectionMgr] access token failed: " + error);
                Fail(callback);
            });
    }

    private void Fail(Action<HatchConnectionState, string, string, string> callback)
    {
        m_connectionState = HatchConnectionState.Failed;
        if (callback != null)
        {
            callback(m_connectionState, CytavikId, string.Empty, FacebookId);
        }
    }
}
