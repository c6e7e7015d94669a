/*
 * Puts a sprite into an Image and can resize the object to the sprite's native pixel size. The
 * Image is the one passed in, or else one on this object, or else one in its children. With
 * SizeBehaviour.Image the existing size is kept; with Sprite, the RectTransform and any
 * LayoutElement take the sprite's rect size.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconPlacementHandler : MonoBehaviour
{
    [SerializeField]
    private string m_RelocationPattern = "Icon_{name}";

    [SerializeField]
    private SizeBehaviour m_SizeBehaviour;

    public string GetIconNameAdjustments(string assetName)
    {
        // For example, the default pattern "Icon_{name}" with "Coin" yields "Icon_Coin"; a pattern
        // without "{name}" is returned unchanged.
        return m_RelocationPattern.Replace("{name}", assetName);
    }

    public void SetIcon(Sprite sprite, Image image = null)
    {
        var imageElement = image;

        if (imageElement == null)
        {
            imageElement = GetComponent<Image>();
        }

        if (imageElement == null)
        {
            imageElement = GetComponentInChildren<Image>();
        }

        if (imageElement == null)
        {
            Debug.LogError("Error: GameObject: \"" + gameObject.name + "\" does not have an image component.");
            return;
        }

        if (sprite == null)
        {
            Debug.LogError("Sprite is null - return;");
            return;
        }

        imageElement.sprite = sprite;

        // Image mode keeps the layout as authored; only the sprite is swapped.
        if (m_SizeBehaviour == SizeBehaviour.Image || sprite == null)
        {
            return;
        }

        // The size is applied to this object's own RectTransform, even when the Image was passed
        // in or found in a child.
        var imgTransform = transform as RectTransform;

        if (imgTransform == null)
        {
            Debug.LogError("Error: Transform of GameObject: \"" + gameObject.name + "\" is no RectTransform.");
            return;
        }

        // sprite.rect is in texture pixels, so a 64x32 sprite makes the rect 64 by 32 units.
        imgTransform.sizeDelta = sprite.rect.size;

        var icon = GetComponent<LayoutElement>();

        if (icon == null)
        {
            return;
        }

        icon.preferredWidth = sprite.rect.width;
        icon.preferredHeight = sprite.rect.height;

        // The active state is cycled only for a caller-supplied Image, not for one found on this
        // object.
        if (image != null)
        {
            image.gameObject.SetActive(false);
            image.gameObject.SetActive(true);
        }
    }

    private enum SizeBehaviour : byte
    {
        Image,
        Sprite
    }
}
