/*
 * Round-trips the shared DTOs and balancing data through the project's protobuf model, writing and
 * reading with the same model instance. Messages are read back as their base request or response
 * type to show the model restores the derived type. An enum value outside the defined range is
 * expected to fail, and a serialized balancing container is fed to BalancingDataService to check
 * that the lists inside it survive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.DotNet.Services.Serializer;
using Chimera.Library.Components.Models;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using ProtoBuf;
using Xunit;

namespace PELVAVIO.Tests.Models
{
    public class SerializationTests
    {
        private readonly PELVAVIO.Shared.Models.Serialization m_model = new PELVAVIO.Shared.Models.Serialization();

        private byte[] ToBytes(object value)
        {
            // ToArray copies only the bytes written, not the stream's whole buffer.
            MemoryStream stream = new MemoryStream();
            m_model.Serialize(stream, value);
            return stream.ToArray();
        }

        private object FromBytes(byte[] bytes, Type type)
        {
            // A null value asks protobuf-net for a new instance of the given type rather than
            // merging into an existing one.
            return m_model.Deserialize(new MemoryStream(bytes), null, type);
        }

        [Fact]
        public void LoginRequestAndResponseRoundTripThroughTheirBaseTypes()
        {
            // Read as the base TNTBaseRequest; the cast succeeds only if the model writes and
            // restores the derived type.
            LoginRequestDTO request = (LoginRequestDTO)FromBytes(ToBytes(new LoginRequestDTO { CytavikId = "player-1", TimeZoneInfo = 2f }), typeof(TNTBaseRequest));
            Assert.Equal("player-1", request.CytavikId);
            Assert.Equal(2f, request.TimeZoneInfo);

            // Maintenance lies past the enum's first value, so it is written and read, not defaulted.
            LoginResponseDTO sent = new LoginResponseDTO { UserToken = "token", JabberPort = 5222, OperationResult = RESTResultEnum.Maintenance };
            TNTBaseResponse received = (TNTBaseResponse)FromBytes(ToBytes(sent), typeof(TNTBaseResponse));
            // IsType fails unless the derived LoginResponseDTO was rebuilt, not just its base.
            LoginResponseDTO response = Assert.IsType<LoginResponseDTO>(received);
            Assert.Equal("token", response.UserToken);
            Assert.Equal(5222, response.JabberPort);
            Assert.Equal(RESTResultEnum.Maintenance, response.OperationResult);
        }

        [Fact]
        public void EnumWireValueOutOfRangeIsRejected()
        {
            // A LoginResponseDTO (include 188, empty) whose OperationResult (field 240) is 99.
            byte[] bytes = { 0xE2, 0x0B, 0x00, 0x80, 0x0F, 99 };
            // Reading these bytes must throw rather than leave an undefined value in
            // OperationResult.
            Assert.Throws<ProtoException>(() => FromBytes(bytes, typeof(TNTBaseResponse)));
        }

        [Fact]
        public void BalancingListInsideContainerLoadsIntoBalancingDataService()
        {
            List<TimerBalancingData> timers = new List<TimerBalancingData>
            {
                new TimerBalancingData { NameId = "timer_a", Duration = 30 },
                new TimerBalancingData { NameId = "timer_b", Duration = 60, TimerType = TimerType.Calendar }
            };
            SerializedBalancingDataContainer container = new SerializedBalancingDataContainer { Version = "0001", AllBalancingData = new Dictionary<string, byte[]>() };
            // Each balancing list is stored as its own serialized bytes, keyed by the list element
            // type's full name.
            container.AllBalancingData.Add(typeof(TimerBalancingData).FullName, ToBytes(timers));

            SerializedBalancingDataContainer read = (SerializedBalancingDataContainer)FromBytes(ToBytes(container), typeof(SerializedBalancingDataContainer));
            Assert.Equal("0001", read.Version);
            // Decoding uses a separate serializer on a new model, so the inner bytes must read
            // back without the test's model instance.
            BalancingDataService balancing = new BalancingDataService().SetBalancingDataFromContainer(read, new BinarySerializerProtoBufPrecompiledImpl(new PELVAVIO.Shared.Models.Serialization()));

            Assert.Equal(60, balancing.GetBalancingDataProvider<TimerBalancingData>().GetBalancingData("timer_b").Duration);
            // Calendar was appended to TimerType after the model was generated; it has its own wire number.
            Assert.Equal(TimerType.Calendar, balancing.GetBalancingDataProvider<TimerBalancingData>().GetBalancingData("timer_b").TimerType);
            // Both timers load, so neither entry was dropped or overwritten.
            Assert.Equal(2, balancing.GetBalancingDataProvider<TimerBalancingData>().GetBalancingDataList().Count);
        }
    }
}
