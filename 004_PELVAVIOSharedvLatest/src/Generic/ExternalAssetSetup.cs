using System;
using System.IO;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class ExternalAssetSetup
    {
        [ProtoMember(1)]
        public string AssetExternalReferenceId { get; set; }

        [ProtoMember(2)]
        public string AssetDownloadPath { get; set; }

        [ProtoMember(3)]
        public int IncrementalVersionNumber { get; set; }

        [ProtoMember(4)]
        public ExternalAssetType ExternalAssetType { get; set; }

        [ProtoMember(5)]
        public AssetLoadingStage AssetLoadingStage { get; set; }

        [ProtoMember(6)]
        public string LastChecksum { get; set; }

        private const string FileScheme = "file:";

        /// <summary>
        /// The download path, with a local file address written as "file:///path" however many
        /// slashes followed "file:" (downloads need the three).
        /// </summary>
        public string GetFilePathWithPixedFileTripleSlashes()
        {
            string path = AssetDownloadPath;
            if (string.IsNullOrEmpty(path) || !path.StartsWith(FileScheme, StringComparison.OrdinalIgnoreCase))
            {
                return path;
            }
            return FileScheme + "///" + path.Substring(FileScheme.Length).TrimStart('/');
        }

        /// <summary>
        /// False when the download path names a local file that is not there; a web address
        /// cannot be checked here and counts as present.
        /// </summary>
        public bool FileExistsCheck()
        {
            string path = AssetDownloadPath;
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (path.StartsWith(FileScheme, StringComparison.OrdinalIgnoreCase))
            {
                return File.Exists(new Uri(GetFilePathWithPixedFileTripleSlashes()).LocalPath);
            }
            if (path.Contains("://"))
            {
                return true;
            }
            return File.Exists(path);
        }
    }
}
