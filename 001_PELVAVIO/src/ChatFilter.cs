using System;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Cleans incoming player chat text before it is shown: rich text tags are removed, so a player
/// cannot restyle the chat, and control characters and surrounding whitespace are dropped.
/// </summary>
public class ChatFilter
{
    private readonly Regex m_richTextTags = new Regex("<[^<>]*>", RegexOptions.Compiled);

    /// <summary>
    /// A null text gives an empty string. For example "  <color=red>hi</color>\n" becomes "hi".
    /// </summary>
    public string FilterText(string text)
    {
        if (String.IsNullOrEmpty(text))
        {
            return String.Empty;
        }

        string filtered = m_richTextTags.Replace(text, String.Empty);

        StringBuilder builder = new StringBuilder(filtered.Length);
        foreach (char c in filtered)
        {
            if (Char.IsControl(c))
            {
                continue;
            }
            builder.Append(c);
        }

        return builder.ToString().Trim();
    }
}
