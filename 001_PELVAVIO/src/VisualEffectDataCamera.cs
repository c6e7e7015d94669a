using System;
using UnityEngine;

/// <summary>
/// Data container for visual effects which consist of animations.
/// </summary>
[Serializable]
public class VisualEffectDataCamera : VisualEffectDataAnimation
{
    /// <summary>
    /// Should camera use external position values?
    /// </summary>
    public bool m_UseDynamicPosition;

    /// <summary>
    /// Which position should be used to determine camera position?
    /// </summary>
    public VisualEffectCameraTarget m_DynamicPositionTarget;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public VisualEffectDataCamera()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="visualData">Source object to copy from</param>
    public VisualEffectDataCamera(VisualEffectDataBase visualData) : base(visualData)
    {
    }

    /// <summary>
    /// Copies data from other source.
    /// </summary>
    /// <param name="visualData">Source object to copy from</param>
    protected override void CopyData(VisualEffectDataBase visualData)
    {
        // On a type mismatch only the animation data is copied.
        base.CopyData(visualData);
        VisualEffectDataCamera camData = visualData as VisualEffectDataCamera;
        if (camData == null)
        {
            DIContainer.Logger.Log(GetType(), "Can't copy data!");
            return;
        }

        m_UseDynamicPosition = camData.m_UseDynamicPosition;
        m_DynamicPositionTarget = camData.m_DynamicPositionTarget;
    }

    /// <summary>
    /// Executes a visual effect using camera animator.
    /// </summary>
    /// <param name="data">Data to execute this visual effect</param>
    public override void Play(VisualEffectPlayData data)
    {
        // Get main camera animator
        GameObject cameraObject = GameObject.FindGameObjectWithTag("CameraController");
        if (cameraObject == null)
        {
            return;
        }

        Animator anim = cameraObject.GetComponent<Animator>();
        if (anim == null)
        {
            return;
        }

        // Duplicate and complement parameters
        var parameters = new System.Collections.Generic.List<VFXAnimationParameter>(m_Parameters.ToArray());
        if (m_UseDynamicPosition)
        {
            Vector2 normalized = this.GetNormalizedTargetPosition(data);
            var horizontalParameter = new VFXAnimationParameter() { m_Name = "HorizontalPosition", m_Type = AnimatorControllerParameterType.Float, m_FloatValue = normalized.x };
            var verticalParameter = new VFXAnimationParameter() { m_Name = "VerticalPosition", m_Type = AnimatorControllerParameterType.Float, m_FloatValue = normalized.y };

            // The position values go first, so they are set before any trigger in the configured
            // list.
            parameters.Insert(0, horizontalParameter);
            parameters.Insert(1, verticalParameter);
        }

        // Execute
        ExecuteEffect(() => this.SetAnimatorParameter(anim, parameters));
    }

    /// <summary>
    /// Maps the focus point onto -1..1 against the right and top borders, e.g. x 4 with a right
    /// border at 8 gives 0.5.
    /// </summary>
    private Vector2 GetNormalizedTargetPosition(VisualEffectPlayData data)
    {
        Vector2 normalizedPosition = Vector2.zero;

        // Find boarderline dimensions
        GameObject root = GameObject.Find("ArenaBorders");
        float maxX = GetHorizontalBoundFromTransform(root, "Border_Right");
        float maxY = GetVerticalBoundFromTransform(root, "Border_Top");

        // Calculate mean target position
        Vector3 worldPosition = Vector3.zero;
        if (m_DynamicPositionTarget == VisualEffectCameraTarget.Origin)
        {
            worldPosition = data.Invoker.transform.position;
        }
        else if (m_DynamicPositionTarget == VisualEffectCameraTarget.Target)
        {
            foreach (GameObject target in data.Targets)
            {
                worldPosition += target.transform.position;
            }

            // With no targets the position stays at the world origin.
            if (data.Targets.Count > 0)
            {
                worldPosition /= data.Targets.Count;
            }
        }
        else
        {
            worldPosition = data.MovementTarget;
        }

        normalizedPosition.x = (worldPosition.x / maxX);
        // The vertical axis is taken from world z, because the arena lies on the ground plane.
        normalizedPosition.y = (worldPosition.z / maxY);
        return normalizedPosition;
    }

    private float GetHorizontalBoundFromTransform(GameObject root, string border)
    {
        Transform childTransform = root.transform.Find(border);
        if (childTransform != null)
        {
            return childTransform.position.x;
        }

        // Invalid value
        return 1f;
    }

    private float GetVerticalBoundFromTransform(GameObject root, string border)
    {
        Transform childTransform = root.transform.Find(border);
        if (childTransform != null)
        {
            return childTransform.position.z;
        }

        // Invalid value
        return 1f;
    }
}
