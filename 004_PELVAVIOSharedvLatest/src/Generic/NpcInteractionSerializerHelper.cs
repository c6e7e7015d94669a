/*
 * Turns balancing text into NpcInteractionList objects in three steps. The outer method splits
 * lists on ';', the list method splits interactions on ',', and the setup method reads each
 * "type:parameter" into an NpcInteractionSetup. A list without setups is dropped at the list step,
 * so callers only receive lists holding at least one setup. No state is kept between calls.
 */
using System;
using System.Collections.Generic;

namespace PELVAVIO.Shared.vLatest.Generic
{
    /// <summary>
    /// Reads NPC interaction lists from balancing text: lists are separated by ';', the
    /// interactions of a list by ',', and each interaction is "type[:parameter]", e.g.
    /// "SendLootMessage:loot_npc_gift,SetAnimationTrigger:wave;OpenDialog:dialog_npc_hint".
    /// </summary>
    public class NpcInteractionSerializerHelper
    {
        public static List<NpcInteractionList> DeserializeNpcInteractionEntriesFromString(string serialized)
        {
            List<NpcInteractionList> deserializedLists = new List<NpcInteractionList>();
            if (string.IsNullOrEmpty(serialized))
                return deserializedLists;

            // Line breaks are removed first, so one list may be written across several lines.
            serialized = serialized.Replace("\r", "").Replace("\n", "");

            string[] subEntries = serialized.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < subEntries.Length; index++)
            {
                NpcInteractionList interactionList = DeserializeSingleNpcInteractionListFromString(subEntries[index]);
                // Lists without any interaction are skipped.
                if (interactionList == null)
                    continue;

                deserializedLists.Add(interactionList);
            }
            return deserializedLists;
        }

        public static NpcInteractionList DeserializeSingleNpcInteractionListFromString(string serialized)
        {
            if (string.IsNullOrEmpty(serialized))
                return null;

            NpcInteractionList interactionList = new NpcInteractionList();
            interactionList.InteractionSetups = new List<NpcInteractionSetup>();
            // RemoveEmptyEntries drops empty pieces such as those from ",,", but pieces made only
            // of spaces survive and are caught below.
            string[] args = serialized.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string arg in args)
            {
                // A piece made only of spaces would otherwise reach Enum.Parse as an empty name
                // and throw.
                if (arg.Trim().Length == 0)
                    continue;

                interactionList.InteractionSetups.Add(DeserializeSingleNpcInteractionSetupFromString(arg));
            }
            // Returning null instead of an empty list is what lets the outer loop skip it; for
            // example " , " trims to "," and yields no setups.
            return interactionList.InteractionSetups.Count > 0 ? interactionList : null;
        }

        /// <summary>
        /// Splits "Type:parameter"; without a colon the parameter is empty. An unknown type name
        /// throws.
        /// </summary>
        public static NpcInteractionSetup DeserializeSingleNpcInteractionSetupFromString(string serialized)
        {
            // A limit of 2 splits at the first colon only, so "OpenDialog:a:b" keeps "a:b" as the
            // parameter.
            string[] args = serialized.Trim().Split(new char[] { ':' }, 2);

            NpcInteractionSetup setup = new NpcInteractionSetup();
            // Because ignoreCase is true, "opendialog" also matches; a numeric string parses too,
            // even one that names no defined member.
            setup.InteractionType = (NpcInteractionType)Enum.Parse(typeof(NpcInteractionType), args[0].Trim(), true);
            // Without a colon this is an empty string, never null.
            setup.InteractionParameter = args.Length > 1 ? args[1].Trim() : string.Empty;

            return setup;
        }
    }
}
