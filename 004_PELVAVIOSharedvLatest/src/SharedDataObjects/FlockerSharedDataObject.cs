using ProtoBuf;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    /// <summary>
    /// Field numbers 1 to 11 are the wire format, and the copy constructor below must list every
    /// one of them.
    /// </summary>
    [ProtoContract]
    public class FlockerSharedDataObject : IInventoryItemSharedDataObject
    {
        /// <summary>
        /// Name of the flocker
        /// </summary>
        [ProtoMember(1)]
        public string NameId
        {
            get;
            set;
        }

        [ProtoMember(2)]
        public int Value
        {
            get;
            set;
        }

        /// <summary>
        /// Level of the flocker
        /// </summary>
        [ProtoMember(3)]
        public int Level
        {
            get;
            set;
        }

        /// <summary>
        /// Flocker unique id
        /// </summary>
        [ProtoMember(4)]
        public int UniqueId
        {
            // Unlike the clan id, this id is an int.
            get;
            set;
        }

        [ProtoMember(5)]
        public bool IsNew
        {
            get;
            set;
        }

        /// <summary>
        /// Has the flocker the shiny property (can only drop during golden tickets)
        /// </summary>
        [ProtoMember(6)]
        public bool IsShinyExp
        {
            get;
            set;
        }

        /// <summary>
        /// Has the flocker the golden property (can only drop during golden tickets)
        /// </summary>
        [ProtoMember(7)]
        public bool IsShinyGold
        {
            get;
            set;
        }

        /// <summary>
        /// Experience for leveling!
        /// </summary>
        [ProtoMember(8)]
        public int Experience
        {
            get;
            set;
        }

        /// <summary>
        /// It can be prestiged a limited amount of times, this equals to last one =)
        /// </summary>
        [ProtoMember(9)]
        public int PrestigeLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Again, xp count towards next level!
        /// </summary>
        [ProtoMember(10)]
        public int PrestigeExperience
        {
            get;
            set;
        }

        /// <summary>
        /// Skill level of the flocker
        /// </summary>
        [ProtoMember(11)]
        public int SkillLevel
        {
            get;
            set;
        }

        /// <summary>
        /// An explicit parameterless constructor is required because the copy constructor removes
        /// the implicit one, and protobuf-net needs one to create instances.
        /// </summary>
        public FlockerSharedDataObject()
        {

        }

        /// <summary>
        /// This copies every serialized property one by one, so a newly added ProtoMember must also
        /// be added here or copies lose it. A null rhs throws.
        /// </summary>
        public FlockerSharedDataObject(FlockerSharedDataObject rhs)
        {
            NameId = rhs.NameId;
            Value = rhs.Value;
            Level = rhs.Level;
            UniqueId = rhs.UniqueId;
            IsNew = rhs.IsNew;
            IsShinyExp = rhs.IsShinyExp;
            IsShinyGold = rhs.IsShinyGold;
            Experience = rhs.Experience;
            PrestigeLevel = rhs.PrestigeLevel;
            PrestigeExperience = rhs.PrestigeExperience;
            SkillLevel = rhs.SkillLevel;
        }
    }
}
