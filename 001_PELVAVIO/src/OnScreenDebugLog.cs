using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The debug overlay on the ContentLoader object that shows log lines on screen while it is
/// enabled (the debug menu toggles it). Drawing is the engine's part; here it holds the latest
/// lines, oldest first, at most m_MaxLines.
/// </summary>
public class OnScreenDebugLog : MonoBehaviour
{
    [SerializeField]
    private int m_MaxLines = 30;

    private readonly List<string> m_lines = new List<string>();

    public IList<string> Lines
    {
        get { return m_lines.AsReadOnly(); }
    }

    public void AddLine(string line)
    {
        m_lines.Add(line);
        while (m_lines.Count > m_MaxLines)
        {
            m_lines.RemoveAt(0);
        }
    }
}
