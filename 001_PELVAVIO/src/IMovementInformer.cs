/*
 * Declares stop and reflect events, each passing a transform, plus the current speed.
 */
using UnityEngine;

public delegate void MovementHandler(Transform transform);

public interface IMovementInformer
{
    event MovementHandler OnReflect;
    event MovementHandler OnStop;
    
    Vector3 CurrentSpeed { get;  }
}
