using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;

/// <summary>
/// Shows a message's special icon, and an optional rank badge when the prefab has one.
/// </summary>
public class MessageSpecialIcon : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Image m_image;

    [SerializeField]
    private UnityEngine.UI.Image m_rankSprite;

    public void SetData(Sprite mainSprite, Sprite rankSprite = null)
    {
        m_image.sprite = mainSprite;
        // Prefabs without a rank image only get the main sprite.
        if(m_rankSprite != null)
        {
            m_rankSprite.gameObject.SetActive(rankSprite != null);
            if(rankSprite == null)
            {
                return;
            }
            m_rankSprite.sprite = rankSprite;
        }
    }
}
