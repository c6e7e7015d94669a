// What the game's build would have shipped as assets, made reachable the way the client loads them:
// - the asset provider "AssetProviderInfrastructure" (a prefab in Resources/AssetProviders/ that
//   AssetManager.Awake instantiates), listing each balancing container of the content folder as an asset
//   loaded from the web (LoadingType.FromWWW). HatchAssetsLoader then asks the Rcs asset service for
//   "<name>.bytes", which the Rcs stand-in finds in its content folder (001_PELVAVIO/Content, or
//   RCS_ASSETS_DIR), and AssetManager.InitializeWWWAssets reads the file into the provider, where
//   DIContainerBalancing.Init finds every asset whose name contains "balancingdata".
// - localised texts, when the content folder holds any (Loca/loca_<language>.bytes): the resources
//   ProtobufSerializedLocaLoaderImpl reads. Without them the client shows text keys.
using System;
using System.Collections.Generic;
using System.IO;
using Bellanor.AssetManagement;
using Chimera.AssetManagement;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static class Content
	{
		public const string InfrastructureProvider = "AssetProviderInfrastructure";

		// The folder the Rcs stand-in serves assets from.
		public static string Directory
		{
			get { return Rcs.Assets.ContentDirectory; }
		}

		// Registers the asset providers and texts; returns the balancing asset names it listed.
		public static List<string> Register()
		{
			List<string> balancing = new List<string>();
			string directory = Directory;
			if (directory == null || !System.IO.Directory.Exists(directory))
			{
				Console.Error.WriteLine("example: no content folder (set " + Rcs.Assets.ContentDirectoryVariable + " or run inside the repository)");
			}
			else
			{
				foreach (string file in System.IO.Directory.GetFiles(directory, "*.bytes", SearchOption.AllDirectories))
				{
					string name = AssetName(directory, file);
					if (name.ToLowerInvariant().Contains(DIContainerBalancing.BalancingAssetNamePart))
					{
						balancing.Add(name);
					}
				}
				balancing.Sort(StringComparer.Ordinal);
				RegisterLoca(directory);
			}

			GameObject providerObject = EngineHost.CreateAsset(InfrastructureProvider);
			GenericAssetProvider provider = providerObject.AddComponent<GenericAssetProvider>();
			foreach (string name in balancing)
			{
				provider.m_AssetInfos.Add(new EditorAssetInfo
				{
					NameId = name,
					AssetLoadingType = LoadingType.FromWWW,
					Path = name,
					Extension = ".bytes"
				});
			}
			EngineHost.AddResource("AssetProviders/" + InfrastructureProvider, provider);
			return balancing;
		}

		// The asset's name is its path below the content folder without the extension, with '/' between
		// folders: the Rcs stand-in finds "<name>.bytes" there.
		private static string AssetName(string directory, string file)
		{
			string relative = Path.GetRelativePath(directory, file).Replace(Path.DirectorySeparatorChar, '/');
			return relative.Substring(0, relative.Length - Path.GetExtension(relative).Length);
		}

		private static void RegisterLoca(string directory)
		{
			string folder = Path.Combine(directory, "Loca");
			if (!System.IO.Directory.Exists(folder))
			{
				return;
			}
			foreach (string file in System.IO.Directory.GetFiles(folder, ProtobufSerializedLocaLoaderImpl.AssetNamePrefix + "*.bytes"))
			{
				string name = Path.GetFileNameWithoutExtension(file);
				TextAsset text = new TextAsset(File.ReadAllBytes(file)) { name = name };
				EngineHost.AddResource(ProtobufSerializedLocaLoaderImpl.ResourceFolder + name, text);
			}
		}
	}
}
