// Stands in for the maker's library (Chimera): compresses and decompresses byte blocks.
namespace Chimera.Library.Components.Interfaces
{
    public interface ICompressionService
    {
        byte[] Compress(byte[] data);
        byte[] Decompress(byte[] compressed);
    }
}
