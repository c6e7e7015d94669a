using System.Collections.Generic;

/// <summary>
/// Text helpers for the localisation service: the language used when none is chosen, and the
/// replacement of placeholders ("{value}") in a looked-up text.
/// </summary>
public class LocaHelper
{
    public const string DefaultLanguage = "en";

    /// <summary>
    /// The given language, or DefaultLanguage when none is given.
    /// </summary>
    public string GetLanguageOrDefault(string language)
    {
        return string.IsNullOrEmpty(language) ? DefaultLanguage : language;
    }

    /// <summary>
    /// Replaces every key of replacements found in text by its value, in the dictionary's order.
    /// </summary>
    public string ReplacePlaceholders(string text, Dictionary<string, string> replacements)
    {
        if (text == null || replacements == null)
        {
            return text;
        }

        foreach (KeyValuePair<string, string> replacement in replacements)
        {
            if (!string.IsNullOrEmpty(replacement.Key))
            {
                text = text.Replace(replacement.Key, replacement.Value ?? string.Empty);
            }
        }
        return text;
    }
}
