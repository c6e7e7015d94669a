using System;
using System.Collections.Generic;
using System.Globalization;

namespace PELVAVIO.Shared.vLatest.Generic
{
    /// <summary>
    /// Reads requirements from balancing text of the form "requirementType,nameId,value;" repeated,
    /// e.g. "HaveItem,item_currency_soft,100;Level,max,10". The name may be empty ("Level,,5").
    /// </summary>
    public class RequirementSerializerHelper
    {
        public static List<Requirement> DeserializeRequirementsFromString(string serialized)
        {
            List<Requirement> deserializedRequirements = new List<Requirement>();
            if (string.IsNullOrEmpty(serialized))
                return deserializedRequirements;

            // Line breaks are removed first so entries may be wrapped over lines.
            serialized = serialized.Replace("\r", "").Replace("\n", "");

            string[] subEntries = serialized.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < subEntries.Length; index++)
            {
                // Blank or short entries return null and are skipped; an unknown requirement type
                // or a value that is no number throws.
                Requirement requirement = DeserializeSingleRequirementFromString(subEntries[index]);
                if (requirement == null)
                    continue;

                deserializedRequirements.Add(requirement);
            }
            return deserializedRequirements;
        }

        public static Requirement DeserializeSingleRequirementFromString(string serialized)
        {
            if (string.IsNullOrEmpty(serialized) || serialized.Trim().Length == 0)
                return null;

            // Empty fields are kept, so an empty name stays in its place.
            string[] args = serialized.Trim().Split(new char[] { ',' });
            if (args.Length < 3)
                return null;

            Requirement requirement = new Requirement();
            requirement.RequirementType = (RequirementType)Enum.Parse(typeof(RequirementType), args[0].Trim(), true);
            requirement.NameId = args[1].Trim();
            // The value is read with '.' as decimal point whatever the machine's culture.
            requirement.Value = float.Parse(args[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);

            return requirement;
        }
    }
}
