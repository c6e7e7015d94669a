/*
 * Fills a debug combo box with the localization service's supported language keys; picking one
 * shows it on the label and stores it under the selectedLanguage PlayerPrefs key, saved to disk at
 * once.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class DebugSelectLanguageLoader : ComboBoxAction
{
    [SerializeField]
    private TextMeshProUGUI m_label;

    public void Awake()
    {
        m_label.text = DIContainer.GetLocaService().CurrentLanguageKey;
    }

    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        Dictionary<string, ComboBoxItemAction> returnValue = new Dictionary<string, ComboBoxItemAction>();

        List<string> languagesKey = DIContainer.GetLocaService().SupportedLanguages;

        for (int i = 0; i < languagesKey.Count; i++)
        {
            // The key is copied into loc because the lambda runs later; capturing i would read
            // languagesKey at i == Count when the item is picked.
            var loc = languagesKey[i];
            var itemAction = new ComboBoxItemAction(() => 
            {
                m_label.text = loc;
                PlayerPrefs.SetString("selectedLanguage", loc);
                PlayerPrefs.Save();
            });

            returnValue.Add(languagesKey[i], itemAction);
        }

        return returnValue;
    }
}
