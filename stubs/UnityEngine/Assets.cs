// Stands in for the game engine: assets by path (Resources), asset bundles, text assets and web requests
// (WWW). Resources and bundles hold what the host put in them (EngineHost.AddResource, AssetBundle.AddAsset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] m_bytes;
		private readonly string m_path;

		public TextAsset() : this(new byte[0]) { }
		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
		public TextAsset(byte[] bytes) { m_bytes = bytes ?? new byte[0]; }

		// A file of the project's folder (Application.dataPath) as the editor imports it: the file's bytes as
		// they are now (the editor reimports a file written there); none while the file is missing.
		public static TextAsset FromFile(string path)
		{
			return new TextAsset(path, true);
		}

		private TextAsset(string path, bool fromFile) : this(new byte[0]) { m_path = path; }

		private byte[] Current { get { return m_path != null && File.Exists(m_path) ? File.ReadAllBytes(m_path) : m_bytes; } }

		public byte[] bytes { get { return (byte[])Current.Clone(); } }
		public string text { get { return Encoding.UTF8.GetString(Current); } }
		public override string ToString() { return text; }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
		public Object[] allAssets { get; internal set; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return EngineHost.s_resources.TryGetValue(path, out Object o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		// Everything at path or in the folder path.
		public static Object[] LoadAll(string path)
		{
			string folder = path.TrimEnd('/') + "/";
			List<Object> list = new List<Object>();
			foreach (KeyValuePair<string, Object> e in EngineHost.s_resources)
			{
				if (e.Key == path || e.Key.StartsWith(folder, StringComparison.Ordinal) || path.Length == 0) list.Add(e.Value);
			}
			return list.ToArray();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in LoadAll(path))
			{
				if (o is T t) list.Add(t);
			}
			return list.ToArray();
		}

		public static ResourceRequest LoadAsync(string path)
		{
			// The request is complete before it is returned, unlike Unity, where LoadAsync
			// finishes on later frames.
			ResourceRequest request = new ResourceRequest { asset = Load(path) };
			request.Complete();
			return request;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}

	public class AssetBundle : Object
	{
		private readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

		// The stand-in's own: what the bundle holds.
		public void AddAsset(string assetName, Object asset) { m_assets[assetName] = asset; }

		public Object LoadAsset(string name) { return m_assets.TryGetValue(name, out Object o) ? o : null; }

		public Object[] LoadAssetWithSubAssets(string name)
		{
			Object o = LoadAsset(name);
			// Only the main asset comes back, while Unity also returns its sub-assets.
			return o == null ? new Object[0] : new[] { o };
		}

		public AssetBundleRequest LoadAssetAsync(string name)
		{
			AssetBundleRequest request = new AssetBundleRequest { asset = LoadAsset(name), allAssets = LoadAssetWithSubAssets(name) };
			request.Complete();
			return request;
		}

		public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name) { return LoadAssetAsync(name); }

		/// <summary>
		/// unloadAllLoadedObjects is ignored and the bundle is only marked destroyed, while Unity
		/// given true also destroys the objects loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
	}

	public class WWWForm
	{
		private readonly Dictionary<string, object> m_fields = new Dictionary<string, object>();

		public void AddField(string fieldName, string value) { m_fields[fieldName] = value; }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { m_fields[fieldName] = contents; }
	}

	// Fetches at once: a file path or file:// address from disk, anything else over HTTP.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private readonly byte[] m_bytes;
		private readonly AssetBundle m_bundle;

		public WWW(string url)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					// Blocks until the download ends, unlike Unity's WWW, whose constructor
					// returns at once and downloads over later frames.
					using (HttpClient client = new HttpClient()) m_bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
				}
				else
				{
					string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
					m_bytes = File.ReadAllBytes(path);
				}
			}
			catch (Exception e)
			{
				error = e.Message;
				m_bytes = new byte[0];
			}
		}

		private WWW(string url, AssetBundle bundle)
		{
			this.url = url;
			m_bytes = new byte[0];
			m_bundle = bundle;
			if (bundle == null) error = "no asset bundle at " + url;
		}

		// A bundle the host registered with EngineHost.AddResource under that address.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			// version is ignored here, while Unity compares it with the cached bundle's version.
			return new WWW(url, Resources.Load(url) as AssetBundle);
		}

		public string url { get; }
		public string error { get; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
		public AssetBundle assetBundle { get { return m_bundle; } }
		public override bool keepWaiting { get { return false; } }

		public void Dispose() { }
	}
}
