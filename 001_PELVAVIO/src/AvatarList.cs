/*
 * One entry in an avatar or frame selection list. It shows an internal sprite or a social texture,
 * drives the animator's "Disabled" and "Selected" bools, and forwards clicks to the registered
 * EditPlayerProfile, identifying itself by sibling index.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Guarantees that Awake's GetComponent finds an Animator.
/// </summary>
[RequireComponent(typeof(Animator))]
public class AvatarList : MonoBehaviour
{
    [SerializeField]
    Image m_iconImageInternal;
    [SerializeField]
    RawImage m_iconImageExternal;

    private Animator m_animator;
    /// <summary>
    /// Set by SetStates. It makes both click handlers return without forwarding.
    /// </summary>
    private bool m_locked;
    /// <summary>
    /// Becomes true in SetSocialTexture and is never reset here. It is sent along with every click.
    /// </summary>
    private bool m_isExternal;

    public void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    public void SetData(string internalSpriteName, bool unlocked, bool selected, bool facebook)
    {
        SetStates(unlocked, selected);
        var sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(internalSpriteName) as UnityEngine.Sprite;
        // When the sprite fails to load or is not a Sprite, the previous sprite stays.
        if (sprite != null)
        {
            m_iconImageInternal.sprite = sprite;
        }
    }

    public void SetSocialTexture(Texture texture)
    {
        m_iconImageExternal.gameObject.SetActive(true);
        m_iconImageInternal.gameObject.SetActive(false);
        m_iconImageExternal.texture = texture;
        m_isExternal = true;
    }

    public void SetStates(bool unlocked, bool selected)
    {
        m_animator.SetBool("Disabled", !unlocked);
        m_animator.SetBool("Selected", selected);
        m_locked = !unlocked;
    }

    public void Clicked()
    {
        if (m_locked)
        {
            return ;
        }

        // The position among siblings identifies the entry, so reordering children changes the
        // index that is reported.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<EditPlayerProfile>().AvatarClicked(transform.GetSiblingIndex(), m_isExternal);
    }

    public void FrameClicked()
    {
        if (m_locked)
        {
            return ;
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<EditPlayerProfile>().FrameClicked(transform.GetSiblingIndex(), m_isExternal);
    }

    public Sprite GetInternalSprite()
    {
        return m_iconImageInternal.sprite;
    }

    public Texture GetExternalTexture()
    {
        return m_iconImageExternal.texture;
    }
}
