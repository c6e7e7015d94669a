/*
 * Fills one row of a friends list (avatar, name, last-active text, power, friendship, clan banner
 * and gift state) either from a FriendSharedGameData or, through SetSelfData, from the local
 * player. SetData and SetSelfData store the row's data in m_data before calling SetFriendData,
 * SetGiftData or SetClanData, which read m_data, so the data must be set first. Gift sending
 * checks the FriendsUI send limit and a "timer_gift_send" inventory timer keyed by the friend's
 * social id. It then sends a gift message through the logic layer, and GiftSent applies the server
 * response to the player. The Animator cached in Awake receives triggers that show the gift state.
 */
using System;
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.UI;

public class FriendListElement : MonoBehaviour
{
    [SerializeField] protected AvatarDisplay m_avatarDisplay;
    [SerializeField] protected TextMeshProUGUI m_playerNameLabel;
    [SerializeField] protected TextMeshProUGUI m_playerLastActiveLabel;
    [SerializeField] private ClanBannerElement m_clanBanner;
    [SerializeField] protected TextMeshProUGUI m_powerLabel;
    [SerializeField] protected FriendshipDisplay m_friendshipDisplay;
    [SerializeField] private CanvasGroup m_sendGiftButton;
    [SerializeField] private CanvasGroup m_giftAlreadySend;
    [SerializeField] private CanvasGroup m_giftSendPending;
    [SerializeField] protected TextMeshProUGUI m_recommondationLabel;
    [SerializeField] protected GameObject m_recommondationRoot;

    protected FriendSharedGameData m_data;
    /// <summary>
    /// Cached in Awake. SetGiftData, SendGift and GiftSent skip their animator steps when the row
    /// has no Animator.
    /// </summary>
    private Animator m_animator;

    public void Awake()
    {
        this.m_animator = GetComponent<Animator>();
    }

    public void SetSelfData()
    {
        // Wraps the local public player so the shared helpers can read m_data. SetGiftData is not
        // called here, so the self row's gift state is left as it was.
        m_data = new FriendSharedGameData(DIContainer.Player.PublicPlayer);
        m_avatarDisplay.SetInitialDefaultValues();
        m_avatarDisplay.SetLevelLabel(DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            // "IsPlayer" is true only on the self row; SetData sets it back to false when the
            // element is reused for another player.
            animator.SetBool("IsPlayer", true);
        }

        if (m_playerLastActiveLabel != null)
        {
            m_playerLastActiveLabel.text = string.Empty;
        }

        // The self row shows a localized label instead of the player's own name.
        m_playerNameLabel.text = DIContainer.GetLocaService().Tr("player_name_self");
        SetFriendData();
        SetClanData();
    }

    public void SetPoints(long points)
    {
        if (m_powerLabel != null)
        {
            this.m_powerLabel.text = points.ToString();
        }
    }

    public void SetRecommondData(FriendSharedGameData data)
    {
        SetData(data);
        SetRecommondationState();
    }

    private void SetRecommondationState()
    {
        if (this.m_recommondationRoot == null || this.m_recommondationLabel == null)
        {
            return;
        }

        this.m_recommondationRoot.SetActive(true);
        // Reasons are checked in order: an external social friend wins over a clanmate, and with
        // neither the whole recommendation root is hidden. The clan check needs a non-empty
        // current clan id, so two players without a clan don't count as clanmates.
        if (!string.IsNullOrEmpty(this.m_data.Data.ExternalSocialId) &&
            DIContainer.Player.SocialEnvironment.ExternalSocialFriendIds != null &&
            DIContainer.Player.SocialEnvironment.ExternalSocialFriendIds.ContainsKey(this.m_data.Data.ExternalSocialId))
        {
            this.m_recommondationLabel.text=DIContainer.GetLocaService().Tr ("recommended_reason_facebook");
        }
        else if (!string.IsNullOrEmpty(DIContainer.Player.SocialEnvironment.Data.CurrentClanId) &&
                 DIContainer.Player.SocialEnvironment.Data.CurrentClanId == this.m_data.Data.ClanID)
        {
            this.m_recommondationLabel.text=DIContainer.GetLocaService().Tr ("recommended_reason_clan");
        }
        else
        {
            this.m_recommondationRoot.SetActive(false);
        }
    }
    
