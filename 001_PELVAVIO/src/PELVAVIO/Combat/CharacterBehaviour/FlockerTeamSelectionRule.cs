/*
 * Options for choosing teams: all, own, opponent or the closest team.
 */
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	public enum FlockerTeamSelectionRule
	{
		AllTeams,
		OwnTeam,
		OpponentTeam,
		ClosestTeam
	}
}
