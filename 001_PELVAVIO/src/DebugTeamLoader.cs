/*
 * Debug combo-box action that swaps the player's combat team for one of several fixed five-member
 * line-ups and restarts play. Awake fetches the shared CoreGamePlayBase from
 * MonoBehaviourRegistry. Each ComboBoxItem_Team_ method builds a list of five flocker name IDs and
 * starts the team's Setup coroutine with it. It then writes the choice into the label and calls
 * RestartGameLoop. The combo box gets its items from GetAllItemActionsFromMethods in the
 * ComboBoxAction base.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;

public class DebugTeamLoader : ComboBoxAction
{
    #region Combat Team parmaters
    /// <summary>
    /// Cached in Awake; every team method dereferences it, so none may run before Awake has
    /// assigned it.
    /// </summary>
    private CoreGamePlayBase m_coreGame;
    [SerializeField] private TMPro.TextMeshProUGUI m_label;
    #endregion

    public void Awake()
    {
        m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

    }
    /// <summary>
    /// Red line-up: five copies of one ID. Setup runs as a coroutine on this component, so only its
    /// part up to its first yield has run before the label changes and RestartGameLoop is called.
    /// </summary>
    public void ComboBoxItem_Team_Red()
    {
        List<string> strings = new List<string> { 
            "flocker_02dummy",
            "flocker_02dummy",
            "flocker_02dummy",
            "flocker_02dummy",
            "flocker_02dummy" };
        // The name ID list is the only argument that differs between the team methods; selected
        // flocker list and inventory always come from the current player.
        StartCoroutine(m_coreGame.m_PlayerFlockerTeam.Setup(DIContainer.Player.SelectedFlockerList, DIContainer.Player.Inventory, true, coopPartner: null, flockerNameIDList: strings, persitentCombatContainer: null));
        m_label.text = "Red";
        m_coreGame.RestartGameLoop();
    }
    public void ComboBoxItem_Team_Yellow()
    {
        List<string> strings = new List<string> {
            "flocker_05dummy",
            "flocker_05dummy",
            "flocker_05dummy",
            "flocker_05dummy",
            "flocker_05dummy" };

        StartCoroutine(m_coreGame.m_PlayerFlockerTeam.Setup(DIContainer.Player.SelectedFlockerList, DIContainer.Player.Inventory, true, coopPartner: null, flockerNameIDList: strings, persitentCombatContainer: null));
        m_label.text = "Yellow";
        m_coreGame.RestartGameLoop();
    }
    public void ComboBoxItem_Team_Blue()
    {
        List<string> strings = new List<string> {
            "flocker_01dummy",
            "flocker_01dummy",
            "flocker_01dummy",
            "flocker_01dummy",
            "flocker_01dummy" };

        StartCoroutine(m_coreGame.m_PlayerFlockerTeam.Setup(DIContainer.Player.SelectedFlockerList, DIContainer.Player.Inventory, true, coopPartner: null, flockerNameIDList: strings, persitentCombatContainer: null));
        m_label.text = "Blue";
        m_coreGame.RestartGameLoop();
    }
    public void ComboBoxItem_Team_White()
    {
        List<string> strings = new List<string> {
            "flocker_03dummy",
            "flocker_03dummy",
            "flocker_03dummy",
            "flocker_03dummy",
            "flocker_03dummy" };

        StartCoroutine(m_coreGame.m_PlayerFlockerTeam.Setup(DIContainer.Player.SelectedFlockerList, DIContainer.Player.Inventory, true, coopPartner: null, flockerNameIDList: strings, persitentCombatContainer: null));
        m_label.text = "White";
        m_coreGame.RestartGameLoop();
    }
    public void ComboBoxItem_Team_Black()
    {
        List<string> strings = new List<string> {
            "flocker_04dummy",
            "flocker_04dummy",
            "flocker_04dummy",
            "flocker_04dummy",
            "flocker_04dummy" };

        StartCoroutine(m_coreGame.m_PlayerFlockerTeam.Setup(DIContainer.Player.SelectedFlockerList, DIContainer.Player.Inventory, true, coopPartner: null, flockerNameIDList: strings, persitentCombatContainer: null));
        m_label.text = "Black";
        m_coreGame.RestartGameLoop();
    }
    /// <summary>
    /// Mixed line-up: one of each of the five IDs used by the other methods, in order 01 to 05.
    /// </summary>
    public void ComboBoxItem_Team_Mixed()
    {
        List<string> strings = new List<string> {
            "flocker_01dummy",
            "flocker_02dummy",
            "flocker_03dummy",
            "flocker_04dummy",
            "flocker_05dummy" };

        StartCoroutine(m_coreGame.m_PlayerFlockerTeam.Setup(DIContainer.Player.SelectedFlockerList, DIContainer.Player.Inventory, true, coopPartner: null, flockerNameIDList: strings, persitentCombatContainer: null));
        m_label.text = "Mixed";
        m_coreGame.RestartGameLoop();
    }
    /// <summary>
    /// Returns whatever the base class collects through GetAllItemActionsFromMethods; nothing here
    /// lists the team methods by hand.
    /// </summary>
    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        return GetAllItemActionsFromMethods();
    }
}
