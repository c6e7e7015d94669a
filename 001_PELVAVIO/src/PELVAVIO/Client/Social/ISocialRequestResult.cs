/*
 * Disposable social request result that holds a texture, text and an error string.
 */
using System;
using UnityEngine;

namespace PELVAVIO.Client.Social
{
    public interface ISocialRequestResult : IDisposable
    {
        Texture2D Texture { get; }

        string Text { get; }

        string Error { get; }
    }
}
