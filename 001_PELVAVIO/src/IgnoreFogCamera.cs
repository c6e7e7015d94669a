/*
 * Sets fog on or off for this camera's render only: the global fog flag is saved before rendering
 * and restored afterwards, so other cameras keep theirs.
 */
using UnityEngine;

    [RequireComponent(typeof(Camera))]
    public class IgnoreFogCamera : MonoBehaviour
    {
        [SerializeField]
        private bool m_enableFog;

        private bool m_previousFogState;

        private void OnPreRender()
        {
            m_previousFogState = RenderSettings.fog;
            RenderSettings.fog = m_enableFog;
        }

        private void OnPostRender()
        {
            RenderSettings.fog = m_previousFogState;
        }
    }
