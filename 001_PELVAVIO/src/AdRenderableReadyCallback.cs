using UnityEngine;

/// <summary>
/// Delegate which can be attached to an advertisement content instance.
/// </summary>
/// <param name="succes"> true if succeeded, false if an error occurred (ads can be unavailable) </param>
/// <param name="texture"> texture for the rendering of the advertisement</param>
public delegate void AdRenderableReadyCallback(bool succes, Texture2D texture);
