/*
 * Wraps the Rcs Ads and Channel services for the game: StartSession creates both on the shared
 * session, wires their callbacks and registers the fullscreen placements. It also starts a
 * coroutine that adds the news feed to the radio station. State reports from Ads are mirrored as
 * strings into m_availableAds. Image content for renderable placements becomes NativeAd entries in
 * m_nativeAds, whose click listeners forward clicks only while the ad is marked shown. ShowAd
 * checks the cached state, pauses audio for reward videos, and sends failures through
 * WatchAdFailed. The reward handler resumes audio and calls the matching UI when a reward is
 * confirmed. Register, show and track calls return early until StartSession has set m_ads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;
using Rcs;
using Chimera.PiggyMonetizationPlus;

public class HatchAdsManager : MonoBehaviour
{
    private Ads m_ads;
    private Channel m_channel;
    private Channel.ChannelAudioHandler m_audioHandler;

    public UnityEvent<string, string> OnAdStatusChanged;
    public AdInvocationType m_AdInvocationToUseForPauseScreen;

    /// <summary>
    /// Native ads by placement, created the first time image content arrives for that placement.
    /// </summary>
    private readonly Dictionary<string, NativeAd> m_nativeAds = new Dictionary<string, NativeAd>();
    /// <summary>
    /// Last reported state of each placement, filled only by UpdateAdStatus.
    /// </summary>
    private readonly Dictionary<string, AdEntity> m_availableAds = new Dictionary<string, AdEntity>();
    private static readonly string _sfxResourcesPath = "Channel/Audio/SFX/";

    public void Awake()
    {
    }

    public void ShowToons()
    {
        // Splits into "OpenToons", group "toonstv" and channel "AB_Movie_Channel"; with no fourth
        // part, VideoId is empty.
        OpenChannelViewViaAction("OpenToons/toonstv/AB_Movie_Channel");
    }

    /// <summary>
    /// Setting m_ads to null makes the register and show methods no-ops and keeps a later Dispose
    /// from reaching the ads object; m_channel is kept.
    /// </summary>
    public void Clear()
    {
        m_availableAds.Clear();
        m_nativeAds.Clear();

        m_ads = null;
    }

    public void StartSession()
    {
        m_ads = new Ads(DIContainerHatch.ServiceSession);
        m_ads.StartSession();
        
        // The channel runs on the same session as the ads and uses the session's ClientId.
        m_channel = new Channel(DIContainerHatch.ServiceSession, DIContainerHatch.ServiceSession.GetParams().ClientId);
        // Ad actions triggered inside the channel view are handled by the same Ads instance that
        // tracks states here.
        m_channel.SetDefaultAdsActionHandler(m_ads);
        // Creating or playing channel audio pauses game music and sounds; releasing it resumes
        // them.
        m_channel.SetChannelAudioCallback((action, filename, id) =>
        {
            switch (action)
            {
                case Channel.AudioAction.Create:
                case Channel.AudioAction.Play:
                    DIContainer.GetAudioManager().PauseMusic();
                    DIContainer.GetAudioManager().PauseSounds(true, true);
                    break;
                case Channel.AudioAction.Release:
                    DIContainer.GetAudioManager().ResumeMusic();
                    DIContainer.GetAudioManager().UnpauseSounds(true, true);
                    break;
            }
        });

        // Every state report is cached for GetAdState and ShowAd; for the scout chest placement,
        // the map also gets a chance to check its video offer.
        m_ads.SetStateChangedHandler((placement, state) =>
        {
            DebugLog.Log(GetType(), "Ad placement '" + placement + "' state changed: " + state.ToString());
            UpdateAdStatus(placement, state);

            if (placement == "RewardVideo.Scoutchest")
            {
                CoreMapState coreMap = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
                if (coreMap != null)
                {
                    coreMap.CheckVideoScoutChest();
                }
            }
        });

        m_ads.SetSizeChangedHandler((placement, width, height) =>
        {
            DebugLog.Log("Ad placement '" + placement + "' size changed to w: " + width + " h: " + height);
        });

        // Only logs, and returns true for every placement and action.
        m_ads.SetActionInvokedHandler((placement, action) =>
        {
            DebugLog.Log("Ad placement '" + placement + "' action invoked: " + action);
            return true;
        });

        // Music and sounds paused by ShowAd are resumed here on a confirmed reward. The placement
        // name then picks the UI to reward. "RewardVideo" and "LevelStartInterstitial.LevelEnd"
        // have no branch, so they only resume audio.
        m_ads.SetRewardResultHandler((placement, result, voucherId) =>
        {
            DebugLog.Error("video reward result handler");
            DebugLog.Error("placement: " + placement + "  result: " + result +  "  vouvherID : " + voucherId);
            
            if (result == Rcs.Ads.RewardResult.RewardConfirmed)
            {
                ShopHelper ShopHelper = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopHelper>();
                DIContainer.GetAudioManager().ResumeMusic();
                DIContainer.GetAudioManager().UnpauseSounds(true, true);
                
                if (placement.Equals("RewardVideo.Energyrefresh"))
                {
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>().ExecuteFreeEnergyOffer();
                }
                else if (placement.Equals("RewardVideo.Lose"))
                {
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatLostMainUI>().ExecuteFreeRevive();
                }
                else if (placement.Equals("RewardVideo.Dailycalendar"))
                {
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<DailyLoginUI>().WatchAdSuccessful();
                }
                else if (placement.Equals("RewardVideo.Win"))
                {
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatRewardsUI>().ClaimBonusReward();
                }
                else if (placement.Equals("RewardVideo.Scoutchest"))
                {
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().ScoutVideoSuccessfulWatched();
                }
                else if (placement.Equals("RewardVideo.Gacha"))
                {
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<GachaHutUI>().VideoGachaWatchedSuccessful();
                }
                else if (placement.Equals("RewardVideo.Arena"))
                {
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<ArenaUI>().VideoArenaWatchedSuccessful();
                }
            }

            // Only Discarded and RewardFailed take the failure path; any other result that is not
            // RewardConfirmed is ignored.
            if (result == Rcs.Ads.RewardResult.Discarded || result == Rcs.Ads.RewardResult.RewardFailed)
            {
                WatchAdFailed(placement, result);
            }
        });

        m_ads.SetNewContentHandler((placement, numberOfNewContent) =>
        {
            // Only the live-ops feed updates the map's new-content count, and only when MapUI can
            // be found.
            if (placement != null && placement.Equals("NewsFeed.liveops"))
            {
                MapUI mapUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>();

                if (mapUI != null)
                {
                    mapUI.SetNewNewsFeedContentAmount(numberOfNewContent);
                }
                else
                {
                    DIContainer.Logger.Log(GetType(),
                        "Unable to get MapUI, not forwarding number of new content for placement \"" + placement + "\"");
                }
            }
        });

        DebugLog.Log(GetType(), "Register Video Ads");
        // These names must match the strings compared in the reward and state handlers, or a
        // confirmed reward reaches no UI.
        RegisterPlacementFullscreen("RewardVideo");
        RegisterPlacementFullscreen("RewardVideo.Win");
        RegisterPlacementFullscreen("RewardVideo.Lose");
        RegisterPlacementFullscreen("RewardVideo.Energyrefresh");
        RegisterPlacementFullscreen("RewardVideo.Scoutchest");
        RegisterPlacementFullscreen("RewardVideo.Dailycalendar");
        RegisterPlacementFullscreen("RewardVideo.Gacha");
        RegisterPlacementFullscreen("RewardVideo.Arena");
        RegisterPlacementFullscreen("LevelStartInterstitial.LevelEnd");

        // The feed cannot be registered yet, because the radio station and map may not exist at
        // this point.
        StartCoroutine(RegisterNewsFeedsDelayed("NewsFeed.liveops"));
    }

    /// <summary>
    /// Polls every 0.15 seconds until both the radio station and the map are registered. The map is
    /// used only as a readiness check.
    /// </summary>
    private IEnumerator RegisterNewsFeedsDelayed(params string[] feeds)
    {
        RadioStationUI radioStation = MonoBehaviourRegistry.Instance.GetMonoBehaviour<RadioStationUI>();
        CoreMapState map = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        while(radioStation == null || map == null)
        {
            yield return new WaitForSeconds(0.15f);
            radioStation = MonoBehaviourRegistry.Instance.GetMonoBehaviour<RadioStationUI>();
            map = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        }

        //We need to wait for the radioStation to initialize, so we can add the Feeds to it.
        //This should happen in a single frame, but we have to wait for one frame, and then check if
        //necessary waiting for an additional frame
        radioStation.gameObject.SetActive(true);
        // Stays in this loop for as long as a parent object keeps the station inactive in the
        // hierarchy.
        while (!radioStation.gameObject.activeInHierarchy)
        {
            yield return null;
        }

        foreach (string feed in feeds)
        {
            radioStation.RegisterFeed(feed);
        }
        yield return null; //Wait another frame, since the hatch feed must be already initialised
        // The station is switched off again once the feeds are in, so it was active only for the
        // registration frames.
        radioStation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resumes audio for every placement except "PauseMenuPromo". Only the energy refresh, daily
    /// calendar and gacha placements notify a UI; the others only log.
    /// </summary>
    private static void WatchAdFailed(string placement, Ads.RewardResult result)
    {
        if (!placement.Equals("PauseMenuPromo"))
        {
            DIContainer.GetAudioManager().ResumeMusic();
            DIContainer.GetAudioManager().UnpauseSounds(true, true);
        }
        DebugLog.Error("WatchAdFailed: " + placement + " with result " + result);

        if (placement.Equals("RewardVideo.Energyrefresh"))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>().FreeEnergyOfferFailed();
        }
        else if (placement.Equals("RewardVideo.Dailycalendar"))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<DailyLoginUI>().WatchAdFailed();
        }
        else if (placement.Equals("RewardVideo.Gacha"))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<GachaHutUI>().VideoGachaWatchedFailed();
        }
       
    }

    /// <summary>
    /// Missing path parts become empty strings; an action that does not start with "OpenToons"
    /// opens nothing.
    /// </summary>
    private void OpenChannelViewViaAction(string action)
    {
        string[] mainParts = action.Split('/');
        if (mainParts.FirstOrDefault() == "OpenToons")
        {
            m_channel.OpenChannelView(
                new Channel.Params
                {
                    GroupId = mainParts.Length > 1 ? mainParts[1] : string.Empty,
                    ChannelId = mainParts.Length > 2 ? mainParts[2] : string.Empty,
                    VideoId = mainParts.Length > 3 ? mainParts[3] : string.Empty
                },
                ToonsOpenChannelCallback);
        }
    }

    /// <summary>
    /// Only logs each audio action. Unlike the callback set in StartSession, it pauses and resumes
    /// no game audio.
    /// </summary>
    private void ToonsAudioCallback(Channel.AudioAction action, string filename, string id)
    {
        switch (action)
        {
            case Channel.AudioAction.Create:
                DebugLog.Log("ChannelTutorial create an audio clip" +
                          "filename: " + filename +
                          "id: " + id);
                break;

            case Channel.AudioAction.Play:
                DebugLog.Log("ChannelTutorial play an audio clip" +
                          "id: " + id);
                break;

            case Channel.AudioAction.Release:
                DebugLog.Log("ChannelTutorial release an audio clip");
                break;
        }
    }

    /// <summary>
    /// Only logs the load result; nothing else reacts to the outcome.
    /// </summary>
    private void ToonsOpenChannelCallback(Channel.LoadResult loadResult)
    {
        switch (loadResult)
        {
            case Channel.LoadResult.Success:
                DebugLog.Log("ChannelTutorial open channel was success");
                break;
            case Channel.LoadResult.Cancelled:
                DebugLog.Log("ChannelTutorial open channel was cancelled");
                break;
            case Channel.LoadResult.Redirected:
                DebugLog.Log("ChannelTutorial open channel was redirected to website");
                break;
            case Channel.LoadResult.Failed:
                DebugLog.Log("ChannelTutorial open channel was failed");
                break;
            case Channel.LoadResult.Closed:
                DebugLog.Log("ChannelTutorial channel was closed");
                break;
        }
    }

    /// <summary>
    /// The click event and callback are captured and passed to RendererReadyHandler each time
    /// content for this placement is ready.
    /// </summary>
    public void RegisterPlacementOnRenderable(string placement, UnityEvent onClickEvent,
        AdRenderableReadyCallback callback)
    {
        if (m_ads == null) return;
        DebugLog.Log(GetType(), "Register Ad placement '" + placement + " on renderable");
       
        m_ads.AddPlacement(placement, (s, type, content) =>
        {
            return RendererReadyHandler(s, type, content, onClickEvent, callback);
        });
    }

    /// <summary>
    /// Position and size are given as fractions of the screen and passed through unchanged.
    /// </summary>
    public void RegisterPlacementNormalized(string placement, float upperLeftX, float upperLeftY, float normalizedScreenX,
        float normalizedScreenY)
    {
        if (m_ads == null) return;

        DebugLog.Log(GetType(), "Register Ad placement '"+placement+" on normalized screen coords"
            + " upperleftX: " + upperLeftX
            + " upperleftY: " + upperLeftY
            + " width: " + normalizedScreenX
            + " height:" + normalizedScreenY);
        
        m_ads.AddPlacementNormalized(placement, upperLeftX, upperLeftY, normalizedScreenX, normalizedScreenY);
    }

    public void RegisterPlacementFullscreen(string placement)
    {
        if (m_ads == null) return;
        DebugLog.Log(GetType(), "Register Ad placement '"+placement+" on fullscreen");
        m_ads.AddPlacement(placement);
    }

    /// <summary>
    /// Only placements that have had at least one state reported or set are found.
    /// </summary>
    public bool TryGetAdState(string placement, out AdEntity stateInfo)
    {
        return m_availableAds.TryGetValue(placement, out stateInfo);
    }

    /// <summary>
    /// Image content is decoded into a texture and reported ready through the callback; anything
    /// else, or a failed decode, gives callback(false, null) and returns false. On the first image
    /// for a placement, a NativeAd is created and its click listener is added to onClickEvent.
    /// Later images only replace the texture, so a different onClickEvent passed in a later
    /// registration of the same placement gets no listener.
    /// </summary>
    private bool RendererReadyHandler(string placement, string contentType, List<byte> content,
        UnityEvent onClickEvent, AdRenderableReadyCallback callback)
    {
        if (m_ads == null)
        {
            callback(false, null);
            return false;
        }

        DebugLog.Log(GetType(),
            "On renderable ready data: " + placement + ", type: " + contentType + ", length: " + content.Count);
        DebugLog.Log(GetType(), "Updated Ad Status: " + placement + ", state: " + m_ads.GetState(placement));

        if (contentType.StartsWith("image/"))
        {
            // create a 1x1 texture for the loader here, because texture size will change later in the LoadImage() function
            Texture2D texture = new Texture2D(1, 1);

            // get the byte array
            byte[] rawData = new byte[content.Count];
            // Copies the byte list into the array LoadImage needs.
            content.CopyTo(rawData);

            // Call UTexture2D.LoadImage() to update dimentions of our empty texture with the actual size of the downloaded image
            if (texture.LoadImage(rawData))
            {
                NativeAd nativeAd;
                // Marks the placement Ready in the cache as soon as the image is decoded.
                UpdateAdStatus(placement, Rcs.Ads.State.Ready);

                if (m_nativeAds.TryGetValue(placement, out nativeAd))
                {
                    nativeAd.texture = texture;
                }
                else
                {
                    nativeAd = new NativeAd
                    {
                        texture = texture,
                        showAd = false
                    };

                    DebugLog.Log(GetType(), "Register click handler: " + placement);


                    // A click is forwarded to Ads only while showAd is true, which ShowAd sets and
                    // HideAd clears; before that the click is only logged.
                    nativeAd.ClickUnityEvent = () =>
                    {
                        if (nativeAd.showAd)
                        {
                            DebugLog.Log(GetType(), "Ad showed and clicked: " + placement);
                            m_ads.HandleClick(placement);
                        }

                        DebugLog.Log(GetType(), "Ad clicked: " + placement);

                    };

                    onClickEvent.AddListener(nativeAd.ClickUnityEvent);
                    m_nativeAds.Add(placement, nativeAd);
                }

                callback(true, nativeAd.texture);
                return true;
            }
        }

        callback(false, null);
        return false;
    }

    /// <summary>
    /// The state is stored as the enum name, such as "Ready" or "Hidden"; ShowAd compares against
    /// those strings.
    /// </summary>
    private void UpdateAdStatus(string placement, Ads.State state)
    {
        DebugLog.Log(GetType(), "Updated Ad Status: " + placement + ", state: " + state);
        AdEntity entity;

        if (m_availableAds.TryGetValue(placement, out entity))
        {
            entity.status = Convert.ToString(state);
        }
        else
        {
            entity = new AdEntity(placement, Convert.ToString(state));
            m_availableAds[placement] = entity;
        }

        DebugLog.Log(GetType(), "Entity added: " + entity.placement + ", state: " + entity.status);
    }

    /// <summary>
    /// Asks Ads directly rather than the cache; the local named cancel holds the answer, true for
    /// Ready or Hidden and false when there is no session.
    /// </summary>
    public bool IsAdReadyToShow(string placement)
    {
        bool cancel = false;

        if (m_ads != null)
        {
            if (m_ads.GetState(placement) == Ads.State.Ready || m_ads.GetState(placement) == Ads.State.Hidden)
            {
                cancel = true;
            }

        }

        return cancel;
    }
    
    /// <summary>
    /// Returns the cached string, or an empty string for a placement that has never had a state
    /// reported, which makes ShowAd take the failure path.
    /// </summary>
    public string GetAdState(string placement)
    {
        AdEntity availableAdState;
        
        if(!TryGetAdState( placement, out availableAdState))
        {
            Debug.LogError("placement "+ placement + " not found ");
            return string.Empty;
        }
        else
        {
            Debug.LogError("placement: "+ placement + " availableAdState is :" + availableAdState.status + "   m_ads.GetState(placement) "+ m_ads.GetState(placement));
            return availableAdState.status;
        }
    }
    
    public void ShowAd(string placement)
    {
        if (m_ads == null) return;
        DebugLog.Error("ShowAd state of "+ placement+ " is "+m_ads.GetState(placement) );
        // Goes by the cached state. A placement cached as "Loading", or not cached at all, goes
        // straight to WatchAdFailed.
        if(GetAdState(placement) == "Ready" || GetAdState(placement) == "Hidden")
        {
            NativeAd nativeAd;
            // Looks the native ad up through DIContainerHatch.HatchAdsManager; if found, clicks
            // are then forwarded, an impression is tracked and the cache changes to "Shown" before
            // Show is called.
            if (DIContainerHatch.HatchAdsManager.TryGetNativeAd(placement, out nativeAd))
            {
                DebugLog.Log("Ad " + placement + " is native");

                nativeAd.showAd = true;
                DIContainerHatch.HatchAdsManager.TrackImpression(placement);
                UpdateAdStatus(placement, Ads.State.Shown);
            }

            try
            {
                bool result = m_ads.Show(placement);

                // For "RewardVideo.Win", a true result pauses audio until the reward handler or
                // WatchAdFailed resumes it. For "LevelStartInterstitial.LevelEnd", even a true
                // result goes to the else branch, where audio is resumed and the failure is only
                // logged.
                if( result && placement.StartsWith("RewardVideo."))
                {
                    DIContainer.GetAudioManager().PauseMusic();
                    DIContainer.GetAudioManager().PauseSounds(true, true);
                }
                else
                {
                    WatchAdFailed(placement, Ads.RewardResult.RewardFailed);
                }
                DebugLog.Log("Result of ServiceAds.Show for " + placement + ": " + result);
            }
            catch (Exception e)
            {
                DIContainer.Logger.Error("ServiceAds.Show threw an exception!", e);
                // An exception from Show is treated like a failed reward, so audio is resumed and
                // the matching UI is told.
                WatchAdFailed(placement, Ads.RewardResult.RewardFailed);
            }
        }
        else
        {
            WatchAdFailed(placement, Ads.RewardResult.RewardFailed);
        }

        
    }

    /// <summary>
    /// The native ad flag and cached state change even without a session; only the Hide call needs
    /// m_ads.
    /// </summary>
    public void HideAd(string adPlacement)
    {
        NativeAd nativeAd;
        if (DIContainerHatch.HatchAdsManager.TryGetNativeAd(adPlacement, out nativeAd))
        {
            nativeAd.showAd = false;
            UpdateAdStatus(adPlacement.ToString(), Ads.State.Hidden);
        }

        if (m_ads != null)
        {
            try
            {
                m_ads.Hide(adPlacement);
            }
            catch (Exception e)
            {
                DIContainer.Logger.Error("ServiceAds.Hide threw an exception!", e);
            }
        }
    }

    public void RefreshAd(string adPlacement)
    {
        if (m_ads != null)
        {
        }
    }

    public bool TryGetNativeAd(string adPlacement, out NativeAd nativeAd)
    {
        return m_nativeAds.TryGetValue(adPlacement, out nativeAd);
    }

    /// <summary>
    /// Reports an impression event for the placement; ShowAd calls this for native ads.
    /// </summary>
    public void TrackImpression(string placement)
    {
        if (m_ads != null)
            m_ads.TrackEvent(placement, Ads.EventType.Impression);
    }
    
    /// <summary>
    /// False until StartSession has created the channel.
    /// </summary>
    public bool IsToonsOpened()
    {
        if (m_channel == null) return false;
        return m_channel.IsChannelViewOpened();
    }

    /// <summary>
    /// Releases the ads and channel objects; the fields keep their references afterwards.
    /// </summary>
    public void Dispose()
    {
        if (m_ads != null) m_ads.Dispose();
        if (m_channel != null) m_channel.Dispose();
    }
}

/// <summary>
/// Holds a range from m_Min to m_Max together with an apply type; Serializable lets Unity save and
/// edit it as part of a component.
/// </summary>
[Serializable]
public class TransformRandomRange
{
    public TransformApplyType m_Type;
    public Vector3 m_Min;
    public Vector3 m_Max;
}
