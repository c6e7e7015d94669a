/*
 * Renders a set of character models into the camera's target texture and shows that texture in the
 * main RawImage and any additional ones. Each content entry is instantiated from one of two asset
 * providers, chosen by whether its model is pig data. The resulting objects are parented one per
 * slot under the asset roots, positioned by size and given shiny material settings. Position
 * dependencies are applied in a second pass. While nothing is rendered, the images show a black
 * texture.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public class TextureRenderingSetup : BaseRenderTextureSetup
{
	[SerializeField]
	private bool m_nonDynamic;

	[SerializeField]
	private List<Transform> m_AssetRoot;

	[SerializeField]
	private List<GameObject> m_fixedObjects = new List<GameObject>();

	[SerializeField]
	private bool m_renderWithShadows = true;

	[SerializeField]
	private List<RawImage> m_additionalImagesForRender = new List<RawImage>();


	/// <summary>
	/// The images stay black until a render points them at the camera's target texture.
	/// </summary>
	public override void Awake()
	{
		base.Awake();

		if (m_targetContainer != null)
			m_targetContainer.texture = Texture2D.blackTexture;
		foreach (RawImage rawImage in m_additionalImagesForRender)
		{
			rawImage.texture = Texture2D.blackTexture;
		}
	}

	protected override void RenderContentForSetup(List<ContentNameAndModelPair> contentList, RawImage targetContainer)
	{
		InitRenderSetup(targetContainer);
		// With empty content the images still point at the camera texture, but the previous models
		// stay under the asset roots and the object is not re-enabled.
		if (contentList.Count == 0)
		{
			return;
		}
		RenderTeam(contentList);
	}

	/// <summary>
	/// This also replaces m_targetContainer, so later calls to RemoveRenderTexture and
	/// InitRenderTexture act on the last container passed here. targetContainer must not be null,
	/// since its texture is set without a check.
	/// </summary>
	private void InitRenderSetup(RawImage targetContainer)
	{
		SetupTempRenderTexture();
		m_targetContainer = targetContainer;
		m_targetContainer.texture = m_renderCamera.targetTexture;
		foreach (RawImage rawImage in m_additionalImagesForRender)
		{
			rawImage.texture = m_renderCamera.targetTexture;
		}
	}

	protected override void OnValidate()
	{
		base.OnValidate();
		if (m_targetContainer != null)
			m_targetContainer.texture = m_renderCamera.targetTexture;
		foreach (RawImage rawImage in m_additionalImagesForRender)
		{
			rawImage.texture = m_renderCamera.targetTexture;
		}
	}

	public override void RemoveRenderTexture()
	{
		if (m_targetContainer != null)
			m_targetContainer.texture = Texture2D.blackTexture;
		foreach (RawImage rawImage in m_additionalImagesForRender)
		{
			rawImage.texture = Texture2D.blackTexture;
		}

		base.RemoveRenderTexture();
	}


	/// <summary>
	/// Failed lookups or instantiations are swallowed, and only created objects are kept, each
	/// paired with its content entry at the same index. For example, if the second of three entries
	/// fails, the third entry goes to slot two.
	/// </summary>
	public void RenderTeam(List<ContentNameAndModelPair> list)
	{
		List<GameObject> instantiatedObjects = new List<GameObject>();
		List<ContentNameAndModelPair> loadedContent = new List<ContentNameAndModelPair>();
		for (int i = 0; i < list.Count; i++)
		{
			GameObject gameObject = null;
			try
			{
				if (list[i].Model is PigGameData)
				{
					gameObject = (Instantiate(DIContainer.GetAssetProvider("AssetProviderPigs").GetObject(list[i].ContentName)) as GameObject);
				}
				else
				{
					gameObject = (Instantiate(DIContainer.GetAssetProvider("AssetProviderFlockers").GetObject(list[i].ContentName)) as GameObject);
				}
			}
			catch (Exception)
			{
			}
			if (gameObject != null)
			{
				// With shadows turned off, each StaticShadowController's whole GameObject is
				// destroyed, not just the component.
				if (!m_renderWithShadows)
				{
					StaticShadowController[] shadowControllers = gameObject.GetComponentsInChildren<StaticShadowController>();
					foreach (StaticShadowController shadowController in shadowControllers)
					{
						Destroy(shadowController.gameObject);
					}
				}
				instantiatedObjects.Add(gameObject);
				loadedContent.Add(list[i]);
			}
		}
		RenderTeam(instantiatedObjects, loadedContent);
	}

	/// <summary>
	/// Object i is parented under m_AssetRoot[i], so there must be at least as many roots as
	/// objects; content must line up index by index with list.
	/// </summary>
	public void RenderTeam(List<GameObject> list, List<ContentNameAndModelPair> content)
	{
		// Old children are deactivated first so they stop showing at once, as Destroy only removes
		// them at the end of the frame.
		foreach (Transform root in m_AssetRoot)
		{
			foreach (Transform child in root)
			{
				child.gameObject.SetActive(false);
				Destroy(child.gameObject);
			}
		}
		for (int i = 0; i < list.Count; i++)
		{
			Transform assetTransform = list[i].transform;
			assetTransform.parent = m_AssetRoot[i];
			AssetController assetController = assetTransform.GetComponent<AssetController>();
			ICharacter model = content[i].Model as ICharacter;
			if (assetController)
			{
				assetController.SetModel(model, null);
				ApplyPositionSetupOnSize(assetController.GetCharacterSize(), assetTransform, (model != null) ? model.CharacterAssetName : string.Empty);
			}
			else
			{
				// Objects without an AssetController are reset to the slot origin at unit scale.
				assetTransform.localPosition = Vector3.zero;
				assetTransform.localScale = Vector3.one;
			}
			if (model != null && model.IsShiny(ShinyType.Any))
			{
				SkinnedMeshRenderer[] skinnedMeshRenderers = list[i].GetComponentsInChildren<SkinnedMeshRenderer>();
				foreach (SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRenderers)
				{
					foreach (Material material in skinnedMeshRenderer.materials)
					{
						material.EnableKeyword("SHINY_ON");
						material.DisableKeyword("SHINY_OFF");
						if (DIContainer.ShinyFxManager != null)
						{
							// Gold shinies get the gold effect settings; any other shiny kind gets
							// the XP settings.
							if (model.IsShiny(ShinyType.Gold))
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
		}
		// This runs only after the first loop has parented and sized every object in the list.
		for (int j = 0; j < list.Count; j++)
		{
			Transform assetTransform = list[j].transform;
			AssetController assetController = assetTransform.GetComponent<AssetController>();
			ICharacter character = content[j].Model as ICharacter;
			if (assetController)
			{
				ApplyPositionSetupDependencies(assetController.GetCharacterSize(), assetTransform, (character != null) ? character.CharacterAssetName : string.Empty);
			}
		}
		Enable(true);
	}

	public void Enable(bool flag)
	{
		base.gameObject.SetActive(flag);
	}

	/// <summary>
	/// Only a non-dynamic setup that already has a container builds its texture here.
	/// </summary>
	public override void InitNonDynamicRenderTexture()
	{
		if (m_nonDynamic && m_targetContainer != null)
			InitRenderTexture();
	}

	public override void InitRenderTexture()
	{
		Enable(true);
		InitRenderSetup(m_targetContainer);
	}

	protected override void StopRenderContentForSetup()
	{
		// The camera is looked up before disabling, because GetComponentInChildren skips inactive
		// objects by default and would return null afterwards. It is then rendered once by hand.
		Camera childCamera = GetComponentInChildren<Camera>();
		Enable(false);
		if (childCamera != null)
		{
			childCamera.Render();
		}
	}

	/// <summary>
	/// Fixed objects come first, followed by each root's children in root order.
	/// </summary>
	protected override List<GameObject> GetRenderedContentForSetup()
	{
		List<GameObject> list = new List<GameObject>();
		list.AddRange(m_fixedObjects);
		foreach (Transform root in m_AssetRoot)
		{
			for (int j = 0; j < root.childCount; j++)
			{
				list.Add(root.GetChild(j).gameObject);
			}
		}
		return list;
	}
}
