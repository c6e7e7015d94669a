/*
 * Builds a loot preview for a scout hotspot by turning generated loot into sprites on serialized
 * UI image slots. FillCustomSlots stores the hotspot and derives m_regionColor from an ancestor
 * transform's name. It then applies the region egg sprite and either shows only the key piece
 * slots or generates loot. The loot path splits drop results by name into evolution-material and
 * special lists, which go to sprite slots, plus egg and chest counts that toggle slots.
 * m_regionColor feeds both SetEggTextures and ReplaceTagsInId, and m_assetProvider must be set
 * before SetImageList reads it.
 */
using System.Collections.Generic;
using PELVAVIO.Shared;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LootPreviewContainer
{
    public string Name = string.Empty;

    [SerializeField]
    List<Image> m_chestSlots;
    [SerializeField]
    List<Image> m_SpecialSlots;
    [SerializeField]
    List<Image> m_EggSlots;
    [SerializeField]
    List<Image> m_EvolutionMateriallots;
    [SerializeField]
    List<Image> m_DungeonKeyPiece;

    private ScoutTargetHotspotMarker m_hotspotMarker;
    private RegionColor m_regionColor;
    private string m_assetProvider;


    /// <summary>
    /// Numbering starts at 1, so Any is 1 and Yellow through Red are 2 to 6. GetRegionColor casts a
    /// parsed name suffix straight to this type, and ReplaceTagsInId relies on values 2 to 6 being
    /// the concrete colours.
    /// </summary>
    public enum RegionColor
    {
        Any = 1,
        Yellow,
        Blue,
        Black,
        White,
        Red
    }

    /// <summary>
    /// Region colour is resolved before SetEggTextures runs, because the egg sprite name is built
    /// from it.
    /// </summary>
    public void FillCustomSlots(ScoutTargetHotspotMarker hotspot, List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> lootTable, string assetProvider = "AssetProviderSprites", Dictionary<string, string> assetReplacementTags = null)
    {
        m_hotspotMarker = hotspot;
        m_regionColor = GetRegionColor(hotspot);
        SetEggTextures();
        m_assetProvider = assetProvider;

        // A null hotspot, PvP or Arena mission shows only the key piece slots and returns before
        // any loot is generated, so the other slot groups keep their earlier sprites.
        if (m_hotspotMarker == null || m_hotspotMarker.Model.BalancingData.MissionType == PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.PvP ||
            m_hotspotMarker.Model.BalancingData.MissionType == PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Arena)
        {
            EnableKeyPiece(true);
            return;
        }
        else
        {
            EnableKeyPiece(false);
        }  

        var loot = DIContainerLogic.LootService.GenerateLoot(lootTable, 0, DIContainer.Player);

        // Each loot result can expand to several candidate ids through ReplaceTagsInId, so these
        // lists may be longer than the loot list.
        var evolutionMaterialIds = ParseAssetsForEvolutionMaterials(loot, assetReplacementTags);
        SetImageList(evolutionMaterialIds, m_EvolutionMateriallots);

        var specialIds = ParseAssetsForSpecialLoot(loot, assetReplacementTags);
        SetImageList(specialIds, m_SpecialSlots);

        // Egg and chest slots are driven by counts or indices taken from the loot values, not by
        // sprites.
        SetEggImages(GetEggIndex(loot));
        SetChestImage(GetChestIndex(loot));
    }

    /// <summary>
    /// Set egg texture color based on hotspot location
    /// </summary>
    private void SetEggTextures()
    {
        // If the sprite is missing, the egg slots keep whatever sprite they already had.
        var image = DIContainer.GetAssetProvider("AssetProvidersprites").GetObject("StartCombat_Egg_" + m_regionColor) as Sprite;
        if (image == null)
        {
            return;
        }
        foreach (var slot in m_EggSlots)
        {
            slot.sprite = image;
        }
    }

    /// <summary>
    /// Passing true shows the key pieces and hides every other slot group; passing false does the
    /// reverse.
    /// </summary>
    private void EnableKeyPiece(bool flag)
    {
        foreach (var slot in m_DungeonKeyPiece)
        {
            slot.gameObject.SetActive(flag);
        }

        foreach (var slot in m_chestSlots)
        {
            slot.gameObject.SetActive(!flag);
        }

        foreach (var slot in m_SpecialSlots)
        {
            slot.gameObject.SetActive(!flag);
        }

        foreach (var slot in m_EggSlots)
        {
            slot.gameObject.SetActive(!flag);
        }

        foreach (var slot in m_EvolutionMateriallots)
        {
            slot.gameObject.SetActive(!flag);
        }
    }

    /// <summary>
    /// Shows the first index egg slots. For example, index 3 over five slots shows slots 0 to 2,
    /// and index 0 hides them all.
    /// </summary>
    private void SetEggImages(int index)
    {
        for (int i = 0; i < m_EggSlots.Count; i++)
        {
            m_EggSlots[i].gameObject.SetActive(i < index);
        }
    }

    /// <summary>
    /// Shows only the slot at position index minus one. For example, index 2 shows slot 1, and
    /// index 0 or any index past the list hides every chest slot.
    /// </summary>
    private void SetChestImage(int index)
    {
        for (int i = 0; i < m_chestSlots.Count; i++)
        {
            m_chestSlots[i].gameObject.SetActive((i + 1) == index);
        }
    }

    int GetEggIndex(List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> loot)
    {
        // When several egg results match, the value of the last one wins; with no match the result
        // is 0.
        int eggIndex = 0;
        foreach (var result in loot)
        {
            if (result.NameId.Contains("Icon_Loot_Egg_"))
            {
                eggIndex =  result.Value;
            }
        }
        return eggIndex;
    }

    int GetChestIndex(List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> loot)
    {
        int chestIndex = 0;
        foreach (var result in loot)
        {
            if (result.NameId.Contains("item_cont_chest_"))
            {
                chestIndex =  result.Value;
            }
        }
        return chestIndex;
    }

    /// <summary>
    /// Collects every result that is not an evolution material, chest or egg, so any unrecognised
    /// loot counts as special.
    /// </summary>
    List<string> ParseAssetsForSpecialLoot(List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> loot, Dictionary<string, string> assetReplacementTags = null)
    {
        List<string> realAssetIds = new List<string>();

        foreach (var result in loot)
        {
            if (result.NameId.Contains("Icon_Currency_EvoMaterial_") ||
                result.NameId.Contains("item_cont_chest_") ||
                result.NameId.Contains("Icon_Loot_Egg_"))
            {
                continue;
            }

            realAssetIds.AddRange(ReplaceTagsInId(result.NameId, assetReplacementTags));
        }
        return realAssetIds;
    }

    List<string> ParseAssetsForEvolutionMaterials(List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> loot, Dictionary<string, string> assetReplacementTags = null)
    {
        List<string> realAssetIds = new List<string>();

        foreach (var result in loot)
        {       
            if (result.NameId.Contains("Icon_Currency_EvoMaterial_"))
            {
                realAssetIds.AddRange(ReplaceTagsInId(result.NameId, assetReplacementTags));
            }
        }
        return realAssetIds;
    }

    /// <summary>
    /// Sprites are loaded in id order, and missing assets stay in the list as null entries. The
    /// list is shuffled, then dealt round-robin over the slots. For example, two sprites A and B
    /// over five slots give A B A B A. Null slots are skipped without consuming a sprite, and a
    /// slot that receives a null sprite is hidden.
    /// </summary>
    private void SetImageList(List<string> realAssetIds, List<Image> imageList)
    {
        List<Sprite> images = new List<Sprite>();
        foreach(string assetId in realAssetIds)
        {
            Sprite sprite =  DIContainer.GetAssetProvider(m_assetProvider).GetObject(assetId) as Sprite;
            images.Add(sprite);
        }

        // Only an empty id list reaches this branch, since ids whose sprite is missing still add
        // an entry.
        if (images.Count == 0)
        {
            HideCustomSlots(imageList);
            return;
        }

        images.Shuffle();

        int spriteIndex = 0;
        for (int i = 0; i < imageList.Count; ++i)
        {
            if (imageList[i] == null)
            {
                continue;
            }

            //Loop the sprites
            if (spriteIndex >= images.Count)
            {
                spriteIndex = 0;
            }

            imageList[i].sprite = images[spriteIndex];
            //Handle case where we did not find one of the images
            if (imageList[i].sprite == null)
            {
                imageList[i].gameObject.SetActive(false);
            }
            else
            {
                imageList[i].gameObject.SetActive(true);
            }
            //Handle cases where images don't fill all image slots
            spriteIndex++;
        }
    }

    public void HideCustomSlots(List<Image> imageList)
    {
        for (int i = 0; i < imageList.Count; ++i)
        {
            imageList[i].gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Replace any template tags in the real assetId
    /// Replaces {region} with the region color name
    /// Returns list of all options depending on the asset id. For example
    /// vpr_ui_popup_Foe_Details_BG_{region} gives a list of 5 id's containing all the region options
    /// that you can cyle between
    /// </summary>
    List<string> ReplaceTagsInId(string id, Dictionary<string, string> tags)
    {
        // The untouched id is the default when the id has no {region} tag.
        List<string> assets = new List<string>();
        assets.Add(id);

        //Replace region tags
        if (id.Contains("{region}"))
        {
            // For Any, the tag expands to one id per concrete colour. For example, "bg_{region}"
            // yields bg_Yellow through bg_Red, five ids.
            if (m_regionColor == RegionColor.Any)
            {
                // Loops i from 2 to the number of enum names (6), covering Yellow through Red.
                for (int i = 2; i <= System.Enum.GetNames(typeof(RegionColor)).Length; ++i)
                {
                    assets.Add(id.Replace("{region}", GetRegionSuffix((RegionColor)i)));
                }
            }
            else
            {
                assets.Add(id.Replace("{region}", GetRegionSuffix(m_regionColor)));
            }
            // Drops the raw templated id so only the resolved variants remain.
            assets.RemoveAt(0);
        }

        //Shuffle if there were more than one asset option
        if (assets.Count > 0)
        {
            assets.Shuffle<string>();
        }

        //Replace other tags
        if (tags != null)
        {
            // Custom tags are replaced after shuffling and in dictionary order, so one
            // replacement's output can be matched by a later key.
            for (int i = 0; i < assets.Count; ++i)
            { 
                foreach (System.Collections.Generic.KeyValuePair<string, string> entry in tags)
                {
                    //Example, replace tag {country} with værsgo
                    assets[i] = assets[i].Replace(entry.Key, entry.Value);
                }
            }

        }
        return assets;
    }

    private string GetRegionSuffix(RegionColor region)
    {
        return region.ToString();
    }

    /// <summary>
    /// Walks up from the hotspot's own transform to the first object whose name contains "Region".
    /// It then parses the text after the last underscore. For example, "Map_Region_4" gives 4,
    /// which is Black.
    /// </summary>
    private RegionColor GetRegionColor(ScoutTargetHotspotMarker hotspot)
    {
        if(hotspot == null)
        {
            return RegionColor.Any;
        }

        Transform parent = hotspot.transform;

        // If no ancestor matches, this placeholder fails to parse and the method falls back to
        // Any.
        string regionText = "N/A";
        //Traverse the parents until we find one with a region in the name
        while (parent != null)
        {
            if (parent.name.Contains("Region"))
            {
                regionText = parent.name;
                break;
            }
            parent = parent.parent;
        }

        string[] regionParts = regionText.Split('_');
        int regionIndex = 0;

        // A name with no underscore is parsed whole. Any integer is cast without a range check, so
        // values outside 1 to 6 produce an unnamed colour.
        if (int.TryParse(regionParts[regionParts.Length - 1], out regionIndex))
        {
            return (RegionColor)regionIndex;
        }

        return RegionColor.Any;
    }
}
