/*
 * Draws a lens flare over the attached camera's image with a shader material run in three blit
 * passes. OnEnable picks the shader, disables the component if required pieces are absent, copies
 * inspector values into private m_ mirrors and pushes every uniform once. Update casts a ray
 * toward the flare pivot every few frames and fades _transparency toward 1 when nothing blocks it,
 * or toward 0 when something does. OnRenderImage sends only the values that differ from their
 * mirrors, then renders the flare unless a changed pivot position lies behind the camera or well
 * off screen.
 */
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes these callbacks run in the editor too, so inspector edits show without
/// entering play mode.
/// </summary>
[ExecuteInEditMode]
public class PostVFXLensFlare : MonoBehaviour {
	
	public enum LensFlareType
	{
		Classic,
		WithDust
	}
	
	/// <summary>
	/// Together with _dustTexture, this picks the shader in OnEnable, and it gates the dust
	/// uniforms.
	/// </summary>
	public LensFlareType 		_lensFlareType;
	/// <summary>
	/// Divisor for the temporary textures, using integer division: 1920x1080 with 6 gives 320x180.
	/// </summary>
	public int 					_screenScale = 6;
	public Material 			_material;
	public Texture2D 			_flareTexture;
	public Texture2D 			_flare2Texture;
	public Texture2D 			_flare3Texture;
	public Texture2D 			_dustTexture;
	/// <summary>
	/// Fading in uses 1.5 times this rate and fading out uses it unchanged.
	/// </summary>
	public float 				_fadeSpeed = 10;
	public Transform 			_flarePivot;
	public LayerMask 			_layerMask;
	
	[Range(0.1f, 3)]
	public float				_scaleFlare = 0.1f;
	/// <summary>
	/// Each private m_ field holds the value last sent to the material for the public field of the
	/// same name; OnRenderImage compares each pair and sends again only on a difference.
	/// </summary>
	private float 				m_scaleFlare = 0.1f;
	
	public float				_scaleFlareMask = 1;
	private float 				m_scaleFlareMask = 1;
	public float				_offsetFlareMask = 1;
	private float 				m_offsetFlareMask = 1;
	
	public float				_scaleFlareMask2 = 1;
	private float 				m_scaleFlareMask2 = 1;
	public float				_offsetFlareMask2 = 1;
	private float 				m_offsetFlareMask2 = 1;
	
	[Range(0.1f, 3)]
	public float				_scaleDustGlow = 1;
	private float 				m_scaleDustGlow = 1;
	
	[Range(0.1f, 5)]
	public float				_intensityDustGlow = 1;
	private float 				m_intensityDustGlow = 1;
	
	public Color 				_tintColor = Color.white;
	private Color 				m_tintColor = Color.white;
	public Color 				_tintBColor = Color.white;
	private Color 				m_tintBColor = Color.white;
	public Color 				_tintCColor = Color.white;
	private Color 				m_tintCColor = Color.white;
	
	private Camera 				m_camera;
	private Vector3 			m_pivotPos = Vector3.zero;
	private RaycastHit 			m_raycastHit = new RaycastHit();
	/// <summary>
	/// With 3, the occlusion raycast runs on frames whose count is divisible by 3.
	/// </summary>
	private float 				_checkRaycastFPSCount = 3;
	private bool 				_isShowFlare = true;
	/// <summary>
	/// Set by Update; it also multiplies the flare and dust scales when they are sent.
	/// </summary>
	private float				_transparency = 1;
	private float 				m_transparency = 1;
	private Vector2 			m_screenSize = Vector2.one;
	
	
	void OnEnable()
	{
		// A missing dust texture falls back to the shader without dust even in WithDust mode.
		if(_dustTexture == null || _lensFlareType == LensFlareType.Classic)
		{
			_material = new Material(Shader.Find("Chimera/PostVFX/PostVFX_LensFlare"));
		}
		else
		{
			_material = new Material(Shader.Find("Chimera/PostVFX/PostVFX_LensFlare_Dust"));
		}
		
		// When this branch disables the component, Update and OnRenderImage stop running, so they
		// never read a missing pivot or texture.
		if(!SystemInfo.supportsImageEffects || _material == null || _flareTexture == null || _flarePivot == null)
		{
			Debug.LogError("PostVFX Lens Flare - missing some component => script.enabled = false");
			enabled = false;
			return;
		}

		// This camera turns the pivot's world position into viewport coordinates, here and in
		// OnRenderImage.
		m_camera = gameObject.GetComponent<Camera>();

		if(_lensFlareType == LensFlareType.WithDust)
		{
			m_scaleDustGlow = _scaleDustGlow;
			m_intensityDustGlow = _intensityDustGlow;
		}
		
		m_scaleFlare = _scaleFlare;
		m_scaleFlareMask = _scaleFlareMask;
		m_offsetFlareMask = _offsetFlareMask;
		m_scaleFlareMask2 = _scaleFlareMask2;
		m_offsetFlareMask2 = _offsetFlareMask2;
		m_tintColor = _tintColor;
		m_tintBColor = _tintBColor;
		m_tintCColor = _tintCColor;
		m_transparency = _transparency;
		// Seeds the mirror so OnRenderImage re-sends the pivot only after it moves.
		m_pivotPos = m_camera.WorldToViewportPoint(_flarePivot.position);

		_material.SetTexture("_Flare1Tex", _flareTexture);
		_material.SetTexture("_Flare2Tex", _flare2Texture);
		_material.SetTexture("_Flare3Tex", _flare3Texture);

		if(_lensFlareType == LensFlareType.WithDust)
		{	
			_material.SetTexture("_DustTex", _dustTexture);
		}
		
		// Every uniform is pushed once so the material matches the inspector before the per-frame
		// comparisons take over.
		SendPivotPosition();
		SendTintColor();
		SendTintBColor();
		SendTintCColor();
		SendScale();
		SendScaleDust();
		SendIntensityDustGlow();
		SendTransparency();
		SendScreenScaleFactor();
		SetScaleFlareMask();
		SetOffsetFlareMask();
		SetScaleFlareMask2();
		SetOffsetFlareMask2();
	}

