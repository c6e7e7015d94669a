/*
 * Lets an effect react to collisions that are reported after it has been set up. Adjust takes the
 * "invoker" GameObject from the parameters. It finds a VisualEffectTriggerGroup through a
 * BaseCharacterController or, failing that, an ArenaProp, and registers the configured collision
 * effect there under a fresh GUID. Each later OnCollision call builds play data for the hit object
 * and triggers the effect under that GUID, passing a "targetpoint" parameter chosen by
 * m_targetPoint. Adjust must run first; until a trigger group is found, OnCollision does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VFXCollisionReactionHandler : BaseVFXHandler
{
    [SerializeField]
    private string m_collisionEffect;

    [SerializeField]
    private VFXTrigger m_collisionTrigger;

    [SerializeField]
    private TargetPoint m_targetPoint;

    /// <summary>
    /// The invoker and trigger group are cached by Adjust and reused by every OnCollision call.
    /// </summary>
    private GameObject m_invoker;

    private VisualEffectTriggerGroup m_vfxTriggerGroup;

    private string m_vfxGuid;

    public override void Adjust(GameObject anchorObject, Dictionary<string, object> parameters)
    {
        // Cache information
        if (parameters != null)
        {
            m_invoker = parameters.ContainsKey("invoker") ? (GameObject)parameters["invoker"] : null;
        }

        // Cache trigger group
        CacheVFXTriggerGroup(m_invoker);

        // Cache GUID
        m_vfxGuid = System.Guid.NewGuid().ToString();

        // Change visual effects
        if (m_vfxTriggerGroup != null)
        {
            // A new GUID is made on every Adjust, so each call registers the effect again under a
            // different key, and OnCollision triggers only the latest one.
            m_vfxTriggerGroup.AddEffect(m_vfxGuid, m_collisionEffect);
        }
    }

    private void CacheVFXTriggerGroup(GameObject invoker)
    {
        if (invoker == null)
        {
            m_vfxTriggerGroup = null;
            return;
        }

        // Character Controller
        BaseCharacterController character = invoker.GetComponent<BaseCharacterController>();
        // Search order is the invoker itself, then its parents, then its children; the first
        // controller found is used and ArenaProp is not checked.
        if (character == null)
        {
            character = invoker.GetComponentInParent<BaseCharacterController>();
        }

        if (character == null)
        {
            character = invoker.GetComponentInChildren<BaseCharacterController>();
        }

        if (character != null)
        {
            m_vfxTriggerGroup = character.VFXTriggerGroup;
            return;
        }

        // Arena Prop 
        ArenaProp arenaProp = invoker.GetComponent<ArenaProp>();
        if (arenaProp == null)
        {
            arenaProp = invoker.GetComponentInParent<ArenaProp>();
        }

        if (arenaProp == null)
        {
            arenaProp = invoker.GetComponentInChildren<ArenaProp>();
        }

        if (arenaProp != null)
        {
            m_vfxTriggerGroup = arenaProp.VFXTriggerGroup;
            return;
        }
    }

    public void OnCollision(RaycastHitInfo hitInfo)
    {
        if (m_vfxTriggerGroup == null)
        {
            return;
        }

        // The hit object is the only target, and its collision point is the raycast hit point.
        VisualEffectPlayData visualEffectPlayData = new VisualEffectPlayData(m_invoker, new List<GameObject> { hitInfo.transform.gameObject }, null)
        {
            CollisionPoints = new Dictionary<GameObject, Vector3> { { hitInfo.transform.gameObject, hitInfo.point } }
        };

        // "targetpoint" is the key VFXRotateTowardsPointHandler reads in its default mode, where
        // it accepts either a Transform or a Vector3.
        visualEffectPlayData.AdditionalParameters = new Dictionary<string, object>
        {
            { "targetpoint", GetTargetPointParameter(hitInfo) }
        };

        // Trigger collision effect
        m_vfxTriggerGroup.Trigger(m_vfxGuid, visualEffectPlayData, m_collisionTrigger);
    }

    /// <summary>
    /// Returns a Transform for Self, so a consumer can keep following this object, but a Vector3
    /// snapshot for HitPoint and Other; any other enum value yields null.
    /// </summary>
    public object GetTargetPointParameter(RaycastHitInfo hitInfo)
    {
        object target = null;
        switch (m_targetPoint)
        {
            case TargetPoint.Self:
                target = transform; // Set transform of this instance
                break;
            case TargetPoint.HitPoint:
                target = hitInfo.point; // Set hit point
                break;
            case TargetPoint.Other:
                target = hitInfo.transform.position; // Set position of hit game object
                break;
        }
        return target;
    }

    public enum TargetPoint
    {
        Self,
        HitPoint,
        Other
    }
}
