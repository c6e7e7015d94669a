/*
 * Defines protobuf- and Serializable-marked data for a combat participant (a name id, position and
 * rotation vectors, a participant type and optional parameters), plus a helper that builds these
 * entries from text. The text is a list of records separated by ';', with line breaks ignored.
 * Each record holds eight comma-separated fields: name, three position floats, three rotation
 * floats and a ParticipantType name. Records with fewer than eight fields are skipped, while
 * malformed numbers or type names throw.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [Serializable]
    [ProtoContract]
    public class SerializedVector3
    {
        public SerializedVector3()
        {
            X = 0;
            Y = 0;
            Z = 0;
        }

        public SerializedVector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }


        public float m_X;
        [ProtoMember(1)]
        public float X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public float m_Y;
        [ProtoMember(2)]
        public float Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        public float m_Z;
        [ProtoMember(3)]
        public float Z
        {
            get { return m_Z; }
            set { m_Z = value; }
        }

        /// <summary>
        /// Joins the components with '/', formatting each float with the current culture, so (1.5,
        /// 0, 2) prints as 1.5/0/2 or 1,5/0/2 depending on locale.
        /// </summary>
        public override string ToString()
        {
            return X + "/" + Y + "/" + Z;
        }
    }


    [Serializable]
    [ProtoContract]
    public class CombatParticipantBalancingEntry
    {
        public string m_NameId;
        [ProtoMember(1)]
        public string NameId
        {
            get { return m_NameId; }
            set { m_NameId = value; }
        }

        public SerializedVector3 m_Position;
        [ProtoMember(2)]
        public SerializedVector3 Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public SerializedVector3 m_Rotation;
        [ProtoMember(3)]
        public SerializedVector3 Rotation
        {
            get { return m_Rotation; }
            set { m_Rotation = value; }
        }

        public ParticipantType m_ParticipantType;
        [ProtoMember(4)]
        public ParticipantType ParticipantType
        {
            get { return m_ParticipantType; }
            set { m_ParticipantType = value; }
        }

        /// <summary>
        /// Stays null unless a caller sets it; the string helper below never fills it.
        /// </summary>
        public List<string> m_OptionalParameter;
        [ProtoMember(5)]
        public List<string> OptionalParameter
        {
            get { return m_OptionalParameter; }
            set { m_OptionalParameter = value; }
        }
    }

    public class CombatParticipantBalancingEntrySerializerHelper
    {
        /// <summary>
        /// Strips CR and LF, splits on ';' while dropping empty pieces, and keeps each record that
        /// parses to a non-null entry, so short records vanish silently. A null input throws at
        /// Replace.
        /// </summary>
        public static List<CombatParticipantBalancingEntry> DeserializeCombatParticipantBalancingEntriesFromString(string serialized)
        {
            List<CombatParticipantBalancingEntry> deserializedEntries = new List<CombatParticipantBalancingEntry>();
            serialized = serialized.Replace("\r", "").Replace("\n", "");

            string[] subEntries = serialized.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var subEntry in subEntries)
            {
                if (string.IsNullOrEmpty(subEntry) == true)
                    continue;

                CombatParticipantBalancingEntry entry = DeserializeCombatParticipantBalancingEntryFromString(subEntry);
                if (entry != null)
                    deserializedEntries.Add(entry);
            }
            return deserializedEntries;
        }

        /// <summary>
        /// Empty comma fields are dropped, so a doubled comma shifts later values left. For
        /// example, "Guard,1.5,0,2,0,90,0,X" gives NameId Guard, Position 1.5/0/2 and Rotation
        /// 0/90/0, with X read as a ParticipantType name in any case. Fields past the eighth are
        /// ignored.
        /// </summary>
        public static CombatParticipantBalancingEntry DeserializeCombatParticipantBalancingEntryFromString(string serialized)
        {
            CombatParticipantBalancingEntry entry = new CombatParticipantBalancingEntry();

            string[] args = serialized.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length < 8)
                return null;

            // A fresh entry has no vectors yet, so both are created before their components are
            // written.
            if (entry.Position == null)
                entry.Position = new SerializedVector3();
            if (entry.Rotation == null)
                entry.Rotation = new SerializedVector3();

            entry.NameId = args[0].Trim();
            // float.Parse uses the invariant culture, so dot decimals are read the same on every
            // device; bad numbers throw.
            entry.Position.X = float.Parse(args[1], CultureInfo.InvariantCulture);
            entry.Position.Y = float.Parse(args[2], CultureInfo.InvariantCulture);
            entry.Position.Z = float.Parse(args[3], CultureInfo.InvariantCulture);
            entry.Rotation.X = float.Parse(args[4], CultureInfo.InvariantCulture);
            entry.Rotation.Y = float.Parse(args[5], CultureInfo.InvariantCulture);
            entry.Rotation.Z = float.Parse(args[6], CultureInfo.InvariantCulture);
            // With ignoreCase true, Enum.Parse matches names in any case and also accepts a
            // numeric string; an unknown name throws ArgumentException.
            entry.ParticipantType = (ParticipantType)Enum.Parse(typeof(ParticipantType), args[7].Trim(), true);

            return entry;
        }
    }
}
