/*
 * Destroys its game object m_destructionTime seconds after Start.
 */
using UnityEngine;

public class DestroyGameObjectAfterTime : MonoBehaviour {

	[SerializeField] private float m_destructionTime;
	
	private void Start ()
	{
		Destroy(gameObject, m_destructionTime);
	}
}
