/*
 * Swaps the sibling Image's sprite to m_SelectedSprites[index]. An index outside the array, or a
 * call made before Awake has cached the Image, leaves the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(Image))]
public class SpriteSwitcher : MonoBehaviour
{
    public Sprite[] m_SelectedSprites;
    Image m_image;

    void Awake()
    {
        m_image = GetComponent<Image>();
    }

    public void SwitchImage(int index)
    {
        if (m_image == null)
        {
            return;
        }

        if (index < 0 || index >= m_SelectedSprites.Length)
        {
            return;
        }

        m_image.sprite = m_SelectedSprites[index];
    }
}
