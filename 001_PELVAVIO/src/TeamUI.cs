using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using TMPro;
using UnityEngine;

/// <summary>
/// Team tab of the team manager. Shows the selected team in its slots, the team power with the
/// change a drop would make, and the leader skill of the flocker in slot 0.
/// </summary>
public class TeamUI : MonoBehaviour {
    private const string UpdateTrigger = "Update";
    private const string IdleState = "Idle";
    private const string UnlockTrigger = "Unlock";
    private const string UnlockedState = "Unlocked";

    [SerializeField]
    private TeamManagerMainUI m_teamManager;

    /// <summary>
    /// The team slots in team order; slot 0 holds the leader.
    /// </summary>
    [SerializeField]
    private List<SelectedFlockerSlot> m_teamSlots = new List<SelectedFlockerSlot>();

    [Header("Team Power")]
    [SerializeField]
    private TextMeshProUGUI m_teamPowerText;
    [SerializeField]
    private TextMeshProUGUI m_teamPowerDeltaPositiveText;
    [SerializeField]
    private TextMeshProUGUI m_teamPowerDeltaNegativeText;
    [SerializeField]
    private Animator m_teamPowerAnimator;

    [Header("Leader Skill")]
    [SerializeField]
    private TextMeshProUGUI m_leaderSkillText;
    [SerializeField]
    private Animator m_leaderSkillAnimator;

    private int m_currentTeamPower;
    private int m_lastTeamPower;

    public List<SelectedFlockerSlot> GetTeamSlots() {
        return this.m_teamSlots;
    }

    /// <summary>
    /// The slot at that team index, or null when the index is outside the slots.
    /// </summary>
    public SelectedFlockerSlot GetTeamSlotContent(int index) {
        if (index < 0 || index >= this.m_teamSlots.Count) {
            return null;
        }
        return this.m_teamSlots[index];
    }

    /// <summary>
    /// Called when the team tab opens: the slots are set up with their lock state and the power
    /// shown without a change animation.
    /// </summary>
    public void SetData() {
        this.UpdateTeam(true);
        this.m_lastTeamPower = this.m_currentTeamPower;
    }

    /// <summary>
    /// Fills every slot from the player's selected team (empty slots get null) and shows the team
    /// power and the leader skill. With initial set, the slots also set up their lock state.
    /// </summary>
    public void UpdateTeam(bool initial = false) {
        List<int> selectedFlockers = DIContainer.Player.SelectedFlockerList;
        for (int i = 0; i < this.m_teamSlots.Count; i++) {
            FlockerSharedGameData flocker = null;
            if (i < selectedFlockers.Count) {
                flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, selectedFlockers[i]);
            }
            this.m_teamSlots[i].SetData(flocker, i, this.m_teamManager.UnlockRegistered, initial);
        }

