/*
 * Shows a perk's remaining turn count with its icon and moves an Animator between shown and hidden
 * states. SetData stores the perk key, writes the count, looks up the icon through balancing
 * values and the sprite asset provider, then picks a trigger from the same count.
 */
using Chimera.Library;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClanPerkCountdownDisplay : MonoBehaviour
{
    [SerializeField]
    Animator m_animator;
    [SerializeField]
    TextMeshProUGUI m_countdownLabel;
    [SerializeField]
    Image m_perkIcon;

    string m_associatedPerk = string.Empty;
    public string Perk { get { return m_associatedPerk; } set { m_associatedPerk = value; } }

    public void SetData(string perk, int turns)
    {
        Perk = perk;
        SetCountdown(turns);
        SetIconForPerk(perk);
        UpdateVisibility(turns);
    }

    public void SetCountdown(int turns)
    {
        if (m_countdownLabel == null)
            return;

        m_countdownLabel.text = turns.ToString();
    }

    public void SetIcon(Sprite icon)
    {
        if (m_perkIcon == null)
            return;

        m_perkIcon.sprite = icon;
    }

    public void SetIconForPerk(string perk)
    {
        string iconPath;
        // The icon path is stored under the perk key plus "_icon", so perk "x" reads "x_icon". A
        // missing key leaves the current sprite in place.
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetString(perk + "_icon", out iconPath))
            return;

        var assetProvider = DIContainer.GetAssetProvider("AssetProviderSprites");
        var icon = assetProvider.GetObject(iconPath) as Sprite;
        if (icon == null)
            return;

        SetIcon(icon);
    }

    public bool UpdateVisibility(int turns)
    {
        // Zero or negative turns fire Hide and anything above zero fires Show. The return value
        // reports which one was chosen.
        m_animator.SetTrigger(turns > 0 ? "Show" : "Hide");
        return turns > 0;
    }
}
