/*
 * Makes feathers lag behind a head bone by feeding an offset vector to selected materials of the
 * first skinned mesh found on this object or its children. OnEnable locates the renderer, copies
 * the materials at the indices in _MaterialID and takes the first transform named "Head" as the
 * anchor. LateUpdate then smooth-damps a trailing point toward that anchor and writes the clamped,
 * scaled gap between them into each collected material.
 */
using UnityEngine;
using System.Collections.Generic;
using Chimera.Library.Components.Services;

public class FeatherAnimationController : MonoBehaviour
{
    public float _Intensity = 5;
    /// <summary>
    /// Indices into the renderer's materials array; each must be in range or OnEnable throws.
    /// </summary>
    public int[] _MaterialID = new int[1];

    Transform _anchor;

    float _multiplier = 1;

    Vector3 _velocity = Vector3.zero;
    Vector3 _dynamicPosition = Vector3.zero;
    float _smoothTime = 0.35f;
    float _maxSpeed = 90;

    /// <summary>
    /// The Skinned Mesh Renderer, which contains the features Material
    /// </summary>
    SkinnedMeshRenderer _skinnedMeshRenderer;

    /// <summary>
    /// References the material's instance of the current object
    /// This is important, because Shader Manipulation would affect the base-material instead of the instanced one
    /// </summary>
    List<Material> _currentMaterial = new List<Material>();

    private void OnEnable()
    {
        if(_skinnedMeshRenderer == null)
        {
            var skinnedRendererList = transform.GetComponentsInChildren<SkinnedMeshRenderer>();

            if(skinnedRendererList != null && skinnedRendererList.Length > 0)
            {
                _skinnedMeshRenderer = skinnedRendererList[0];
            }
        }

        if (_skinnedMeshRenderer != null)
        {
            // Rebuilt from scratch on every enable so repeated enables do not stack duplicate
            // materials.
            _currentMaterial.Clear();
            _currentMaterial = null;
            _currentMaterial = new List<Material>();

            foreach(var ID in _MaterialID)
            {
                _currentMaterial.Add(_skinnedMeshRenderer.materials[ID]);
            }
        }

        if(_anchor == null)
        {
            var transfroms = transform.GetComponentsInChildren<Transform>();
            foreach(var t in transfroms)
            {
                if(t.name == "Head")
                {
                    _anchor = t;
                    break;
                }
            }
            
        }

        // Starting the trailing point on the anchor avoids a large offset on the first frame.
        if (_anchor != null)
            _dynamicPosition = _anchor.position;
    }

    private void LateUpdate()
    {
        if (_currentMaterial != null && _anchor != null)
        {
            // A jump of more than 2 units, such as a teleport, snaps the trailing point instead of
            // letting the feathers swing in from far away.
            if (Vector3.Distance(_dynamicPosition, _anchor.position) > 2f)
            {
                _dynamicPosition = _anchor.position;
            }

            // Passing ten times deltaTime speeds up the damping, so the 0.35 smooth time behaves
            // roughly like 0.035 seconds of real time.
            _dynamicPosition = Vector3.SmoothDamp(_dynamicPosition, _anchor.position, ref _velocity, _smoothTime, _maxSpeed + 10, 10 * Time.deltaTime);

            var offset = transform.TransformPoint(_anchor.position) - transform.TransformPoint(_dynamicPosition);

            _Intensity = Mathf.Abs(_Intensity);

            foreach (var movingMat in _currentMaterial)
            {
                // Example: a head 0.02 below the trailing point with intensity 5 gives y = -0.1; x
                // and z clamp to ±0.25 and y clamps to -0.5..0.25.
                movingMat.SetVector("_FeatherOffset", new Vector4(Mathf.Clamp(offset.x * _multiplier * _Intensity, -.25f, 0.25f), Mathf.Clamp(offset.y * _multiplier * _Intensity, -.5f, .25f), Mathf.Clamp(offset.z * _multiplier * _Intensity, -0.25f, 0.25f), 1));
            }
        }
    }
}
