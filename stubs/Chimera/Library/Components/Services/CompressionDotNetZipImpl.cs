// Stands in for the maker's library (Chimera): gzip compression, here over System.IO.Compression.
using System.IO;
using System.IO.Compression;
using Chimera.Library.Components.Interfaces;

namespace Chimera.Library.Components.Services
{
    public class CompressionDotNetZipImpl : ICompressionService
    {
        public byte[] Compress(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(output, CompressionLevel.Optimal, true))
                {
                    gzip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public byte[] Decompress(byte[] compressed)
        {
            using (MemoryStream input = new MemoryStream(compressed))
            using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
