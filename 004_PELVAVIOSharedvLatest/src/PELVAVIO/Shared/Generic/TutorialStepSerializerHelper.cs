/*
 * Turns tutorial trigger text into TutorialTriggerSetup objects: the list method cleans the text
 * and splits it at ';', and the single-entry method splits each entry at ',', parsing the first
 * part as the trigger type and the second as the id.
 */
using System;
using System.Collections.Generic;

namespace PELVAVIO.Shared.Generic
{
    /// <summary>
    /// Reads a tutorial step's triggers from balancing text of the form "triggerType[,triggerId];"
    /// repeated, e.g. "Finish,step_intro_02;Start".
    /// </summary>
    public class TutorialStepSerializerHelper
    {
        public static List<TutorialTriggerSetup> DeserializeTutorialTriggerSetupsFromString(string serialized)
        {
            List<TutorialTriggerSetup> deserializedTriggers = new List<TutorialTriggerSetup>();
            // Null or empty text gives an empty list, never null.
            if (string.IsNullOrEmpty(serialized))
                return deserializedTriggers;

            // Removing line breaks lets the text span lines; a break inside an entry joins its
            // neighbours, so "a,\nb" reads as "a,b".
            serialized = serialized.Replace("\r", "").Replace("\n", "");

            // Dropping empty pieces means a trailing ';' or ";;" adds no entry, so "A;;B;" gives
            // two entries.
            string[] subEntries = serialized.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < subEntries.Length; index++)
            {
                // Blank entries return null and are skipped; an unknown trigger type throws.
                TutorialTriggerSetup trigger = DeserializeSingleTutorialTriggerSetupFromString(subEntries[index]);
                if (trigger == null)
                    continue;

                deserializedTriggers.Add(trigger);
            }
            return deserializedTriggers;
        }

        public static TutorialTriggerSetup DeserializeSingleTutorialTriggerSetupFromString(string serialized)
        {
            if (string.IsNullOrEmpty(serialized) || serialized.Trim().Length == 0)
                return null;

            // Empty pieces are dropped here too, so "A,,b" gives args ["A","b"]; parts after the
            // second are ignored.
            string[] args = serialized.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            TutorialTriggerSetup trigger = new TutorialTriggerSetup();
            // The third argument ignores case, so the type name may be written in any case.
            trigger.TriggerType = (TutorialStepTriggerType)Enum.Parse(typeof(TutorialStepTriggerType), args[0].Trim(), true);
            // An entry without an id part gets an empty id, not null.
            trigger.TriggerId = args.Length > 1 ? args[1].Trim() : string.Empty;

            return trigger;
        }
    }
}
