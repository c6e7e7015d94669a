/*
 * Drives a two-transform combat camera rig: a pivot whose local Euler angles set the view, and a
 * child whose local z sets the distance. SetCameraTargetRotation stores a target and starts a
 * coroutine that eases the pivot there while moving the distance to m_dist, then raises
 * CameraMovementFinished; while it runs, new targets are ignored. SetSnapbackAbleInput instead
 * writes a drag-scaled offset from the stored target straight to the pivot, leaving the target
 * untouched so a later move can return to it. On Awake the component registers itself, then waits
 * for the CoreGamePlayBase to receive it.
 */
using System;
using System.Collections;

using UnityEngine;

// class stores the current state of the combat camera

public class CombatCameraController : MonoBehaviour
{
    [SerializeField]
    private Transform m_rotationTransform;
    [SerializeField]
    private Transform m_distanceTransform;
    [SerializeField]
    private float m_animationSpeed = 0.5f; // duration of a regular camera move in seconds
    [SerializeField]
    private float m_snapBackTime = 0.33f; // duration of a snap back camera move in seconds
    [SerializeField]
    private float m_dist = 20; // distance of camera to pivot in Z-axis
    /// <summary>
    /// Drag delta per axis at which the snap-back offset reaches the full distance to a bound.
    /// </summary>
    [SerializeField]
    private Vector2 m_neededDragForMaxAmplitude = new Vector2(0.3f, 0.3f);
    /// <summary>
    /// The x bounds clamp animated targets and, together with the y bounds, limit the drag offset;
    /// yaw is not clamped during animated moves.
    /// </summary>
    [SerializeField]
    private Vector3 m_minRotationBounds = new Vector3(10, -45, 0);
    [SerializeField]
    private Vector3 m_maxRotationBounds = new Vector3(80, 45, 0);
    [SerializeField]
    private AnimationCurve m_snapBackCurve = AnimationCurve.Linear(0, 0, 1, 1);
    [SerializeField]
    private AnimationCurve m_cameraRotationCurve = AnimationCurve.Linear(0, 0, 1, 1);

    // camera
    public Camera m_CombatCamera;

    // rotation
    private Vector3 m_targetRotation = new Vector3(40f, 0f, 0f); // default rotation
    private bool m_cameraRotationActive = false; // states whether the camera is still in the process of gliding to the target
    public event Action CameraMovementFinished;

    // awake
    public void Awake()
    {
        // The pivot's world rotation replaces the serialized default, so the first target matches
        // the scene setup.
        m_targetRotation = m_rotationTransform.rotation.eulerAngles;

        MonoBehaviourRegistry.Instance.AddMonoBehaviour<CombatCameraController>(this);
        StartCoroutine(AddToCoreGame());
    }

    public Transform GetDistanceTransform()
    {
        return m_distanceTransform;
    }

    private IEnumerator AddToCoreGame()
    {
        // The do-while yields at least one frame before checking, then polls every frame until a
        // CoreGamePlayBase is registered.
        do { yield return null; }
        while(MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() == null);

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().SetCameraController(this);
    }
    
