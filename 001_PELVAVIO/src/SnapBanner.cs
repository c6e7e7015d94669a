/*
 * A horizontal banner carousel that, when a drag ends, picks the banner nearest the current scroll
 * offset and glides the content until that banner is centered. Offsets are the negated content
 * anchoredPosition.x, and banner centers are laid out symmetrically around zero by
 * GetBannerPosition. SetCenteredBanner sets the target m_centerX and turns on m_isCentering, then
 * Update steps toward the target each frame until it arrives. Starting a drag clears every
 * banner's "Locked" animator flag, and choosing a target sets that flag on the chosen banner.
 * SnapToBanner jumps to a banner at once, with no glide.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SnapBanner : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    [SerializeField] GameObject m_content;
    [SerializeField] ScrollRect m_scrollrect;
    [SerializeField] GameObject m_bannerPrefab;

    bool m_isCentering = false;
    float m_centerX = 0;
    float m_centerSpeed;
    float m_bannerWidth;

    void Awake()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    void Start()
    {
        m_isCentering = false;
        // Default glide speed is half the screen width per second. SetCenteredBanner raises it to
        // twice the screen width when the drag went past the first or last banner.
        m_centerSpeed = Screen.width / 2f;
        // Banner centers are spaced exactly this width apart in every position calculation.
        m_bannerWidth = m_bannerPrefab.GetComponent<LayoutElement>().minWidth;
    }

    void Update()
    {
        if(!gameObject.activeInHierarchy)
        {
            return;
        }

        if(m_isCentering)
        {
            UpdateCentering();
        }
    }

    public void UpdateCentering()
    {
        // Negated because moving the content left (negative x) brings banners further right into
        // view.
        float swipePos = -m_content.GetComponent<RectTransform>().anchoredPosition.x;
        // Moves toward m_centerX by speed times deltaTime and clamps to the target, ending
        // centering there, so it never overshoots.
        if(swipePos > m_centerX)
        {
            swipePos -= Time.deltaTime * m_centerSpeed;
            if(swipePos < m_centerX)
            {
                swipePos = m_centerX;
                m_isCentering = false;
            }  
        }
        else
        {
            swipePos += Time.deltaTime * m_centerSpeed;
            if(swipePos > m_centerX)
            {
                swipePos = m_centerX;
                m_isCentering = false;
            }
        }
        m_content.GetComponent<RectTransform>().anchoredPosition = new Vector2(-swipePos, m_content.GetComponent<RectTransform>().anchoredPosition.y);
        // Cancels ScrollRect inertia so it does not fight the manual positioning.
        m_scrollrect.StopMovement();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        ClearBannerGlow();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if(!gameObject.activeInHierarchy)
        {
            return;
        }
        // A new drag cancels any glide in progress, so user input takes priority.
        m_isCentering = false;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(!gameObject.activeInHierarchy)
        {
            return;
        }
        m_isCentering = true;
        SetCenteredBanner();
    }

    public int GetActiveBannerCount()
    {
        int activeBannerCount = 0;
        foreach(Transform child in m_content.transform)
        {
            if(child.gameObject.activeSelf)
            {
                activeBannerCount += 1;
            }
        }
        return activeBannerCount;
    }

    public void SetCenteredBanner()
    {
        int activeBannerCount = GetActiveBannerCount();
        float swipePos = -m_content.GetComponent<RectTransform>().anchoredPosition.x;
        float firstBannerPos = GetBannerPosition(0);
        float lastBannerPos = GetBannerPosition(activeBannerCount-1);

        // Example: three banners 200 wide give centers -200, 0 and 200. A swipePos of 150 falls in
        // 100..300 and selects index 2, while -250 is below the first banner and selects index 0
        // at the faster speed. At an exact boundary such as 100, no range matches and the previous
        // target stays.
        for(int i = 0; i < activeBannerCount; i++)
        {
            if(i == 0 && swipePos < firstBannerPos)
            {
                PositionBanner(i);
                m_centerSpeed = Screen.width * 2;
                break;
            }
            else if(i == activeBannerCount-1 && swipePos > lastBannerPos)
            {
                PositionBanner(i);
                m_centerSpeed = Screen.width * 2;
                break;
            }
            else if(swipePos > (firstBannerPos + (m_bannerWidth * i)) - m_bannerWidth/2 && swipePos < (firstBannerPos + (m_bannerWidth * i)) + m_bannerWidth/2)
            {
                PositionBanner(i);
                m_centerSpeed = Screen.width / 2f;
            }
        }
    }


    public float GetBannerPosition(int index)
    {
        int activeBannerCount = GetActiveBannerCount();
        int newIndex = index;
        // With four banners 200 wide, the even branch gives -300, -100, 100 and 300. With three
        // banners, the odd branch gives -200, 0 and 200.
        newIndex -= (activeBannerCount/2);
        float pos = 0.0f;
        if(activeBannerCount % 2 == 0)
        {
            pos = (newIndex+0.5f) * m_bannerWidth;
        }
        else
        {
             pos = (newIndex) * m_bannerWidth;
        }

        return pos;
    }

    public void PositionBanner(int banner)
    {
        m_isCentering = true;
        m_centerX = GetBannerPosition(banner);
        m_content.transform.GetChild(banner).GetComponent<Animator>().SetBool("Locked", true);
    }

    public void SnapToBanner(int banner)
    {
        if(m_scrollrect == null)
        {
            // Falls back to a ScrollRect on this GameObject when the field is unassigned.
            m_scrollrect = GetComponent<ScrollRect>();
        }
        float centeredX = GetBannerPosition(banner);
        m_content.GetComponent<RectTransform>().anchoredPosition = new Vector2(-centeredX, m_content.GetComponent<RectTransform>().anchoredPosition.y);
        m_scrollrect.StopMovement();
        // The position is already final, so this stops a pending glide from moving it.
        m_isCentering = false;
        SetBannerGlow(banner);
    }

    public void SetBannerGlow(int banner)
    {
        m_content.transform.GetChild(banner).GetComponent<Animator>().SetBool("Locked", true);
    }

    public void ClearBannerGlow()
    {
        foreach(Transform child in m_content.transform)
        {
            // Each child needs an Animator, and inactive children are cleared too.
            child.GetComponent<Animator>().SetBool("Locked", false);
        }
    }
}
