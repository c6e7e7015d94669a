using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// Base for effects scaled by how many distinct members of the leader's set are in the team;
	/// m_flockersOfSet is filled during Init.
	/// </summary>
	public class FlockerSetAttackEffect : EmptyAttackEffect
	{
		/// <summary>
		/// The flocker set balancing. 
		/// </summary>
		protected FlockerSetBalancingData m_setBalancing;

		/// <summary>
		/// The number of flockers of the set in our team.
		/// </summary>
		protected int m_flockersOfSet;

		/// <summary>
		/// Initializes this effect and counts the flockers of the set within our team.
		/// </summary>
		public override void Init(int index, BaseCharacterController characterController,
		                          CombatSkillBalancingData skillBalancing,
		                          AttackEffectBalancingData balancingData, 
		                          int skillLevel, 
		                          ICombatBehaviour skill) {
			base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
			// calculate how many flockers of this set are in our team
			CountFlockersOfSet();
		}

		#region team set calculation methods

		/// <summary>
		/// Counts the flockers of set within our team.
		/// </summary>
		private void CountFlockersOfSet() {
			// we must have one (ourself)
			m_flockersOfSet = 1;
			List<string> teamNames = GetFlockerTeamNames();
			// With no team or no matching set the count stays 1, counting only this character.
			if(teamNames == null || teamNames.Count <= 0) {
				return;
			}
			// get set balancing of leader
			GetFlockerSet(teamNames[0]);
			if(m_setBalancing == null) {
				return;
			}
			m_flockersOfSet = 0;
			// count flockers of set we have here
			List<string> countedList = new List<string>();
			foreach(string flockerName in teamNames) {
				for(int i = 0; i < m_setBalancing.Flockers.Count; i++) {
					// Each set member is counted at most once, so duplicates in the team do not
					// raise the count. Matching uses substring containment on the name ids.
					if(countedList.Contains(m_setBalancing.Flockers[i])) {
						continue;
					}
					if(flockerName.Contains(m_setBalancing.Flockers[i])) {
						m_flockersOfSet++;
						countedList.Add(m_setBalancing.Flockers[i]);
					}
				}
			}
		}

		/// <summary>
		/// Gets the names of the flockers of our team, including ourself.
		/// </summary>
		/// <returns>The flocker team names.</returns>
		private List<string> GetFlockerTeamNames() {
			// check for coop game
			CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
			if (coreGame == null) {
				return null;
			}
			if (!(Character is FlockerCharacterController)) {
				return null;
			}
			FlockerCharacterController flocker = Character as FlockerCharacterController;
			FlockerTeam flockerTeam = coreGame.GetTeamForFlocker(flocker);
			if (flockerTeam == null) {
				return null;
			}
			// Opponent teams are only resolved from the coop partner in PvP; otherwise no names
			// are returned.
			if(flockerTeam.m_IsOpponent) {
				if(!(coreGame is CoreGamePlayPvP) || coreGame.CoopPartner == null) {
					return null;
				}
				return GetFlockerTeamNamesById(coreGame.CoopPartner.Data.SelectedFlockers, coreGame.CoopPartner.Inventory);
			} else {
				return GetFlockerTeamNamesById(DIContainer.Player.SelectedFlockerList, DIContainer.Player.Inventory);
			}
		}

		/// <summary>
		/// Gets a list of flocker names by their unique Id.
		/// </summary>
		/// <returns>The flocker team names by id.</returns>
		private List<string> GetFlockerTeamNamesById(List<int> ids, InventorySharedGameData inventory) {
			FlockerSharedGameData flocker = null;
			List<string> nameList = new List<string>();
			foreach(int id in ids) {
				flocker = FlockerSharedGameData.GetFlockerByUniqueId(inventory, id);
				// Ids with no matching inventory entry are skipped silently.
				if(flocker != null) {
					nameList.Add(flocker.BalancingData.NameId);
				}
			}
			return nameList;
		}

		/// <summary>
		/// Tries to find the flocker set balancing witch conatins the flocker of the leader.
		/// </summary>
		/// <param name="leader">Leader.</param>
		private void GetFlockerSet(string leader) {
			m_setBalancing = null;
			List<FlockerSetBalancingData> setList = DIContainerBalancing.FlockerSetBalancingDataProvider.GetBalancingDataList();
			foreach(FlockerSetBalancingData set in setList) {
				for(int i = 0; i < set.Flockers.Count; i++) {
					// The first set in provider order containing a match is chosen.
					if(leader.Contains(set.Flockers[i])) {
						m_setBalancing = set;
						return;
					}
				}
			}
		}

		#endregion
	}
}
