/*
 * Publishes a directional light's direction, colour and projected-shadow settings as global shader
 * values, and keeps the Light component itself disabled. OnEnable fills the first free gameplay or
 * UI instance slot and pushes the projection settings. Start pushes the tint and settings, then
 * schedules a forced direction and colour refresh two seconds later. Each public field has a
 * private m_ twin holding the last value sent, and only values that differ are uploaded. Update
 * reacts only to a change of _lightType; other edits are picked up when RefreshSettings is called.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode()]
public class ShadowBMDirectionalLight : MonoBehaviour
{

    /// <summary>
    /// Each static slot is filled only while it is empty. OnDisable on any instance clears both
    /// slots.
    /// </summary>
    public static ShadowBMDirectionalLight Instance = null;
    public static ShadowBMDirectionalLight InstanceUI;

    public enum DirLightType
    {
        Gameplay,
        UIOptimized,
    }

    public DirLightType _lightType = DirLightType.Gameplay;
    /// <summary>
    /// This holds the last light type applied. Update compares it with _lightType to catch changes.
    /// </summary>
    private DirLightType m_lightType;

    
    public Transform _camera;
    public Texture _projStaticShadows;
    public Color _shadowsTint = Color.black;
    public float _projStaticShadowScale = 10f;        
    public Vector2 _projStaticShadowsOffset = new Vector2(0f, 0f);

    public float _projCloudsShadowsScale = 10f;
    public Vector2 _projCloudsShadowsOffset = new Vector2(0f, 0f);
    public Vector2 _projCloudsShadowsScroll = new Vector2(0f, 0f);

    public Color _projectionCloudsTint = Color.white;  
    
    /// <summary>
    /// These twins start at NaN or -1, and NaN never equals anything, so the first check for those
    /// fields always uploads.
    /// </summary>
    private Texture m_projStaticShadows;    
    private Color m_shadowsTint = Color.white;    
    private float m_projStaticShadowScale = float.NaN;    
    private Vector2 m_projStaticShadowsOffset = new Vector2(float.NaN, float.NaN);

    private float m_projCloudsShadowsScale = float.NaN;
    private Vector2 m_projCloudsShadowsOffset = new Vector2(float.NaN, float.NaN);
    private Vector2 m_projCloudsShadowsScroll = new Vector2(float.NaN, float.NaN);

    private Color m_projectionCloudsTint = new Color(-1f, -1f, -1f, -1f);

    private Light _lightScript = null;
    Quaternion m_lightRotation;
    Vector4 m_lightColor = new Vector4(-1f, -1f, -1f, -1f);



    void OnEnable()
    {
        Init();
    }

    private void Init()
    {
        // An object tagged TextureRenderingLight takes the UI slot even when its type is Gameplay.
        // If its type is Gameplay it can fill both slots.
        if(_lightType == DirLightType.UIOptimized || gameObject.tag == "TextureRenderingLight")
        {
            if (InstanceUI == null)
            {
                InstanceUI = this;
            }
        }

        if (_lightType == DirLightType.Gameplay)
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        m_lightType = _lightType;

        // A Light must be on this object. It is disabled here, but its colour and intensity are
        // still read in RefreshDirectionalLight.
        if (_lightScript == null)
        {
            _lightScript = gameObject.GetComponent<Light>();
            _lightScript.enabled = false;
        }

        if (_camera == null && Camera.main != null)
        {
            _camera = Camera.main.gameObject.transform;
        }

        // PRJ_ON is enabled globally only when a static shadow texture exists. OnDisable switches
        // back to PRJ_OFF.
        if (_projStaticShadows != null)
        {
            Shader.EnableKeyword("PRJ_ON");
            Shader.DisableKeyword("PRJ_OFF");
        }
        CheckProjectionShadows();
    }

    //CHECK SHADOW PROJECTION
    void CheckProjectionShadows()
    {
        //STATIC SHADOWS
        CheckProjectionStaticShadows();
        CheckProjectionCloudsShadows();
    }

    private void CheckProjectionStaticShadows()
    {
        if (_projStaticShadows != null)
        {


            // Each setting is sent only when it differs from the last uploaded value, which is
            // then recorded.
            if (m_projStaticShadows != _projStaticShadows)
            {
                Shader.SetGlobalTexture("_ProjMap", _projStaticShadows);
                m_projStaticShadows = _projStaticShadows;
            }
            if (m_projStaticShadowScale != _projStaticShadowScale)
            {
                Shader.SetGlobalFloat("_ProjScale", _projStaticShadowScale);
                m_projStaticShadowScale = _projStaticShadowScale;
            }
            if (m_projStaticShadowsOffset.x != _projStaticShadowsOffset.x || m_projStaticShadowsOffset.y != _projStaticShadowsOffset.y)
            {
                Shader.SetGlobalFloat("_ProjectionOffsetX", _projStaticShadowsOffset.x);
                Shader.SetGlobalFloat("_ProjectionOffsetY", _projStaticShadowsOffset.y);
                m_projStaticShadowsOffset = _projStaticShadowsOffset;
            }
        }
    }

    private void CheckProjectionCloudsShadows()
    {
        // The cloud settings also upload only when a static shadow texture is set. They repeat the
        // _ProjMap check, so whichever method runs first uploads the texture.
        if (_projStaticShadows != null)
        {
            if (m_projStaticShadows != _projStaticShadows)
            {
                Shader.SetGlobalTexture("_ProjMap", _projStaticShadows);
                m_projStaticShadows = _projStaticShadows;
            }

            if (m_projCloudsShadowsScale != _projCloudsShadowsScale)
            {
                Shader.SetGlobalFloat("_ProjCloudsScale", _projCloudsShadowsScale);
                m_projCloudsShadowsScale = _projCloudsShadowsScale;
            }

            if (m_projCloudsShadowsOffset.x != _projCloudsShadowsOffset.x || m_projCloudsShadowsOffset.y != _projCloudsShadowsOffset.y)
            {
                Shader.SetGlobalFloat("_ProjectionCloudsOffsetX", _projCloudsShadowsOffset.x);
                Shader.SetGlobalFloat("_ProjectionCloudsOffsetY", _projCloudsShadowsOffset.y);
                m_projCloudsShadowsOffset = _projCloudsShadowsOffset;
            }

            if (m_projCloudsShadowsScroll.x != _projCloudsShadowsScroll.x || m_projCloudsShadowsScroll.y != _projCloudsShadowsScroll.y)
            {
                Shader.SetGlobalFloat("_ProjectionCloudsScrollX", _projCloudsShadowsScroll.x);
                Shader.SetGlobalFloat("_ProjectionCloudsScrollY", _projCloudsShadowsScroll.y);
                m_projCloudsShadowsScroll = _projCloudsShadowsScroll;
            }

            if(m_projectionCloudsTint != _projectionCloudsTint)
            {
                Shader.SetGlobalColor("_ProjectionCloudsTint", _projectionCloudsTint);
                m_projectionCloudsTint = _projectionCloudsTint;
            }

        }
    }

    // Use this for initialization
    void Start()
    {

        // The immediate RefreshSettings call is not forced, while the coroutine forces a full
        // light upload after two seconds.
        StartCoroutine(refreshLightAfter(2f));

        RefreshSettings(); //Update global vars

    }

    IEnumerator refreshLightAfter(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        RefreshDirectionalLight(true);
    }

    void OnDisable()
    {
        Shader.EnableKeyword("PRJ_OFF");
        Shader.DisableKeyword("PRJ_ON");

        Instance = null;
        InstanceUI = null;
    }

    /// <summary>
    /// This returns the fractional part: frac(2.75) is 0.75 and frac(-0.25) is 0.75.
    /// </summary>
    float frac(float v)
    {
        return v - Mathf.Floor(v);
    }

    void Update()
    {
        // A changed type reruns the settings and forces a light upload, so the uniforms for the
        // new type get filled.
        if (m_lightType != _lightType)
        {
            m_lightType = _lightType;
            RefreshSettings();
            RefreshDirectionalLight(true);
        }
    }

    public void RefreshSettings()
    {

        // The light uniforms refresh only when both a camera and the Light are known, while tint
        // and projection refresh either way.
        if (_camera != null && _lightScript != null)
        {
            
            // The Light is switched off again if anything re-enabled it.
            if (_lightScript.enabled == true)
            {
                _lightScript.enabled = false;
            }

            RefreshDirectionalLight(false);
        }
        //Check Sun Shadows Tint
        CheckShadowTint();

        //Check Shadows Projection
        CheckProjectionShadows();

    }

    //Updates the Shader global shadow tint when it changed
    void CheckShadowTint()
    {
        // The tint is uploaded only when it differs from the last value. The twin starts white, so
        // the default black tint is sent on the first check.
        if (m_shadowsTint != _shadowsTint)
        {
            m_shadowsTint = _shadowsTint;
            Shader.SetGlobalColor("_ShadowTint", m_shadowsTint);
        }
    }

    //Finds the direction of the directional light and updates the Shader global var
    //Also updates the light color variables
    public void RefreshDirectionalLight(bool force)
    {
        // Unless forced, the direction is recomputed only after the rotation changes.
        if (transform.rotation != m_lightRotation || force == true)
        {

            //Quaternion that rotates light direction 90 Deg with the forward axix of the light.
            //Needed because the directional light lookAt position must always be zero
            Quaternion rt = Quaternion.AngleAxis(90f, transform.forward);
            //Multiply this quaternion with the light position to get the corrected direction.
            Vector3 dr = rt * transform.forward;
            //Set the global shader variable with the direction.

            Vector4 lp = new Vector4(-dr.x, -dr.y, -dr.z, 1f);

            // Rotating the forward vector about itself leaves it unchanged, so lp is the negated
            // forward with w = 1. A light facing (0,-1,0) gives (0,1,0,1), which goes only to the
            // uniform for _lightType.
            if(_lightType == DirLightType.Gameplay)
            {
                Shader.SetGlobalVector("_DirectionalLight", lp);
            }

            if (_lightType == DirLightType.UIOptimized)
            {
                Shader.SetGlobalVector("_DirectionalLightUI", lp);
            }


            Vector3 d = transform.position;

            // Recording the rotation lets later unforced calls skip until the light turns.
            m_lightRotation = transform.rotation;
        }


        //Get the new light color       
        Vector4 lightColor = new Vector4(_lightScript.color.r,
                                          _lightScript.color.g,
                                          _lightScript.color.b,
                                          _lightScript.intensity);



        //Check if the DirColor must be updated
        if (lightColor != m_lightColor || force == true)
        {
            // Alpha carries the intensity: white at intensity 1.5 is stored as (1,1,1,1.5), and
            // that value is uploaded unchanged.
            m_lightColor = lightColor;

            //Set the global shader variable with the color.
            if (_lightType == DirLightType.Gameplay)
            {
                Shader.SetGlobalColor("_DirectionalLightColor", m_lightColor);
            }

            if(_lightType == DirLightType.UIOptimized)
            {
                Shader.SetGlobalColor("_DirectionalLightUIColor", m_lightColor);
            }
        }

    }

}
