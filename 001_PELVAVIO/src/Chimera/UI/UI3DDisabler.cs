/*
 * Hides a UI element carrying 3D physics objects by switching its renderers off and deactivating
 * it at end of frame, while recording and restoring the positions of its physics-driven
 * RectTransforms. Awake gathers the non-kinematic rigidbodies and their RectTransforms. The first
 * hide snapshots those transforms, either at once when a UI3DStateHandler is present or through
 * FirstHideCall, which first lets physics run. Later calls to EnableUI(true) reapply that snapshot
 * before reactivating the object. Coroutines are started by name so EnableUI can stop a pending
 * hide.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

namespace Chimera.UI
{
    /// <summary>
    /// Snapshot of one RectTransform: the constructor fills the anchored position, local position
    /// and local rotation. Applying it restores the anchored position, the rotation and only the z
    /// of the local position, keeping the x and y the anchored position produced.
    /// </summary>
    [System.Serializable]
    public class RectTransformSettings
    {
        public Quaternion m_LocalRotation;
        public Vector3 m_LocalPosition;
        public Vector3 m_LocalScale;

        public Vector2 m_AnchorMin;
        public Vector2 m_AnchorMax;

        public Vector2 m_AnchoredPosition;
        public Vector2 m_SizeDelta;
        public Vector2 m_Pivot;

        public RectTransformSettings(RectTransform rectTransform) 
        {
            this.m_AnchoredPosition = rectTransform.anchoredPosition;
            this.m_LocalPosition = rectTransform.localPosition;
            this.m_LocalRotation = rectTransform.localRotation;
        }

        public void ApplyOnRectTransform(RectTransform rectTransform )
        {
            rectTransform.anchoredPosition = this.m_AnchoredPosition;
            rectTransform.localPosition = new Vector3(
                rectTransform.localPosition.x, 
                rectTransform.localPosition.y, 
                this.m_LocalPosition.z);
            rectTransform.localRotation = this.m_LocalRotation;
        }
    }

    /// <summary>
    /// Disables UI object, however not the rigid bodies or reset local2D positions accoriding to their initial values
    /// </summary>
    public class UI3DDisabler : BaseUIDisabler
    {
        /// <summary>
        /// Only rigidbodies that were non-kinematic at Awake; m_transforms holds their
        /// RectTransforms at the same indices.
        /// </summary>
        private Rigidbody[] m_rigidbodies;
        private Renderer[] m_renderers;
        private UIChild m_uiChild;
        private UI3DStateHandler m_ui3DStateHandler;

        
        /// <summary>
        /// Seconds FirstHideCall lets physics run before taking the snapshot when no
        /// UI3DStateHandler is present.
        /// </summary>
        [SerializeField]
        public float m_initialHideTime = 0.5f;

        float m_timeTillHide = 1;

        private List<RectTransformSettings> m_initialRectTransformSettings = new List<RectTransformSettings>();
        private List<RectTransform> m_transforms = new List<RectTransform>();

        /// <summary>
        /// True until the initial transforms are snapshotted. It stays true if EnableUI(true) stops
        /// FirstHideCall early, so the next hide restarts it.
        /// </summary>
        bool firstHide = true;

        private bool m_enabled = true;

        void Awake()
        {
            m_uiChild = GetComponent<UIChild>();
            m_ui3DStateHandler = GetComponent<UI3DStateHandler>();
            m_rigidbodies = GetComponentsInChildren<Rigidbody>(true)
                                 .Where(r => !r.isKinematic)
                                 .ToArray();

            m_renderers = GetComponentsInChildren<Renderer>(true);
            
            foreach (var rigidbody in m_rigidbodies)
            {
                m_transforms.Add(rigidbody.GetComponent<RectTransform>());
                // Rooted children keep their bodies kinematic from the start.
                rigidbody.isKinematic = m_uiChild.IsRooted;
            }
        }

        public bool IsEnabled()
        {
            return m_enabled;
        }

        public override void EnableUI(bool enable)
        {
            if (enable)
            {
                foreach (var renderer in m_renderers)
                {
                    if (renderer != null)
                    {
                        renderer.enabled = true;
                    }
                }

                // Settings and transforms are paired by index; before the first snapshot the list
                // is empty and nothing is restored.
                for( int i = 0; i < m_transforms.Count && i < m_initialRectTransformSettings.Count; ++i )
                {
                    m_initialRectTransformSettings[i].ApplyOnRectTransform(m_transforms[i]);
                }

                // Stopping by name works because these coroutines were started by name, and it
                // keeps a pending hide from deactivating the object just shown.
                StopCoroutine("FirstHideCall");
                StopCoroutine("DeactivateAfterFrame");
                this.gameObject.SetActive(true);
                m_enabled = true;
                return;
            }

            m_enabled = false;

            foreach (var renderer in m_renderers)
            {
                if (renderer != null)
                {
                    renderer.enabled = false;
                }
            }

            // Without a state handler the first hide runs FirstHideCall, which deactivates the
            // object itself, so DeactivateAfterFrame is not started.
            if (firstHide && m_ui3DStateHandler == null)
            {
                StopCoroutine("FirstHideCall");
                StartCoroutine("FirstHideCall");

                return;
            }

            // With a state handler the snapshot is taken immediately from the current transforms.
            if( firstHide && m_ui3DStateHandler)
            {
                firstHide = false;
                m_initialRectTransformSettings.Clear();
                if( m_initialRectTransformSettings.Count == 0 )
                {
                    for( int i = 0; i < m_transforms.Count; ++i )
                    {
                        m_initialRectTransformSettings.Add(new RectTransformSettings(m_transforms[i]));
                    }
                }
            }

            StartCoroutine("DeactivateAfterFrame");
        }

        /// <summary>
        /// Deactivates only at end of frame, then clears velocities; with a state handler the
        /// bodies are left non-kinematic for the next show.
        /// </summary>
        private IEnumerator DeactivateAfterFrame()
        {
            yield return new WaitForEndOfFrame();

            this.gameObject.SetActive(false);

            foreach (var rigidbody in m_rigidbodies)
            {
                rigidbody.velocity = Vector3.zero;
                rigidbody.angularVelocity = Vector3.zero;
            }

            if (m_ui3DStateHandler != null)
            {
                foreach (var rigidbody in m_rigidbodies)
                {
                    rigidbody.isKinematic = false;
                }
            }
        }

        private IEnumerator SetIsKinematic(bool isKinematic)
        {
            yield return new WaitForEndOfFrame();

            foreach (var rigidbody in m_rigidbodies)
            {
                rigidbody.isKinematic = isKinematic;
            }
        }

        private IEnumerator FirstHideCall()
        {
            // The canvas is switched on and the bodies released to physics for m_initialHideTime
            // seconds before positions are recorded; then the canvas and the object are turned
            // off.
            var canvas = this.GetComponent<Canvas>();
            yield return new WaitForEndOfFrame();

            canvas.enabled = true;   

            yield return new WaitForEndOfFrame();

            foreach(var rigidbody in m_rigidbodies)
            {
                rigidbody.isKinematic = false;
            }

            if (m_ui3DStateHandler == null)
            {
                yield return new WaitForSeconds(m_initialHideTime);
            }

            firstHide = false;
            yield return new WaitForEndOfFrame();
            m_initialRectTransformSettings.Clear();

            if( m_initialRectTransformSettings.Count == 0 )
            {
                for( int i = 0; i < m_transforms.Count; ++i )
                {
                    m_initialRectTransformSettings.Add(new RectTransformSettings(m_transforms[i]));
                }
            }

            canvas.enabled = false;
            this.gameObject.SetActive(false);
        }
    }
}
