/*
 * Shows one category of mailbox messages as a list of prefab elements keyed by each message's
 * unique id, and sends one bulk read or remove request for the whole category when its button is
 * clicked. Init builds the id-keyed dictionary and calls CreateMessageList. CreateMessageList
 * reuses existing elements, destroys stale or over-limit ones, instantiates missing ones, and adds
 * a "show more" element when the display limit is hit. CategoryClicked sets the shared
 * DIContainerWeb.IsRequestRunningOnServer flag before calling the logic layer. The OnMessagesRead
 * callbacks clear that flag, apply the result to the player and make the parent MessageUI reset
 * and reload.
 */
using System.Collections.Generic;
using System.Linq;
using Chimera.UI;
using UnityEngine.SceneManagement;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using MonoBehaviour = UnityEngine.MonoBehaviour;
using UnityEngine;

/// <summary>
/// Base class for a message category container prefab implementation.
/// This class holds all the messages in the different categories.
/// </summary>
public class MessageCategory : MonoBehaviour
{
    #region variables
    [SerializeField]
    private string m_messagePrefabName = "";
    [SerializeField]
    private MessageSortingCategory m_category = 0;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_headerLabel = null;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_buttonLabel = null;
    [SerializeField]
    private Transform m_messageRoot = null;
    /// <summary>
    /// When left unassigned, no display limit applies and every message in the category gets an
    /// element.
    /// </summary>
    [SerializeField]
    private GameObject m_showMorePrefab = null;

    /// <summary>
    /// Filled by Init and keyed by Data.UniqueId; CategoryClicked sends all of these, not only the
    /// displayed ones.
    /// </summary>
    private Dictionary<string, IMailboxMessageSharedGameData> m_messageList;
    /// <summary>
    /// Uses the same keys as m_messageList and is kept across rebuilds, so each message keeps one
    /// element instead of getting a new one.
    /// </summary>
    private Dictionary<string, BaseMessageListElement> m_messageScriptList;
    private MessageUI m_messageParent;
    private GameObject m_showMoreObject;

    /// <summary>
    /// Counts visible elements and only applies when m_showMorePrefab is set.
    /// </summary>
    private int m_maxDisplayItems = 10;
    #endregion variables

    /// <summary>
    /// Initialization as the message list transfomation to the internal dicitionary and initial ui creation.
    /// </summary>
    /// <param name="parent">Reference of the parent MessageUI Monobehaviour script. The parent is need to give the different message scripts information or access to their elements.</param>
    /// <param name="messageList">list of messages that should be displayed by this category</param>
    public void Init(MessageUI parent, List<IMailboxMessageSharedGameData> messageList)
    {
        // Each Init resets the limit, so a list expanded to 30 shrinks back to 10 on the next
        // rebuild.
        m_maxDisplayItems = 10;
        m_messageList = new Dictionary<string, IMailboxMessageSharedGameData>();
        foreach (IMailboxMessageSharedGameData message in messageList)
        {
            // Dictionary.Add throws if two messages share a UniqueId.
            m_messageList.Add(message.Data.UniqueId, message);
        }
        m_messageParent = parent;
        CreateMessageList();
    }

    /// <summary>
    /// performs the show more click
    /// </summary>
    public void IncreaseMaxDisplayItems()
    {
        // Raising the limit from 10 to 20 keeps the first ten elements and instantiates up to ten
        // more on rebuild.
        m_maxDisplayItems += 10;
        CreateMessageList();
    }

