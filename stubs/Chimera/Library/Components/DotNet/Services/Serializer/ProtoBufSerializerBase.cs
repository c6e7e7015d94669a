// Stands in for the maker's library (Chimera): the protobuf-net serializer both serializer classes build on.
using System;
using System.IO;
using Chimera.Library.Components.Interfaces;
using ProtoBuf.Meta;

namespace Chimera.Library.Components.DotNet.Services.Serializer
{
    /// <summary>
    /// Writes and reads with the protobuf-net type model it is given; strings are the bytes in
    /// base64. A failed write is reported through LogError and thrown; a failed read is reported
    /// through LogError and gives default(T).
    /// </summary>
    public abstract class ProtoBufSerializerBase : ISerializer, IHasLogger
    {
        private readonly TypeModel m_model;

        protected ProtoBufSerializerBase(TypeModel model)
        {
            m_model = model;
        }

        public Action<string> Log { get; set; }
        public Action<string> LogError { get; set; }

        public string Serialize<T>(T obj)
        {
            return Convert.ToBase64String(SerializeToBytes(obj));
        }

        public T Deserialize<T>(string serialized)
        {
            if (string.IsNullOrEmpty(serialized))
            {
                return default(T);
            }
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(serialized);
            }
            catch (FormatException e)
            {
                ReportError("Cannot read " + typeof(T) + ": " + e.Message);
                return default(T);
            }
            return DeserializeFromBytes<T>(bytes);
        }

        public byte[] SerializeToBytes<T>(T obj)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    m_model.Serialize(stream, obj);
                    return stream.ToArray();
                }
            }
            catch (Exception e)
            {
                ReportError("Cannot write " + (obj != null ? obj.GetType() : typeof(T)) + ": " + e.Message);
                throw;
            }
        }

        public T DeserializeFromBytes<T>(byte[] serialized)
        {
            if (serialized == null)
            {
                return default(T);
            }
            try
            {
                using (MemoryStream stream = new MemoryStream(serialized))
                {
                    return (T)m_model.Deserialize(stream, null, typeof(T));
                }
            }
            catch (Exception e)
            {
                ReportError("Cannot read " + typeof(T) + ": " + e.Message);
                return default(T);
            }
        }

        private void ReportError(string message)
        {
            if (LogError != null)
            {
                LogError(message);
            }
        }
    }
}
