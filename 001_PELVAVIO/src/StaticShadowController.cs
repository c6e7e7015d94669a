/*
 * Keeps a shadow mesh under a caster. Each frame it puts the shadow on a ground plane, or at world
 * y 0, and fades the tint as the caster moves away. It also turns the shadow toward the tagged
 * light's yaw and stretches the mesh's local z as the light nears the horizon. Start must find a
 * renderer, a tagged light object and a caster root, or it deactivates the GameObject. Update
 * depends on the light and the initial color that Start saves.
 */
using UnityEngine;

public class StaticShadowController : MonoBehaviour
{
    public Transform m_shadowCasterRoot = null;
    public Transform m_shadowGround = null;
    public Renderer m_shadowMesh = null;
    public bool m_isScalingAndRotating = true;
    public bool m_setPosition = true;

    private const float m_shadowSizeMin = 1f;
    private const float m_shadowSizeMax = 4f;
    private const float m_fadeDistance_Start = 0f;
    private const float m_fadeDistance_End = 4f;

    [SerializeField]
    private string m_sourceLightTag = string.Empty;

    private bool m_isInCombat = true;
    private Transform m_transform = null;
    private ShadowBMDirectionalLight m_sourceLight = null;

    private Vector3 m_initialLocalScale = Vector3.one;
    private Vector3 m_initialEulersAngles = Vector3.zero;
    private Color m_initialColor = Color.white;
    private float m_lastAlphaFactor = 1f;

    // Use this for initialization
    void Start()
    {
        m_transform = transform;

        // Assign shadow mesh.
        if(m_shadowMesh == null)
        {
            m_shadowMesh = GetComponentInChildren<Renderer>();
			
			if(m_shadowMesh == null)
			{
                gameObject.SetActive(false);
                return;
			}
        }
		
        // Find the source light.
        var sourceLightTag = m_sourceLightTag;

        if(string.IsNullOrEmpty(sourceLightTag))
        {
            // With no tag set, objects on the MeshToInterface layer follow the
            // TextureRenderingLight object and all others follow the SceneLight one.
            sourceLightTag = LayerMask.LayerToName(gameObject.layer) == "MeshToInterface" ? "TextureRenderingLight" : "SceneLight";
        }

        GameObject lightObject = GameObject.FindGameObjectWithTag(sourceLightTag);
        
        if(lightObject != null)
        {
            m_sourceLight = lightObject.GetComponent<ShadowBMDirectionalLight>();
        }
        else
        {
            // A missing light object disables the shadow here. A found object without
            // ShadowBMDirectionalLight leaves m_sourceLight null, which only skips tinting and
            // rotation.
            gameObject.SetActive(false);
            return;
        }

        // Save inital data.
        m_initialLocalScale = m_transform.localScale;
        m_initialEulersAngles = m_transform.localEulerAngles;
        if(m_sourceLight != null)
            m_initialColor = m_sourceLight._shadowsTint;
        m_lastAlphaFactor = m_initialColor.a;

        // Check for shadow caster.
        if(m_shadowCasterRoot == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // Check if the battle is started
        if(MonoBehaviourRegistry.Instance != null)
            m_isInCombat = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() != null;
    }

    // Update is called once per frame
    void Update()
    {
        if(m_shadowCasterRoot == null)
        {
            return;
        }

        // Update Position.
        if(m_setPosition && ( m_isInCombat || m_shadowGround != null ))
            m_transform.position = GetGroundPosition();

        // Update alpha by distance.
        float alphaFactor = 0f;

        // Without a ground only the vertical gap counts; with one, the straight-line distance. A
        // gap of 2 maps to 0.5 and gives factor 0.5; 4 or more gives 0.
        if(m_shadowGround == null)
        {
            var heightBetween = m_shadowCasterRoot.position.y - m_transform.position.y;
            alphaFactor = 1f - LinearMap(heightBetween, m_fadeDistance_Start, m_fadeDistance_End);
        }
        else
        {
            float distance = (Vector3.Distance(m_shadowCasterRoot.position, m_transform.position));
            alphaFactor = 1f - LinearMap(distance, m_fadeDistance_Start, m_fadeDistance_End);
        }

        // The tint is written only when the factor changes; material is this renderer's own
        // instance.
        if(Mathf.Abs(m_lastAlphaFactor - alphaFactor) > Mathf.Epsilon && m_shadowMesh != null && m_sourceLight != null)
        {
            m_lastAlphaFactor = alphaFactor;
            m_shadowMesh.material.SetColor("_ShadowTint", new Color(m_initialColor.r, m_initialColor.g, m_initialColor.b, m_initialColor.a * alphaFactor));
        }

        // Update visibility.
        if(!m_shadowCasterRoot.gameObject.activeInHierarchy)
        {
            // Once inactive, Update stops running, so nothing in this class re-enables the shadow.
            gameObject.SetActive(false);
        }

        // Update rotation.
        if(!m_isScalingAndRotating) return;

        if(m_sourceLight == null) return;

        if(m_isInCombat)
        {
            // In combat the world yaw copies the light's. Otherwise the light's rotation is taken
            // into parent space and only its yaw is applied, keeping the initial x and z tilt.
            m_transform.eulerAngles = new Vector3(0f, m_sourceLight.transform.eulerAngles.y, 0f);
        }
        else
        {
            Quaternion parentRot = Quaternion.Inverse(m_transform.parent.rotation) * m_sourceLight.transform.rotation;
            m_transform.localEulerAngles = new Vector3(m_initialEulersAngles.x, parentRot.eulerAngles.y, m_initialEulersAngles.z);
        }

        float rotAngle = Mathf.Abs(Vector3.Angle(m_sourceLight.transform.forward, m_transform.up));
        // Gives 2 - angle/90, clamped to 0..1. A light straight down (180°) gives size 1, 135°
        // gives 2.5, and 90° or less gives 4.
        rotAngle = Mathf.Clamp(1f - (rotAngle / 90f - 1f), 0f, 1f);
        rotAngle = Mathf.Lerp(m_shadowSizeMin, m_shadowSizeMax, rotAngle);
        m_shadowMesh.transform.localScale = new Vector3(m_shadowMesh.transform.localScale.x, m_shadowMesh.transform.localScale.y, rotAngle);
    }

    /// <summary>
    /// Returns the clamped 0..1 fraction of value between from and to; a zero-width range returns
    /// 1.
    /// </summary>
    float LinearMap(float value, float from, float to)
    {
        float mapRange = to - from;

        if(Mathf.Abs(mapRange) < Mathf.Epsilon)
        {
            return 1f;
        }

        float result = value - from;
        
        return Mathf.Clamp(result / mapRange, 0f, 1f);
    }

    Vector3 GetGroundPosition()
    {
        if(m_shadowGround == null )
            return new Vector3(m_shadowCasterRoot.position.x, 0f, m_shadowCasterRoot.position.z);

        Plane groundPlane = new Plane(m_shadowGround.up, m_shadowGround.position);

        Ray ray = new Ray(m_shadowCasterRoot.position, m_shadowGround.up);

        // A caster 2 units above the plane gets a hit distance of -2, and GetPoint(-2) lands on
        // the point below it.
        groundPlane.Raycast(ray, out float hitDist);

        return ray.GetPoint(hitDist);
    }
}
