using System.Collections;
using System.Collections.Generic;
using Bellanor.AssetManagement;

/// <summary>
/// The client's texts by key, for one language at a time, read through an ILocaLoader.
/// InitDefaultLoca loads at once the texts whose keys start with a prefix (the start screens need
/// only "startup_" texts), InitLocaAsynch then loads all texts of the language. A language
/// without texts falls back to LocaHelper.DefaultLanguage. A key without text answers with the
/// default text given, else with the key itself.
/// </summary>
public class TNTLocaService
{
    private readonly ILocaLoader m_locaLoader;
    private readonly LocaHelper m_locaHelper;

    private Dictionary<string, string> m_texts = new Dictionary<string, string>();
    private readonly List<string> m_supportedLanguages = new List<string>();

    public TNTLocaService(ILocaLoader locaLoader, LocaHelper locaHelper)
    {
        m_locaLoader = locaLoader;
        m_locaHelper = locaHelper;
        m_supportedLanguages.Add(LocaHelper.DefaultLanguage);
    }

    /// <summary>
    /// The language whose texts are loaded; null before the first load.
    /// </summary>
    public string CurrentLanguageKey { get; private set; }

    /// <summary>
    /// The default language and every language loaded so far.
    /// </summary>
    public List<string> SupportedLanguages
    {
        get { return new List<string>(m_supportedLanguages); }
    }

    /// <summary>
    /// Loads at once the texts of the language (null: the default) whose keys start with
    /// keyPrefix (empty: all), with the given loca assets first.
    /// </summary>
    public TNTLocaService InitDefaultLoca(List<UnityTextObject> locaAssets, string language, string keyPrefix)
    {
        m_locaLoader.InjectLocaAsset(locaAssets);

        string loadedLanguage;
        Dictionary<string, string> texts = LoadWithFallback(m_locaHelper.GetLanguageOrDefault(language), out loadedLanguage);
        SetTexts(loadedLanguage, Filter(texts, keyPrefix));
        return this;
    }

    /// <summary>
    /// Loads all texts of the language (null: the default) through the loader's asynchronous load.
    /// </summary>
    public IEnumerator InitLocaAsynch(List<UnityTextObject> locaAssets, string language)
    {
        m_locaLoader.InjectLocaAsset(locaAssets);

        string requestedLanguage = m_locaHelper.GetLanguageOrDefault(language);
        Dictionary<string, string> texts = null;
        yield return m_locaLoader.LoadAsync(requestedLanguage, result => texts = result);

        string loadedLanguage = requestedLanguage;
        if (texts == null && requestedLanguage != LocaHelper.DefaultLanguage)
        {
            DebugLog.Warn(GetType(), "No texts for language " + requestedLanguage + ", using " + LocaHelper.DefaultLanguage);
            loadedLanguage = LocaHelper.DefaultLanguage;
            yield return m_locaLoader.LoadAsync(loadedLanguage, result => texts = result);
        }

        if (texts == null)
        {
            DebugLog.Error(GetType(), "No texts for language " + loadedLanguage);
            yield break;
        }
        SetTexts(loadedLanguage, texts);
    }

    public string Tr(string key)
    {
        return Tr(key, (string)null);
    }

    /// <summary>
    /// The text of the key, or defaultText when there is none (the key when defaultText is null).
    /// </summary>
    public string Tr(string key, string defaultText)
    {
        string text;
        if (key != null && m_texts.TryGetValue(key, out text))
        {
            return text;
        }
        return defaultText ?? key;
    }

    /// <summary>
    /// The text of the key with each placeholder of replacements ("{value}") replaced.
    /// </summary>
    public string Tr(string key, Dictionary<string, string> replacements)
    {
        return m_locaHelper.ReplacePlaceholders(Tr(key), replacements);
    }

    /// <summary>
    /// The name of an item, by its LocaBaseId.
    /// </summary>
    public string GetItemName(string locaBaseId)
    {
        return Tr(locaBaseId + "_name");
    }

    private Dictionary<string, string> LoadWithFallback(string language, out string loadedLanguage)
    {
        loadedLanguage = language;
        Dictionary<string, string> texts = m_locaLoader.Load(language);
        if (texts == null && language != LocaHelper.DefaultLanguage)
        {
            DebugLog.Warn(GetType(), "No texts for language " + language + ", using " + LocaHelper.DefaultLanguage);
            loadedLanguage = LocaHelper.DefaultLanguage;
            texts = m_locaLoader.Load(loadedLanguage);
        }
        if (texts == null)
        {
            DebugLog.Error(GetType(), "No texts for language " + loadedLanguage);
            texts = new Dictionary<string, string>();
        }
        return texts;
    }

    private static Dictionary<string, string> Filter(Dictionary<string, string> texts, string keyPrefix)
    {
        if (string.IsNullOrEmpty(keyPrefix))
        {
            return new Dictionary<string, string>(texts);
        }

        var filtered = new Dictionary<string, string>();
        foreach (KeyValuePair<string, string> text in texts)
        {
            if (text.Key.StartsWith(keyPrefix))
            {
                filtered.Add(text.Key, text.Value);
            }
        }
        return filtered;
    }

    private void SetTexts(string language, Dictionary<string, string> texts)
    {
        m_texts = texts;
        CurrentLanguageKey = language;
        if (!m_supportedLanguages.Contains(language))
        {
            m_supportedLanguages.Add(language);
        }
    }
}
