/*
 * On Awake, points the sibling Canvas at a camera tagged "UICamera". If there are several, the
 * last one in Camera.allCameras wins, and if there are none the canvas camera is left unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
[DisallowMultipleComponent]
public class SetCanvasCamera : MonoBehaviour
{
    Canvas m_canvas;

    public void Awake()
    {
        m_canvas = GetComponent<Canvas>();

        foreach (Camera cam in Camera.allCameras)
        {
            if(cam.CompareTag("UICamera"))
            {
                m_canvas.worldCamera = cam;
            }
        }
    }
}
