/*
 * Shows a dropped item during combat and hands it to a loot collector once it is collected.
 * SetItem must run first. It stores the item and picks a collector: the combat loot UI element, or
 * the visual loot manager when that element is missing or hidden. It also switches the shiny
 * shader keywords on the listed renderers. Start begins a timer coroutine when m_autoCollectTime
 * is positive. Collect, reached from that timer or called directly, stops the timer, passes the
 * item and this transform to whichever collector SetItem found, then destroys the object.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using Chimera.UI;


using PELVAVIO.Client.Loot;

public class BasicCombatItemDisplay : BaseItemAsset
{
    private CombatLootUIElement m_combatLootUIElement = null;
    private VisualLootManager m_visualLootManager = null;
	private PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData m_item = null;

    /// <summary>
    /// Seconds before Collect runs on its own; zero or a negative value turns off auto-collection
    /// in Start.
    /// </summary>
    [SerializeField]
    protected float m_autoCollectTime = 3.0f;

    [SerializeField]
	private List<MeshRenderer> m_shinyAffetctedRenderers = new List<MeshRenderer>();

    void Start ()
    {
        if (m_autoCollectTime > 0.0f) 
        {
            // Started by name so that Collect can stop it with StopCoroutine using the same
            // string.
            StartCoroutine ("ResolveCollection");	
        }
    }

    public virtual void Collect ()
    {
        StopCoroutine("ResolveCollection");

        // The visual loot manager wins when both are set; SetItem only fetches it when the UI
        // element is missing or hidden.
        if (m_visualLootManager != null)
        {
            m_visualLootManager.AddElement(m_item, transform);
        }
        else if (m_combatLootUIElement != null)
        {
            m_combatLootUIElement.AddElement(m_item, transform);
        }

        Destroy (gameObject);
    }

	public override BaseItemAsset SetItem(PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData item)
    {
        m_item = item;

        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot != null)
        {
            m_combatLootUIElement = uiRoot.GetUIElementForState ("CombatLootDisplay") as CombatLootUIElement;
        }

        if (m_combatLootUIElement == null || m_combatLootUIElement.IsShown == false)
        {
            m_visualLootManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<VisualLootManager>();
        }

        // Only the two forced shiny sources switch SHINY_ON on; the gold or XP settings are
        // applied to each material only when a ShinyFxManager is registered.
        if (item.EquipmentSource == PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyGold || item.EquipmentSource == PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyXp)
        {
			foreach(MeshRenderer renderer in m_shinyAffetctedRenderers)
			{
				// Renderer.materials returns per-renderer material instances, so keyword changes
				// stay on this object and leave the shared material alone.
				foreach(Material mat in renderer.materials)
				{
					mat.EnableKeyword("SHINY_ON");
					mat.DisableKeyword("SHINY_OFF");

					if(DIContainer.ShinyFxManager != null)
					{
						if(item.EquipmentSource ==  PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyGold)
						{
							DIContainer.ShinyFxManager.ApplyGoldShinyEffectSettings(mat);
						}
						else
						{
							DIContainer.ShinyFxManager.ApplyXpShinyEffectSettings(mat);
						}
					}
				}
			}
        }
        else
        {
			foreach(MeshRenderer renderer in m_shinyAffetctedRenderers)
			{
				foreach(Material mat in renderer.materials)
				{
					mat.DisableKeyword("SHINY_ON");
				}
			}
        }

        return this;
    }

    public override IEnumerator ResolveCollection ()
    {
        yield return new WaitForSeconds (m_autoCollectTime);
        Collect ();
    }

    public override void FinalizeCollection()
    {
        base.FinalizeCollection();
    }

	public override PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData GetItem ()
	{
		return m_item;
	}
}
