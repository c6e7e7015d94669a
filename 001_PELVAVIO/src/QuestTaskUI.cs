/*
 * Row view for one quest task. Initialize fills description, reward and progress from the task's
 * shared game data and sets the animator to the claimable or claimed look when the task is done.
 * ClaimTask and SkipTask run coroutines that send a request through the logic layer and poll each
 * frame until the callback delivers a result. They then check server and game errors, apply the
 * result to the local player, refresh the currency displays and the quest details UI, and fire the
 * finish animation. A global request-running flag allows only one such request in flight at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

public class QuestTaskUI : MonoBehaviour
{
    public TextMeshProUGUI m_taskDescription;
    public TextMeshProUGUI m_taskRewardValue;
    public TextMeshProUGUI m_taskRewardButtonValue;
    public Image m_taskRewardIcon;
    public Image m_taskRewardButtonIcon;
    public TextMeshProUGUI m_taskProgress;
    public RectTransform m_taskProgressBar;
    public GameObject m_taskReward;

    private TaskSharedGameData m_task;
    private QuestSharedGameData m_quest;
    private QuestDetailsUI m_details;
    /// <summary>
    /// Full width of the progress bar; Awake replaces it with the bar's actual width, so 630 only
    /// holds before Awake.
    /// </summary>
    private float m_progressBarSize = 630;

    public void Awake()
    {
        // Measured before any SetProgress call shrinks the bar, since later widths are fractions
        // of this value.
        m_progressBarSize = m_taskProgressBar.rect.width;
    }

    public void Initialize(TaskSharedGameData data, QuestType type, QuestDetailsUI details, QuestSharedGameData quest)
    {
        m_task = data;
        m_details = details;
        m_quest = quest;

        SetDescription(m_task.BalancingData.LocaId);

        if (m_task.HasLoot())
        {
            // Only the first loot entry is shown.
            LootDropTable loot = m_task.BalancingData.TaskLoot[0];
            // The reward icon and amount are filled only for clan tasks; other quest types with
            // loot hide the reward object.
            if (type == QuestType.ClanTask)
            {
                IInventoryItemSharedGameData item = null;
                if (DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, m_task.BalancingData.TaskLoot[0].NameId, out item))
                {
                    // try to get custom sprite name
                    IconPlacementHandler iconPlacementHandler = m_taskRewardIcon.GetComponent<IconPlacementHandler>();
                    // An IconPlacementHandler on the icon can adjust the sprite name; without one
                    // the name is "Icon_" plus the item's asset name. The button icon, if present,
                    // mirrors the reward icon either way.
                    if (iconPlacementHandler != null)
                    {
                        m_taskRewardIcon.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(iconPlacementHandler.GetIconNameAdjustments(item.ItemAssetName)) as Sprite;
                        if (m_taskRewardButtonIcon != null)
                        {
                            m_taskRewardButtonIcon.sprite = m_taskRewardIcon.sprite;
                        }
                    }
                    else
                    {
                        m_taskRewardIcon.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_" + item.ItemAssetName) as Sprite;
                        if (m_taskRewardButtonIcon != null)
                        {
                            m_taskRewardButtonIcon.sprite = m_taskRewardIcon.sprite;
                        }
                    }
                }
                if (m_taskRewardValue != null)
                {
                    m_taskRewardValue.text = loot.Amount.ToString();
                }
                if (m_taskRewardButtonValue != null)
                {
                    m_taskRewardButtonValue.text = loot.Amount.ToString();
                }
            }
            else if (m_taskReward != null)
            {
                m_taskReward.SetActive(false);
            }
        }
        else if (m_taskReward != null)
        {
            m_taskReward.SetActive(false);
        }

        // disable clickable in done state
        if (m_task.Data.TriggersDone >= m_task.BalancingData.TargetAmount || m_task.Data.Status == TaskDoneState.Completed || m_task.Data.Status == TaskDoneState.CompletedAndCollected || m_task.Data.Status == TaskDoneState.Skipped)
        {
            // Done means triggers reached the target or status is Completed, CompletedAndCollected
            // or Skipped. Clan tasks show "Claimable" until collected, then "Claim"; other types
            // go straight to "Claim". This check uses the quest's own type, not the type argument.
            if (m_quest.BalancingData.QuestType == QuestType.ClanTask)
            {
                if (m_task.Data.Status == TaskDoneState.CompletedAndCollected)
                {
                    TriggerFinish();
                }
                else
                {
                    TriggerClaimable();
                }
            }
            else
            {
                TriggerFinish();
            }
        }

        SetProgress();
    }

    // display (formatted) progress bar and task progress text
    private void SetProgress()
    {
        // Triggers are capped at the target, so for non-negative counts the fraction stays within
        // 0..1: 7 of 5 gives 1 and a full bar, while 2 of 5 gives 0.4, i.e. 252 units of a
        // 630-unit bar, shown as "2/5".
        float progress = (float)Mathf.Min(m_task.Data.TriggersDone, m_task.BalancingData.TargetAmount) / m_task.BalancingData.TargetAmount;
        float barSize = m_progressBarSize * progress;
        m_taskProgressBar.SetWidth(barSize);
        string progressText = Mathf.Min(m_task.Data.TriggersDone, m_task.BalancingData.TargetAmount) + "/" + m_task.BalancingData.TargetAmount;
        m_taskProgress.text = progressText;
    }

    private void SetDescription(string locaID)
    {
        // The task's localized text gets {amount} replaced by the formatted target amount.
        m_taskDescription.text = DIContainer.GetLocaService().Tr(locaID, new Dictionary<string, string>{ { "{amount}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(m_task.BalancingData.TargetAmount) } });
    }

    public void RefreshDetailUI()
    {
        m_details.Refresh();
    }

    /// <summary>
    /// Used for finished clan tasks that are not yet collected.
    /// </summary>
    public void TriggerClaimable()
    {
        GetComponent<Animator>().SetTrigger("Claimable");
    }

    /// <summary>
    /// Marks the task as finished or collected; fired from Initialize, after a successful claim and
    /// after a skip.
    /// </summary>
    public void TriggerFinish()
    {
        GetComponent<Animator>().SetTrigger("Claim");
    }

    /// <summary>
    /// Runs as a coroutine so the claim can wait across frames for the server result.
    /// </summary>
    public void ClaimTask()
    {
        StartCoroutine(EvaluateClaimTask());
    }

    private IEnumerator EvaluateClaimTask()
    {
        // check running requests blocker
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            // Another request is already running, so this press does nothing; the flag is left
            // alone because this call did not set it.
            yield break;
        }

        // Set before sending so any claim or skip started meanwhile returns early; both the
        // failure exit and the success path clear it again.
        DIContainerWeb.IsRequestRunningOnServer = true;

        // get response data
        ClaimTaskRewardSharedDataObject claimTaskSharedDataObject = null;
        // The callback only stores the result; the loop below polls once per frame until it is
        // non-null.
        DIContainerWeb.LogicLayer.ClaimTaskReward(m_quest, m_task, result =>
        {
            claimTaskSharedDataObject = result;
        });

        while (claimTaskSharedDataObject == null)
        {
            yield return null;
        }

        // evaluate network and server errors
        bool success = DIContainerWeb.GetAndHandleServerErrors(claimTaskSharedDataObject.ServerError);
        if (success)
        {
            // parse server errors
            switch (claimTaskSharedDataObject.Error)
            {
                case ClaimTaskRewardError.None:
                    break;
                case ClaimTaskRewardError.NoReward:
                    DIContainer.Logger.Log(GetType(), "QuestTaskUI: Cannot claim task - no reward!");
                    success = false;
                    break;
                case ClaimTaskRewardError.TaskNotFinished:
                    DIContainer.Logger.Log(GetType(), "QuestTaskUI: Cannot claim task - the task is not finished!");
                    success = false;
                    break;
                default:
                    // Any other error value throws instead of being treated as a failure.
                    throw new ArgumentOutOfRangeException();
            }
        }

        // if the server fails to provide us with the reward, cancel
        if (!success)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // update player on client
        m_task.Data.Status = TaskDoneState.CompletedAndCollected;
        claimTaskSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        // refresh player currency displays
        Chimera.UI.UIRoot ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
        // Refreshes the hard and soft currency displays by their UIRoot element names.
        ui.RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        ui.RefreshUIElement("CurrenciesDisplay.item_currency_soft");

        // trigger anim
        GetComponent<Animator>().SetTrigger("Claim");

        // refresh task
        RefreshDetailUI();

        DIContainerWeb.IsRequestRunningOnServer = false;
    }

    public void SkipTask()
    {
        StartCoroutine(EvaluateSkipTask());
    }

    /// <summary>
    /// Sends the skip to the server, which takes the task's skip requirements (its price) and
    /// finishes the task; refused when the player cannot pay. Like the claim, one request at a time.
    /// </summary>
    private IEnumerator EvaluateSkipTask()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }

        DIContainerWeb.IsRequestRunningOnServer = true;

        SkipTaskSharedDataObject skipTaskSharedDataObject = null;
        DIContainerWeb.LogicLayer.SkipTaskInstant(m_quest, m_task, result =>
        {
            skipTaskSharedDataObject = result;
        });

        while (skipTaskSharedDataObject == null)
        {
            yield return null;
        }

        bool success = DIContainerWeb.GetAndHandleServerErrors(skipTaskSharedDataObject.ServerError);
        // Unlike the claim, every non-None game error is logged by name and treated as failure,
        // without throwing.
        if (success && skipTaskSharedDataObject.Error != SkipTaskError.None)
        {
            DIContainer.Logger.Log(GetType(), "QuestTaskUI: Cannot skip task - " + skipTaskSharedDataObject.Error + "!");
            success = false;
        }

        if (!success)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // Applied before SetProgress so the redrawn bar reads the task data as this call leaves
        // it; no status is set locally here, unlike the claim.
        skipTaskSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        Chimera.UI.UIRoot ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
        ui.RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        ui.RefreshUIElement("CurrenciesDisplay.item_currency_soft");

        SetProgress();
        TriggerFinish();
        RefreshDetailUI();

        DIContainerWeb.IsRequestRunningOnServer = false;
    }

    /// <summary>
    /// Animator triggers that switch whether the skip option is offered.
    /// </summary>
    public void HideSkip()
    {
        GetComponent<Animator>().SetTrigger("SetUnskipable");
    }

    public void ShowSkip()
    {
        GetComponent<Animator>().SetTrigger("SetSkipable");
    }
}
