using UnityEngine;

/// <summary>
/// Action with one Vector3 parameter.
/// </summary>
public delegate void ActionWithVector3(Vector3 vector);
