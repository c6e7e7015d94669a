/*
 * Empty marker component; SlowMotionEstimator reacts to any trigger contact with an object
 * carrying it.
 */
using UnityEngine;
public class SlowMotionSender : MonoBehaviour
{
}
