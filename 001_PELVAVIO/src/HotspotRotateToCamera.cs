/*
 * Adds a tilt about the local X axis after RotateToCamera's own rotation. The tilt grows as the
 * object's direction from the world origin turns away from the -Z axis. The tilt can be turned
 * off, and its reference angle and size are set in the inspector.
 */
using UnityEngine;

public class HotspotRotateToCamera : RotateToCamera {

    [SerializeField]
    [Header("XZ Correction")]
    private bool m_useXZCorrection = true;

    [SerializeField]
    private float m_defaultAngle = 30f;

    [SerializeField]
    private float m_maximumCorrectionAngle = 50f;

 
    protected override void UpdateCamera() {
        base.UpdateCamera();

        if (!m_useXZCorrection) {
            return;
        }

        // For example, an angle of 120 with the default of 30 gives 0.5, and with a maximum of 50
        // the tilt is 25 degrees; angles below the default tilt the other way.
        float correctionPercentage = GetCorrectionPercentage();        
        float angleInterpolation = (m_maximumCorrectionAngle * correctionPercentage);
        transform.Rotate(Vector3.right, angleInterpolation, Space.Self);
    }

    private float GetCorrectionPercentage() {
        float angle = Vector3.Angle(-Vector3.forward, transform.position);

        return (angle - m_defaultAngle) / 180.0f;
    }
}
