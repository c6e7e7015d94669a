/*
 * Marks an object as a props controller by implementing IPropController, and adds no members of
 * its own.
 */
using UnityEngine;

public class PropsController : MonoBehaviour, IPropController
{

}
