/*
 * Switches the lighting shader keywords on every mesh and skinned mesh renderer under this object
 * between the gameplay and UI directional light. Start picks the UI variant when the object's name
 * contains "_UI" or m_forceUILighting is set, and otherwise leaves materials untouched.
 * ChangeDirLightType can switch either way later.
 */
using UnityEngine;

public class CastObjectBMDirLight : MonoBehaviour {

    [SerializeField]
    private bool m_forceUILighting;

	// Use this for initialization
	void Start () {
		if(name.Contains("_UI") || m_forceUILighting)
        {
            ChangeDirLightType(ShadowBMDirectionalLight.DirLightType.UIOptimized);
        }	
	}
	
    public void ChangeDirLightType( ShadowBMDirectionalLight.DirLightType _dirLightType )
    {
        // GetComponentsInChildren includes this object itself but skips inactive children, so
        // renderers activated later keep their old keywords.
        SkinnedMeshRenderer[] childrenSkin = GetComponentsInChildren<SkinnedMeshRenderer>();
        MeshRenderer[] childrenMonoMesh = GetComponentsInChildren<MeshRenderer>();

        if (childrenMonoMesh != null && childrenMonoMesh.Length > 0)
        {
            for (int i = 0; i < childrenMonoMesh.Length; i++)
            {
                MeshRenderer m = childrenMonoMesh[i];

                // Reading Renderer.materials yields this renderer's own material instances, so the
                // keywords change per renderer rather than on the shared assets.
                if (m != null && m.materials != null && m.materials.Length > 0)
                {
                    SetKeywordInEachMaterial(m.materials, _dirLightType);
                }
            }
        }


        if (childrenSkin != null && childrenSkin.Length > 0)
        {
            for (int i = 0; i < childrenSkin.Length; i++)
            {
                SkinnedMeshRenderer m = childrenSkin[i];
                if (m != null && m.materials != null && m.materials.Length > 0)
                {
                    SetKeywordInEachMaterial(m.materials, _dirLightType);
                }
            }
        }
    }

    private void SetKeywordInEachMaterial(Material[] _materials, ShadowBMDirectionalLight.DirLightType _dirLightType)
    {
        for (int i = 0; i < _materials.Length; i++)
        {
            Material mat = _materials[i];
            if (mat != null)
            {
                // In each branch one keyword is switched on and the other off, so exactly one of
                // DIRLIGHT and DIRLIGHT_UI stays enabled.
                if(_dirLightType == ShadowBMDirectionalLight.DirLightType.Gameplay)
                {
                    EnableKeywordInMaterial(mat, "DIRLIGHT", "DIRLIGHT_UI");                    
                }

                if (_dirLightType == ShadowBMDirectionalLight.DirLightType.UIOptimized)
                {
                    EnableKeywordInMaterial(mat, "DIRLIGHT_UI", "DIRLIGHT");
                }
            }
        }
    }

   

    /// <summary>
    /// The chosen keyword is enabled before the other is disabled, and both calls act on this one
    /// material only.
    /// </summary>
    private void EnableKeywordInMaterial(Material _mat, string _enabledKeyword, string _disabledKeyword)
    {
        _mat.EnableKeyword(_enabledKeyword);
        _mat.DisableKeyword(_disabledKeyword);
    }
}
