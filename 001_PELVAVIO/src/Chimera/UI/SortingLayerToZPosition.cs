/*
 * A serializable pair that assigns a z position to a sorting layer name.
 */
using System;

namespace Chimera.UI
{
    [Serializable]
    public class SortingLayerToZPosition
    {
        public string m_SortingLayer;
        public float m_ZPosition;
    }
}
