/*
 * Runs the wave attack while a ForcedMovementHelper on the attacker drives forced movement around
 * the spawned wave object. ExecuteWave starts the base wave as a separate coroutine and waits for
 * m_waveObject to exist. It then sets up the helper with triggers None and Finish and starts it at
 * once with None, leaving OnStateReached to deliver later states such as Finish.
 * CleanUpAttackState detaches the helper again.
 */
using System.Collections;
using System.Collections.Generic;

using Chimera.Library.Components.DotNet;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	public class PullWaveAttackBehaviour : WaveAttackBehaviour
	{
		#region Member variables

		private ForcedMovementHelper m_helper;
		private bool m_triggeredImpact;

		#endregion
		#region Construction

		public PullWaveAttackBehaviour()
		{

		}

		#endregion
		#region IAttackBehaviour implementation

		public override ICombatBehaviour Init( BaseCharacterController characterController, CombatSkillBalancingData skillBalancing )
		{
			base.Init( characterController, skillBalancing );

			// An existing helper is reused unchanged; parameters are parsed only when this call
			// adds it.
			m_helper = characterController.GetComponent<ForcedMovementHelper>();
			if( m_helper == null )
			{
				m_helper = characterController.gameObject.AddComponent<ForcedMovementHelper>();
				m_helper.ParseParameters( skillBalancing.Parameters );
			}

			return this;
		}

		protected override IEnumerator ExecuteWave( Vector3 speed )
		{
			// Not awaited, so this coroutine can watch m_waveObject appear and, at the end,
			// disappear while the base wave runs.
			m_coreGame.StartCoroutine( base.ExecuteWave( speed ) );

			yield return new WaitUntil( () => m_waveObject != null );
			m_helper.ClearIgnoreList();
			m_helper.SetTriggers( CombatBehaviourState.None, CombatBehaviourState.Finish );
			m_helper.PreparePoint( m_waveObject.transform );
			m_helper.SetInfluenceAction( OnInfluenceTarget );
			m_helper.ControlMovement( this, CombatBehaviourState.None );

			OnStateReached -= m_helper.ControlMovement;
			OnStateReached += m_helper.ControlMovement;

			yield return new WaitWhile( () => m_waveObject != null );
		}

		public override void CleanUpAttackState( bool moved = true, bool callBase = true )
		{
			base.CleanUpAttackState( moved, callBase );

			OnStateReached -= m_helper.ControlMovement;
			m_helper.RemoveAllHandlers();
		}

		public override Dictionary<string, object> GetVFXParameters()
		{
			var param = base.GetVFXParameters();

			if( m_waveObject != null )
			{
				param.Add( "targetpoint", m_waveObject.transform );
			}

			// movementradius comes from MovementRadius when it parses, otherwise it copies the
			// base radius entry, and otherwise it stays absent.
			string temp = string.Empty;
			float radius = 0f;
			if( SkillBalancing.Parameters.TryGetValue( "MovementRadius", out temp ) && float.TryParse( temp, out radius ) )
			{
				param.Add( "movementradius", radius );
			}
			else if( param.ContainsKey( "radius" ) )
			{
				param.Add( "movementradius", param[ "radius" ] );
			}

			return param;
		}

		#endregion
	}
}
