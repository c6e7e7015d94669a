/*
 * Turns a destroyed prop into rubble. If rubble roots are listed, it activates and reparents them;
 * otherwise it activates this object and its RubblePiece children. It runs on the ArenaProp's
 * OnDestruction event or when health drops to zero. With no ArenaProp and m_calledByAnimation off,
 * it runs right in Awake. After linked roots are used, a coroutine hosted on CoreGamePlayBase
 * watches their skinned mesh bounds and removes roots whose vertical extent grows past the
 * threshold.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ArenaPropRubble : MonoBehaviour
{
    [SerializeField]
    private List<Transform> m_rubbleRootList;

    ArenaProp m_arenaProp;

    [SerializeField]
    private bool m_calledByAnimation;

    private bool m_checkBoundsContinuously;

    [Space]
    [SerializeField]
    private float m_boundCheckIntervall = 1f;
    [SerializeField]
    private float m_boundCheckThreshold = 100f;

    void Awake()
    {
        m_arenaProp = gameObject.GetComponent<ArenaProp>();
        if (m_arenaProp != null)
        {
            // Removing before adding keeps a single subscription if Awake runs again.
            m_arenaProp.OnDestruction -= CreateRubble;
            m_arenaProp.OnDestruction += CreateRubble;
        }
        // If the script should get called by the ArenaProp script, register for a callback if the object is an ArenaProp
        // and not generally destroyed by another script or animation
        else
        {
            if (!m_calledByAnimation)
            {
                CreateRubble();
            }
        }
    }

    void OnDestroy()
    {
        if (m_arenaProp != null)
        {
            m_arenaProp.OnDestruction -= CreateRubble;
        }
    }

    public void OnHealthChanged(float currentHealth)
    {
        if (currentHealth <= 0)
        {
            CreateRubble();
        }
    }

    public void CreateRubble()
    {

        // Unsubscribing first means a later OnDestruction no longer reaches this handler.
        if (m_arenaProp)
            m_arenaProp.OnDestruction -= CreateRubble;

        // An empty or unassigned list falls through to the scripted branch.
        if (m_rubbleRootList != null && m_rubbleRootList.Count > 0)
        {
            // Create rubble defined by linked root transforms
            CreateRubbleFromLinkedTransforms();
        }
        else
        {
            // Create rubble defined by scripted references
            CreateRubbleByScripts();
        }

    }

    private void CreateRubbleFromLinkedTransforms()
    {
        foreach (Transform rubbleRoot in m_rubbleRootList)
        {
            if (rubbleRoot == null || rubbleRoot.gameObject == null)
                continue;

            // Each root moves under the effect zone root, so it stops following this object's
            // hierarchy, and its Animator is handed to CoreGamePlayBase.
            rubbleRoot.gameObject.SetActive(true);

            rubbleRoot.transform.parent = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetEffectZoneRoot();

            Animator anim = rubbleRoot.GetComponent<Animator>();
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().AddRubbleRoot(anim);

            // Every direct child gets a RubblePiece if it has none; grandchildren are not visited.
            foreach (Transform child in rubbleRoot)
            {
                RubblePiece rubblePiece = child.GetComponent<RubblePiece>();
                if (rubblePiece == null)
                {
                    rubblePiece = child.gameObject.AddComponent<RubblePiece>();
                }
            }

            m_checkBoundsContinuously = true;
        }
        if (m_checkBoundsContinuously)
        {
            // Running the coroutine on CoreGamePlayBase ties it to that object rather than to this
            // one, so destroying this object does not stop the bounds check.
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().StartCoroutine(CheckMeshBounds());
        }
    }

    private void CreateRubbleByScripts()
    {
        gameObject.SetActive(true);

        transform.parent = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetEffectZoneRoot();

        Animator anim = transform.GetComponent<Animator>();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().AddRubbleRoot(anim);

        // Passing true includes inactive children; each one is activated and its Awake is called
        // directly.
        List<RubblePiece> childObjects = gameObject.GetComponentsInChildren<RubblePiece>(true).ToList<RubblePiece>();
        foreach (RubblePiece rubble in childObjects)
        {
            rubble.gameObject.SetActive(true);
            rubble.Awake();
        }
    }

    private IEnumerator CheckMeshBounds()
    {
        // time starts at 0, so the first check runs on the first frame. Later checks come every
        // m_boundCheckIntervall seconds, about once per second at the default of 1.
        float time = 0;

        List<SkinnedMeshRenderer> meshes = new List<SkinnedMeshRenderer>();
        foreach (Transform root in m_rubbleRootList)
        {
            // Only roots with a SkinnedMeshRenderer are tracked; if none has one, the first check
            // finds an empty list and the coroutine ends.
            SkinnedMeshRenderer mesh = root != null ? root.GetComponent<SkinnedMeshRenderer>() : null;
            if (mesh != null)
            {
                meshes.Add(mesh);
            }
        }

        bool boundsExceedThreshold = false;
        while (!boundsExceedThreshold)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = m_boundCheckIntervall;
                // Iterating backwards lets RemoveAt drop entries without skipping the next one.
                for (int i = meshes.Count - 1; i >= 0; i--)
                {
                    // With the default threshold of 100, a root is removed once its bounds reach
                    // more than 100 units above or below their centre. Roots with an Animator get
                    // the "Remove" trigger; the others are destroyed outright.
                    if (meshes[i].bounds.extents.y > m_boundCheckThreshold)
                    {
                        Animator anim = meshes[i].GetComponent<Animator>();
                        if (anim != null)
                        {
                            anim.SetTrigger("Remove");
                        }
                        else
                        {
                            GameObject.Destroy(meshes[i].gameObject);
                        }
                        m_rubbleRootList.Remove(meshes[i].transform);
                        meshes.RemoveAt(i);
                    }
                }
                // The loop ends only here, once every tracked mesh has been removed.
                if (meshes.Count <= 0)
                {
                    break;
                }
            }
            yield return null;
        }
    }
}
