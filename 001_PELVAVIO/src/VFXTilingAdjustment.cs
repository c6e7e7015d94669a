/*
 * Serializable settings naming a mesh renderer, which tiling axes to adjust, and a factor for each
 * axis.
 */
using System;
using UnityEngine;
using PELVAVIO.Shared;
using UnityEngine.Events;


[Serializable]
public class VFXTilingAdjustment
{
    public MeshRenderer m_Renderer;
    public bool m_AdjustY;
    public bool m_AdjustX = true;
    public float m_XFactor = 1f;
    public float m_YFactor = 1f;
}
