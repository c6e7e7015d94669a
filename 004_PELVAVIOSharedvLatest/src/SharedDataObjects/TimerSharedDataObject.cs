/*
 * Describes one named timer instance, marked Serializable and as a protobuf-net contract, by a
 * name id, a unique id, a start timestamp and a duration in seconds. The class computes no end
 * time and checks no expiry.
 */
using System;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [Serializable]
    [ProtoContract]
    public class TimerSharedDataObject
    {
        private string m_nameId;

        [ProtoMember(1)]
        public string NameId
        {
            get { return m_nameId; }
            set { m_nameId = value; }
        }

        private string m_uniqueId;

        [ProtoMember(2)]
        public string UniqueId
        {
            get { return m_uniqueId; }
            set { m_uniqueId = value; }
        }

        private long m_startTimeStamp;

        [ProtoMember(3)]
        public long StartTimeStamp
        {
            get { return m_startTimeStamp; }
            set { m_startTimeStamp = value; }
        }

        /// <summary>
        /// Only this field states its unit, seconds, so code that adds it to StartTimeStamp must
        /// bring both values to the same unit first.
        /// </summary>
        private int m_durationInSec;

        [ProtoMember(4)]
        public int DurationInSec
        {
            get { return m_durationInSec; }
            set { m_durationInSec = value; }
        }
    }
}
