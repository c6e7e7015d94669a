/*
 * Lets the user pick one ResetMethod from a combo box, stores it in m_selectedResetMethod and
 * shows its name on the label. It also offers a purchase restore through the payment service.
 * Awake shows whatever value the component already holds, which is None unless one was assigned.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;

public class DebugGameStateReset : ComboBoxAction
{
    [SerializeField]
    private TMPro.TextMeshProUGUI m_label;

    public ResetMethod m_selectedResetMethod;

    public enum ResetMethod { None, YourProfile, AllProfiles, YourClan, AllClans }

    public void Awake()
    {
        m_label.text = m_selectedResetMethod.ToString();
    }

    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        // Entries are added in enum order and keyed by ToString, for example "YourClan".
        List<ResetMethod> resetItems = new List<ResetMethod>();
        resetItems.Add(ResetMethod.None);
        resetItems.Add(ResetMethod.YourProfile);
        resetItems.Add(ResetMethod.AllProfiles);				
        resetItems.Add(ResetMethod.YourClan);				
        resetItems.Add(ResetMethod.AllClans);				

        Dictionary<string, ComboBoxItemAction> actionDict = new Dictionary<string, ComboBoxItemAction>();

        foreach (ResetMethod method in resetItems)
        {
            ResetMethod data = method;

            // Choosing an entry both stores the method and updates the label, so the label names
            // the current choice.
            ComboBoxItemAction comboBox = new ComboBoxItemAction(() =>
            {
                m_selectedResetMethod = data;
                m_label.text = m_selectedResetMethod.ToString();
            });

            actionDict.Add(data.ToString(), comboBox);
        }

        return actionDict;
    }

    public void ApplyReset()
    {
        throw new System.NotSupportedException("no longer supported");
    }

    /// <summary>
    /// Hands the restore of past purchases to DIContainerHatch.PaymentService; this class does
    /// nothing with the outcome.
    /// </summary>
    public void ResetPurchase()
    {
        DIContainerHatch.PaymentService.RestorePurchases();
    }

    private void OnResetCompleted(GenericSharedDataObject genericSharedDataObject)
    {
        Chimera.UI.UIRoot.ShowToast("Generic", new Dictionary<string, string>()
        {
          {"Header", DIContainer.GetLocaService().Tr("common_toast_servererror_reset_header", "Wipe Data finished!")},
          {"Content", DIContainer.GetLocaService().Tr("common_toast_servererror_reset_desc", "Please restart the game now!")},
          {"Delay", "6"}
        });
    }
}