        this.m_lastTeamPower = this.m_currentTeamPower;
        this.m_currentTeamPower = this.GetTeamPower(selectedFlockers);
        if (this.m_teamPowerText != null) {
            this.m_teamPowerText.text = this.m_currentTeamPower.ToString("0");
        }
        this.ClearTeamPowerDelta();
        this.SetLeaderSkillText();
    }

    /// <summary>
    /// Index of the unlocked team slot under the cursor, -1 when there is none. Locked slots take
    /// no drop.
    /// </summary>
    public int IsCursorOverTeamSlot() {
        for (int i = 0; i < this.m_teamSlots.Count; i++) {
            SelectedFlockerSlot slot = this.m_teamSlots[i];
            if (slot.IsLocked) {
                continue;
            }
            if (this.m_teamManager.IsCursorOverRectTransform(slot.GetComponent<RectTransform>())) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Shows the power change the team gets when flocker takes the slot at slotIndex (past the
    /// end it joins the team). Nothing is shown without a slot or a flocker, and for a flocker
    /// already in the team unless teamMemberMoves is set (a move inside the team changes nothing
    /// then).
    /// </summary>
    public void UpdateTeamPower(int slotIndex, FlockerSharedGameData flocker, bool teamMemberMoves = false) {
        List<int> selectedFlockers = DIContainer.Player.SelectedFlockerList;
        if (slotIndex < 0 || flocker == null) {
            this.ClearTeamPowerDelta();
            return;
        }
        if (selectedFlockers.Contains(flocker.Data.UniqueId) && !teamMemberMoves) {
            this.ClearTeamPowerDelta();
            return;
        }

        List<int> newTeam = new List<int>(selectedFlockers);
        int currentIndex = newTeam.IndexOf(flocker.Data.UniqueId);
        if (slotIndex >= newTeam.Count) {
            if (currentIndex < 0) {
                newTeam.Add(flocker.Data.UniqueId);
            }
        } else if (currentIndex >= 0) {
            int other = newTeam[slotIndex];
            newTeam[slotIndex] = flocker.Data.UniqueId;
            newTeam[currentIndex] = other;
        } else {
            newTeam[slotIndex] = flocker.Data.UniqueId;
        }

        int delta = this.GetTeamPower(newTeam) - this.m_currentTeamPower;
        if (delta == 0) {
            this.ClearTeamPowerDelta();
        } else if (delta > 0) {
            this.m_teamPowerDeltaPositiveText.text = "+" + delta.ToString();
            this.m_teamPowerDeltaNegativeText.text = string.Empty;
        } else {
            this.m_teamPowerDeltaPositiveText.text = string.Empty;
            this.m_teamPowerDeltaNegativeText.text = delta.ToString();
        }
    }

    /// <summary>
    /// Highlights the slot under the drag; the slot the drag started from (-1 for the inventory)
    /// and all others lose their highlight.
    /// </summary>
    public void HighlightSelectedFlockerSlot(int index, int draggedSlotIndex) {
        for (int i = 0; i < this.m_teamSlots.Count; i++) {
            this.m_teamSlots[i].SetHighlight(i == index && i != draggedSlotIndex);
        }
    }

    /// <summary>
    /// Plays the power change animation when the last UpdateTeam changed the team power.
    /// </summary>
    public void AnimateTeamPowerUpdate() {
        if (this.m_lastTeamPower == this.m_currentTeamPower) {
            return;
        }
        this.m_lastTeamPower = this.m_currentTeamPower;
        if (this.gameObject.activeInHierarchy) {
            this.StartCoroutine(this.AnimateQueued(this.m_teamPowerAnimator));
        }
    }

    /// <summary>
    /// The leader changed: its skill text is set and the leader skill animation plays.
    /// </summary>
    public void AnimateLeaderSkill() {
        this.SetLeaderSkillText();
        if (this.gameObject.activeInHierarchy) {
            this.StartCoroutine(this.AnimateQueued(this.m_leaderSkillAnimator));
        }
    }

    /// <summary>
    /// Shows the leader skill name of the flocker in slot 0, or the "none" text without one.
    /// </summary>
    public void SetLeaderSkillText() {
        if (this.m_leaderSkillText == null) {
            return;
        }

        FlockerSharedGameData leader = null;
        if (DIContainer.Player.SelectedFlockerList.Count > 0) {
            leader = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, DIContainer.Player.SelectedFlockerList[0]);
        }

        CombatSkillBalancingData skill = null;
        if (leader != null && !String.IsNullOrEmpty(leader.BalancingData.CombatLeaderSkill)) {
            skill = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(leader.BalancingData.CombatLeaderSkill);
        }

        if (skill == null) {
            this.m_leaderSkillText.text = DIContainer.GetLocaService().Tr("flocker_leaderskill_none_name", "None");
        } else {
            this.m_leaderSkillText.text = DIContainer.GetLocaService().Tr(skill.LocaID + "_name");
        }
    }

    /// <summary>
    /// Plays the leader skill unlock and waits until its animator has reached the unlocked state.
    /// </summary>
    public IEnumerator PerformLeaderSkillUnlock() {
        // Without an animator controller no state is ever reached, so there is nothing to wait for.
        if (this.m_leaderSkillAnimator == null || this.m_leaderSkillAnimator.runtimeAnimatorController == null) {
            yield break;
        }

        this.SetLeaderSkillText();
        this.m_leaderSkillAnimator.SetTrigger(UnlockTrigger);

        // One frame is skipped so the trigger has taken effect before the state is polled.
        yield return null;

        yield return new WaitUntil(() => {
            return !this.m_leaderSkillAnimator.IsInTransition(0) && this.m_leaderSkillAnimator.GetCurrentAnimatorStateInfo(0).IsName(UnlockedState);
        });
    }

    private int GetTeamPower(List<int> team) {
        float teamPower = 0;
        foreach (int uniqueId in team) {
            FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, uniqueId);
            if (flocker != null) {
                teamPower += flocker.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
            }
        }
        return (int)teamPower;
    }

    private void ClearTeamPowerDelta() {
        if (this.m_teamPowerDeltaPositiveText != null) {
            this.m_teamPowerDeltaPositiveText.text = string.Empty;
        }
        if (this.m_teamPowerDeltaNegativeText != null) {
            this.m_teamPowerDeltaNegativeText.text = string.Empty;
        }
    }

    /// <summary>
    /// The Update trigger waits until the animator is idle and not in a transition, so a second
    /// change queues behind a running one instead of cutting it off.
    /// </summary>
    private IEnumerator AnimateQueued(Animator animator) {
        if (animator == null || animator.runtimeAnimatorController == null) {
            yield break;
        }
        while (animator.IsInTransition(0) || !animator.GetCurrentAnimatorStateInfo(0).IsName(IdleState)) {
            yield return null;
        }
        animator.SetTrigger(UpdateTrigger);
    }
}
