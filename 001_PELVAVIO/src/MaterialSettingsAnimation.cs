/*
 * Drives one float shader property on a list of materials from an animation curve sampled against
 * a running timer, and restores three known properties when disabled. OnEnable saves the starting
 * transparency, brightness and lightmap values from the first material and maps the chosen enum
 * value to a property name. Update then writes the curve value into every material that has that
 * property. OnDisable puts all three saved values back on each material that has them.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialSettingsAnimation : MonoBehaviour {

	public AnimationCurve	_animCurve;

	public class ShaderParameter{
		public float	_initialTransparency = 1f;
		public float	_initialBrightness = 1f;
		public float	_initialLightmapping = 1f;
		public enum Params{
			Transparency = 0,
			Brightness,
			Lightmapping
		}
	};
	public ShaderParameter.Params	_shaderParameter;
	public float			_speed = 1f;
	/// <summary>
	/// Curve position; it grows by Time.deltaTime times _speed each frame and is not reset in
	/// OnEnable or OnDisable.
	/// </summary>
	private float			timer = 0;
	public List<Material> 	_materialsForAnimation = new List<Material>();
	private float			m_value = 1f;
	private string 			_property = "_Transparency";
	private ShaderParameter	m_shaderParams = new ShaderParameter();
	
	// Use this for initialization
	void OnEnable () 
	{
		// No materials, disable script
		if(_materialsForAnimation == null || _materialsForAnimation.Count == 0)
		{
			// Disabling here also keeps Update from indexing an empty list.
			enabled = false;
			return;
		}

		// Save starting values
		m_shaderParams._initialTransparency = GetValueFromProperty("_Transparency");
		m_shaderParams._initialBrightness = GetValueFromProperty("_DiffuseBrightness");
		m_shaderParams._initialLightmapping = GetValueFromProperty("_LightmapIntensity");
		
		// Set property to be used
		if(_shaderParameter == ShaderParameter.Params.Brightness)		_property = "_DiffuseBrightness";
		if(_shaderParameter == ShaderParameter.Params.Transparency)		_property = "_Transparency";
		if(_shaderParameter == ShaderParameter.Params.Lightmapping)		_property = "_LightmapIntensity";
		
		// Set initial values form properties
		var material = _materialsForAnimation[0];
		if(material.HasProperty(_property))	m_value = material.GetFloat(_property);
	}
	
	void OnDisable ()
	{
		if(_materialsForAnimation != null && _materialsForAnimation.Count > 0)
		{	
			for(int i=0;i<_materialsForAnimation.Count;i++)
			{
				var material = _materialsForAnimation[i];
				
				if(material.HasProperty("_Transparency"))		material.SetFloat("_Transparency", m_shaderParams._initialTransparency);
				if(material.HasProperty("_DiffuseBrightness"))	material.SetFloat("_DiffuseBrightness", m_shaderParams._initialBrightness);
				if(material.HasProperty("_LightmapIntensity"))	material.SetFloat("_LightmapIntensity", m_shaderParams._initialLightmapping);
			}
		}
	}
	private float GetValueFromProperty(string _property)
	{
		var material = _materialsForAnimation[0];
		if(material.HasProperty(_property))	return material.GetFloat(_property);
		// Materials without the property count as 1, matching the field defaults.
		return 1f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		var material = _materialsForAnimation[0];
		if(material.HasProperty(_property))	m_value = material.GetFloat(_property);

		m_value = _animCurve.Evaluate(timer);
		
		for(int i=0;i<_materialsForAnimation.Count;i++)
		{
			var newMaterial = _materialsForAnimation[i];
			if(newMaterial.HasProperty(_property))
			{ 
				newMaterial.SetFloat(_property, m_value);
			}
		}

		// The timer advances after sampling, so the first frame uses curve time 0; with _speed 2
		// at 60 fps it moves about 0.033 per frame.
		timer += Time.deltaTime * _speed;
	}
}
