/*
 * Lists dialog sequences whose NameId starts with "dialog_story" in a combo box under a shortened
 * name, and shows the chosen one through UIRoot.ShowDialogSequence. The shortened name drops the
 * first 13 characters of the NameId, and ShowDialogSequence puts the "dialog_story_" prefix back
 * before showing it.
 */
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public class DebugDialogLoader : ComboBoxAction
{
    [SerializeField]
    private TMPro.TextMeshProUGUI m_label;

    public void Awake()
    {
        m_label.text = "Select Dialog Id";
    }


    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        List<DialogSequenceBalancingData> dialogBalancings = new List<DialogSequenceBalancingData>();

        foreach (DialogSequenceBalancingData ddb in DIContainerBalancing.DialogSequenceBalancingDataProvider.GetBalancingDataList())
        {
            dialogBalancings.Add(ddb);
        }

        //create dictionary of button actions
        Dictionary<string, ComboBoxItemAction> actionDict = new Dictionary<string, ComboBoxItemAction>();

        foreach (DialogSequenceBalancingData balancing in dialogBalancings)
        {
            DialogSequenceBalancingData data = balancing;

            //only load dialog_story
            if (!data.NameId.StartsWith("dialog_story"))
            {
                continue;
            }

            // For example, "dialog_story_intro" becomes "intro", which ShowDialogSequence turns
            // back into "dialog_story_intro". Two NameIds that shorten to the same name would make
            // Add throw.
            string name = data.NameId.Remove(0, 13);

            ComboBoxItemAction comboBox = new ComboBoxItemAction(
             () => ShowDialogSequence(name));
            actionDict.Add(name, comboBox);
        }

        return actionDict;
    }

    public void ShowDialogSequence(string dialogId)
    {
        UIRoot.ShowDialogSequence("dialog_story_" + dialogId, null);
    }
}
