using System;
using UnityEngine;

/// <summary>
/// Pairs a bird type with the material its reward particles are drawn with.
/// </summary>
[Serializable]
public class BirdTypeMaterialMapping
{
	public string m_BirdType = string.Empty;
	public Material m_Material;
}
