/*
 * Fills the header and content texts and switches the buttons through one Show routine, which
 * first clears every stored action and the blocking flag; each public Show* variant then stores
 * its own actions and label, so those assignments must come after Show. A click handler copies its
 * stored action, removes the popup's UI state (except for a blocking link button) and only then
 * runs the action. The missing-currency flow builds a localized confirmation whose confirm action
 * may start an instant purchase through the logic layer, apply the server's changes to the player
 * and refresh the currency displays. The popup registers itself in the MonoBehaviourRegistry while
 * alive.
 */
using System;
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using UnityEngine;

/// <summary>
/// The popup of the "WarningPopup" UI state: a header, a text and either confirm and decline
/// buttons, one button that runs a linked action, or (blocking) no button at all. Confirm,
/// decline and the link button close the popup (remove the UI state) before their action runs.
/// </summary>
public class WarningPopupUI : BaseUIScene
{
    [SerializeField]
    private TextMeshProUGUI m_header;
    [SerializeField]
    private TextMeshProUGUI m_content;
    [SerializeField]
    private TextMeshProUGUI m_linkButtonLabel;
    [SerializeField]
    private GameObject m_confirmButton;
    [SerializeField]
    private GameObject m_declineButton;
    [SerializeField]
    private GameObject m_linkButton;
    [SerializeField]
    private GameObject m_currencyDisplay;
    [SerializeField]
    private ShopInvoker m_shopInvoker;

    /// <summary>
    /// Actions for the three buttons; a null action means the button only closes the popup (or,
    /// when blocking, does nothing).
    /// </summary>
    private Action m_confirmAction;
    private Action m_declineAction;
    private Action m_linkedAction;

