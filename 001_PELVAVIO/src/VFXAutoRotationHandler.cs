using System;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared;
using UnityEngine.Events;


/// <summary>
/// This handler provides you an easy way to rotate an elements based on a speed parameter passed along a particle play data.
/// The rotation is kept permanently, as the handler operates through Update method.
/// </summary>
public class VFXAutoRotationHandler : BaseVFXHandler
{
    [SerializeField]
    float m_rotationSpeed;

    [SerializeField]
    string m_speedParameter = "SpeedInAngles";

    [SpaceAttribute(5)]
    [SerializeField]
    bool m_aroundX;
    [SerializeField]
    bool m_aroundY = true;
    [SerializeField]
    bool m_aroundZ;

    Vector3 m_eulerAngles;
    bool m_hasEulerAngles;

    public override void Adjust(UnityEngine.GameObject anchorObject, Dictionary<string,object> parameters)
    {
        object queryResult = null;

        // Parameter keys are expected in lower case. Without a matching key, the previous speed is
        // kept.
        if (!parameters.TryGetValue(m_speedParameter.ToLower(), out queryResult))
        {
            return;
        }

        // The value must be a boxed float. Any other boxed type throws here.
        m_rotationSpeed = (float)queryResult;
    }

    void Update()
    {
        Vector3 eulerAngles = m_eulerAngles;
        if (!m_hasEulerAngles || transform.localRotation != Quaternion.Euler(m_eulerAngles))
        {
            eulerAngles = transform.localEulerAngles;
            m_hasEulerAngles = true;
        }
        // Each enabled axis advances by speed × deltaTime. For example, 90 at 0.5 s adds 45
        // degrees.
        eulerAngles.x += m_aroundX ? m_rotationSpeed * Time.deltaTime % 360 : 0f;
        eulerAngles.y += m_aroundY ? m_rotationSpeed * Time.deltaTime % 360 : 0f;
        eulerAngles.z += m_aroundZ ? m_rotationSpeed * Time.deltaTime % 360 : 0f;
        m_eulerAngles = eulerAngles;
        transform.localEulerAngles = eulerAngles;
    }
}
