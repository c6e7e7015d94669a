/*
 * Moves an overlay into another screen's overlay slot so it draws over that screen, and remembers
 * the placement it left. SetDepth saves the current placement, then finds the UIRoot above the
 * overlay and the UIChild for the root's previous state. If that child has a slot, the overlay
 * joins it with override sorting, order 2 and the child's sorting layer; otherwise it goes under
 * the UIRoot with order -1. SetDepthTo does the same for a given child, SetDepthToPrevious
 * restores the saved placement, and OnHidden returns the overlay to the UIRoot. SetDepth must run
 * before OnHidden and SetDepthToPrevious, since it sets the UIRoot and the saved placement they
 * read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Chimera.UI
{
    /// <summary>
    /// Snapshot of the overlay's parent, local transform and Canvas sorting values; SaveDepth fills
    /// it and SetDepthToPrevious writes it back.
    /// </summary>
    public class UIOverlayPreviousDepthContainer
    {
        public Transform Parent { get; set; }
        public Vector3 Position { get; set; }
        public Quaternion Rotation { get; set; }
        public Vector3 Scale { get; set; }
        public bool OverrideSorting { get; set; }
        public int SortingOrder { get; set; }
        public string SortingLayer { get; set; }
        public float PlaneDistance { get; set; }
    }


    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(Canvas))]
    public class UIOverlayPreviousStateHookedTransparent : BaseUIOverlay
    {
        private UIRoot m_uiRoot;

        /// <summary>
        /// Collected in Awake, including inactive children, and visited every frame by Update.
        /// </summary>
        private Image[] m_overlayImages;

        /// <summary>
        /// Placement to return to; set by SetDepth, by SetDepthTo when it moves the overlay, and
        /// swapped by SetDepthToPrevious.
        /// </summary>
        private UIOverlayPreviousDepthContainer m_previousDepth;

        private IEnumerator ShowUIOverlayCoroutine()
        {
            if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Visible") == true)
            {
                yield break;
            }

            while (m_Animator.IsInTransition(m_Animator.GetLayerIndex("Visibility")) || m_Animator.GetCurrentAnimatorStateInfo((m_Animator.GetLayerIndex("Visibility"))).IsName("Hidden") == false)
            {
                yield return null;
            }

            OnStartShow();

            m_Animator.SetTrigger("Show");

            while (m_Animator.GetCurrentAnimatorStateInfo((m_Animator.GetLayerIndex("Visibility"))).IsName("Visible") == false)
            {
                yield return null;
            }

            OnShown();
        }

        public override void OnHidden()
        {
            base.OnHidden();
            // With worldPositionStays false, the local position, rotation and scale are kept
            // relative to the UIRoot.
            transform.SetParent(m_uiRoot.transform, false);
        }

        private IEnumerator HideUIOverlayCoroutine()
        {
            if (m_Animator.GetCurrentAnimatorStateInfo((m_Animator.GetLayerIndex("Visibility"))).IsName("Hidden") == true)
            {
                yield break;
            }

            while (m_Animator.IsInTransition(m_Animator.GetLayerIndex("Visibility")) || m_Animator.GetCurrentAnimatorStateInfo((m_Animator.GetLayerIndex("Visibility"))).IsName("Visible") == false)
            {
                yield return null;
            }

            m_Animator.SetTrigger("Hide");
            OnStartHide();

            while (m_Animator.GetCurrentAnimatorStateInfo((m_Animator.GetLayerIndex("Visibility"))).IsName("Hidden") == false)
            {
                yield return null;
            }

            OnHidden();

            gameObject.SetActive(false);
        }

        public override void SetDepth(float overlayZ, string sortingLayerName)
        {
            // Taken before anything changes, so SetDepthToPrevious returns to the placement the
            // overlay had before this call.
            m_previousDepth = SaveDepth();

            m_uiRoot = GetComponentInParent<UIRoot>();
            m_Canvas = GetComponent<Canvas>();

            UIChild previousUIChild = m_uiRoot.GetUiChildForState(m_uiRoot.m_PreviousState);
            if (previousUIChild != null && previousUIChild.m_overlaySlot != null)
            {
                m_Canvas.overrideSorting = true;
                // SetParent keeps the world pose by default, so the local values set below reset
                // the overlay to sit exactly on the slot.
                transform.SetParent(previousUIChild.m_overlaySlot);
                m_Canvas.sortingOrder = 2;
                m_Canvas.sortingLayerName = previousUIChild.GetComponent<Canvas>().sortingLayerName;
                transform.localPosition = new Vector3(0, 0, 0);
                transform.localScale = Vector3.one;
                transform.localRotation = Quaternion.identity;
            }
            else
            {
                // The previous screen has no slot, so the overlay goes back under the UIRoot and
                // uses the base class plane-distance rule, with order -1.
                transform.SetParent(m_uiRoot.transform, false);
                m_Canvas.overrideSorting = false;
                m_Canvas.sortingLayerName = sortingLayerName;
                m_Canvas.planeDistance = m_LayerPlaneOffsetToOverlay + overlayZ;
                m_Canvas.sortingOrder = -1;
            }
        }

        private UIOverlayPreviousDepthContainer SaveDepth()
        {
            return new UIOverlayPreviousDepthContainer
            {
                Parent = this.transform.parent,
                Position = this.transform.localPosition,
                Rotation = this.transform.localRotation,
                Scale = this.transform.localScale,
                OverrideSorting = m_Canvas.overrideSorting,
                SortingOrder = m_Canvas.sortingOrder,
                SortingLayer = m_Canvas.sortingLayerName,
                PlaneDistance = m_Canvas.planeDistance
            };
        }


        public void SetDepthToPrevious()
        {
            var tempPreviousDepth = SaveDepth();

            // Only the parent is compared; when it already matches, none of the other saved values
            // are applied.
            if (tempPreviousDepth.Parent == m_previousDepth.Parent)
            {
                return;
            }

            // set overlay depth to previous overlay depth
            transform.SetParent(m_previousDepth.Parent);
            transform.localPosition = m_previousDepth.Position;
            transform.localRotation = m_previousDepth.Rotation;
            transform.localScale = m_previousDepth.Scale;
            m_Canvas.overrideSorting = m_previousDepth.OverrideSorting;
            m_Canvas.sortingOrder = m_previousDepth.SortingOrder;
            m_Canvas.sortingLayerName = m_previousDepth.SortingLayer;
            m_Canvas.planeDistance = m_previousDepth.PlaneDistance;
            // Keeping the placement just left lets a second call move the overlay back, so
            // repeated calls alternate between two placements.
            m_previousDepth = tempPreviousDepth;

        }


        public void SetDepthTo(UIChild target)
        {
            var tempPreviousDepth = SaveDepth();

            if (target == null || tempPreviousDepth.Parent == target.m_overlaySlot)
            {
                return;
            }

            // A target without a slot leaves both the overlay and the saved placement unchanged.
            if (target.m_overlaySlot != null)
            {
                m_Canvas.overrideSorting = true;
                transform.SetParent(target.m_overlaySlot);
                m_Canvas.sortingOrder = 2;
                m_Canvas.sortingLayerName = target.GetComponent<Canvas>().sortingLayerName;
                transform.localPosition = new Vector3(0, 0, 0);
                transform.localScale = Vector3.one;
                transform.localRotation = Quaternion.identity;
                // Saved only when the overlay moved, so SetDepthToPrevious still restores the
                // placement before it.
                m_previousDepth = tempPreviousDepth;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            m_overlayImages = GetComponentsInChildren<Image>(true);
        }

        void Update()
        {
            foreach (Image image in m_overlayImages)
            {
                image.transform.position = image.transform.position;
            }
        }
    }
}
