/*
 * Serializable record of how one asset is identified, located and loaded, plus a ScriptableObject
 * that carries raw bytes alongside text.
 */
using UnityEngine;
using System;
using Chimera.AssetManagement;

namespace Bellanor.AssetManagement
{
	[Serializable]
	public class EditorAssetInfo
	{
		public string NameId;
		public LoadingType AssetLoadingType;
		public string Path;
		public UnityEngine.Object AssetLink;
		public string Extension;
		public string MainAssetName;
	}

    public class UnityTextObject : ScriptableObject
    {
        public byte[] Data;
        public string Text;
    }
}