    // if singleton is being destroyed
    public void OnDestroy()
    {
        if ( MonoBehaviourRegistry.Instance != null )
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<CombatCameraController>();
        }
    }

    // set new target rotation
    public void SetCameraTargetRotation(Vector3 newRotation, bool snapBack = false)
    {
        // A request arriving mid-move is dropped, not queued.
        if(m_cameraRotationActive)
        {
            return;
        }

        if (newRotation != m_rotationTransform.localEulerAngles)
        {
            // store the new rotation
            m_targetRotation = newRotation;
            
            // start rotation if gameobject is activated
            if(this.gameObject.activeInHierarchy)
            {
                // Reached only while the object is active; otherwise the target is just stored and
                // no move or finish event follows.
                m_cameraRotationActive = true;
                StopCoroutine(MoveCameraTowardsTarget(0f));
                StartCoroutine(MoveCameraTowardsTarget(snapBack ? m_snapBackTime : m_animationSpeed));
            }
        }
    }

    public Vector3 GetCameraRotation()
    {
        return m_targetRotation;
    }

    // move camera towards target
    private IEnumerator MoveCameraTowardsTarget(float animTime)
    {
        if(m_targetRotation.x < m_minRotationBounds.x)
        {
            m_targetRotation.x = m_minRotationBounds.x;
        }
        else if(m_targetRotation.x > m_maxRotationBounds.x)
        {
            m_targetRotation.x = m_maxRotationBounds.x;
        }
        

        // store local vars 
        var startRotation = m_rotationTransform.localEulerAngles;
        // Unwraps the start yaw so the lerp takes the short way: a start of 350 against a target
        // of 10 becomes -10, turning 20 degrees instead of 340.
        if(startRotation.y > 180 && startRotation.y > m_targetRotation.y)
        {
            startRotation.y -= 360;
        }

        var startDistance = m_distanceTransform.localPosition.z;
        // add rotation (formula equals stopwatch, value is between 0f and 1f - 0 = 0s, 1 = animTime)
        float timer = 0f;
        do
        {
            // timer is the elapsed fraction of animTime; with animTime 0.5 and frames of about
            // 0.0167 s it grows by about 0.033 per frame, ending after roughly 30 frames.
            timer += Time.deltaTime * (1 / animTime);

            float lerpFactor = m_cameraRotationCurve.Evaluate(timer);

            // move rotation in the middle
            m_rotationTransform.localEulerAngles = Vector3.Lerp(startRotation, m_targetRotation, lerpFactor);

            var distancePosition = m_distanceTransform.localPosition;
            // Distance follows the raw timer rather than the curve; Mathf.Lerp clamps t, so the
            // last frame lands exactly on m_dist.
            distancePosition.z = Mathf.Lerp(startDistance, m_dist, timer);
            m_distanceTransform.localPosition = distancePosition;
            
            yield return null;
        }
        while (timer < 1f);
        
        // make sure its exactly at target
        m_rotationTransform.localEulerAngles = m_targetRotation;

        // The flag clears before listeners are notified, so a handler may already start a new
        // move.
        m_cameraRotationActive = false;
        
        if(CameraMovementFinished != null)
        {
            CameraMovementFinished();
        }
    }

    /// <summary>
    /// Rotates point about rotateAround by Euler degrees; e.g. point (1,0,0), pivot at the origin
    /// and degree (0,90,0) give (0,0,-1).
    /// </summary>
    Vector3 RotateVector3AroundPoint(Vector3 point, Vector3 rotateAround, Vector3 degree)
    {
        Vector3 direction = point - rotateAround; // get point direction relative to pivot
        direction = Quaternion.Euler(degree) * direction; // rotate it
        return direction + rotateAround;
    }


    internal void SetSnapbackAbleInput(Vector2 delta)
    {
        // Each drag axis becomes a fraction of m_neededDragForMaxAmplitude, capped at 1 for
        // positive drags, and its magnitude is then passed through m_snapBackCurve.
        Vector2 factorsInOutput = new Vector2(Mathf.Min(delta.x / m_neededDragForMaxAmplitude.x, 1.0f), Mathf.Min(delta.y / m_neededDragForMaxAmplitude.y, 1.0f));
        factorsInOutput.x = m_snapBackCurve.Evaluate(Mathf.Abs(factorsInOutput.x));
        factorsInOutput.y = m_snapBackCurve.Evaluate(Mathf.Abs(factorsInOutput.y));
        Vector3 outputForMax = Vector3.zero;

        // The drag sign picks which bound the offset heads toward; delta.x drives pitch (x) and
        // delta.y drives yaw (y).
        if (delta.x < 0f)
        {
            outputForMax.x = m_minRotationBounds.x - m_targetRotation.x;
        }
        else
        {
            outputForMax.x = m_maxRotationBounds.x - m_targetRotation.x;
        }

        if (delta.y < 0f)
        {
            outputForMax.y = m_minRotationBounds.y - m_targetRotation.y;
        }
        else
        {
            outputForMax.y = m_maxRotationBounds.y - m_targetRotation.y;
        }

        // With the default bounds and a linear curve: target x 40 and delta.x 0.15 give fraction
        // 0.5, the maximum offset is 80 - 40 = 40, so pitch becomes 60. Roll is forced to 0.
        m_rotationTransform.localEulerAngles = new Vector3(m_targetRotation.x + outputForMax.x * factorsInOutput.x, m_targetRotation.y + (outputForMax.y * factorsInOutput.y), 0f);
    }
}
