/*
 * Lets the player type a share message. OpenKeyboardInput swaps the placeholder for the input
 * label and opens the touch keyboard. Update copies the keyboard text into the label every frame,
 * and GetMessageString reads the label.
 */
using UnityEngine;
using TMPro;

public class FacebookShareDialogue : MonoBehaviour {

    [SerializeField] TextMeshProUGUI m_defaultMessage = null;
    [SerializeField] TextMeshProUGUI m_inputText = null;

    TouchScreenKeyboard m_keyboard;

    public void OpenKeyboardInput()
    {
        m_defaultMessage.gameObject.SetActive(false);
        m_inputText.gameObject.SetActive(true);
        TouchScreenKeyboard.hideInput = false;
        // Opens with autocorrection off and multiline on, starting from the label's current text.
        m_keyboard = TouchScreenKeyboard.Open(m_inputText.text, TouchScreenKeyboardType.Default, false, true, false, false, string.Empty);
    }

    public string GetMessageString()
    {
        return m_inputText.text;
    }

    public void Update()
    {
        if (m_keyboard == null)
        {
            return;
        }

        m_inputText.text = m_keyboard.text;

        if (m_keyboard.done)
        {
            if (m_keyboard.text == string.Empty)
            {
                //don't set keyboard to null if text is empty - it stops working for some reason
                return;
            }

            m_keyboard = null;
        }

        // Cancelling also drops the keyboard and keeps whatever text was last copied into the
        // label.
        if (m_keyboard != null && m_keyboard.wasCanceled)
        {
            m_keyboard = null;
        }
    }
}
