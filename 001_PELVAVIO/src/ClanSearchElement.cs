using System;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

public class ClanSearchElement : MonoBehaviour
{
    /// <summary>
    /// Stays null until ClanEntryBarClicked opens the keyboard, so Update does nothing before the
    /// first tap.
    /// </summary>
    private TouchScreenKeyboard m_keyboard;

    [SerializeField]
    private TextMeshProUGUI m_clanSearchLabel;

    private void Update()
    {
        if (m_keyboard == null)
        {
            return;
        }
        UpdateLivePreview();
    }

    public void SearchButtonClicked()
    {
        DebugLog.Error("Clicked");
    }

    public void ClanEntryBarClicked()
    {
        // Set before Open so the keyboard shows its own text field.
        TouchScreenKeyboard.hideInput = false;
        m_keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false, string.Empty);
    }

    public void UpdateLivePreview()
    {
        // Copies the keyboard text into the label every frame, and SendSearchRequest sends this
        // label text as the query.
        m_clanSearchLabel.text = m_keyboard.text;
    }

    public void SendSearchRequest()
    {
        // Set before the request and cleared in SendSearchRequestResponse on both the error and
        // success paths.
        DIContainerWeb.IsRequestRunningOnServer = true;

        DIContainerWeb.LogicLayer.FetchSpecificPublicClansFiltered(ClanSearchFilterRule.ContainsIgnoreCase, m_clanSearchLabel.text, SendSearchRequestResponse);
    }

    public void SendSearchRequestResponse(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject response)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;

        // On any error the flag is already cleared and the clan list is left unchanged.
        if (response.Error != FetchClanRequestError.None)
        {
            DebugLog.Error(GetType(), "Fetching specific clans failed: " + response.Error);
            return;
        }

        // Hands the matches to the ClanListUI instance found through the registry.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanListUI>().PopulateClanSearchResult(response.PublicClanDatas);
        DebugLog.Error("Found clan count: " + response.PublicClanDatas.Count);
    }
}
