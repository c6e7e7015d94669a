/*
 * Swaps a tagged camera for a spawned copy that renders a single frame into a quarter-resolution
 * RenderTexture shown on a RawImage, freezing the picture behind an overlay. SetBlur(true) sets
 * this up, and SetBlur(false) destroys the copy and re-enables the original. A non-null m_camera
 * marks the blur as on, so repeating either call changes nothing but the image.
 */
using UnityEngine;

public class ScreenBlur : MonoBehaviour
{
    [SerializeField]
    private GameObject m_prefabBlurCamera;
    [SerializeField]
    private UnityEngine.UI.RawImage m_screenCaptured;
    [SerializeField]
    private string m_cameraToBlurTag = "MainCamera";
    
    private Camera m_mainCamera;
    private Camera m_camera;
    private RenderTexture m_blurTargetRenderTexture;
    private bool m_isShowBlur = false;
    
    // Use this for initialization
    void Awake()
    {
        // Integer division: a 1920x1080 screen gives a 480x270 texture with no depth buffer.
        m_blurTargetRenderTexture = new RenderTexture(Screen.width/4, Screen.height/4, 0);
        m_blurTargetRenderTexture.Create();
        m_blurTargetRenderTexture.name = "UIBlurRenderTexture";
    }

    public void SetBlur(bool doBlur, UnityEngine.UI.RawImage image)
    {
        if (image != null)
        {
            m_screenCaptured = image;
        }

        if (doBlur && m_camera == null)
        {
            // Camera.allCameras lists enabled cameras only; if several carry the tag, the last one
            // wins.
            foreach (var camera in Camera.allCameras)
            {
                if (camera.CompareTag(m_cameraToBlurTag))
                {
                    m_mainCamera = camera;
                }
            }
            
            if (m_mainCamera == null)
            {
                return;
            }

            m_mainCamera.enabled = false;
            var prefabBlurcamera = Instantiate(m_prefabBlurCamera, Vector3.zero, Quaternion.identity) as GameObject;
            if (prefabBlurcamera != null)
            {
                prefabBlurcamera.transform.parent = m_mainCamera.transform;
                prefabBlurcamera.transform.localPosition = Vector3.zero;
                prefabBlurcamera.transform.localScale = Vector3.one;
                prefabBlurcamera.transform.localRotation = Quaternion.Euler(Vector3.zero);
                m_camera = prefabBlurcamera.GetComponent<Camera>();
            }

            if (m_camera != null)
            {
                m_camera.CopyFrom(m_mainCamera);
            }

            GetCameraScreenImage();
        }
        else if (!doBlur && m_camera != null)
        {
            Destroy(m_camera.gameObject);
            m_mainCamera.enabled = true;
            m_isShowBlur = false;
        }
    }

    void GetCameraScreenImage()
    {
        // Prevents a second render within one blur; SetBlur(false) clears it.
        if (!m_isShowBlur)
        {
            m_screenCaptured.texture = m_blurTargetRenderTexture;
            m_camera.targetTexture = m_blurTargetRenderTexture;
            // Kept disabled so it draws only through the manual Render below, once.
            m_camera.enabled = false;
            m_camera.Render();
            m_camera.targetTexture = null;
            m_isShowBlur = true;
        }
    }
}
