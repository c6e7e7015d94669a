/*
 * Keeps the physics of a scaled 3D UI consistent. It records every child Rigidbody's mass and the
 * starting scale, and after a rescale it sets each mass from the scale ratio. When
 * m_sleepAnchorOnMovementStop is on, it also puts the body named Anchor to sleep once that body
 * stops moving, and IsClippingSave reports whether this has happened.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class UI3DMassAdjustment : MonoBehaviour
{
    [SerializeField]
    private float initialPlaneDist = 100.0f;

    private Rigidbody[] m_affectedRigidbodies;

    private RectTransform m_rectTransform;
    private Canvas m_canvas;

    private Vector3 m_initialScale;

    /// <summary>
    /// Holds the masses in the same order as m_affectedRigidbodies; AdjustMasses pairs the two by
    /// index.
    /// </summary>
    private List<float> m_initialMasses = new List<float>();

    [SerializeField]
    private bool m_sleepAnchorOnMovementStop;
    private UI3DStateHandler m_ui3DStateHandler;

    private Rigidbody m_anchoRigidbody;
    private bool m_sleepApplied;

    public bool IsClippingSave { get { return !m_sleepAnchorOnMovementStop || m_sleepApplied; } }

    public void Awake()
    {
        m_rectTransform = GetComponent<RectTransform>();
        m_canvas = GetComponent<Canvas>();
        m_initialMasses.Clear();

        m_ui3DStateHandler = GetComponent<UI3DStateHandler>();
        if (m_ui3DStateHandler != null)
        {
            // The state handler's Awake runs here so its Hidden transforms are applied before the
            // rigidbodies and scale below are read.
            m_ui3DStateHandler.Awake();
        }



        m_affectedRigidbodies = GetComponentsInChildren<Rigidbody>(true);
        for (int i = 0; i < m_affectedRigidbodies.Length; i++)
        {
            var body = m_affectedRigidbodies[i];

            m_initialMasses.Add(body.mass);
            if (body.name == "Anchor")
            {
                m_anchoRigidbody = body;
            }
        }

        m_initialScale = m_rectTransform.localScale;
    }

    public void LateUpdate()
    {
        if (!m_sleepAnchorOnMovementStop) return;

        if (m_anchoRigidbody != null && m_anchoRigidbody.velocity.magnitude <= 1e-06f)
        {
            // Toggling kinematic around the velocity reset and setting a world identity rotation
            // zeroes the anchor's motion before it is put to sleep.
            m_anchoRigidbody.isKinematic = true;
            m_anchoRigidbody.velocity = Vector3.zero;
            m_anchoRigidbody.angularVelocity = Vector3.zero;
            m_anchoRigidbody.transform.rotation = Quaternion.identity;
            m_anchoRigidbody.isKinematic = false;
            m_anchoRigidbody.Sleep();
            m_sleepApplied = true;
        }
        else
        {
            m_sleepApplied = false;
        }
    }

    public void Apply()
    {
        // wait one frame so that the DIST calculation are complete
        Invoke("AdjustMasses", 0);
    }

    public void AdjustMasses()
    {
        if (m_affectedRigidbodies == null) return;

        Vector3 newScale = m_rectTransform.localScale;

        for (int i = 0; i < m_affectedRigidbodies.Length; i++)
        {
            Rigidbody body = m_affectedRigidbodies[i];

            // Mass follows the cube of the inverse x-scale ratio: shrinking from 1 to 0.5 gives (1
            // / 0.5)³ = 8 times the initial mass.
            body.mass = Mathf.Pow((m_initialScale.x / newScale.x), 3) * (m_initialMasses[i]);
        }
    }
}
