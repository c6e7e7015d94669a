/*
 * Maps character size types to a uniform UI scale set in the inspector; GetCharacterUiScaleBySize
 * returns the first matching entry's scale.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.UI;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace Chimera.UI
{
    [System.Serializable]
    public class CharacterUIScaleBySize
    {
        public CharacterSizeType SizeType;
        public float UniformUIScale;
    }

    public class UIGlobalVariables : MonoBehaviour
    {
        [SerializeField] public List<CharacterUIScaleBySize> m_CharacterUiScaleBySizes = new List<CharacterUIScaleBySize>();

        public float GetCharacterUiScaleBySize(CharacterSizeType sizeType)
        {
            foreach (CharacterUIScaleBySize item in m_CharacterUiScaleBySizes)
            {
                if (item.SizeType == sizeType)
                {
                    return item.UniformUIScale;
                }
            }
            // With no matching entry the UI is left unscaled.
            return 1f;
        }
    }
}
