/*
 * Drives a wind offset on a list of materials from a wobbling anchor transform. Each frame a
 * damped point trails the anchor's transformed position, and the lag between them becomes the
 * shader vector. Meanwhile the anchor's local position is pulled toward a random target that is
 * re-rolled every _anchorFreq seconds around its starting position. On destroy every listed
 * material gets a neutral offset.
 */
using Chimera.Library.Components.Services;
using System.Collections.Generic;
using UnityEngine;

public class EnviromentWind : MonoBehaviour
{
    /// <summary>
    /// Per-axis mask: a 0 component zeroes that axis in both the damping velocity and the random
    /// wind target.
    /// </summary>
    public Vector3 _direction = Vector3.one;
    public Transform _anchor;
    public List<Material> _materials = new List<Material>();

    public float _anchorFreq = 1.5f;
    public float _anchorRandomValue = 1.0f;

    public float _smoothTime = 0.05f;

    public float _maxSpeed = 120;

    Vector3 _velocity = Vector3.zero;
    Vector3 _dynamicPosition = Vector3.zero;


    private void Start()
    {
        _initAnchorPosition = _anchor.localPosition;
    }

    float _lastTimeWindDirection = 0;

    Vector3 _windDirection = new Vector3();
    Vector3 _initAnchorPosition = new Vector3();

    private void Update()
    {
        if (_materials != null && _anchor != null)
        {
            _velocity = new Vector3(_velocity.x * _direction.x, _velocity.y * _direction.y, _velocity.z * _direction.z);

            _dynamicPosition = Vector3.SmoothDamp(_dynamicPosition, transform.TransformPoint(_anchor.position), ref _velocity, _smoothTime, _maxSpeed, Time.deltaTime);
            var offset = transform.TransformPoint(_anchor.position) - _dynamicPosition;

            if (Time.time > _lastTimeWindDirection)
            {
                _windDirection = new Vector3((_initAnchorPosition.x + Random.Range(-_anchorRandomValue, _anchorRandomValue)) * _direction.x, (_initAnchorPosition.y + Random.Range(-_anchorRandomValue, _anchorRandomValue)) * _direction.y, (_initAnchorPosition.z + Random.Range(-_anchorRandomValue, _anchorRandomValue)) * _direction.z);
                // Schedules the next re-roll; with _anchorFreq 1.5, a roll at time 10 holds the
                // target until time 11.5.
                _lastTimeWindDirection = Time.time + _anchorFreq;
            }

            _anchor.localPosition = Vector3.Lerp(_anchor.localPosition, _windDirection, _maxSpeed * Time.deltaTime);


            for (int i = 0; i < _materials.Count; i++)
            {
                // Axes are swapped into the shader vector: offset (0.4, 3, -4) becomes (-1, 1,
                // 0.4, 1) after halving z and y and clamping each channel.
                _materials[i].SetVector("_windOffset", new Vector4(Mathf.Clamp(offset.z / 2, -1, 1), Mathf.Clamp(offset.y / 2, -0.5f, 1), Mathf.Clamp(offset.x, -1, 1), 1));
            }
        }
    }

    private void OnDestroy()
    {
        if (_materials != null && _materials.Count > 0)
        {
            for (int i = 0; i < _materials.Count; i++)
            {
                _materials[i].SetVector("_windOffset", new Vector4(0, 0, 0, 1));
            }
        }
    }
}