	void Update()
	{
		if(Time.frameCount % _checkRaycastFPSCount == 0)
		{
			
			// The ray runs from this object toward the pivot through _layerMask; any hit hides the
			// flare.
			if(Physics.Raycast(transform.position, (_flarePivot.position - transform.position).normalized, out m_raycastHit, Mathf.Infinity, _layerMask))
			{
				_isShowFlare = false;
			}
			else
			{
				_isShowFlare = true;
			}
		}
		
		if(_isShowFlare)
		{
			// t is rate times deltaTime: with _fadeSpeed 10 at 60 fps, t is 0.24 here and 0.16
			// when fading out, so each frame closes that share of the remaining gap.
			_transparency = Mathf.Lerp(_transparency, 1, (_fadeSpeed * 1.5f) * Time.deltaTime);
		}
		else
		{
			_transparency = Mathf.Lerp(_transparency, 0, _fadeSpeed * Time.deltaTime);
		}
		
		// Resending on a resolution change keeps the aspect factor current.
		if(m_screenSize.x != Screen.width || m_screenSize.y != Screen.height)
		{
			SendScreenScaleFactor();
		}
	}

	public void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if(!enabled || _material == null)
		{
			enabled = false;
			return;
		}
		
		// x and y run from 0 to 1 across the screen, and z is negative behind the camera.
		Vector3 pivotPos = m_camera.WorldToViewportPoint(_flarePivot.position);
		
		// The behind and off-screen checks run only when the pivot moved; the mirror is not
		// updated on those early returns, so the next frame checks again.
		if(m_pivotPos != pivotPos)
		{
			if(pivotPos.z < 0)
			{
				Graphics.Blit(source, destination);
				return;
			}
			else if(pivotPos.z >= 0)
			{
				// A half-screen margin past each edge, from -0.5 to 1.5, still draws flares from
				// pivots slightly outside the view.
				if(pivotPos.x < -0.5f || pivotPos.x > 1.5f || pivotPos.y < -0.5f || pivotPos.y > 1.5f)
				{
					Graphics.Blit(source, destination);
					return;
				}
			}
			
			m_pivotPos = pivotPos;
			
			SendPivotPosition();
		}
		
		// Each branch updates the mirror before sending, because the Send and Set methods read the
		// m_ fields.
		if(m_transparency != _transparency)
		{
			m_transparency = _transparency;
			
			SendTransparency();
		}
		
		if(m_scaleFlare != _scaleFlare)
		{
			m_scaleFlare = _scaleFlare;
			
			SendScale();
		}
		
		if(m_scaleDustGlow != _scaleDustGlow)
		{
			m_scaleDustGlow = _scaleDustGlow;
			
			SendScaleDust();
		}
		
		if(m_intensityDustGlow != _intensityDustGlow)
		{
			m_intensityDustGlow = _intensityDustGlow;
			
			SendIntensityDustGlow();
		}
		
		if(m_tintColor != _tintColor)
		{
			m_tintColor = _tintColor;
			
			SendTintColor();
		}
		
		if(m_tintBColor != _tintBColor)
		{
			m_tintBColor = _tintBColor;
			
			SendTintBColor();
		}
		
