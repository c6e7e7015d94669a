/*
 * Pairs a child transform with how a scale factor applies to it: GetFactor returns the factor
 * unchanged or its square root, so 4 becomes 2.
 */
using UnityEngine;

[System.Serializable]
public class VFXBalancedSizeChild
{
    public Transform m_Child;
    public SizeUseage m_Size;

    public enum SizeUseage
    {
        Original,
        SquareRoot
    }

    public float GetFactor(float factor)
    {
        switch (m_Size)
        {
            case SizeUseage.SquareRoot:
                return Mathf.Sqrt(factor);

            case SizeUseage.Original:
            default:
                return factor;
        }
    }
}
