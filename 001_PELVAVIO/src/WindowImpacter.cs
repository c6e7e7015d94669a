/*
 * Pushes physics objects under the pointer when the left mouse button is released. Start takes the
 * first camera tagged UICamera. Update casts a ray from that camera through the mouse position and
 * applies a force at the hit point of any Rigidbody it strikes. The force's strength comes from a
 * WindowImpacterForceMultiplier, taken from the selected Button if it has one, otherwise from the
 * object hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowImpacter : MonoBehaviour {

    private Camera m_uiCam;

	// Use this for initialization
	void Start () {
        GameObject[] uiCameras = GameObject.FindGameObjectsWithTag("UICamera");
        if(uiCameras == null || uiCameras.Length == 0)
        {
            Debug.LogError("could not get UI cam");
        }
        else
        {
            m_uiCam = uiCameras[0].GetComponent<Camera>();
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            var mousePosition = Input.mousePosition;
            var eventSystem = UnityEngine.EventSystems.EventSystem.current;
            var pointerEventData = new UnityEngine.EventSystems.PointerEventData(eventSystem);
            Vector3 forceMultiplier = Vector3.zero;

            bool hasMultiplier = false;

            if (eventSystem.currentSelectedGameObject != null && eventSystem.currentSelectedGameObject.GetComponent<Button>() != null)
            {
                var impacterForceMultiplier = eventSystem.currentSelectedGameObject.GetComponent<WindowImpacterForceMultiplier>();
                if (impacterForceMultiplier != null)
                {
                    forceMultiplier = impacterForceMultiplier.GetForceMultiplier();
                    hasMultiplier = true;
                }
            }

            var cameraRay = m_uiCam.ScreenPointToRay(Input.mousePosition);

            pointerEventData.position = mousePosition;
            RaycastHit hit;
            // The ray has unlimited length, and only the nearest hit is used.
            if (Physics.Raycast(cameraRay, out hit, float.PositiveInfinity))
            {
                if (!hasMultiplier)
                {
                    var impacterForceMultiplier = hit.transform.GetComponent<WindowImpacterForceMultiplier>();
                    if (impacterForceMultiplier != null)
                    {
                        forceMultiplier = impacterForceMultiplier.GetForceMultiplier();
                    }
                }

                var rigidBody = hit.transform.GetComponent<Rigidbody>();
                if (rigidBody != null)
                {
                    // Only the z component is nonzero: a random 0.25 to 0.5 times the multiplier's
                    // z, so 0.4 × 10 = 4. If no multiplier was found, the force is zero.
                    var direction = new Vector3(0 * forceMultiplier.x, 0 * forceMultiplier.y, UnityEngine.Random.Range(0.25f, 0.5f) * forceMultiplier.z);

                    rigidBody.AddForceAtPosition(direction, hit.point);
                }
            }
        }
	}
}
