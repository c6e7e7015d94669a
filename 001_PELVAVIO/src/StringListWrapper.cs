/*
 * Serializable class wrapping a single string entry set by its constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class StringListWrapper
{
	public string m_entry;

	public StringListWrapper(string str)
	{
		m_entry = str;
	}
}
