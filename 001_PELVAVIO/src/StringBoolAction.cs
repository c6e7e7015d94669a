/*
 * Inspector-serializable UnityEvent whose listeners receive a string and a bool.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class StringBoolAction :  UnityEvent<string, bool>
{
}
