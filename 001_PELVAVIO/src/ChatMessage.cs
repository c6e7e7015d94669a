/*
 * Base view for one chat entry: SetModel stores the message data and whether the local player sent
 * it, then writes the text to a TextMeshPro label, and subclasses extend it through virtual hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ChatMessage : MonoBehaviour{
    public TextMeshProUGUI m_message;
    protected ChatMessageStructure m_model = null;
    protected bool m_sentByPlayer = false;

    /// <summary>
    /// Any exception, such as a null message failing on m_model.message, is logged and not
    /// rethrown.
    /// </summary>
    public virtual void SetModel(ChatMessageStructure message, bool self){
        try{
            m_model = message;
            m_sentByPlayer = self;
            SetMessage(m_model.message);
        }
        catch (System.Exception e){
            DebugLog.Error("ChatMessage::SetModel::Chat exception caught: " + e.ToString());
        }
    }

    public void SetMessage(string message){
        // A missing label or empty text leaves the previous text in place.
        if (m_message == null || string.IsNullOrEmpty(message)){
            return;
        }

        m_message.text = message;
    }

    public virtual void UpdateIfSelf(){}

    public virtual void OnAvatarClicked(){}
}