    public void SetRecommondationTextForBestMatch()
    {
        // Only fills in the random-match reason when no other reason is active, so a social or
        // clan reason set by SetRecommondationState is kept.
        if (this.m_recommondationRoot.activeInHierarchy)
        {
            return;
        }

        this.m_recommondationRoot.SetActive(true);
        this.m_recommondationLabel.text=DIContainer.GetLocaService().Tr ("recommended_reason_random");
    }

    public void SetData(FriendSharedGameData data)
    {
        if (data == null)
        {
            Debug.LogError("return because data is null");
            return;
        }

        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetBool("IsPlayer", false);
        }

        this.m_data = data;
        m_avatarDisplay.SetModel(data);
        m_playerNameLabel.text = !string.IsNullOrEmpty(m_data.Data.SocialPlayerName) ? m_data.Data.SocialPlayerName : 
            DIContainer.GetLocaService().Tr("common_unknownplayer_name");

        if (m_playerLastActiveLabel != null)
        {
            // The cast applies to TotalSeconds and the division is by integers, so hours are
            // truncated. For example, 3,599 s gives 0, shown as "<1 hour", and 90,000 s gives 25
            // hours, shown as 25 / 24 = 1 day.
            int hoursSinceLastSave =
                (int)DIContainer.TimingService.TimeSince(
                    DIContainer.TimingService.GetDateTimeFromTimestamp(m_data.Data.LastProfilesaveTime)).TotalSeconds /
                3600;

            if (hoursSinceLastSave == 0)
            {
                m_playerLastActiveLabel.text = "Last active <1 hour ago";
            }
            else if (hoursSinceLastSave < 24)
            {
                m_playerLastActiveLabel.text = "Last active " + hoursSinceLastSave + " hours ago";
            }
            else
            {
                m_playerLastActiveLabel.text = "Last active " + hoursSinceLastSave / 24 + " days ago";
            }
        }
        else
        {
            Debug.LogError("last active label not set");
        }

        if (m_powerLabel != null)
        {
            // Team power is computed from three balancing providers and formatted as a battle
            // stat.
            m_powerLabel.text = DIContainer.NumberFormatProvider.GetBattleStatsFormat(
                m_data.GetTeamPower(
                    DIContainerBalancing.CombatValueProgressionBalancingDataProvider,
                    DIContainerBalancing.GlobalGamePlayValuesProvider,
                    DIContainerBalancing.FlockerBalancingDataProvider));
        }

