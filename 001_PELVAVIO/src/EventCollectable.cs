using Chimera.Library.Components;
using UnityEngine;

/// <summary>
/// Component with no members.
/// </summary>
public class EventCollectable : MonoBehaviour
{
}