    protected override void Awake()
    {
        base.Awake();
        // Registering lets other code fetch this popup through GetMonoBehaviour<WarningPopupUI>;
        // Awake uses the registry without the null check that OnDestroy makes.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<WarningPopupUI>();
        }
    }

    /// <summary>
    /// The serialized reference wins; otherwise the scene is searched once and the result cached in
    /// the field, so the result is null when no ShopInvoker exists.
    /// </summary>
    public ShopInvoker GetShopInvoke()
    {
        if (m_shopInvoker == null)
        {
            m_shopInvoker = FindObjectOfType<ShopInvoker>();
        }
        return m_shopInvoker;
    }

    public void ShowConfirmation(string header, string content, Action confirmAction, Action declineAction, bool showCurrency)
    {
        // Show runs first because it nulls all three actions; storing them before it would lose
        // them.
        Show(header, content, true, true, false, showCurrency);
        m_confirmAction = confirmAction;
        m_declineAction = declineAction;
    }

    public void ShowNotification(string header, string content)
    {
        ShowNotification(header, content, null);
    }

    public void ShowNotification(string header, string content, Action linkedAction)
    {
        Show(header, content, false, false, true, false);
        m_linkedAction = linkedAction;
        // The label comes from the localization key with "OK" as fallback; a null linkedAction
        // leaves the button closing the popup only.
        SetLinkButtonLabel(DIContainer.GetLocaService().Tr("common_label_ok", "OK"));
    }

    public void ShowLinkNotification(string header, string content, Action linkedAction, string buttonText)
    {
        Show(header, content, false, false, true, false);
        m_linkedAction = linkedAction;
        SetLinkButtonLabel(buttonText);
    }

    /// <summary>
    /// A notification without any button: it stays until the UI state is removed from outside.
    /// </summary>
    public void ShowBlockingNotification(string header, string content)
    {
        Show(header, content, false, false, false, false);
    }

    /// <summary>
    /// A notification whose only button runs the linked action and does not close it.
    /// </summary>
    public void ShowBlockingLinkNotification(string header, string content, Action linkedAction, string buttonText)
    {
        Show(header, content, false, false, true, false);
        m_linkedAction = linkedAction;
        // Set after Show, which resets it to false, so any later Show* call turns blocking off
        // again.
        m_blocking = true;
        SetLinkButtonLabel(buttonText);
    }

    /// <summary>
    /// Tells how much of the item is missing and offers to get it: confirming buys the missing
    /// amount at once for hard currency (InstantBuyCurrency) and then runs onOfferBoughtAction;
    /// for missing hard currency itself confirming only runs onOfferBoughtAction (its shop).
    /// </summary>
    public void ShowMissingCurrency(string itemId, int missingAmount, string shopId, Action onOfferBoughtAction)
    {
        // Placeholders in the localized text: the amount formatted for resources, the item's
        // display name, and the shop id as it was passed.
        var replacements = new Dictionary<string, string>
        {
            { "{value}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(missingAmount) },
            { "{item}", DIContainer.GetLocaService().GetItemName(itemId) },
            { "{shop}", shopId }
        };
        // Confirming on hard currency runs onOfferBoughtAction directly; for any other item it
        // captures itemId and missingAmount in a purchase lambda. There is no decline action, and
        // the currency display is shown.
        ShowConfirmation(DIContainer.GetLocaService().Tr("common_warning_missingcurrency_header"),
            DIContainer.GetLocaService().Tr("common_warning_missingcurrency_label", replacements),
            itemId == "item_currency_hard" ? onOfferBoughtAction : () => InstantBuyCurrency(itemId, missingAmount, onOfferBoughtAction), null, true);
    }

    private void InstantBuyCurrency(string itemId, int amount, Action onOfferBoughtAction)
    {
        // The callback runs when the server answers; only the path that passes both checks applies
        // changes and runs onOfferBoughtAction.
        DIContainerWeb.LogicLayer.InstantBuyCurrency(itemId, amount, result =>
        {
            // A false return means a server error, which is logged; nothing is applied and the
            // follow-up action is not run.
            if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
            {
                DIContainer.Logger.Error(GetType(), "ServerError while buying " + amount + " " + itemId + ": " + result.ServerError);
                return;
            }
            if (result.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None)
            {
                DIContainer.Logger.Error(GetType(), "Buying " + amount + " " + itemId + " for hard currency refused: " + result.Error);
                // A refused purchase shows the missing-currency toast for hard currency, since
                // that is what the instant buy spends.
                UIRoot.ShowToast("MissingCurrency", new Dictionary<string, string> { { "NameId", "item_currency_hard" } });
                return;
            }
            result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
            UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            // Both the bought item's display and the hard currency display are refreshed, as the
            // purchase changes both.
            uiRoot.RefreshUIElement("CurrenciesDisplay." + itemId);
            uiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_hard");
            if (onOfferBoughtAction != null)
            {
                onOfferBoughtAction();
            }
        });
    }

    public void OnConfirmClicked()
    {
        // The action is copied before Close, so the one that runs is the one stored at click time
        // whatever closing does to the fields.
        Action action = m_confirmAction;
        Close();
        if (action != null)
        {
            action();
        }
    }

    public void OnDeclineClicked()
    {
        Action action = m_declineAction;
        Close();
        if (action != null)
        {
            action();
        }
    }

    public void OnLinkClicked()
    {
        Action action = m_linkedAction;
        // A blocking link popup stays open and runs its action on every click.
        if (!m_blocking)
        {
            Close();
        }
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// True only between ShowBlockingLinkNotification and the next Show call.
    /// </summary>
    private bool m_blocking;

    private void Show(string header, string content, bool confirm, bool decline, bool link, bool showCurrency)
    {
        m_confirmAction = null;
        m_declineAction = null;
        m_linkedAction = null;
        m_blocking = false;

        if (m_header != null)
        {
            m_header.text = header;
        }
        if (m_content != null)
        {
            m_content.text = content;
        }
        SetActive(m_confirmButton, confirm);
        SetActive(m_declineButton, decline);
        SetActive(m_linkButton, link);
        SetActive(m_currencyDisplay, showCurrency);
    }

    private void SetLinkButtonLabel(string text)
    {
        if (m_linkButtonLabel != null)
        {
            m_linkButtonLabel.text = text;
        }
    }

    private static void SetActive(GameObject gameObject, bool active)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(active);
        }
    }

    private void Close()
    {
        // Prefers the base class's m_UiRoot, else the registry's UIRoot; when neither is found
        // nothing is removed and the popup stays.
        UIRoot uiRoot = m_UiRoot != null ? m_UiRoot : MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot != null)
        {
            uiRoot.RemoveUiState();
        }
    }
}
