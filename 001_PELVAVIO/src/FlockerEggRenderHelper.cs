/*
 * Sets up how an egg model looks. SetData looks for colour words and "rare" in the asset ID, then
 * picks the "Egg_" texture for that colour from the sprite asset provider and turns the premium
 * objects on or off. SetShiny switches shiny shader keywords on the listed shiny renderers, Hatch
 * fires the animator's "Hatch" trigger, and the clan banner is shown or hidden only if one is
 * assigned. Awake caches the Animator, so Hatch depends on it having run.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public class FlockerEggRenderHelper : MonoBehaviour
{
	[SerializeField]
	private List<GameObject> m_premiumObjects;

	[SerializeField]
	private GameObject m_clanBanner;

	[SerializeField]
	private List<Renderer> m_rendererList = new List<Renderer>();

	[SerializeField]
	private List<Renderer> m_shinyRendererList = new List<Renderer>();

	private Animator m_animator;

	public void Awake()
	{
		this.m_animator = base.GetComponent<Animator>();
	}

	public void SetData(string assetID)
	{
		// The check ignores case, so an ID such as "Egg_RARE_Blue" sets the flag to true.
		bool flag = assetID.ToLower().Contains("rare");
		Texture texture = null;
		// The "as" cast gives null when the object is not a Texture.
		texture = (DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Egg_" + this.GetColor(assetID)) as Texture);
		foreach (Renderer current in this.m_rendererList)
		{
			// In Unity, .material gives each renderer its own material instance, so changing the
			// texture here does not touch the shared material.
			current.material.SetTexture("_DiffuseTex", texture);
		}
		foreach (GameObject current2 in this.m_premiumObjects)
		{
			current2.SetActive(flag);
		}
	}

	public void SetShiny(ShinyType shinyType)
	{
		// None and Any (no particular shiny kind) both take the off branch. Gold gets the gold
		// settings, and every other type gets the XP settings.
		if (shinyType != ShinyType.None && shinyType != ShinyType.Any)
		{
			foreach (Renderer current in this.m_shinyRendererList)
			{
				foreach (Material material in current.materials)
				{
					material.EnableKeyword("SHINY_ON");
					material.DisableKeyword("SHINY_OFF");
					if (DIContainer.ShinyFxManager != null)
					{
						if (shinyType == ShinyType.Gold)
						{
							DIContainer.ShinyFxManager.ApplyGoldShinyEffectSettings(material);
						}
						else
						{
							DIContainer.ShinyFxManager.ApplyXpShinyEffectSettings(material);
						}
					}
					else
					{
						Debug.LogError("ShinyFXManager not found");
					}
				}
			}
		}
		else
		{
			foreach (Renderer current2 in this.m_shinyRendererList)
			{
				foreach (Material current3 in current2.materials)
				{
					// This branch only turns off SHINY_ON and leaves SHINY_OFF as it is.
					current3.DisableKeyword("SHINY_ON");
				}
			}
		}
	}

	private string GetColor(string assetID)
	{
		// The first match wins, so an ID holding both "red" and "blue" resolves to "Red".
		if (assetID.ToLower().Contains("red"))
		{
			return "Red";
		}
		if (assetID.ToLower().Contains("yellow"))
		{
			return "Yellow";
		}
		if (assetID.ToLower().Contains("white"))
		{
			return "White";
		}
		if (assetID.ToLower().Contains("black"))
		{
			return "Black";
		}
		if (assetID.ToLower().Contains("blue"))
		{
			return "Blue";
		}
		return string.Empty;
	}

	public void Hatch()
	{
		this.m_animator.SetTrigger("Hatch");
	}

	public void SetBannerVisibility(bool visible)
	{
		// The banner is optional, so a missing one is skipped.
		if (this.m_clanBanner == null)
		{
			return;
		}
		this.m_clanBanner.SetActive(visible);
	}
}