		if(m_tintCColor != _tintCColor)
		{
			m_tintCColor = _tintCColor;
			
			SendTintCColor();
		}

		if(m_scaleFlareMask != _scaleFlareMask)
		{
			m_scaleFlareMask = _scaleFlareMask;
			
			SetScaleFlareMask();
		}
		
		if(m_offsetFlareMask != _offsetFlareMask)
		{
			m_offsetFlareMask = _offsetFlareMask;
			
			SetOffsetFlareMask();
		}
		
		if(m_scaleFlareMask2 != _scaleFlareMask2)
		{
			m_scaleFlareMask2 = _scaleFlareMask2;
			
			SetScaleFlareMask2();
		}
		
		if(m_offsetFlareMask2 != _offsetFlareMask2)
		{
			m_offsetFlareMask2 = _offsetFlareMask2;
			
			SetOffsetFlareMask2();
		}

		RenderTexture renderTex = RenderTexture.GetTemporary(Screen.width / _screenScale, Screen.height / _screenScale);
		RenderTexture flareRenderTex = RenderTexture.GetTemporary(Screen.width / _screenScale, Screen.height / _screenScale);
		
		// Pass 0 reads the source into the small texture, pass 1 writes from it into
		// flareRenderTex, and pass 2 composites over the full source using that result bound as
		// _FlareBluredTex.
		Graphics.Blit(source, renderTex, _material, 0);
		
		Graphics.Blit(renderTex, flareRenderTex, _material, 1);
		
		_material.SetTexture("_FlareBluredTex", flareRenderTex);
		
		Graphics.Blit(source, destination, _material, 2);
		
		// Released only after pass 2, which samples flareRenderTex.
		RenderTexture.ReleaseTemporary(renderTex);
		RenderTexture.ReleaseTemporary(flareRenderTex);
		
	}
	
	void SetScaleFlareMask()
	{
		_material.SetFloat("_Scale_C", m_scaleFlareMask);
	}
	
	void SetOffsetFlareMask()
	{
		_material.SetFloat("_OffsetFlare", m_offsetFlareMask);
	}
	
	void SetScaleFlareMask2()
	{
		_material.SetFloat("_Scale_C2", m_scaleFlareMask2);
	}
	
	void SetOffsetFlareMask2()
	{
		_material.SetFloat("_OffsetFlare2", m_offsetFlareMask2);
	}
	
	void SendPivotPosition()
	{
		// The w component is fixed at 1.
		_material.SetVector("_Pivot", new Vector4(m_pivotPos.x, m_pivotPos.y, m_pivotPos.z, 1));
	}
	
	void SendScale()
	{
		// Scaling by transparency shrinks the flare as it fades: 0.1 at transparency 0.5 sends
		// 0.05.
		_material.SetFloat("_Scale_A", m_scaleFlare * m_transparency);
	}
	
	void SendScaleDust()
	{
		// The dust uniforms are sent only in dust mode with a dust texture, matching the shader
		// chosen in OnEnable.
		if(_dustTexture != null && _lensFlareType == LensFlareType.WithDust)
		{
			_material.SetFloat("_Scale_B", m_scaleDustGlow * m_transparency);
		}
	}
	
	void SendIntensityDustGlow()
	{
		if(_dustTexture != null && _lensFlareType == LensFlareType.WithDust)
		{
			_material.SetFloat("_intensityDustGlow", m_intensityDustGlow);
		}
	}
	
	void SendTintColor()
	{
		_material.SetColor("_LayerAColor", m_tintColor);
	}
	
	void SendTintBColor()
	{
		_material.SetColor("_LayerBColor", m_tintBColor);
	}
	
	void SendTintCColor()
	{
		_material.SetColor("_LayerCColor", m_tintCColor);
	}
	
	void SendTransparency()
	{
		_material.SetFloat("_Transparency", m_transparency);
	}
	
	void SendScreenScaleFactor()
	{
		// Records the size that Update compares against to detect a resize.
		m_screenSize = new Vector2(Screen.width, Screen.height);
		
		float factorX = 1;
		float factorY = 1;
		
		// The longer side divided by the shorter goes on that axis, and the other axis stays 1:
		// 1920x1080 gives (1.78, 1), and 1080x1920 gives (1, 1.78).
		if(Screen.width >= Screen.height)
		{
			factorX = (float)Screen.width / (float)Screen.height;
		}
		else
		{
			factorY = (float)Screen.height / (float)Screen.width;
		}
		
		_material.SetVector("_screenScaleFactor", new Vector4(factorX, factorY, 1, 1));
	}
}
