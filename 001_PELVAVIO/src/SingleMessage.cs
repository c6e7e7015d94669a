/*
 * A mailbox row for one message. SetMessage fills the icon, text and loot preview, then restarts a
 * coroutine that shows the remaining lifetime as a coarse label and rebuilds the message list once
 * it runs out. Clicking a friend invitation marks it read on the server, applies the response to
 * the player and rebuilds the list. Flocker buffer messages hide the loot preview and show a
 * notification when the flocker inventory is full.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;
using UnityEngine.UI;

public class SingleMessage : BaseMessageListElement
{
    [SerializeField]
    private Image m_messageIcon;
    [SerializeField]
    private TextMeshProUGUI m_messageText;
    [SerializeField]
    private Image m_specialIcon;
    [SerializeField]
    private Image m_specialFillBar;
    [SerializeField]
    private TextMeshProUGUI m_specialText;
    [SerializeField]
    private TextMeshProUGUI m_timerText;
    [SerializeField]
    private GameObject m_timerRoot;
    [SerializeField]
    private Image m_lootIcon;
    [SerializeField]
    private TextMeshProUGUI m_lootAmount;
    [SerializeField]
    private TextMeshProUGUI m_buttonNotification;
    [SerializeField]
    private GameObject m_checkMark;

    public override void SetMessage(IMailboxMessageSharedGameData data, MessageUI parent)
    {
        base.SetMessage(data, parent);

        SetDefaultData();

        // Stopping before starting keeps a reused row from running two countdowns. Both calls use
        // the string form, because StopCoroutine by name only finds coroutines started by name.
        StopCoroutine("UpdateTimer");
        StartCoroutine("UpdateTimer");
    }


    private void SetDefaultData()
    {
        m_messageIcon.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_data.IconAssetId) as Sprite;
        m_messageText.text = m_data.ContentDescription;

        // The special icon, fill bar and text are always hidden here.
        m_specialIcon.transform.parent.gameObject.SetActive(false);
        m_specialIcon.gameObject.SetActive(false);
        m_specialFillBar.gameObject.SetActive(false);
        m_specialText.gameObject.SetActive(false);

        bool hasLoot = m_data.HasReward;
        m_lootIcon.gameObject.SetActive(hasLoot);
        m_lootAmount.transform.parent.gameObject.SetActive(hasLoot);

        if (hasLoot)
        {
            // Counts as full when the limit is at or below the number of flockers, for example a
            // limit of 30 with 30 flockers.
            var isInventoryFull = DIContainer.Player.Inventory.GetCurrentInventoryLimit() <= DIContainer.Player.Inventory.Data.Flockers.Count;
            if (m_data is FlockerInventoryBufferMessageSharedGameData && isInventoryFull)
            {
                m_lootIcon.gameObject.SetActive(false);
                m_buttonNotification.gameObject.SetActive(true);
                m_lootAmount.transform.parent.gameObject.SetActive(false);
                m_checkMark.SetActive(false);
            }
            else
            {
                // Only the first loot item's icon and amount are shown.
                var lootList = DIContainerLogic.LootService.GetItemsFromLoot(m_data.Loot, false);
                m_lootIcon.gameObject.SetActive(true);
                m_checkMark.SetActive(true);
                m_lootIcon.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(lootList[0].ItemAssetName) as Sprite;
                m_buttonNotification.gameObject.SetActive(false);
                m_lootAmount.transform.parent.gameObject.SetActive(true);
                m_lootAmount.text = lootList[0].ItemData.Value.ToString();
            }
        }
    }

    public void MessageClicked()
    {
        // Only friend invitations trigger a server call. The other listed categories, and any
        // category not listed, do nothing.
        switch (m_data.BalancingData.MessageSortingCategory)
        {
            case MessageSortingCategory.GeneralMessage:
                break;
            case MessageSortingCategory.ClanInvitation:
                break;
            case MessageSortingCategory.FriendInvitation:
                DIContainerWeb.LogicLayer.ReadMessages(new List<IMailboxMessageSharedGameData> { m_data }, OnMessagesRead);
                break;
        }
    }

    private void OnMessagesRead(ReadMessageSharedDataObject messageReadSharedDataObject)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(messageReadSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), $"ServerError while reading messages: {messageReadSharedDataObject.ServerError}");
            return;
        }

        // None and RequestError both carry on to apply the changes. Any other value throws before
        // the player is touched.
        switch (messageReadSharedDataObject.Error)
        {
            case GenericSharedError.None:
                break;
            case GenericSharedError.RequestError:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        messageReadSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        // Rebuilds the parent message list so it reflects the changed mailbox state.
        m_messageUI.SetData();
    }

    public void LeavingMessageUI()
    {
        // Stops the countdown explicitly when the message screen is left.
        StopCoroutine("UpdateTimer");
    }

    private IEnumerator UpdateTimer()
    {
        // Remaining time is received time plus lifetime minus now.
        Int64 lifeTime = m_data.Data.ReceivedAt + m_data.BalancingData.LifeTimeInSec - DIContainer.TimingService.GetCurrentTimestamp();
        do
        {
            lifeTime = m_data.Data.ReceivedAt + m_data.BalancingData.LifeTimeInSec - DIContainer.TimingService.GetCurrentTimestamp();
            // The value is truncated by integer division: 7300 gives "2h", 3599 gives "59m", and
            // anything below 60, including negative values, gives "<1m".
            if (lifeTime < 60)
            {
                m_timerText.text = "<1m";
            }
            else if (lifeTime < 3600)
            {
                m_timerText.text = ((int)lifeTime / 60).ToString() + "m";
            }
            else if (lifeTime < 86400)
            {
                m_timerText.text = ((int)lifeTime / 3600).ToString() + "h";
            }
            else
            {
                m_timerText.text = ((int)lifeTime / 86400).ToString() + "d";
            }

            // The label refreshes once a second. When lifeTime reaches zero or less, the loop ends
            // after showing "<1m", and the list is rebuilt.
            yield return new WaitForSeconds(1);
        } while (lifeTime > 0);

        m_messageUI.SetData();
    }
}
