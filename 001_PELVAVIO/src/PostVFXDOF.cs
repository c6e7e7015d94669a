/*
 * A depth-of-field style post effect. Material pass 0 blurs the camera image into a texture
 * reduced by ScreenPart, and that texture is then blurred again with horizontal-only offsets.
 * Material pass 1 combines it with the full image as _Bloom. It runs in edit mode and disables
 * itself when image effects are unsupported or no material is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PostVFXDOF : MonoBehaviour {
	public Material material;
	
	public int ScreenPart = 3;
	
    void Start() 
    {
        // Disable if we don't support image effects
        if (!SystemInfo.supportsImageEffects) 
        {
            enabled = false;
            return;
        }
    
        // Disable if no material is assigned
        if (!material) 
        {
            enabled = false;
            return;
        }
          
    }
    
    public void OnRenderImage (RenderTexture source, RenderTexture destination) 
    {
        if (!enabled || material == null)
            return;
        
    	RenderTexture source1 = RenderTexture.GetTemporary(Screen.width / ScreenPart, Screen.height / ScreenPart, 0);
    	
        // Texel size of the reduced texture; integer division happens first, so at width 1920 and
        // ScreenPart 3 this is 1/640.
        float x = (float)1 / (source.width / ScreenPart);
        float y = (float)1 / (source.height / ScreenPart);
    	
        material.SetVector ("_OffsetsA", new Vector4(1.5f*x, 1.5f*y, -1.5f*x, 1.5f*y));
        material.SetVector ("_OffsetsB", new Vector4(-1.5f*x, -1.5f*y, 1.5f*x, -1.5f*y));
    	Graphics.Blit(source, source1, material, 0);

    	RenderTexture source2 = RenderTexture.GetTemporary(Screen.width / ScreenPart, Screen.height / ScreenPart, 0);
        material.SetVector ("_OffsetsA", new Vector4(1.5f*x, 0.0f, -1.5f*x, 0.0f));
        material.SetVector ("_OffsetsB", new Vector4(0.5f*x, 0.0f, -0.5f*x, 0.0f));
    	Graphics.Blit(source1, source2);
    	// Copies into source2 and blurs back into source1 using the horizontal offsets.
    	Graphics.Blit(source2, source1, material, 0);
    	RenderTexture.ReleaseTemporary(source2);

        material.SetVector ("_OffsetsA", new Vector4(1.5f*x, 1.5f*y, -1.5f*x, 1.5f*y));
        material.SetVector ("_OffsetsB", new Vector4(-1.5f*x, -1.5f*y, 1.5f*x, -1.5f*y));
    	
    	material.SetTexture("_Bloom", source1);
    	Graphics.Blit(source, destination, material, 1);

    	RenderTexture.ReleaseTemporary(source1);
    }
}
