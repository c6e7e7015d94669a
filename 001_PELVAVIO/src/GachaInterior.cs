/*
 * Registers this interior in the shared MonoBehaviourRegistry, first creating a persistent
 * registry object if none exists. The interior's camera and the interior itself then start
 * inactive. NextFlocker hands control to the registered GachaHutUI to continue hatching.
 */
using UnityEngine;

public class GachaInterior : MonoBehaviour
{
	public Transform m_GachaFlockerRoot;
	public Transform m_leavingGachaFlockerRoot;
	public Animator m_gachaFlockerAnimator;
	public Animator m_gachaInteriorAnimator;
	public GameObject m_Camera;

	private void Awake()
	{
		m_Camera.SetActive(false);
		CheckForMonoBehaviourRegistry();
		if (MonoBehaviourRegistry.Instance != null) {
			MonoBehaviourRegistry.Instance.AddMonoBehaviour<GachaInterior>(this);
		}

		// Deactivation comes after registration, so the interior is already in the registry while
		// it stays hidden.
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<GachaInterior>();
		}
	}

	void CheckForMonoBehaviourRegistry()
	{
		if (MonoBehaviourRegistry.Instance == null) {
			GameObject holder = new GameObject ();
			holder.name = "MonoBehaviourRegistry";
			holder.AddComponent<MonoBehaviourRegistry> ();
			// Keeps the new registry alive across scene loads.
			DontDestroyOnLoad (holder);
		}
	}

	public void NextFlocker()
	{
		Debug.LogError("NextFlocker");
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<GachaHutUI>().ContinueHatching();
	}
}
