using UnityEngine;

/// <summary>
/// Sends the player to the game's Google Play page, to review it or to update it.
/// </summary>
public class ClientUpdateServiceGooglePlayImpl : IClientUpdateService
{
    public const string StorePageUrl = "market://details?id=com.cytavik.tnt";

    public void OpenAppropriateReviewPage()
    {
        Application.OpenURL(StorePageUrl);
    }

    public void OpenAppropriateStoreForNewVersion()
    {
        Application.OpenURL(StorePageUrl);
    }
}
