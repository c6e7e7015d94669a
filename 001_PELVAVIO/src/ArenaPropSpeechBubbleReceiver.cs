/*
 * Declares a component with no members, so it adds no behaviour of its own to an object.
 */
using UnityEngine;

public class ArenaPropSpeechBubbleReceiver : MonoBehaviour
{
}
