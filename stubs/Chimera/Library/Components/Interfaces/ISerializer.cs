// Stands in for the maker's library (Chimera): turns objects into strings or bytes and back.
namespace Chimera.Library.Components.Interfaces
{
    public interface ISerializer
    {
        string Serialize<T>(T obj);

        /// <summary>The object read from the string, or default(T) when it cannot be read.</summary>
        T Deserialize<T>(string serialized);

        byte[] SerializeToBytes<T>(T obj);

        /// <summary>The object read from the bytes, or default(T) when they cannot be read.</summary>
        T DeserializeFromBytes<T>(byte[] serialized);
    }
}
