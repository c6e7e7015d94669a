// Stands in for the asset download SDK (Rcs): "downloads" assets by finding them as files in a local folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Rcs
{
    /// <summary>
    /// An asset is the file in ContentDirectory whose name, with or without its extension, is the
    /// asset's name. Load hands back each asset's file path; GetChecksum gives the SHA-256 (hex)
    /// of the file as it was last loaded, or null for an asset not loaded yet. When any asset is
    /// missing, nothing is loaded and the error callback names the missing ones. Callbacks run
    /// before Load returns.
    /// ContentDirectory is a setting: the host sets it, or the environment variable
    /// RCS_ASSETS_DIR names it; else it is the nearest "001_PELVAVIO/Content" folder above the
    /// working or program directory.
    /// </summary>
    public class Assets
    {
        public const string ContentDirectoryVariable = "RCS_ASSETS_DIR";

        public enum SegmentBackend
        {
            SegmentBackendSupermoon
        }

        public enum ErrorCode
        {
            ErrorInvalidParameters,
            ErrorAssetsNotFound
        }

        public class AssetsConfiguration
        {
            public AssetsConfiguration(SegmentBackend segmentBackend)
            {
                Backend = segmentBackend;
            }

            public SegmentBackend Backend { get; private set; }
        }

        private static string s_contentDirectory;

        private readonly Dictionary<string, string> m_checksums = new Dictionary<string, string>();

        public Assets(Session session, AssetsConfiguration configuration)
        {
        }

        public static string ContentDirectory
        {
            get { return s_contentDirectory ?? (s_contentDirectory = FindContentDirectory()); }
            set { s_contentDirectory = value; }
        }

        public void Load(List<string> assetNames, Action<Dictionary<string, string>> onSuccess,
                         Action<List<string>, List<string>, ErrorCode, string> onError,
                         Action<Dictionary<string, string>, List<string>, double, double> onProgress)
        {
            if (assetNames == null || assetNames.Count == 0)
            {
                onError(assetNames ?? new List<string>(), new List<string>(), ErrorCode.ErrorInvalidParameters, "No assets named");
                return;
            }

            Dictionary<string, string> paths = new Dictionary<string, string>();
            List<string> missing = new List<string>();
            foreach (string name in assetNames)
            {
                string path = FindFile(name);
                if (path == null)
                {
                    missing.Add(name);
                }
                else
                {
                    paths[name] = path;
                }
            }
            if (missing.Count > 0)
            {
                onError(assetNames, missing, ErrorCode.ErrorAssetsNotFound,
                        "Not found in " + (ContentDirectory ?? "(no content folder)") + ": " + string.Join(", ", missing));
                return;
            }

            long bytes = 0;
            foreach (KeyValuePair<string, string> asset in paths)
            {
                byte[] content = File.ReadAllBytes(asset.Value);
                bytes += content.Length;
                m_checksums[asset.Key] = Convert.ToHexString(SHA256.HashData(content)).ToLowerInvariant();
            }
            if (onProgress != null)
            {
                onProgress(paths, new List<string>(), bytes, bytes);
            }
            onSuccess(paths);
        }

        public string GetChecksum(string assetName)
        {
            string checksum;
            return m_checksums.TryGetValue(assetName, out checksum) ? checksum : null;
        }

        private static string FindFile(string assetName)
        {
            string directory = ContentDirectory;
            if (string.IsNullOrEmpty(assetName) || directory == null || !Directory.Exists(directory))
            {
                return null;
            }
            string exact = Path.Combine(directory, assetName);
            if (File.Exists(exact))
            {
                return Path.GetFullPath(exact);
            }
            foreach (string file in Directory.GetFiles(directory))
            {
                if (Path.GetFileNameWithoutExtension(file) == assetName)
                {
                    return Path.GetFullPath(file);
                }
            }
            return null;
        }

        private static string FindContentDirectory()
        {
            string fromEnvironment = Environment.GetEnvironmentVariable(ContentDirectoryVariable);
            if (!string.IsNullOrEmpty(fromEnvironment))
            {
                return fromEnvironment;
            }
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string candidate = Path.Combine(dir.FullName, "001_PELVAVIO", "Content");
                    if (Directory.Exists(candidate))
                    {
                        return candidate;
                    }
                }
            }
            return null;
        }
    }
}