    private void Activate()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Instantiates the differnt message lists corresponding to the messages of this category.
    /// </summary>
    private void CreateMessageList()
    {
        // An empty category hides itself entirely rather than showing an empty header.
        if (m_messageList == null || m_messageList.Count == 0)
        {
            m_messageRoot.gameObject.SetActive(false);
            gameObject.SetActive(false);
            return;
        }
        m_messageRoot.gameObject.SetActive(true);
        gameObject.SetActive(true);
        // The "0" format writes the count as a plain integer, for example 23.
        if (m_headerLabel != null)
            m_headerLabel.text = m_messageList.Count.ToString("0");

        switch (m_category)
        {
            // ClaimReject and ClaimSnackable both show the reject-all label. Read leaves the label
            // as it is.
            case MessageSortingCategory.ClaimReject:
                m_buttonLabel.text = DIContainer.GetLocaService().Tr("common_rejectall_label", "Reject All");
                break;
            case MessageSortingCategory.ClaimSnackable:
                m_buttonLabel.text = DIContainer.GetLocaService().Tr("common_rejectall_label", "Reject All");
                break;
            case MessageSortingCategory.ClaimAll:
                m_buttonLabel.text = DIContainer.GetLocaService().Tr("common_claimall_label", "Claim All");
                break;
            case MessageSortingCategory.Read:
                break;
            default:
                Debug.LogError("unknown MessageSortingCategory " + m_category.ToString() + " with int value " + (int)m_category);
                break;
        }

        // Created lazily on the first build and then reused, so later calls can diff against
        // existing elements.
        if (m_messageScriptList == null)
            m_messageScriptList = new Dictionary<string, BaseMessageListElement>();

        List<string> removeMessagesFromList = new List<string>();
        var counter = 0;
        // First pass: an element survives only if its message still exists and it fits under the
        // limit. Every other element is destroyed. Keys are collected and removed after the loop
        // because a Dictionary cannot be changed while it is being enumerated.
        foreach (KeyValuePair<string, BaseMessageListElement> hold in m_messageScriptList)
        {
            if (m_messageList.ContainsKey(hold.Key))
            {
                // Without a show-more prefab, every element whose message still exists is kept.
                if (!m_showMorePrefab || counter < m_maxDisplayItems)
                {
                    counter++;
                    continue;
                }
            }

            removeMessagesFromList.Add(hold.Key);
            Destroy(hold.Value.gameObject);
        }


        foreach (string id in removeMessagesFromList)
        {
            m_messageScriptList.Remove(id);
        }
        counter = 0;
        var completed = false;
        // Second pass: existing elements get refreshed data, and missing ones are loaded by the
        // message's MessagePrefab name from the social asset provider.
        foreach (var hold in m_messageList)
        {
            IMailboxMessageSharedGameData messageData = hold.Value;
            string id = hold.Key;
            if (m_messageScriptList.ContainsKey(id))
            {
                m_messageScriptList[id].SetMessage(messageData, m_messageParent);
            }
            else
            {
                GameObject messagePrefab = DIContainer.GetAssetProvider("AssetProviderSocial").GetObject(hold.Value.MessagePrefab) as GameObject;
                messagePrefab = Instantiate(messagePrefab) as GameObject;
                BaseMessageListElement messageScript = messagePrefab.GetComponent<BaseMessageListElement>();
                m_messageScriptList.Add(messageData.Data.UniqueId, messageScript);
                messageScript.SetMessage(messageData, m_messageParent);
                // Passing false keeps the prefab's local layout under the root. SetAsLastSibling
                // appends new elements after the ones already shown.
                messagePrefab.transform.SetParent(m_messageRoot, false);
                messagePrefab.transform.localPosition = Vector3.zero;
                messagePrefab.transform.SetAsLastSibling();

                //activate animation
                Animator animator = messagePrefab.GetComponent<Animator>();
                // Plays the entry animation, and relies on the message prefab carrying an
                // Animator.
                animator.SetTrigger("Show");
            }
            counter++;
            // With a limit of 10 and 25 messages, the loop stops after the tenth message and marks
            // the list as cut off.
            if (m_showMorePrefab && counter >= m_maxDisplayItems)
            {
                completed = true;
                break;
            }
        }

        if (completed && m_showMorePrefab)
        {
            // The show-more element is created once and then reused, so the click listener is
            // attached only once.
            if (!m_showMoreObject)
            {
                if (m_showMoreObject == null)
                {
                    m_showMoreObject = Instantiate(m_showMorePrefab);
                    m_showMoreObject.transform.SetParent(m_messageRoot, false);
                    m_showMoreObject.transform.localPosition = Vector3.zero;

                    AnimatedButton btn = m_showMoreObject.GetComponentInChildren<AnimatedButton>();
                    btn.onClick.AddListener(IncreaseMaxDisplayItems);
                }
            }

            m_showMoreObject.SetActive(true);
            // Moved to the end each time, so it stays below any elements appended during this
            // rebuild.
            m_showMoreObject.transform.SetAsLastSibling();
            return;
        }
        // The list fitted under the limit, so any earlier show-more element is hidden.
        if (m_showMoreObject)
        {
            m_showMoreObject.SetActive(false);
        }
    }