        SetFriendData();
        SetGiftData();
        SetClanData();
    }

    private void SetFriendData()
    {
        if (this.m_friendshipDisplay != null)
        {
            // With no data the friendship display is hidden before anything else is checked.
            this.m_friendshipDisplay.gameObject.SetActive(!(this.m_data == null));

            if (this.m_data == null)
            {
                return;
            }

            // Only accepted friends show the friendship display, so recommended players who are
            // not yet friends get it hidden.
            if (!DIContainer.Player.SocialEnvironment.Data.AcceptedFriendIds.Contains(this.m_data.Data.SocialId))
            {
                this.m_friendshipDisplay.gameObject.SetActive(false);
                return;
            }

            this.m_friendshipDisplay.SetData(this.m_data);
        }
    }

    public void SetGiftData()
    {
        if (this.m_animator == null)
        {
            return;
        }

        TimerSharedGameData timer;
        // A running per-friend gift timer means a gift was already sent. This check comes before
        // the FriendsUI limit, so a row that was already gifted shows "Sent" rather than
        // "Unsendable".
        if (DIContainerLogic.InventoryService
                .TryGetTimerGameData(DIContainer.Player.Inventory,
                    "timer_gift_send",
                    this.m_data.Data.SocialId, out timer) &&
            !timer.IsFinished(DIContainer.Player.Inventory))
        {
            this.m_animator.SetTrigger("Sent");
        }
        else if (!MonoBehaviourRegistry.Instance
                     .GetMonoBehaviour<FriendsUI>().IsSendGiftPossible())
        {
            m_animator.SetTrigger("Unsendable");
        }
        else
        {
            this.m_animator.SetTrigger("Sendable");
        }
    }


    public void SetClanData()
    {
        if (this.m_clanBanner == null || this.m_data == null || this.m_data.Data == null)
        {
            return;
        }

        // A clan id that is null or empty hides the banner. Otherwise the banner is given the
        // player's clan data.
        if (this.m_data.Data.ClanID == string.Empty || this.m_data.Data.ClanID == null)
        {
            this.m_clanBanner.gameObject.SetActive(false);
            return;
        }

        this.m_clanBanner.SetData(this.m_data.Data.Banner);
    }

    public void SendGift()
    {
        // Uses the same two guards as SetGiftData: first the global send limit, then the
        // per-friend timer.
        if (!MonoBehaviourRegistry.Instance
                .GetMonoBehaviour<FriendsUI>().IsSendGiftPossible())
        {
            return;
        }

        TimerSharedGameData timer;
        if (DIContainerLogic.InventoryService
                .TryGetTimerGameData(DIContainer.Player.Inventory,
                    "timer_gift_send",
                    this.m_data.Data.SocialId, out timer) &&
            !timer.IsFinished(DIContainer.Player.Inventory))
        {
            return;
        }

        // The "Send" trigger plays before the server answers. GiftSent fires "Sent" once the
        // response has been applied.
        if (this.m_animator != null)
        {
            this.m_animator.SetTrigger("Send");
        }

        // Sends to a list holding only this friend's social id, with GiftSent as the callback.
        DIContainerWeb.LogicLayer.SendMessages(
            "message_general_gift_box",
            string.Empty, 0, new List<string> { m_data.Data.SocialId }, GiftSent);
        // The SendGift quest trigger is registered as soon as the request is sent, without waiting
        // for the response.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>()
            .RegisterClientTrigger(new QuestTriggerSetup(TargetType.SendGift, string.Empty));
    }

    public void GiftSent(GenericSharedDataObject response)
    {
        // When the server reports an error, the method logs it and returns before applying
        // changes, so the animator stays in its "Send" state.
        if (!DIContainerWeb.GetAndHandleServerErrors(response.ServerError))
        {
            DIContainer.Logger.Error(this.GetType(),
                $"ServerError while sending message \"message_general_gift_box\": {response.ServerError}");
            return;
        }

        // SendTooManyMessagesAtATime is only logged; the response is still applied below.
        if (response.Error == GenericSharedError.SendTooManyMessagesAtATime)
        {
            Debug.LogError("error for sending Gift : " + response.Error + " with text " + response.ErrorText);
        }

        // Applies the response's changes to the player, using the inventory, timing and quest/task
        // balancing services.
        response.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider);
        if (m_animator != null)
        {
            m_animator.SetTrigger("Sent");
        }

        // Refreshes the FriendsUI gift counter, then refreshes this row's friendship display.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<FriendsUI>().UpdateGiftSendCount();
        SetFriendData();
    }

    public void OpenPlayerInfo()
    {
        if (this.m_data != null)
        {
            // The PlayerInfo UI state is pushed first, and then the PlayerInfoMainUI is given this
            // row's data.
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("PlayerInfo", string.Empty, MenuAnimationTransition.None);
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerInfoMainUI>().SetData(this.m_data, false);
        }
        else
        {
            Debug.LogError("data is null");
        }
    }

    public void SetPowerLabel(int power)
    {
        // Unlike SetPoints, which writes the raw number, this formats the value as a battle stat.
        m_powerLabel.text = DIContainer.NumberFormatProvider.GetBattleStatsFormat(power);
    }
}
