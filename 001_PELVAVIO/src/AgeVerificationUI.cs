using System;

using Chimera.UI;


using TMPro;

using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

using UnityEngine;

/// <summary>
/// Dialog where the player types an age on the native keyboard and submits it to the server.
/// </summary>
public class AgeVerificationUI : BaseUIScene
{
    [SerializeField] private TextMeshProUGUI m_inputLabel;
    [SerializeField] private Animator m_ageVerificationAnimator;
    private TouchScreenKeyboard       m_keyboard;
    public bool m_isTouchEnabled = true;
    private string                    m_lastValidString = string.Empty;

    public override void StartAddUiStateTransition (MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition (_eMenuTransition);

        Init ();
    }

    /// <summary>
    /// Resets all visual queues and fields of the age verification dialog.
    /// </summary>
    public void Init ()
    {
        m_inputLabel.text = string.Empty;
        m_lastValidString = string.Empty;
        CheckForValidEntry ();
    }

    public void OnFacebookButtonClicked ()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().GetComponent<SocialNetworkHandler> ().LoginToSocial (OnFacebookLogin);
    }

    /// <summary>
    /// Possible Callback for comming back from the social network login. The window is closed if the login was a success.
    /// </summary>
    public void OnFacebookLogin (bool success)
    {
        if (success)
        {
            OnCloseWindow ();
        }
    }

    /// <summary>
    /// Sends the player age to the server.
    /// </summary>
    public void OnCheckButtonClicked ()
    {
        // Empty or missing input parses to 0, and 0 is sent as the age.
        int.TryParse (m_lastValidString, out int age);

        // Stays set until the callback clears it.
        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.SetPlayerAge (age, OnPlayerAgeChanged);
    }

    /// <summary>
    /// Callback when setting the player age. If no error occured the age is stored and the ui state is removed.
    /// </summary>
    public void OnPlayerAgeChanged (GenericSharedDataObject callback)
    {
        // Only when there is no transport or server error is the game-level error checked.
        // SegregatedRegion and RequestError count as failure, and any other value throws.
        DIContainerWeb.IsRequestRunningOnServer = false;
        bool result = DIContainerWeb.GetAndHandleServerErrors (callback.ServerError);

        if (result)
        {
            switch (callback.Error)
            {
                case GenericSharedError.None:
                    break;
                case GenericSharedError.SegregatedRegion:
                    result = false;
                    break;
                case GenericSharedError.RequestError:
                    result = false;
                    break;
                default: throw new ArgumentOutOfRangeException ();
            }
        }
        if (!result)
        {
            return;
        }

        // The age is parsed again from the current text, not taken from what was sent. Editing
        // between the send and the reply would store a different value.
        int.TryParse (m_lastValidString, out int age);
        DIContainer.Player.Data.PlayerInputAge = age;

        UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        root.RemoveUiState (false);

        // Read after RemoveUiState, so this checks the state the dialog was opened over.
        if (root.m_PreviousState == "ClanManager")
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI> ().StartRefreshUiTransition ();
        }
    }

    /// <summary>
    /// Will open up the native keyboard.
    /// </summary>
    public void OnInputFieldClicked ()
    {
        TouchScreenKeyboard.hideInput = false;
        m_keyboard = TouchScreenKeyboard.Open (string.Empty, TouchScreenKeyboardType.Default, false, false, false, false, string.Empty);
        SetUIInteractState (false);
    }

    /// <summary>
    /// Called by the X button from within the UI
    /// </summary>
    public void OnCloseWindow ()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState (false);
    }

    /// <summary>
    /// Throws out all inputs except for numerics. After every keyboard input the text is checked for validation.
    /// </summary>
    public void Update ()
    {
        if (m_keyboard == null)
        {
            return;
        }
        // Measured before any truncation, so the limit below uses the raw typed length.
        int inputLength = m_keyboard.text.Length;

        // Non-numeric text, including an empty field, is reverted to the last accepted string.
        // This means the field can never be fully cleared from the keyboard once it holds a digit.
        if (!int.TryParse (m_keyboard.text, out int inputAsNumber))
        {
            m_keyboard.text = m_lastValidString;
            CheckForValidEntry ();
            if (m_keyboard.done || m_keyboard.wasCanceled)
            {
                if (!m_isTouchEnabled)
                {
                    SetUIInteractState (true);
                }
                m_keyboard = null;
            }
            return;
        }

        // Saved before truncation, so m_lastValidString can hold more than 4 digits while the
        // label shows only the first 4. The submitted age is parsed from the untruncated string.
        m_lastValidString = m_keyboard.text;

        if (inputLength > 4)
        {
            m_keyboard.text = m_keyboard.text.Substring (0, 4);
        }

        m_inputLabel.text = m_keyboard.text;
        CheckForValidEntry ();

        if (m_keyboard.done)
        {
            if (!m_isTouchEnabled)
            {
                SetUIInteractState (true);
            }
            m_keyboard = null;
        }

        // The null check is needed because the done branch above may already have dropped the
        // keyboard.
        if (m_keyboard != null && m_keyboard.wasCanceled)
        {
            if (!m_isTouchEnabled)
            {
                SetUIInteractState (true);
            }
            m_keyboard = null;
        }
    }

    /// <summary>
    /// Triggers animator states depending on the validation of the last input.
    /// </summary>
    private void CheckForValidEntry ()
    {
        // Driven only by whether any numeric text exists. There is no range check on the age.
        if (string.IsNullOrEmpty (m_lastValidString))
        {
            m_ageVerificationAnimator.SetTrigger ("InvalidEntry");
        }
        else
        {
            m_ageVerificationAnimator.SetTrigger ("ValidEntry");
        }
    }

    /// <summary>
    /// Deactivates and activates the map camera scrolling.
    /// </summary>
    private void SetUIInteractState (bool state)
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>().enabled = state;
        m_isTouchEnabled = state;
    }
}
