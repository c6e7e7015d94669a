/*
 * Unity component that only holds one GameObject reference, m_Audio, which defaults to null.
 */
using UnityEngine;

public class LinkedAudio : MonoBehaviour {

  public GameObject m_Audio = null;

}
