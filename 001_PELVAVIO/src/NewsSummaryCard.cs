/*
 * Shows one NewsSummaryElement. SetData stores the element, sets its image and shows the timer
 * area only when the element has a timer. InitializeTimer must follow SetData, since it does
 * nothing without Data. It starts a countdown that rewrites the label about once a second. When
 * the timer has finished, the countdown asks the registered NewsSummaryUI to delete this card.
 * GetComment and ExecuteCheckOut read the same stored Data.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Card of one news item in the news summary. A card with a timer counts down once a second and
/// removes itself from the summary when the timer has run out.
/// </summary>
public class NewsSummaryCard : MonoBehaviour
{
    [SerializeField]
    private Image m_image;
    [SerializeField]
    private GameObject m_timerRoot;
    [SerializeField]
    private TextMeshProUGUI m_timerLabel;

    public NewsSummaryElement Data { get; private set; }

    public bool HasCheckOutAction
    {
        get { return Data != null && Data.CheckOutAction != null; }
    }

    public void SetData(NewsSummaryElement data)
    {
        Data = data;

        // The sprite is looked up only when the card has an Image and the data names both a
        // provider and an asset. Otherwise the prefab's sprite stays.
        if (m_image != null && !string.IsNullOrEmpty(data.AssetProviderId) && !string.IsNullOrEmpty(data.AssetId))
        {
            Sprite sprite = DIContainer.GetAssetProvider(data.AssetProviderId).GetObject(data.AssetId) as Sprite;
            // The as cast gives null both when nothing is found and when the object is not a
            // Sprite, so either case is logged.
            if (sprite != null)
            {
                m_image.sprite = sprite;
            }
            else
            {
                DebugLog.Error(GetType(), "Unable to load news image " + data.AssetId + " from " + data.AssetProviderId);
            }
        }

        if (m_timerRoot != null)
        {
            // This matches InitializeTimer, which starts no countdown for elements without a
            // timer.
            m_timerRoot.SetActive(data.Timer != null);
        }
    }

    public string GetComment()
    {
        if (Data == null || string.IsNullOrEmpty(Data.CommentLocaId))
        {
            return string.Empty;
        }
        return DIContainer.GetLocaService().Tr(Data.CommentLocaId);
    }

    public void ExecuteCheckOut()
    {
        if (!HasCheckOutAction)
        {
            return;
        }
        Data.CheckOutAction();
    }

    public void InitializeTimer()
    {
        if (Data == null || Data.Timer == null)
        {
            return;
        }
        // A coroutine started by name can be stopped by name, so calling this again restarts the
        // countdown rather than adding a second loop.
        StopCoroutine("UpdateTimer");
        StartCoroutine("UpdateTimer");
    }

    private IEnumerator UpdateTimer()
    {
        while (!Data.Timer.IsFinished(DIContainer.Player.Inventory))
        {
            if (m_timerLabel != null)
            {
                TimeSpan timeLeft = Data.Timer.TimeLeftTillFinished(DIContainer.Player.Inventory);
                m_timerLabel.text = DIContainer.NumberFormatProvider.GetDurationFormatShortDual(timeLeft);
            }
            yield return new WaitForSeconds(1.0f);
        }

        // The summary is found through the registry, not through a held reference.
        NewsSummaryUI newsSummary = MonoBehaviourRegistry.Instance.GetMonoBehaviour<NewsSummaryUI>();
        if (newsSummary != null)
        {
            newsSummary.DeleteCard(this);
        }
    }
}
