/*
 * Maps sprites onto mesh materials so that a sprite's region of its atlas texture drives a
 * material's texture, offset and scale, and lets sprites and colours be swapped by numbered id.
 * The component initializes every mapping in Start, then forwards SetSprite and SetColor to each
 * mapping whose identifier matches. A mapping first resolves its target material from a renderer
 * slot, then writes the sprite's normalized rect into that material's texture offset and scale.
 * SetColor needs that material, so Initialize must run before it.
 */
using System.Collections.Generic;
using UnityEngine;

    public class TextureFromSprite : MonoBehaviour
    {
        [SerializeField]
        private List<TextureFromSpriteMapping> m_mappings;

        public void Start()
        {
            foreach (var mapping in m_mappings)
            {
                if(mapping != null)
                    mapping.Initialize();
            }
        }

        public void SetSprite(string identifier, int index)
        {
            foreach (var mapping in m_mappings)
            {
                // Every mapping with a matching identifier is updated, so duplicate identifiers
                // all change together.
                if (mapping == null || !mapping.m_Identifier.Equals(identifier)) continue;

                mapping.SetSprite(index);
            }
        }

        public void SetColor(string identifier, int index)
        {
            foreach (var mapping in m_mappings)
            {
                if (mapping == null || !mapping.m_Identifier.Equals(identifier)) continue;

                mapping.SetColor(index);
            }
        }

    }

    [System.Serializable]
    public class TextureFromSpriteMapping
    {
        public string m_Identifier;

        public string m_SpriteBaseId;

        public string m_ColorBaseId;

        [Space(5)]
        public Sprite m_sprite;

        public MeshRenderer m_targetRenderer;
        public int m_targetMaterialIndex;

        public Material m_targetMaterial;

        public void Initialize()
        {
            // Reading materials gives this renderer its own material instances, so later changes
            // touch only this renderer; an out-of-range index leaves the serialized
            // m_targetMaterial in place.
            if (m_targetRenderer != null && 0 <= m_targetMaterialIndex && m_targetMaterialIndex < m_targetRenderer.materials.Length)
            {
                m_targetMaterial = m_targetRenderer.materials[m_targetMaterialIndex];
            }
            AttachSpriteToMaterial();
        }


        // use texture coordinates from sprite as uv coordinates for texture transform
        public void AttachSpriteToMaterial()
        {
            Vector4 textureData = GetTextureFromSprite(m_sprite);

            if (m_sprite != null && m_targetMaterial != null)
            {
                // _DiffuseTex takes priority; _MainTex is written only when the shader lacks
                // _DiffuseTex.
                if (m_targetMaterial.HasProperty("_DiffuseTex"))
                {
                    m_targetMaterial.SetTexture("_DiffuseTex", m_sprite.texture);
                    m_targetMaterial.SetTextureOffset("_DiffuseTex", new Vector2(textureData.x, textureData.y));
                    m_targetMaterial.SetTextureScale("_DiffuseTex", new Vector2(textureData.z, textureData.w));
                }
                else if (m_targetMaterial.HasProperty("_MainTex"))
                {
                    m_targetMaterial.SetTexture("_MainTex", m_sprite.texture);
                    m_targetMaterial.SetTextureOffset("_MainTex", new Vector2(textureData.x, textureData.y));
                    m_targetMaterial.SetTextureScale("_MainTex", new Vector2(textureData.z, textureData.w));
                }
            }
        }

        public Vector4 GetTextureFromSprite(Sprite sprite)
        {
            if (sprite != null)
            {
                // Example: a 128×64 rect at (128, 0) in a 512×256 texture gives (0.25, 0, 0.25,
                // 0.25). A sprite as wide as its texture is treated as covering all of it.
                if (sprite.rect.width != sprite.texture.width)
                {
                    Vector4 finalFraction = new Vector4(sprite.rect.x / sprite.texture.width,
                        sprite.rect.y / sprite.texture.height,
                        sprite.rect.width / sprite.texture.width,
                        sprite.rect.height / sprite.texture.height);

                    return finalFraction;
                }
            }

            return new Vector4(0, 0, 1, 1);
        }

        public void SetSprite(int index)
        {
            // Ids are the base id plus a two-digit index, so index 3 gives base + "03". A missing
            // id falls back to "01", and if that is missing too, nothing changes.
            Sprite sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_SpriteBaseId + index.ToString("00")) as Sprite;
            if (sprite == null)
            {
                sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_SpriteBaseId + "01") as Sprite;
            }
            if(sprite == null)
            {
                return;
            }
            // The previous sprite is destroyed and a new copy is instantiated, so the mapping owns
            // the sprite it holds.
            if (m_sprite != null)
            {
                GameObject.Destroy(m_sprite);
            }
            m_sprite = GameObject.Instantiate(sprite);
            AttachSpriteToMaterial();
        }

        public void SetColor(int index)
        {
            ColorData colorData;
            if (m_targetMaterial == null)
            {
                return;
            }
            // This uses the same two-digit lookup and "01" fallback as SetSprite; if neither is
            // found, the colour is left as is.
            if (!ColorReferencesAccessor.m_ColorReferences.TryGetData(m_ColorBaseId + index.ToString("00"), out colorData))
            {
                if (!ColorReferencesAccessor.m_ColorReferences.TryGetData(m_ColorBaseId + "01", out colorData))
                {
                    return;
                }
            }
            m_targetMaterial.SetColor("_DiffuseColor", colorData.m_Color);
        }
    }
