/*
 * Serializable holder for a native ad: whether to show it, its texture and a click callback.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[Serializable]
public class NativeAd
{
    public bool showAd;
    public Texture2D texture;
    public UnityAction ClickUnityEvent;
}
