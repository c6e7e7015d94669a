/*
 * Lets the player rename themselves through the device touch keyboard and pick an avatar and a
 * league frame from generated lists. SetModel fills the labels and lists. AvatarClicked and
 * FrameClicked change only the local preview and set m_avatarChanged, and CloseClicked sends the
 * selection to the server only when that flag is set. A rename runs through ChangeName, then
 * Update polling the open keyboard, then a confirmation popup that sends the name. Both server
 * calls set DIContainerWeb.IsRequestRunningOnServer, their responses clear it, and on success they
 * refresh other UI found through MonoBehaviourRegistry.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using UnityEngine.UI;

using Chimera.UI;

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using Bellanor.UI;



public class EditPlayerProfile : BaseUIScene
{
    [SerializeField]
    private TextMeshProUGUI m_playerNameLabel;
    [SerializeField]
    private AvatarDisplay m_playerAvatar;
    [SerializeField]
    private TextMeshProUGUI m_nameChangeCostLabel;
    [SerializeField]
    private IconPlacementHandler m_nameChangeCostIcon;
    [SerializeField]
    private GameObject m_nameChangeCostObject;

    [SerializeField]
    private Transform m_avatarRoot;
    [SerializeField]
    private GameObject m_avatarPrefab;
    [SerializeField]
    private Transform m_avatarFrameRoot;
    [SerializeField]
    private GameObject m_avatarFramePrefab;

    /// <summary>
    /// Non-null only while a keyboard is open; Update polls it every frame and sets it back to null
    /// when input is done or canceled.
    /// </summary>
    private TouchScreenKeyboard m_keyboard;
    private GameObject m_uiEventSystem;
    /// <summary>
    /// Read from balancing in Start, with 12 as the fallback when the key is missing.
    /// </summary>
    private int m_maxNameLength;
    /// <summary>
    /// Child index under m_avatarRoot of the selected avatar; AvatarClicked and
    /// SendPlayerchangestoServer pass it to GetChild, so it has to match the order in which the
    /// list was built.
    /// </summary>
    private int m_selectedAvatarIndex;
    /// <summary>
    /// Child index under m_avatarFrameRoot of the selected frame, used with GetChild the same way
    /// as the avatar index.
    /// </summary>
    private int m_selectedFrameIndex;
    /// <summary>
    /// Set by avatar or frame clicks and reset each time the screen opens; it decides whether
    /// CloseClicked sends anything.
    /// </summary>
    private bool m_avatarChanged;
    /// <summary>
    /// Tracks whether SetUIInteractState last enabled input, so the keyboard branches in Update
    /// re-enable it only when it is off.
    /// </summary>
    private bool m_isTouchEnabled = true;


    public void Start()
    {
        SetSubstate("Default");
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<EditPlayerProfile>(this);

        // SetUIInteractState switches this object off to block UI input while the keyboard is
        // open.
        m_uiEventSystem = GameObject.Find("UIEventSystem");

        if (m_uiEventSystem == null)
        {
            DebugLog.Error(GetType(), "Unable to find the UIEventSystem");
        }

        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("profile_max_name_length", out m_maxNameLength))
        {
            m_maxNameLength = 12;
            DebugLog.Error(GetType(), "GlobalBalancing: profle_max_name_length not defined.");
        }
    }

    public void Update()
    {
        // There is nothing to poll until OpenKeyboardInput has opened a keyboard.
        if (m_keyboard == null)
        {
            return;
        }

        int nameLenght = m_keyboard.text.Length;

        // Clamps the typed text every frame; with a limit of 12, a 15-character entry is cut to
        // its first 12 characters.
        if (nameLenght > m_maxNameLength)
        {
            m_keyboard.text = m_keyboard.text.Substring(0, m_maxNameLength);
        }

        if (m_keyboard.done)
        {
            if (!m_isTouchEnabled)
            {
                SetUIInteractState(true);
            }

            if (m_keyboard.text == string.Empty)
            {
                return;
            }

            // The name is stored under the {name} placeholder so the localized confirmation text
            // can insert it, and the confirm callback reads it back from the same dictionary.
            var changeParams = new Dictionary<string, string>();
            changeParams.Add("{name}", m_keyboard.text);

            UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr("common_warning_rename_header"), DIContainer.GetLocaService().Tr("common_warning_rename_label", changeParams),
                () =>
                {
                    SendNameChangeRequest(changeParams["{name}"]);
                }, null);

            // Dropping the reference stops the polling; the request is sent only if the player
            // confirms the popup.
            m_keyboard = null;            
        }

        // Canceling only restores input and discards the keyboard; no request is sent.
        if (m_keyboard != null && m_keyboard.wasCanceled)
        {
            if (!m_isTouchEnabled)
            {
                SetUIInteractState(true);
            }

            m_keyboard = null;
        }
    }

    /// <summary>
    /// Rebuilds the whole screen; the avatar and frame lists are destroyed and recreated on each
    /// call.
    /// </summary>
    public void SetModel()
    {
        anim.SetBool("FramesUnlocked", true);
        SetPlayerName();
        SetNameChangeCost();
        SetPlayerAvatar();
        PopulateAvatarImages();
        PopulateFrameList();
    }

    private void SetPlayerName()
    {
        var playerName = DIContainer.Player.SocialEnvironment.Data.SocialPlayerName;

        if (playerName == null)
        {
            playerName = DIContainer.GetLocaService().Tr("common_unknownplayer_name");
        }

        m_playerNameLabel.text = playerName;
    }

    public void SetNameChangeCost()
    {
        // With a rename token the change is free, so the cost badge is hidden, but the cost label
        // and icon are still filled below.
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_rename_token") > 0)
        {
            anim.SetBool("ChangeNameIsFree", true);
            m_nameChangeCostObject.SetActive(false);
        }
        else
        {
            anim.SetBool("ChangeNameIsFree", false);
            m_nameChangeCostObject.SetActive(true);
        }

        var renameTokenLootTable = new List<LootDropTable>();
        var successLootTable = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetLootTable("profile_change_name_cost", out renameTokenLootTable);

        // Only the first loot entry is shown as the cost: its amount as text, and its item's icon
        // looked up through the item balancing AssetBaseId and the sprite asset provider.
        if (successLootTable && renameTokenLootTable.Count > 0)
        {
            m_nameChangeCostLabel.text = renameTokenLootTable[0].Amount.ToString();

            var currencyId = renameTokenLootTable[0].NameId;
            BasicItemBalancingData currencyBalancing;
            DIContainerBalancing.BasicItemBalancingDataProvider.TryGetBalancingData(currencyId, out currencyBalancing);
            var baseAssetName = m_nameChangeCostIcon.GetIconNameAdjustments(currencyBalancing.AssetBaseId);
            m_nameChangeCostIcon.SetIcon(DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(baseAssetName) as Sprite);
        }
    }

    public void SetPlayerAvatar()
    {
        m_playerAvatar.SetModel(DIContainer.Player.PlayerAsFriendData);
    }

    public void PopulateAvatarImages()
    {
        // Old entries are removed first so that repeated calls do not stack up lists.
        ClearAvatarList();

        DebugLog.Error("AvatarSource: " + DIContainer.Player.SocialEnvironment.Data.Source.ToString());

        var imgLst = new List<string>();

        // Builds the eight internal avatar names PlayerAvatar_00 to PlayerAvatar_07; for example,
        // i = 3 formats as PlayerAvatar_03.
        for (var i = 0; i < 8; i++)
        {
            imgLst.Add("PlayerAvatar_" + i.ToString("00"));
        }

        for (var i = 0; i < imgLst.Count; i++)
        {
            // An entry is selected only when the player's avatar source is internal and the names
            // match; otherwise m_selectedAvatarIndex keeps its earlier value.
            if (DIContainer.Player.SocialEnvironment.Data.Source == PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource.Internal &&
                DIContainer.Player.SocialEnvironment.Data.InternalAvatarName == imgLst[i])
            {
                CreateNewAvatar(imgLst[i], null, true, true, false);
                m_selectedAvatarIndex = i;
            }
            else
            {
                CreateNewAvatar(imgLst[i], null, true, false, false);
            }
        }

        // Adds five locked entries after the eight unlocked ones, all reusing the first avatar
        // name.
        for (var i = 0; i < 5; i++)
        {
            CreateNewAvatar(imgLst[0], null, false, false, false);
        }
    }

    public void PopulateFrameList()
    {
        ClearAvatarFrameList();

        // Each tier name builds both a frame sprite name and an inventory item id; Gold gives
        // AvatarFrame_League_Gold and item_arena_frame_gold.
        var frameLst = new List<string>() { "Empty" , "Bronze", "Silver", "Gold", "Diamond", "Champion"};

        for (var i = 0; i < frameLst.Count; i++)
        {
            if (DIContainer.Player.Data.SocialEnvironment.SelectedAvatarFrame ==  "AvatarFrame_League_" + frameLst[i])
            {
                m_selectedFrameIndex = i;
            }

        }

        for (var i = 0; i < frameLst.Count; i++)
        {
            var itemAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_arena_frame_" + frameLst[i].ToLower());

            // Any non-zero amount of the frame item unlocks that frame.
            var unlocked = (itemAmount != 0);

            // Each frame is created by its own coroutine, so the entries are parented in later
            // frames rather than during this call.
            StartCoroutine(CreateNewAvatarFrame("AvatarFrame_League_" + frameLst[i], unlocked, i == m_selectedFrameIndex));
        }

    }

    /// <summary>
    /// Instantiates one avatar entry under m_avatarRoot, resets its scale and rotation and sets its
    /// anchored z to 0 so it lies flat in the layout.
    /// </summary>
    private void CreateNewAvatar(string internalSpriteName, string frameSpriteName, bool unlocked, bool selected, bool external)
    {
        var avatar = Instantiate(m_avatarPrefab);
        avatar.transform.SetParent(m_avatarRoot);

        avatar.transform.localScale = new Vector3(1f, 1f, 1f);
        avatar.transform.localRotation = Quaternion.identity;

        var pos = avatar.transform.localPosition;
        pos.z = 0f;
        avatar.GetComponent<RectTransform>().anchoredPosition3D = pos;

        avatar.GetComponent<AvatarList>().SetData(internalSpriteName, unlocked, selected, external);
    }

    private IEnumerator CreateNewAvatarFrame(string internalSpriteName, bool unlocked, bool selected)
    {
        var newTask = Instantiate(m_avatarFramePrefab);

        // Waits one frame after instantiating before the entry is parented and laid out.
        yield return null;

        newTask.transform.SetParent(m_avatarFrameRoot);

        newTask.transform.localScale = new Vector3(1f, 1f, 1f);
        newTask.transform.localRotation = Quaternion.identity;

        var pos = newTask.transform.localPosition;
        pos.z = 0f;
        newTask.GetComponent<RectTransform>().anchoredPosition3D = pos;

        newTask.GetComponent<AvatarList>().SetData(internalSpriteName, unlocked, selected, false);

        var frameAnimator = newTask.GetComponent<Animator>();

        // The Disabled flag is set only when the prefab carries an Animator.
        if (frameAnimator != null)
        {
            frameAnimator.SetBool("Disabled", !unlocked);
        }
    }

    private void ClearAvatarList()
    {
        // Destroy takes effect at the end of the frame, so the children still exist while this
        // loop runs.
        foreach (Transform child in m_avatarRoot.transform)
        {
            Destroy(child.gameObject);
        }
    }

    private void ClearAvatarFrameList()
    {
        foreach (Transform child in m_avatarFrameRoot.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void ChangeName()
    {
        // Without a rename token the player has to hold the first loot entry's cost; with a cost
        // of 50 and 30 in inventory, the missing-currency popup is shown and the keyboard stays
        // closed.
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_rename_token") <= 0)
        {
            var lootTableRenameList = new List<LootDropTable>();
            var lootTableRename = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetLootTable("profile_change_name_cost", out lootTableRenameList);

            // When the cost table is missing, the rename stops here.
            if (!lootTableRename)
            {
                return;
            }

            var acquiredLootAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, lootTableRenameList[0].NameId);

            if (acquiredLootAmount < lootTableRenameList[0].Amount)
            {
                UIRoot.ShowMissingCurrencyPopup(lootTableRenameList[0].NameId, lootTableRenameList[0].Amount, "shop_hardcurrency", null);
                return;
            }
        }

        // Reached with a rename token, or when the player can pay the cost.
        OpenKeyboardInput();
    }

    public void OpenKeyboardInput()
    {
        TouchScreenKeyboard.hideInput = false;
        m_keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false, string.Empty);
        // Input stays blocked until Update sees the keyboard done or canceled.
        SetUIInteractState(false);
    }

    public void AvatarClicked(int index, bool external)
    {
        // Clicking the current selection does nothing.
        if (index == m_selectedAvatarIndex)
        {
            return;
        }

        if (index < 0 || index > m_avatarRoot.transform.childCount)
        {
            return;
        }

        // Marks the new entry selected and the previous one unselected; both stay unlocked.
        m_avatarRoot.GetChild(index).GetComponent<AvatarList>().SetStates(true, true);
        m_avatarRoot.GetChild(m_selectedAvatarIndex).GetComponent<AvatarList>().SetStates(true, false);

        m_selectedAvatarIndex = index;

        // External avatars also push the texture to the player icon and the player UI at once;
        // internal ones change only this screen's preview here.
        if (external)
        {
            var graphic = m_avatarRoot.GetChild(index).GetComponent<AvatarList>().GetExternalTexture();
            m_playerAvatar.SetExternalTexture(graphic);
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerIcon>().m_avatar.SetExternalTexture(graphic);
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerUI>().m_playerAvatar.SetExternalTexture(graphic);
        }
        else
        {
            var image = m_avatarRoot.GetChild(index).GetComponent<AvatarList>().GetInternalSprite();
            var imageName = image.name;

            DebugLog.Error("Avatar name: " + imageName);
            m_playerAvatar.SetInternalSprite(imageName);
        }

        // The server is told only when the screen is closed.
        m_avatarChanged = true;
    }

    public void FrameClicked(int index, bool external)
    {
        if (index == m_selectedFrameIndex)
        {
            return;
        }

        if (index < 0 || index > m_avatarFrameRoot.transform.childCount)
        {
            return;
        }
        m_avatarChanged = true;

        m_avatarFrameRoot.GetChild(index).GetComponent<AvatarList>().SetStates(true, true);
        m_avatarFrameRoot.GetChild(m_selectedFrameIndex).GetComponent<AvatarList>().SetStates(true, false);

        m_selectedFrameIndex = index;

        // The frame name sent on close is taken from this child's sprite name.
        var image = m_avatarFrameRoot.GetChild(index).GetComponent<AvatarList>().GetInternalSprite();
        var imageName = image.name;

        m_playerAvatar.SetFrameSprite(imageName);
    }

    public void CloseClicked()
    {
        // Without changes the screen just closes; otherwise SendPlayerchangestoServer sends the
        // changes and closes it too.
        if (m_avatarChanged)
        {
            SendPlayerchangestoServer();
        }
        else
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState(false, MenuAnimationTransition.None);
        }
    }

    private void SendPlayerchangestoServer()
    {
        // Cleared again in SetNewAvatarRequestResponse.
        DIContainerWeb.IsRequestRunningOnServer = true;

        // The avatar and frame names are read from the sprites of the selected children, so the
        // lists must still be in the order the stored indices refer to.
        var image = m_avatarRoot.GetChild(m_selectedAvatarIndex).GetComponent<AvatarList>().GetInternalSprite();
        var imageName = image.name;

        m_playerAvatar.SetInternalSprite(imageName);

        image = m_avatarFrameRoot.GetChild(m_selectedFrameIndex).GetComponent<AvatarList>().GetInternalSprite();
        var frameImageName = image.name;

        m_playerAvatar.SetFrameSprite(frameImageName);

        // The avatar is always sent with AvatarSource.Internal, together with the frame name.
        DIContainerWeb.LogicLayer.SetPlayerAvatar(AvatarSource.Internal, imageName, null, frameImageName, SetNewAvatarRequestResponse);

        // The screen closes at once; the result arrives later in SetNewAvatarRequestResponse.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState(false, MenuAnimationTransition.None);
    }

    private void SetNewAvatarRequestResponse(SetPlayerAvatarSharedDataObject callback)
    {
        // Transport and server errors are handled first, and only then the request's own error
        // code; any code not listed throws.
        var success = DIContainerWeb.GetAndHandleServerErrors(callback.ServerError);

        if (success)
        {
            switch (callback.Error)
            {
                case GenericSharedError.None:
                    break;
                case GenericSharedError.CouldnotFindMyPlayerInformation:
                    success = false;
                    break;
                case GenericSharedError.CommandNotAllow:
                    success = false;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        if (!success)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            return;
        }

        // Server changes are applied to the local player only on success, and then the chat
        // messages and the three avatar displays are refreshed from the updated data.
        callback.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        DIContainerWeb.IsRequestRunningOnServer = false;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatUIElement>().UpdatePlayerMessages();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatHandler>().UpdateSavedMessages();

        m_playerAvatar.SetModel(DIContainer.Player.PlayerAsFriendData);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerIcon>().m_avatar.SetModel(DIContainer.Player.PlayerAsFriendData);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerUI>().m_playerAvatar.SetModel(DIContainer.Player.PlayerAsFriendData);
    }

    private void SendNameChangeRequest(string name)
    {
        // A name made only of whitespace is rejected before any request is made.
        if (string.IsNullOrEmpty(name.Trim()))
        {
            DIContainer.Logger.Log(GetType(), "Denying entered name because it is empty!");
            return;
        }

        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.SetSocialPlayerName(name, SendNameChangeRequestResponse);
    }

    private void SendNameChangeRequestResponse(SetPlayerNameSharedDataObject data)
    {
        // The busy flag is cleared right away, whatever the result.
        DIContainerWeb.IsRequestRunningOnServer = false;
        var success = DIContainerWeb.GetAndHandleServerErrors(data.ServerError);

        if (success)
        {
            switch (data.Error)
            {
                case SetPlayerNameError.None:
                    break;
                case SetPlayerNameError.CommandNotAllow:
                    success = false;
                    break;
                case SetPlayerNameError.CouldnotRetrievePlayerData:
                    success = false;
                    break;
                case SetPlayerNameError.NameContainsInvalidCharacters:
                    success = false;
                    break;
                case SetPlayerNameError.InvalidName:
                    // Only an invalid name gets its own popup; the other errors end here without
                    // one.
                    UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("social_player__name_invalid_header"), DIContainer.GetLocaService().Tr("social_player_name_invalid_content"));
                    success = false;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        if (!success)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            return;
        }

        data.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        m_playerNameLabel.text = DIContainer.Player.SocialEnvironment.Data.SocialPlayerName;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerUI>().SetPlayerInfo();
        // After the changes are applied, the currency displays and the rename cost are refreshed
        // so they match the current inventory, including whether a rename token is left.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
        SetNameChangeCost();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatUIElement>().UpdatePlayerMessages();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatHandler>().UpdateSavedMessages();
    }

    private void SetUIInteractState(bool state)
    {
        // Turns the whole UI event system object and the map camera controller off or on together,
        // so while the keyboard is up taps reach neither.
        m_uiEventSystem.SetActive(state);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>().enabled = state;

        m_isTouchEnabled = state;
    }

    public override void StartAddUiStateTransition(Chimera.UI.MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        // Each opening starts with no pending avatar changes.
        m_avatarChanged = false;
    }
}
