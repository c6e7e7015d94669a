/*
 * Blits the attached camera's image through the material's first pass into that camera's target
 * texture, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderCameraToTexture : MonoBehaviour
{
    public Material _materialCombineRT;
    private Camera _camera;


    void Start()
    {
        _camera = gameObject.GetComponent<Camera>();
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, _camera.targetTexture, _materialCombineRT, 0);
    }

}
