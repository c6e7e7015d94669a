using Chimera.Library.Components;
using Chimera.Library.Components.Application;
using TNTSharedClient;
using UnityEngine;

/// <summary>
/// Component with no members.
/// </summary>
public class EventCollectable : MonoBehaviour
{
}
