/*
 * Shows a flocker's evolution line. It picks a two- or three-evolution animator layout from the
 * rarity and builds a sprite name template from the asset base id. It then sets, for each state
 * animator, a sprite and a trigger that marks the state as former, current or future relative to
 * the flocker's evolution state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using PELVAVIO.Shared.vLatest.SharedGameData;

public class EvolutionDisplay : MonoBehaviour
{
    [SerializeField]
    private Animator                    m_animator;
    [SerializeField]
    private List<Animator>              m_stateAnimators;
    [SerializeField]
    private List<Image>                 m_stateImages;

    public void SetData(FlockerSharedGameData flocker)
    {
        // More than three rarity stars selects the three-evolution layout.
        m_animator.SetTrigger(flocker.BalancingData.RarityStars > 3 ? "3Evolutions" : "2Evolutions");

        string[] splitAssetBaseId = flocker.BalancingData.AssetBaseId.Split('_');
        string assetBaseId = string.Empty;
        // Replaces the second-to-last underscore segment with XXX; for example, a_b_c becomes
        // a_XXX_c. An id without underscores gets no XXX, so every state then uses the same sprite
        // name.
        for (int i = 0; i < splitAssetBaseId.Length; i++)
        {
            if (i + 2 == splitAssetBaseId.Length)
            {
                assetBaseId += "XXX_";
            }
            else
            {
                assetBaseId += splitAssetBaseId[i];
                if (i + 1 < splitAssetBaseId.Length)
                {
                    assetBaseId += "_";
                }
            }
        }

        for (int i = 0; i < m_stateAnimators.Count; i++)
        {
            // States 0 and 1 use E0 and E1; state 2 and later use E2a.
            string spriteId = assetBaseId.Replace("XXX", "E" + (i < 2 ? i.ToString() : "2a"));
            // With three stars or fewer, state 2 is skipped entirely. With more, image slot 3 also
            // gets the E2b sprite, so the image list needs four entries.
            if (i == 2 && flocker.BalancingData.RarityStars <= 3)
            {
                continue;
            }
            else if (i == 2 && flocker.BalancingData.RarityStars > 3)
            {
                m_stateImages[3].sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(assetBaseId.Replace("XXX", "E2b")) as Sprite;
            }

            if (i == flocker.BalancingData.EvolutionState)
            {
                m_stateAnimators[i].SetTrigger("CurrentEvolution");
            }
            else if (i < flocker.BalancingData.EvolutionState)
            {
                m_stateAnimators[i].SetTrigger("FormerEvolution");
            }
            else if (i > flocker.BalancingData.EvolutionState)
            {
                m_stateAnimators[i].SetTrigger("FutureEvolution");
            }

            m_stateImages[i].sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(spriteId) as Sprite;
        }
    }
}
