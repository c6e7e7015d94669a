/*
 * Property attribute storing a float minimum and maximum as passed to its constructor.
 */
using UnityEngine;

public class MinMaxRangeAttribute : PropertyAttribute {

	public float	m_Minimum;
	public float	m_Maximum;
	
	public MinMaxRangeAttribute(float min, float max)
	{
		m_Minimum = min;
		m_Maximum = max;
	}
}
