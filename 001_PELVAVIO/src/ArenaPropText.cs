/*
 * Fills the listed TextMeshPro texts with translated strings from the prop's OptionalParameter
 * once that is set.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ArenaPropText : MonoBehaviour
{
    [SerializeField]
    private List<TextMeshProUGUI> m_localizableTexts = new List<TextMeshProUGUI>();

    public IEnumerator Start()
    {
        ArenaProp prop = gameObject.GetComponent<ArenaProp>();

        if (prop == null)
        {
            Debug.LogError("could not find arena prop script on object : " + gameObject.name);
            yield break;
        }

        // Checks once per frame until the prop assigns OptionalParameter.
        yield return new WaitUntil(() => { return prop.OptionalParameter != null; });

        // Each parameter overwrites every text, so with several parameters all texts end up
        // showing the last one's translation.
        foreach (string param in prop.OptionalParameter)
        {
            foreach (TextMeshProUGUI text in m_localizableTexts)
            {
                text.text = DIContainer.GetLocaService().Tr(param);
            }
        }
    }
}
