/*
 * Serializable record of how a UI state's level loads: state and level names, load flags, loading
 * state, root object and scene type.
 */
using System;
using UnityEngine;

namespace Chimera.UI
{
    [Serializable]
    public class UILoadingInfo
    {
        public string m_StateName = string.Empty;
        public string m_LevelName = string.Empty;
        public bool m_LoadAsynch;
        public bool m_BlockingLoad;
        public UILoadingState m_LoadingState;
        public GameObject m_LevelRootObject;
        public UISceneType m_UiSceneType;
    }
}
