/*
 * Extends the pig-throwing attack so that, once a pig is hit, a ForcedMovementHelper on the
 * attacker drives forced movement around a point: the hit character's transform, or a new
 * standalone GameObject when MovementStaticTarget is set. Init reads the start and finish trigger
 * states and their delays from balancing parameters. ThrowPig records the target, configures the
 * helper and subscribes ControlMovement to OnStateReached, which forwards those states to the
 * helper, optionally after a delay. Execute waits for the throw and the target's push to end
 * before removing the VFX and helper handlers.
 */
using System.Collections;
using System.Collections.Generic;

using Chimera.Library.Components.DotNet;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	public class PullThrowPigAttackBehaviour : ThrowPigAttackBehaviour
	{
		#region Member variables

		private ForcedMovementHelper m_helper;
		private BaseCharacterController m_target;

		private CombatBehaviourState m_startTrigger;
		private CombatBehaviourState m_finishTrigger;

		private float m_startDelay;
		private float m_finishDelay;

		private bool m_staticTarget;
		private Transform m_staticTargetTransform;

		#endregion
		#region Construction

		public PullThrowPigAttackBehaviour()
		{

		}

		#endregion
		#region IAttackBehaviour implementation

		public override ICombatBehaviour Init( BaseCharacterController characterController, 
		                                       CombatSkillBalancingData skillBalancing )
		{
			base.Init( characterController, skillBalancing );

			// An existing helper on the character is reused as is; parameters are parsed only when
			// this call adds the helper, so a reused one keeps the settings it was first given.
			m_helper = characterController.GetComponent<ForcedMovementHelper>();
			if( m_helper == null )
			{
				m_helper = characterController.gameObject.AddComponent<ForcedMovementHelper>();
				m_helper.ParseParameters( skillBalancing.Parameters );
			}

			if(!TryGetEnumFromParameters(  "MovementTriggerStart", out m_startTrigger, skillBalancing.Parameters ) )
			{
				m_startTrigger = CombatBehaviourState.Impact;
			}

			if( !TryGetEnumFromParameters(  "MovementTriggerFinish",  out m_finishTrigger, skillBalancing.Parameters ) )
			{
				m_finishTrigger = CombatBehaviourState.Finish;
			}

			string param = string.Empty;
			if( !skillBalancing.Parameters.TryGetValue( "MovementTriggerStartDelay", out param ) || !float.TryParse( param, out m_startDelay ) )
			{
				m_startDelay = 0f;
			}

			if( !skillBalancing.Parameters.TryGetValue( "MovementTriggerFinishDelay", out param ) || !float.TryParse( param, out m_finishDelay ) )
			{
				m_finishDelay = 0f;
			}

			// Only the key's presence matters; its value is never read.
			m_staticTarget = skillBalancing.Parameters.ContainsKey( "MovementStaticTarget");

			return this;
		}

		public override IEnumerator Execute( Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters )
		{
			yield return m_coreGame.StartCoroutine( base.Execute( speed, lastAttackInTurn, parameters ) );

			// Continues only once ThrowPig has stored a target and the base kick has finished.
			yield return new WaitWhile( () => m_target == null || !m_finishedKick );

			// Stops waiting when the target's push ends or the target is gone, since a destroyed
			// Unity object compares equal to null.
			yield return new WaitWhile( () => m_target != null && m_target.MovementBehaviour.IsPushRunning );

			if( m_target != null )
			{
				m_target.RemoveLastingVFX( Guid + ":KickedByRed" );
			}

			OnStateReached -= m_helper.ControlMovement;
			m_helper.RemoveAllHandlers();
		}

		protected override void ThrowPig( BaseCharacterController otherCharacter, Vector3 hitPoint )
		{
			base.ThrowPig( otherCharacter, hitPoint );

			m_target = otherCharacter;

			if( m_staticTarget )
			{
				m_staticTargetTransform = new GameObject( "PullThrowPigAttack_TargetPoint" ).transform;
			}

			m_helper.ClearIgnoreList();
			m_helper.SetTriggers( m_startTrigger, m_finishTrigger );
			m_helper.PreparePoint( m_staticTarget ? m_staticTargetTransform : otherCharacter.transform );
			m_helper.SetInfluenceAction( OnInfluenceTarget );

			// Removing before adding keeps a single subscription if ThrowPig runs more than once.
			OnStateReached -= ControlMovement;
			OnStateReached += ControlMovement;

			var pushable = (IPushable) otherCharacter.GetComponent( typeof( IPushable ) );
			if( pushable != null ) m_helper.AddIgnore( pushable );

			// Runs the Impact transition at once instead of waiting for an OnStateReached event;
			// with the default start trigger this starts the helper's movement right away.
			ControlMovement( this, CombatBehaviourState.Impact );
			m_target.CreateLastingVFX( this, "KickedByRed" );
		}

		public override void CleanUpAttackState( bool moved = true, bool callBase = true )
		{
			base.CleanUpAttackState( moved, callBase );

			OnStateReached -= ControlMovement;
			m_helper.RemoveAllHandlers();

			if( m_staticTargetTransform != null )
			{
				GameObject.Destroy( m_staticTargetTransform.gameObject );
			}
		}

		public override Dictionary<string, object> GetVFXParameters()
		{
			var param = base.GetVFXParameters();

			if( m_target != null )
			{
				param.Add( "targetpoint", m_target.transform );
			}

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
		#region Transitions

		/// <summary>
		/// Delays apply only when the finish trigger is None, since only then is the finish step
		/// chained here rather than left to an OnStateReached event. Example: start Impact, finish
		/// None, start delay 0.5, finish delay 1: at Impact the helper gets Impact after 0.5 s,
		/// then the callback re-enters with None and the helper gets None 1 s later, 1.5 s after
		/// Impact.
		/// </summary>
		private void ControlMovement( ICombatBehaviour behaviour, CombatBehaviourState state )
		{
			if( state == m_startTrigger )
			{
				if( m_finishTrigger == CombatBehaviourState.None && m_startDelay > 0f )
				{
					m_coreGame.StartCoroutine( ControlMovementAfterDelay( m_startDelay, m_startTrigger, () => ControlMovement( this, m_finishTrigger ) ) );
				}
				else
				{
					m_helper.ControlMovement( this, m_startTrigger );

					if( m_finishTrigger == CombatBehaviourState.None )
					{
						ControlMovement( this, m_finishTrigger );
					}
				}
			}
			else if( state == m_finishTrigger )
			{
				if( m_finishTrigger == CombatBehaviourState.None && m_finishDelay > 0f )
				{
					m_coreGame.StartCoroutine( ControlMovementAfterDelay( m_finishDelay, m_finishTrigger ) );
				}
				else
				{
					m_helper.ControlMovement( this, m_finishTrigger );
				}
			}
		}

		private IEnumerator ControlMovementAfterDelay( float delay, CombatBehaviourState state, System.Action callback = null )
		{
			if( delay > 0f )
			{
				yield return new WaitForSeconds( delay );
			}

			m_helper.ControlMovement( this, state ); 

			if( callback != null )
			{
				callback.Invoke();
			}
		}

		#endregion
	}
}
