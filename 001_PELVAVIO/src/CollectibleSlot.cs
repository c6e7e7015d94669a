using UnityEngine;

/// <summary>
/// A place of a CollectibleSpawner where one EventCollectable can be shown.
/// </summary>
public class CollectibleSlot : MonoBehaviour
{
	/// <summary>
	/// The collectable shown in this slot, or null while the slot is free.
	/// </summary>
	public EventCollectable m_collectable;
}
