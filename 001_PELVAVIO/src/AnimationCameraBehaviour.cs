/*
 * Runs a camera action when an Animator state is entered. OnStateEnter looks for an object tagged
 * CameraTarget whose name equals m_focusObject and, if one is found, snaps the map camera to it,
 * tweens the camera there, or starts or stops the camera following it, as m_movementType chooses.
 * The focus point and controller are fetched anew on every entry and handed to the action methods
 * through fields.
 */
using UnityEngine;



public class AnimationCameraBehaviour : StateMachineBehaviour
{
    public enum MovementType
    {
        SetToPoint,
        MoveToPoint,
        StartFollowPoint,
        StopFollowPoint,
    }

    public MovementType m_movementType;
    public string m_focusObject;
    public float m_duration;
    public AnimationCurve m_tweenCurve;

    private Transform m_focusPoint;
    private MapCameraController m_cameraController;
    private CHMotionTween m_tween;

    #region Animator   

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        DebugLog.Error("State entered");
        base.OnStateEnter(animator, stateInfo, layerIndex);

        // An empty focus name stops here, before the camera controller is looked up.
        if (m_focusObject == string.Empty)
        {
            DebugLog.Error(GetType(), "Could not find the object to focus on. Are you sure it's tagged with 'CameraFollow'?");
            return;
        }

        m_cameraController = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>();

        // The first tagged object with a matching name wins; with no match the entry ends without
        // any camera action.
        var targets = GameObject.FindGameObjectsWithTag("CameraTarget");
        m_focusPoint = null;
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i].name != m_focusObject) { continue; }
            m_focusPoint = targets[i].transform;
            break;
        }

        if (m_focusPoint == null)
        {
            return;
        }

        switch (m_movementType)
        {
            case MovementType.SetToPoint:
                SetToPoint();
                break;
            case MovementType.MoveToPoint:
                MoveToPoint();
                break;
            case MovementType.StartFollowPoint:
                StartFollowPoint();
                break;
            case MovementType.StopFollowPoint:
                StopFollowPoint();
                break;
        }
    }

    private void SetToPoint()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>().SetCameraToPoint(m_focusPoint.position);
    }

    private void MoveToPoint()
    {
        // The tween moves a separate tagged object named exactly CameraTarget, which the camera
        // follows, not the focus point itself.
        var targets = GameObject.FindGameObjectsWithTag("CameraTarget");
        Transform cameraFocus = null;
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i].name != "CameraTarget") { continue; }
            cameraFocus = targets[i].transform;
            break;
        }
        if (cameraFocus == null)
        {
            return;
        }
        // The moving object is first placed at the camera's current centre, so the tween runs from
        // where the camera is to the focus point; this placement happens even when no
        // CHMotionTween is found below.
        cameraFocus.position = m_cameraController.GetCameraCenterPositionOnMap();

        m_tween = cameraFocus.GetComponent<CHMotionTween>();
        if (m_tween == null)
        {
            DebugLog.Error(GetType(), "No tween script found on the camera follow object");
            return;
        }
        m_tween.enabled = true;
        m_tween.m_StartTransform = cameraFocus;
        m_tween.m_EndTransform = m_focusPoint;
        m_tween.m_AnimationCurve = m_tweenCurve;
        // Under Duration timing the tween length comes from m_duration, shaped by m_tweenCurve.
        m_tween.m_DurationInSeconds = m_duration;
        m_tween.m_Timing = CHMotionTween.TimingTypes.Duration;
        m_tween.Play();

        m_cameraController.StartCameraFollow(cameraFocus, m_tween);
    }

    private void StartFollowPoint()
    {
        // Follows the focus point directly, with no tween.
        m_cameraController.StartCameraFollow(m_focusPoint, null);
    }

    private void StopFollowPoint()
    {
        m_cameraController.StopCameraFollow();
    }
    #endregion
}
