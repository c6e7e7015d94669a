/*
 * Runs the post-combat victory screen. When the screen is added, the share button appears only if
 * the player owns the unlock item. MakeSnapshotAtPosition renders a one-off camera prefab into a
 * Texture2D kept in m_snapshotToShare. For PvP, the player's inactive flocker team is turned
 * toward the camera and moved to the world origin before the render, then put back at its saved
 * pose. OnShareButtonClicked encodes that snapshot as PNG and posts it to the Facebook Graph API,
 * and FacebookShareCallback hides the button when the request returns.
 */
using System;
using System.Collections;
using Chimera.UI;
using Facebook.Unity;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;

public class CombatWonUI : BaseUIScene
{
    /// <summary>
    /// Target texture of the last camera rendered by MakeSnapshotAtPosition.
    /// </summary>
    RenderTexture m_snapshotRenderTexture;
    [SerializeField] GameObject m_snapshotCameraPrefab = null;
    [SerializeField] GameObject m_snapshotPvPCameraPrefab = null;
    /// <summary>
    /// Null until MakeSnapshotAtPosition has rendered; while it is null, OnShareButtonClicked only
    /// logs an error.
    /// </summary>
    Texture2D m_snapshotToShare;
    GameObject m_opponentTeamRoot;
    GameObject m_pigRoot;
    GameObject m_flockerRoot;
    /// <summary>
    /// Pose of m_flockerRoot saved by PositionPvPShot so MakeSnapshotAtPosition can put the team
    /// back after a PvP shot.
    /// </summary>
    Vector3 m_originalTeamPosition;
    Quaternion m_originalTeamRotation;
    [SerializeField] AnimatedButton m_shareButton;



