/*
 * Shows one loot entry as an icon with a running count. SetData stores the asset name, adds to the
 * count and resolves a sprite. AddLootAmount can keep stacking amounts on the same entry, and
 * callers can match entries by name through IsUsingSameAsset.
 */
using TMPro;
using UnityEngine;

public class BaseLootItem : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_amountLabel;

    [SerializeField]
    private IconPlacementHandler m_iconHandler;

    [SerializeField]
    private GameObject m_spawnSound;

    private int m_amount = 0;
    private string m_spriteName = string.Empty;

    public void SetData(string spriteName, int amount)
    {
        m_spriteName = spriteName;
        AddLootAmount(amount);

        // Lookups run in this order, and the first non-null result wins: the adjusted name in the
        // sprite provider, then in the social provider, then the raw name in each.
        Sprite Icon = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_iconHandler.GetIconNameAdjustments(spriteName)) as Sprite;

        if(Icon == null)
        {
            Icon = DIContainer.GetAssetProvider("AssetProviderSocial").GetObject(m_iconHandler.GetIconNameAdjustments(spriteName)) as Sprite;
        }

        if (Icon == null)
        {
            Icon = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(spriteName) as Sprite;
        }

        if (Icon == null)
        {
            Icon = DIContainer.GetAssetProvider("AssetProviderSocial").GetObject(spriteName) as Sprite;
        }

        if (Icon == null)
            Debug.LogError("Could not load sprite :" + m_iconHandler.GetIconNameAdjustments(spriteName));

        // This call is made even when every lookup failed, and then it passes a null sprite.
        m_iconHandler.SetIcon(Icon, null);
    }

    public void AddLootAmount(int amount)
    {
        // The amount is added, not replaced, so calling SetData twice on one item sums both
        // amounts.
        m_amount += amount;
        m_amountLabel.text = m_amount.ToString();
    }

    public bool IsUsingSameAsset(string str)
    {
        return m_spriteName.Equals(str);
    }

    public void PlaySpawnSound()
    {
        if (m_spawnSound == null || string.IsNullOrEmpty(m_spawnSound.name))
            return;

        DIContainer.GetAudioManager().PlayFromAsset(m_spawnSound.name, 0f);
    }

}