    /// <summary>
    /// Handles the Click on the category button. Performes the server request if needed.
    /// </summary>
    public void CategoryClicked()
    {
        // The flag is shared across the app, so clicks are ignored while any request is pending.
        // Paths that send no request clear the flag right away, because otherwise no callback
        // would ever reset it.
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            return;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;
        switch (m_category)
        {
            case MessageSortingCategory.ClaimReject:
                DIContainerWeb.LogicLayer.RemoveMessages(m_messageList.Values.ToList(),OnMessagesRead);
                break;
            case MessageSortingCategory.ClaimSnackable:
                DIContainerWeb.LogicLayer.RemoveMessages(m_messageList.Values.ToList(), OnMessagesRead);
                break;
            case MessageSortingCategory.ClaimAll:
                // The warning is only informational: the claim request is still sent afterwards.
                CheckInventorySizeAndDisplayWarningIfNeeded();
                DIContainerWeb.LogicLayer.ReadMessages(m_messageList.Values.ToList(), OnMessagesRead);
                break;
            case MessageSortingCategory.Read:
                DIContainerWeb.IsRequestRunningOnServer = false;
                break;
            default:
                DIContainerWeb.IsRequestRunningOnServer = false;
                break;
        }
    }

    private void CheckInventorySizeAndDisplayWarningIfNeeded()
    {
        // Every GenericGift message is counted as one flocker that would need an inventory slot.
        int messageDisplayingFlockers = 0;
        foreach (var kvp in m_messageList)
        {
            if (kvp.Value.BalancingData.MessageType == MessageType.GenericGift)
            {
                messageDisplayingFlockers++;
            }
        }

        if (messageDisplayingFlockers == 0)
        {
            return;
        }

        // Free slots equal the limit minus the flockers already held. This can be zero or
        // negative.
        var availableInventorySlots = DIContainer.Player.Inventory.GetCurrentInventoryLimit() - DIContainer.Player.Inventory.Data.Flockers.Count;
        
       
        // For example, 3 gifts with 5 free slots need no warning.
        if (messageDisplayingFlockers <= availableInventorySlots)
        {
            return;
        }


        // Zero or fewer free slots shows the full-inventory toast instead of the partial one.
        if (availableInventorySlots <= 0)
        {
            UIRoot.ShowToast("Generic", new Dictionary<string, string>
            {
                {"Header", DIContainer.GetLocaService().Tr("common_warning_toast_inventoryfull_header", "Inventory Full!")},
                {"Content", DIContainer.GetLocaService().Tr("common_warning_toast_inventoryfull_label", "Make more room in your inventory before claiming flockers!")}
            });
        }
        else
        {
            // For example, 7 gifts with 4 free slots fills {claimed_amount} with 4 and
            // {not_claimed_amount} with 3.
            var content = DIContainer.GetLocaService().Tr("common_warning_toast_inventory_partial_full_label", "Make more room in your inventory before claiming flockers!");
            content = content.Replace("{claimed_amount}", availableInventorySlots.ToString());
            content = content.Replace("{not_claimed_amount}", (messageDisplayingFlockers - availableInventorySlots).ToString());

            UIRoot.ShowToast("Generic", new Dictionary<string, string>
            {
                {"Header", DIContainer.GetLocaService().Tr("common_warning_toast_inventory_partial_full_header", "Inventory Full!")},
                {"Content", content}
            });
        }
    }


    /// <summary>
    /// Clears the flag first, so a failed request still lets the next click through. If
    /// GetAndHandleServerErrors returns false, the error is logged and no changes are applied. None
    /// and RequestError both go on to apply changes, and any other error value throws. Afterwards
    /// the states of all of this category's ids are cleared, the parent reloads, and both currency
    /// displays refresh.
    /// </summary>
    private void OnMessagesRead(GenericSharedDataObject messageReadSharedDataObject)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;
        if (!DIContainerWeb.GetAndHandleServerErrors(messageReadSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(),"ServerError while reading or removing messages: " + messageReadSharedDataObject.ServerError);
            return;
        }

        switch (messageReadSharedDataObject.Error)
        {
            case GenericSharedError.None:
                break;
            case GenericSharedError.RequestError:
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
        messageReadSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        m_messageParent.ClearMessageStates(new List<string>(m_messageList.Keys));
        m_messageParent.SetData();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
    }

    /// <summary>
    /// Same handling as the GenericSharedDataObject overload, for results of type
    /// ReadMessageSharedDataObject.
    /// </summary>
    private void OnMessagesRead(ReadMessageSharedDataObject messageReadSharedDataObject)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;
        if (!DIContainerWeb.GetAndHandleServerErrors(messageReadSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(),"ServerError while reading or removing messages: " + messageReadSharedDataObject.ServerError);
            return;
        }

        switch (messageReadSharedDataObject.Error)
        {
            case GenericSharedError.None:
                break;
            case GenericSharedError.RequestError:
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }

        messageReadSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        m_messageParent.ClearMessageStates(new List<string>(m_messageList.Keys));
        m_messageParent.SetData();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
    }
}
