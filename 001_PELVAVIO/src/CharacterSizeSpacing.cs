/*
 * Serializable pair that links a character size type to a float spacing value.
 */
using UnityEngine;


using PELVAVIO.Shared.vLatest.BalancingData;

[System.Serializable]
public class CharacterSizeSpacing
{
    public CharacterSizeType m_SizeType;
    public float m_Spacing;
}