    /// <summary>
    /// Waits one frame, then reports to the UI child that adding the state has finished.
    /// </summary>
    private IEnumerator AddUiStateCoroutine(Chimera.UI.MenuAnimationTransition menuTransition)
    {
        yield return null;
        
        m_uiChild.OnAddFinished();
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        // The share button shows only when the unlock item's value is above zero.
        m_shareButton.gameObject.SetActive(DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_share_button", string.Empty) > 0);
    }

    public void OnNextButtonClicked()
    {
        m_UiRoot.RemoveUiState(true, MenuAnimationTransition.None);
    }

    public void OnShareButtonClicked()
    {
        if (m_snapshotToShare == null)
        {
            DebugLog.Error("CombatWonUI: Unable to get created snapshot! Unable to share picture.");
            return;
        }

        if (!FB.IsLoggedIn)
        {
            UIRoot.ShowNotificationPopup("Not Logged In", "You must log into Facebook before sharing the image.");
            return;
        }

        // The Graph API photo upload takes a multipart form; putting Time.time in the image name
        // gives successive uploads different file names.
        byte[] bytes = m_snapshotToShare.EncodeToPNG();
        WWWForm form = new WWWForm();
        string imageName = "TestImage" + Time.time + ".png";
        form.AddBinaryData("image", bytes, imageName);
        form.AddField("name", "Do not panic. This is only visible to people in the dev group.");

        // Blocks further clicks while the request is in flight.
        m_shareButton.interactable = false;
        FB.API("me/photos", HttpMethod.POST, FacebookShareCallback, form);
    }

    void FacebookShareCallback(IGraphResult result)
    {
        // Success and failure end the same way, with the button disabled and hidden; only a
        // failure is logged.
        if (string.IsNullOrEmpty(result.Error))
        {
            m_shareButton.interactable = false;
            m_shareButton.gameObject.SetActive(false);
        }
        else
        {
            DIContainer.Logger.Error("FacebookShare", "Failed to share your combat picture with error: " + result.Error);
            m_shareButton.interactable = false;
            m_shareButton.gameObject.SetActive(false);
        }
    }





    public void MakeSnapshotAtPosition(Transform defeatedPig, bool isPvP)
    {
       

        // Loot is hidden so it stays out of the snapshot, and is shown again after the cameras
        // have rendered.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_lootRoot.SetActive(false);
        GameObject snapshotCamera = null;
        if (!isPvP)
        {
            snapshotCamera = GameObject.Instantiate(m_snapshotCameraPrefab);
        }
        else 
        {
            snapshotCamera = GameObject.Instantiate(m_snapshotPvPCameraPrefab);
        }

        if(snapshotCamera == null)
        {
            return;
        }

        // Collected before any positioning, with inactive cameras included; each one is rendered
        // below.
        Camera[] cameras = snapshotCamera.GetComponentsInChildren<Camera>(true);
        if (isPvP)
        {
            // PositionPvPShot and GetPigAndOpponent set m_flockerRoot, m_pigRoot and
            // m_opponentTeamRoot, which the restore at the end of this method uses.
            PositionPvPShot(snapshotCamera);
            GetPigAndOpponent();
        }
        else
        {
            snapshotCamera.transform.position = defeatedPig.position;

            var assetController = defeatedPig.GetComponent<PigCharacterController>().GetAssetController();
            foreach(Transform child in snapshotCamera.transform)
            {
                var scale = child.localScale;
                // Each child gets its own uniform scale drawn from the pig's SnapshotZoom range;
                // for example, a range of (1.2, 1.6) might give 1.4 on all three axes.
                float zoom = UnityEngine.Random.Range(assetController.SnapshotZoom.x, assetController.SnapshotZoom.y);
                scale.z = scale.y = scale.x = zoom;
                child.transform.localScale = scale;

                DebugLog.Error(child.transform.eulerAngles.x + " " + child.transform.eulerAngles.y + " " + child.transform.eulerAngles.z);
            }
        }
        foreach (Camera camera in cameras)
        {
            // ReadPixels copies from RenderTexture.active, so the camera's target is made active
            // first, and Apply uploads the pixels. With several cameras, each capture replaces
            // m_snapshotToShare and the last one is kept.
            camera.Render();

            m_snapshotRenderTexture = camera.targetTexture;
            RenderTexture.active = m_snapshotRenderTexture;
            m_snapshotToShare = new Texture2D(m_snapshotRenderTexture.width, m_snapshotRenderTexture.height);
            m_snapshotToShare.ReadPixels(new Rect(0, 0, m_snapshotRenderTexture.width, m_snapshotRenderTexture.height), 0, 0);
            m_snapshotToShare.Apply();

            // Clearing both the target and the active texture sends rendering back to the screen
            // before the camera object is destroyed.
            camera.targetTexture = null;
            RenderTexture.active = null;
        }

        GameObject.Destroy(snapshotCamera);

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_lootRoot.SetActive(true);

        if (isPvP)
        {
            m_pigRoot.SetActive(true);
            m_opponentTeamRoot.SetActive(true);
            m_flockerRoot.transform.position = m_originalTeamPosition;
            m_flockerRoot.transform.rotation = m_originalTeamRotation;
        }
    }

    /// <summary>
    /// Turns the player's flocker team toward the PvP snapshot camera; it returns early, changing
    /// nothing, when no PvP gameplay is registered.
    /// </summary>
    private void PositionPvPShot(GameObject camera)
    {
        if(MonoBehaviourRegistry.Instance == null || MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>() == null)
        {
            return;
        }

        var flockerTeam = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>().GetPlayerFlockerTeam().gameObject;
        if (flockerTeam == null)
        {
            return;
        }

        // The last child whose name contains "Inactive" becomes m_flockerRoot.
        foreach (Transform child in flockerTeam.transform)
        {
            if (child.name.Contains("Inactive"))
            {
                m_flockerRoot = child.gameObject;
            }
        }


        if (flockerTeam == null)
        {
            return;
        }

        foreach (Transform child in camera.transform)
        {
            // Only the fixed zoom matters: all three components are overwritten with 1.55,
            // whatever the camera's own scale is.
            var scale = camera.transform.localScale;
            float zoom = 1.55f;
            scale.z = scale.y = scale.x = zoom;
            child.transform.localScale = scale;
        }

        m_originalTeamPosition = m_flockerRoot.transform.position;
        m_originalTeamRotation = m_flockerRoot.transform.rotation;
        // The team is turned 180 degrees about Y and moved to the origin, and the camera is placed
        // on the same point.
        m_flockerRoot.transform.Rotate(0, 180, 0);
        m_flockerRoot.transform.position = new Vector3(0, 0, 0);
        camera.transform.position = m_flockerRoot.transform.position;
    }

    /// <summary>
    /// Finds the direct children of the PvP gameplay object named exactly "OpponentTeam" and
    /// "PigTeam"; if a name is missing, its field keeps its old value.
    /// </summary>
    private void GetPigAndOpponent()
    {
        var coreGameplayPvP = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>().gameObject;
        foreach(Transform t in coreGameplayPvP.transform)
        {
            if (t.name == "OpponentTeam")
            {
                m_opponentTeamRoot = t.gameObject;
            }

            if (t.name == "PigTeam")
            {
                m_pigRoot = t.gameObject;
            }
        }
    }
}
