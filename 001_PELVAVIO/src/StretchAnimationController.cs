/*
 * Squashes and stretches a skinned mesh as it moves. It feeds a smoothed vector derived from
 * velocity to _StretchIntensity on the first SkinnedMeshRenderer's materials. OnEnable collects
 * those materials, enables STRETCHANIM_ON and zeroes the vector. Update waits one second, then
 * eases the vector toward the new value.
 */
using UnityEngine;
using System.Collections.Generic;

public class StretchAnimationController : MonoBehaviour
{
    private SkinnedMeshRenderer _skinnedMeshRenderer;
    private Vector3 _lastPosition = Vector3.zero;
    private Vector3 _lastVelocity = Vector3.zero;
    private Vector3 velocity = Vector3.zero;
    private float _delayAfterInit = -1;
    private bool _isActive = false;
    
    [Range (0f, 1f)]
    private float m_Intensity_x = 0.01f;
    [Range(0f, 1f)]
    private float m_Intensity_y = 0.25f;
    [Range(0f, 1f)]
    private float m_Intensity_z = 0.01f;
    private float m_speed 		= 10.0f;

    private List<Material> _currentMaterial = new List<Material>();
    
    private void OnEnable()
	{
		// _isActive is never cleared, so the wait applies only before the first activation.
		_delayAfterInit = Time.time;

        if (_skinnedMeshRenderer == null)
        {
            var skinnedMeshRenderers = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
            if ((skinnedMeshRenderers != null) && (skinnedMeshRenderers.Length > 0))
            {
                _skinnedMeshRenderer = skinnedMeshRenderers[0];
            }
        }

        if (_skinnedMeshRenderer != null)
        {
            this._currentMaterial.Clear();
            this._currentMaterial = null;
            this._currentMaterial = new List<Material>();

            foreach (var material in _skinnedMeshRenderer.materials)
            {
                this._currentMaterial.Add(material);
                material.EnableKeyword("STRETCHANIM_ON");
            }
        }
        
        foreach (var material in this._currentMaterial)
        {
            material.SetVector("_StretchIntensity", new Vector4(0, 0, 0, 1));
        }
    }

	private void Update()
	{
		if (!_isActive)
		{
			if (Time.time > _delayAfterInit + 1f)
			{
				_isActive = true;
				_lastPosition = this.transform.position;
			}
			else
			{
				return;
			}
		}

        float currentVelocity = Mathf.Abs(((this.transform.position - _lastPosition) / Time.unscaledDeltaTime).magnitude);

        if (currentVelocity > 0.00f)
        {
            velocity = (this.transform.position - _lastPosition) / Time.unscaledDeltaTime;
            _lastPosition = this.transform.position;
        }
        else
        {
            // With no movement, the previous smoothed vector goes through the mapping again.
            velocity = _lastVelocity;
        }

        velocity = new Vector3(Mathf.Abs(Mathf.Sin(velocity.x) + velocity.x * 2), Mathf.Abs(Mathf.Sin(velocity.y) + velocity.y * 2f), Mathf.Abs(Mathf.Sin(velocity.z) + velocity.z * 2f));
        // Each axis ends at or below zero. An axis reading 100 becomes -1 times its intensity, so
        // y gives -0.25; inputs cap at 1000.
        velocity = new Vector3(-Mathf.Abs(Mathf.Abs(Mathf.Clamp(velocity.x / 100, -10f, 10f))) * m_Intensity_x, -Mathf.Abs(Mathf.Abs(Mathf.Clamp(velocity.y / 100, -10f, 10))) * m_Intensity_y, -Mathf.Abs(Mathf.Abs(Mathf.Clamp(velocity.z / 100, -10f, 10f))) * m_Intensity_z);
        // Vertical motion widens x and z: y = -0.25 adds about 0.11 to both.
        velocity = new Vector3(velocity.x + (Mathf.Abs(velocity.y) / 2.25f), velocity.y, velocity.z + (Mathf.Abs(velocity.y) / 2.25f));
        
        // At rest and 60 fps the factor is about 0.17; faster motion raises it, and Lerp clamps it
        // to 1.
        velocity = Vector3.Lerp(_lastVelocity, velocity, (m_speed + currentVelocity / m_speed) * Time.deltaTime);
        _lastVelocity = velocity;

        foreach (var material in this._currentMaterial)
        {
            material.SetVector("_StretchIntensity", new Vector4(velocity.x * 2, velocity.y * 2, velocity.z * 2, 1));
        }
    }
}
