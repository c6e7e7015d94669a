/*
 * Describes one perk as a protobuf contract: its type, string parameters, unlock requirements and
 * the loca and asset ids it uses. Requirements kept as text are parsed by a shared helper, which
 * returns a list for the caller to store. AppliedPerkInfo pairs a perk NameId with a float value.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class PerkBalancingData : IBalancingData
    {
        #region Properties
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public PerkType PerkType { get; set; }

        [ProtoMember(3)]
        public Dictionary<String, String> PerkParameters { get; set; }

        [ProtoMember(4)]
        public List<Requirement> UnlockRequirements { get; set; }

        [ProtoMember(5)]
        public String LocaId { get; set; } // the id for loca title: LocaId-Title; and LocaId-Description

        [ProtoMember(6)]
        public String AssetId { get; set; }

        // not serialized
        public List<Requirement> DeserializeUnlockRequirementsFromString(string serialized)
        {
            // Only returns the parsed list and leaves UnlockRequirements unchanged, so a caller
            // must assign the result.
            return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
        }
        #endregion
    }

    /// <summary>
    /// It has no ProtoContract attribute, unlike the balancing types beside it.
    /// </summary>
    public class AppliedPerkInfo
    {
        #region Properties
        public String NameId { get; set; }

        public float Value { get; set; }
        #endregion
    }
}
