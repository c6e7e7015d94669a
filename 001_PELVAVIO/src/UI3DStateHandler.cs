/*
 * Stores a snapshot of every child Rigidbody's transform for each UI3DState, addressed by a path
 * string, and restores those snapshots on request. Saving replaces an existing entry for the same
 * state or appends a new one. Applying looks each path up with GameObject.Find and writes scale,
 * position and rotation. Awake first runs SetCanvasCamera's Awake, then applies the Hidden state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum UI3DState
{
    Hidden,
    FullscreenToLeftPanel,
    LeftPanelToFullscreen,

    RightPanelToFullscreen,
    FullscreenToRightPanel,
}

[System.Serializable]
public class UI3DStateSetup
{
    public UI3DState Ui3DState;
    public List<TransformInformation> TransformInformations = new List<TransformInformation>();
}

[System.Serializable]
public class TransformInformation
{
    public string TransformPath;

    /// <summary>
    /// Position and rotation are world-space values; scale is local.
    /// </summary>
    public Vector3 Position = Vector3.zero;
    public Vector3 Scale = Vector3.one;
    public Quaternion Rotation = Quaternion.identity;

    public TransformInformation(string transformPath, Vector3 position, Vector3 scale, Quaternion rotation)
    {
        TransformPath = transformPath;
        Position = position;
        Scale = scale;
        Rotation = rotation;
    }
}

public class UI3DStateHandler : MonoBehaviour
{
    public List<UI3DStateSetup> Ui3DStateSetups = new List<UI3DStateSetup>();

    /// <summary>
    /// This can run more than once, since UI3DMassAdjustment also calls it from its own Awake; each
    /// run reapplies Hidden.
    /// </summary>
    public void Awake()
    {
        SetCanvasCamera setCameraScript = GetComponent<SetCanvasCamera>();
        if (setCameraScript != null)
        {
            setCameraScript.Awake();
        }
        ApplyTransformSettingForState(UI3DState.Hidden);
    }

    public void SaveCurrentSetupFromRigidBodiesToState(UI3DState state)
    {
        var newStateSetup = new UI3DStateSetup();
        newStateSetup.Ui3DState = state;
        // Inactive rigidbodies are included.
        var rigidBodies = GetComponentsInChildren<Rigidbody>(true).ToList();
        foreach (var rigidBody in rigidBodies)
        {
            Transform rBodyTransform = rigidBody.transform;
            newStateSetup.TransformInformations.Add(new TransformInformation(UnityHelper.GetPath(rBodyTransform),
                rBodyTransform.position,
                rBodyTransform.localScale,
                rBodyTransform.rotation));
        }

        // Overwriting the matching entry means this method keeps at most one setup per state.
        for (int i = 0; i < Ui3DStateSetups.Count; i++)
        {
            UI3DStateSetup existingStateSetup = Ui3DStateSetups[i];
            if (newStateSetup.Ui3DState == existingStateSetup.Ui3DState)
            {
                Ui3DStateSetups[i] = newStateSetup;
                return;
            }
        }

        Ui3DStateSetups.Add(newStateSetup);
    }

    public void ApplyTransformSettingForState(UI3DState state)
    {
        // Every setup with the requested state is applied in list order; if none matches, nothing
        // changes.
        foreach (var stateSetup in Ui3DStateSetups)
        {
            if (state == stateSetup.Ui3DState)
            {
                foreach (var transformInformation in stateSetup.TransformInformations)
                {
                    // GameObject.Find only finds active objects; entries whose path finds nothing
                    // are skipped.
                    var transformInstance = GameObject.Find(transformInformation.TransformPath);
                    if (transformInstance != null)
                    {
                        Transform foundtransform = transformInstance.transform;
                        foundtransform.localScale = transformInformation.Scale;
                        foundtransform.position = transformInformation.Position;
                        foundtransform.rotation = transformInformation.Rotation;
                    }
                }
            }
        }
    }

    public void SaveTransformSetups(List<UI3DStateSetup> stateSetups)
    {
        // The list itself is stored, not copied, so later changes to the caller's list show up
        // here.
        Ui3DStateSetups = stateSetups;
    }
}
