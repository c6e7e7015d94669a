/*
 * Copies the map camera's zoom into a float parameter of this object's Animator every frame. Awake
 * looks up the camera controller once and checks that the parameter exists. Animators without that
 * parameter are skipped instead of being sent an unknown name.
 */
using UnityEngine;

public class MimicZoomFactor : MonoBehaviour
{
    [SerializeField]
    private string m_AnimatorParameter = "ZoomFactor";

    private Animator m_animator;
    private MapCameraController m_cameraController;
    private bool m_hasParameter = false;

    void Awake()
    {
        m_animator = GetComponent<Animator>();
        m_cameraController = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>();

        if (m_animator != null)
        {
            foreach (var p in m_animator.parameters)
            {
                if (p.name.Equals(m_AnimatorParameter))
                {
                    m_hasParameter = true;
                    break;
                }
            }
        }
    }

    void Update()
    {
        if (m_animator != null && m_cameraController != null && m_hasParameter)
        {
            m_animator.SetFloat(m_AnimatorParameter, m_cameraController.GetZoom());
        }
    }
}
